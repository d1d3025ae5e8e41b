/*
 * Maps LocationPlace rows to their Location, keyed by an Id that the application supplies.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class LocationPlaceConfiguration : IEntityTypeConfiguration<LocationPlace>
{
    public void Configure(EntityTypeBuilder<LocationPlace> builder)
    {
        // Two places in one Location cannot share the same Dim1, Dim2 and Dim3 values.
        builder.HasIndex(e => new { e.LocationId, e.Dim1, e.Dim2, e.Dim3 }, "UC_LocationPlaces_LocationId_Dim1_Dim2_Dim3").IsUnique();

        builder.Property(e => e.Id).ValueGeneratedNever();
        builder.Property(e => e.Name).HasMaxLength(20);

        // Deleting a Location does not cascade here; EF Core nulls LocationId only on places it
        // tracks.
        builder.HasOne(d => d.Location).WithMany(p => p.LocationPlaces)
            .HasForeignKey(d => d.LocationId)
            .OnDelete(DeleteBehavior.ClientSetNull)
            .HasConstraintName("FK_LocationPlaces_Locations");
    }
}
