/*
 * Maps NcmachineEditor as a link table between machines and object types, keyed on the pair of
 * foreign keys rather than on a surrogate Nr.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcmachineEditorConfiguration : IEntityTypeConfiguration<NcmachineEditor>
{
    public void Configure(EntityTypeBuilder<NcmachineEditor> builder)
    {
        // The composite key allows only one row per machine and object type pair; for example,
        // machine 3 with type 7 can appear only once.
        builder.HasKey(e => new { e.NcmachineNr, e.NcobjectTypeNr });

        builder.ToTable("NCMachineEditors");

        builder.Property(e => e.NcmachineNr).HasColumnName("NCMachineNr");
        builder.Property(e => e.NcobjectTypeNr).HasColumnName("NCObjectTypeNr");

        // No OnDelete is set, so EF's convention applies. Key columns cannot be null, which makes
        // both relationships required, and required relationships default to cascade delete.
        builder.HasOne(d => d.NcmachineNrNavigation)
            .WithMany(p => p.NcmachineEditors)
            .HasForeignKey(d => d.NcmachineNr)
            .HasConstraintName("NCMachinesNCMachineEditors");

        builder.HasOne(d => d.NcobjectTypeNrNavigation)
            .WithMany(p => p.NcmachineEditors)
            .HasForeignKey(d => d.NcobjectTypeNr)
            .HasConstraintName("NCObjectTypesNCMachineEditors");
    }
}
