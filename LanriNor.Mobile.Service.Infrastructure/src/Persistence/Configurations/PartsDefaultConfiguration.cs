/*
 * Maps the PartsDefault entity to its table for EF Core. The application assigns the key, and each
 * combination of field name, mask and sub-mask may appear only once. Every row can point to a mask
 * and a sub-mask.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class PartsDefaultConfiguration : IEntityTypeConfiguration<PartsDefault>
{
    public void Configure(EntityTypeBuilder<PartsDefault> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.HasIndex(e => new { e.FieldName, e.MaskNr, e.MasksSubNr }, "UC_PartsDefaults").IsUnique();

        // The database never generates Nr, so callers must set it before saving.
        builder.Property(e => e.Nr).ValueGeneratedNever();
        builder.Property(e => e.FieldName).IsRequired().HasMaxLength(50);
        builder.Property(e => e.ValC).HasMaxLength(255);

        builder.HasOne(d => d.MaskNrNavigation)
                    .WithMany(p => p.PartsDefaults)
                    .HasForeignKey(d => d.MaskNr)
                    .HasConstraintName("FK_PartsDefaults_Masks");

        builder.HasOne(d => d.MasksSubNrNavigation)
                    .WithMany(p => p.PartsDefaults)
                    .HasForeignKey(d => d.MasksSubNr)
                    .HasConstraintName("FK_PartsDefaults_MasksSub");
    }
}
