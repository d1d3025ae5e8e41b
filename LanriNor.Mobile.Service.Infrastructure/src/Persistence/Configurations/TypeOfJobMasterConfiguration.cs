/*
 * Maps the TypeOfJobMaster lookup table, whose ID comes from the application and whose required
 * caption is limited to 50 characters.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class TypeOfJobMasterConfiguration : IEntityTypeConfiguration<TypeOfJobMaster>
{
    public void Configure(EntityTypeBuilder<TypeOfJobMaster> builder)
    {
        builder.ToTable("TypeOfJobMaster");

        // Two job master types can never share a caption, because this index is unique.
        builder.HasIndex(e => e.Caption, "UC_TypeOfJobMaster_Caption").IsUnique();

        // The database generates no ID, so inserts must supply one.
        builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");
        builder.Property(e => e.Caption).IsRequired().HasMaxLength(50);
    }
}
