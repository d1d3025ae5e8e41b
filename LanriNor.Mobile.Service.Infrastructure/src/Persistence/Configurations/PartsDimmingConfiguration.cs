/*
 * Maps PartsDimming to the PartsDimming table, keyed by field name plus sub-mask and linked to
 * that sub-mask.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class PartsDimmingConfiguration : IEntityTypeConfiguration<LanriNor.Mobile.Shared.Domain.Entities.Data.PartsDimming>
{
    public void Configure(EntityTypeBuilder<LanriNor.Mobile.Shared.Domain.Entities.Data.PartsDimming> builder)
    {
        // The composite key allows one row per field name within each sub-mask, and tracking a
        // second entity with the same pair fails.
        builder.HasKey(e => new { e.FieldName, e.MasksSubNr });

        builder.ToTable("PartsDimming");

        builder.Property(e => e.FieldName).HasMaxLength(50);


        builder.HasOne(d => d.MasksSubNrNavigation)
                    .WithMany(p => p.PartsDimmings)
                    .HasForeignKey(d => d.MasksSubNr)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_PartsDimming_MasksSub");
    }
}
