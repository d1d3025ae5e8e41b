/*
 * Maps the Location entity to its table. It adds non-unique indexes on three foreign keys and
 * limits on name and address lengths. It sets database defaults. It declares seven relationships,
 * and each one ties a foreign key to a named constraint and to a Locations or Inverse collection
 * on the other side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class LocationConfiguration : IEntityTypeConfiguration<Location>
{
    public void Configure(EntityTypeBuilder<Location> builder)
    {
        builder.HasIndex(e => e.LocationTypeId, "IX_LocationTypeId");

        builder.HasIndex(e => e.StorageLocationId, "IX_StorageLocationId");

        builder.HasIndex(e => e.UpLocationId, "IX_UpLocationId");

        builder.Property(e => e.Address).HasMaxLength(255);
        // When LocationTypeId is left at its CLR default, EF Core leaves it out of the insert, so
        // the database default is stored.
        builder.Property(e => e.LocationTypeId).HasDefaultValueSql("((1))");
        builder.Property(e => e.Name).IsRequired().HasMaxLength(30);
        builder.Property(e => e.NcmachineNr).HasColumnName("NCMachineNr");
        builder.Property(e => e.Overload).HasDefaultValueSql("((0))");

        builder.HasOne(d => d.AccountNrNavigation).WithMany(p => p.Locations)
            .HasForeignKey(d => d.AccountNr)
            .HasConstraintName("FK_Locations_Accounts");

        builder.HasOne(d => d.JobMaster).WithMany(p => p.Locations)
            .HasForeignKey(d => d.JobMasterId)
            .HasConstraintName("FK_Locations_JobMaster");

        // With ClientSetNull, deleting a LocationType makes EF Core null LocationTypeId only on
        // Locations it tracks; other rows fall to the database constraint.
        builder.HasOne(d => d.LocationType).WithMany(p => p.Locations)
            .HasForeignKey(d => d.LocationTypeId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_Locations_LocationTypes");

        builder.HasOne(d => d.MachineTypeNavigation).WithMany(p => p.Locations)
            .HasForeignKey(d => d.MachineType)
            .HasConstraintName("FK_Locations_Machines");

        builder.HasOne(d => d.NcmachineNrNavigation).WithMany(p => p.Locations)
            .HasForeignKey(d => d.NcmachineNr)
            .HasConstraintName("FK_Locations_NCMachines");

        builder.HasOne(d => d.ToolCart).WithMany(p => p.InverseToolCart)
            .HasForeignKey(d => d.ToolCartId)
            .HasConstraintName("FK_Locations_ToolCartLocations");

        builder.HasOne(d => d.ToolCrib).WithMany(p => p.InverseToolCrib)
            .HasForeignKey(d => d.ToolCribId)
            .HasConstraintName("FK_Locations_ToolCribLocations");
    }
}
