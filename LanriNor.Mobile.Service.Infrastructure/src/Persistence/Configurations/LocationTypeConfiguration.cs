/*
 * Maps LocationType with a key the application sets rather than the database, and caps Name at 50
 * characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class LocationTypeConfiguration : IEntityTypeConfiguration<LocationType>
{
    public void Configure(EntityTypeBuilder<LocationType> builder)
    {
        builder.Property(e => e.LocationTypeId).ValueGeneratedNever();
        builder.Property(e => e.Name).HasMaxLength(50);
    }
}
