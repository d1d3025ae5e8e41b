/*
 * Maps ClassGroups1 to its table with Nr as key and a required name of up to 30 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class ClassGroups1Configuration : IEntityTypeConfiguration<ClassGroups1>
{
    public void Configure(EntityTypeBuilder<ClassGroups1> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("ClassGroups1");

        // The index is not unique, so two groups may share a name.
        builder.HasIndex(e => e.Name, "Name");

        builder.Property(e => e.Name).IsRequired().HasMaxLength(30);
    }
}
