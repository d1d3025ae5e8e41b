/*
 * Maps the CutData entity: key Nr, the PartID column name, Rem's length, and its links to coolant
 * type, material class, material, part, tool and cut type. Each linked entity lists its CutData
 * rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class CutDataConfiguration : IEntityTypeConfiguration<CutData>
{
    public void Configure(EntityTypeBuilder<CutData> builder)
    {
        builder.HasKey(e => e.Nr);

        // The column is "PartID", while the property is PartId.
        builder.Property(e => e.PartId).HasColumnName("PartID");
        builder.Property(e => e.Rem).HasMaxLength(255);

        builder.HasOne(d => d.CoolentTypeNavigation).WithMany(p => p.CutData)
            .HasForeignKey(d => d.CoolentType);

        // With ClientSetNull, deleting a material class sets MatClassNr to null only on CutData
        // rows EF is tracking; the database itself gets no cascading action.
        builder.HasOne(d => d.MatClassNrNavigation).WithMany(p => p.CutData)
            .HasForeignKey(d => d.MatClassNr)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.MaterialNrNavigation).WithMany(p => p.CutData)
            .HasForeignKey(d => d.MaterialNr);

        builder.HasOne(d => d.Part).WithMany(p => p.CutData)
            .HasForeignKey(d => d.PartId);

        builder.HasOne(d => d.ToolNrNavigation).WithMany(p => p.CutData)
            .HasForeignKey(d => d.ToolNr);

        builder.HasOne(d => d.TypeOfCutNavigation).WithMany(p => p.CutData)
            .HasForeignKey(d => d.TypeOfCut);
    }
}
