/*
 * Maps the TypeOfAssemblyState lookup table: an ID key supplied by the application and a required
 * caption of at most 50 characters.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class TypeOfAssemblyStateConfiguration : IEntityTypeConfiguration<TypeOfAssemblyState>
{
    public void Configure(EntityTypeBuilder<TypeOfAssemblyState> builder)
    {
        builder.ToTable("TypeOfAssemblyState");

        // The unique index rejects a second state with an equal caption.
        builder.HasIndex(e => e.Caption, "UC_TypeOfAssemblyState_Caption").IsUnique();

        // ValueGeneratedNever means every inserted row must already carry its ID.
        builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");
        builder.Property(e => e.Caption).IsRequired().HasMaxLength(50);
    }
}
