/*
 * Maps the DataPath entity: key, required name columns, a parent-child link of paths to each
 * other, and each path's workstation.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class DataPathConfiguration : IEntityTypeConfiguration<DataPath>
{
    public void Configure(EntityTypeBuilder<DataPath> builder)
    {
        builder.HasKey(e => e.Nr);

        // The property is DataPathValue because a member cannot share its class name DataPath.
        builder.Property(e => e.DataPathValue).IsRequired().HasMaxLength(255).HasColumnName("DataPath");
        builder.Property(e => e.DisplayName).IsRequired().HasMaxLength(50);
        // Dpname is stored in the column "DPName".
        builder.Property(e => e.Dpname).IsRequired().HasMaxLength(50).HasColumnName("DPName");

        // UpNr points at the parent DataPath, and InverseUpNrNavigation lists a path's children,
        // so paths form a tree.
        builder.HasOne(d => d.UpNrNavigation).WithMany(p => p.InverseUpNrNavigation)
            .HasForeignKey(d => d.UpNr);

        builder.HasOne(d => d.Workstation).WithMany(p => p.DataPaths)
            .HasForeignKey(d => d.WorkstationId);
    }
}
