/*
 * Maps PartsValidation to the PartsValidation table. Each row holds a rule and a message for one
 * field, is linked to a mask and a sub-mask, and has a key supplied by the application.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class PartsValidationConfiguration : IEntityTypeConfiguration<LanriNor.Mobile.Shared.Domain.Entities.Data.PartsValidation>
{
    public void Configure(EntityTypeBuilder<LanriNor.Mobile.Shared.Domain.Entities.Data.PartsValidation> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("PartsValidation");

        builder.Property(e => e.Nr).ValueGeneratedNever();
        builder.Property(e => e.FieldName).IsRequired().HasMaxLength(50);
        // EF leaves InheritValues out of the INSERT while it still holds its CLR default, and the
        // database then stores 1.
        builder.Property(e => e.InheritValues).IsRequired().HasDefaultValueSql("((1))");
        // The column names differ from the property names only in letter case, so they are given
        // explicitly.
        builder.Property(e => e.Vmessage)
                    .HasMaxLength(255)
                    .HasColumnName("VMessage");
        builder.Property(e => e.Vrule)
                    .HasMaxLength(255)
                    .HasColumnName("VRule");

        builder.HasOne(d => d.MaskNrNavigation)
                    .WithMany(p => p.PartsValidations)
                    .HasForeignKey(d => d.MaskNr)
                    .HasConstraintName("FK_PartsValidation_Masks");

        builder.HasOne(d => d.MasksSubNrNavigation)
                    .WithMany(p => p.PartsValidations)
                    .HasForeignKey(d => d.MasksSubNr)
                    .HasConstraintName("FK_PartsValidation_MasksSub");
    }
}
