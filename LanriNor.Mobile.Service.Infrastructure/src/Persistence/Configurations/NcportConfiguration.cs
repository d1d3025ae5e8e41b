/*
 * Maps Ncport entities onto the NCPorts table, keyed by Nr, and sets the lengths and column names
 * of its columns. Three named foreign keys tie each port to a machine, an object type and a
 * workstation. A composite index covers those three columns together.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcportConfiguration : IEntityTypeConfiguration<Ncport>
{
    public void Configure(EntityTypeBuilder<Ncport> builder)
    {
        builder.HasKey(e => e.Nr);

        builder.ToTable("NCPorts");

        // Non-unique index. Because of its column order it can also serve lookups by WorkstationId
        // alone, or by WorkstationId together with NcmachineNr.
        builder.HasIndex(e => new { e.WorkstationId, e.NcmachineNr, e.NcobjectTypeNr }, "WorkstationMachineObjectType");

        builder.Property(e => e.Caption).HasMaxLength(15);

        builder.Property(e => e.CommandExeIn).HasMaxLength(255);

        builder.Property(e => e.CommandExeOut).HasMaxLength(255);

        builder.Property(e => e.CommandParamsIn).HasMaxLength(255);

        builder.Property(e => e.CommandParamsOut).HasMaxLength(255);

        builder.Property(e => e.Descript).HasMaxLength(100);

        // Stored as the datetime column type under the name _dummy_ts, instead of the type and
        // name EF Core would derive from the property.
        builder.Property(e => e.DummyTs).HasColumnType("datetime").HasColumnName("_dummy_ts");

        builder.Property(e => e.NcmachineNr).HasColumnName("NCMachineNr");

        builder.Property(e => e.NcobjectTypeNr).HasColumnName("NCObjectTypeNr");

        builder.HasOne(d => d.NcmachineNrNavigation)
            .WithMany(p => p.Ncports)
            .HasForeignKey(d => d.NcmachineNr)
            .HasConstraintName("NCMachinesNCPorts");

        builder.HasOne(d => d.NcobjectTypeNrNavigation)
            .WithMany(p => p.Ncports)
            .HasForeignKey(d => d.NcobjectTypeNr)
            .HasConstraintName("NCObjectTypesNCPorts");

        builder.HasOne(d => d.Workstation)
            .WithMany(p => p.Ncports)
            .HasForeignKey(d => d.WorkstationId)
            .HasConstraintName("WorkstationsNCPorts");
    }
}
