/*
 * Maps NcmachinePath to NCMachinePath, keyed on Nr. Each row links one machine to one object type
 * and holds the file paths and template name for that pair.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcmachinePathConfiguration : IEntityTypeConfiguration<NcmachinePath>
{
    public void Configure(EntityTypeBuilder<NcmachinePath> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCMachinePath");

        // The index is unique over object type and then machine, so each pair has at most one path
        // row. Its leading column also serves lookups by object type alone.
        builder.HasIndex(e => new { e.NcobjectTypeNr, e.NcmachineNr }, "ObjectTypeMachine").IsUnique();

        builder.Property(e => e.FilePath).HasMaxLength(255);
        builder.Property(e => e.FilePathGroup).HasMaxLength(255);
        builder.Property(e => e.NcmachineNr).HasColumnName("NCMachineNr");
        builder.Property(e => e.NcobjectTypeNr).HasColumnName("NCObjectTypeNr");
        builder.Property(e => e.TemplateName).HasMaxLength(255);

        // No OnDelete is set, so the delete behavior follows EF's convention for whether
        // NcmachineNr is nullable.
        builder.HasOne(d => d.NcmachineNrNavigation)
            .WithMany(p => p.NcmachinePaths)
            .HasForeignKey(d => d.NcmachineNr)
            .HasConstraintName("NCMachinesNCMachinePath");

        builder.HasOne(d => d.NcobjectTypeNrNavigation)
            .WithMany(p => p.NcmachinePaths)
            .HasForeignKey(d => d.NcobjectTypeNr)
            .HasConstraintName("NCObjectTypesNCMachinePath");
    }
}
