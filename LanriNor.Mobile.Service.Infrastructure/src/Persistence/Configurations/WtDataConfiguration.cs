/*
 * Maps the WTData table, keyed by MainVersion and Version together, so each pair of values can
 * appear in only one row.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class WtDataConfiguration : IEntityTypeConfiguration<WtData>
{
    public void Configure(EntityTypeBuilder<WtData> builder)
    {
        builder.HasKey(e => new { e.MainVersion, e.Version });

        builder.ToTable("WTData");

        builder.Property(e => e.Language)
            .HasMaxLength(10);
        // Release is stored with the datetime column type rather than the provider's default for
        // the property.
        builder.Property(e => e.Release).HasColumnType("datetime");
    }
}
