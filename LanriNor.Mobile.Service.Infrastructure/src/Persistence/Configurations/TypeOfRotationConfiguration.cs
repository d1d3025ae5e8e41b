/*
 * Maps the TypeOfRotation lookup table: an ID set by the application and a required, unique
 * caption of at most 50 characters.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class TypeOfRotationConfiguration : IEntityTypeConfiguration<TypeOfRotation>
{
    public void Configure(EntityTypeBuilder<TypeOfRotation> builder)
    {
        builder.ToTable("TypeOfRotation");

        // The index is named UC_Rotation_Caption, so renaming it would change the database schema.
        builder.HasIndex(e => e.Caption, "UC_Rotation_Caption").IsUnique();

        // New rows must be given an ID, since none is generated.
        builder.Property(e => e.Id).ValueGeneratedNever().HasColumnName("ID");
        builder.Property(e => e.Caption).IsRequired().HasMaxLength(50);
    }
}
