/*
 * Maps the WTDNCTextFile table, in which each row holds one text line of up to 255 characters and
 * a datetime PTS stamp.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class WtdnctextFileConfiguration : IEntityTypeConfiguration<WtdnctextFile>
{
    public void Configure(EntityTypeBuilder<WtdnctextFile> builder)
    {
        // Keying on WTGUID plus Nr lets one WTGUID own many lines, each with a different Nr.
        builder.HasKey(e => new { e.Wtguid, e.Nr });

        builder.ToTable("WTDNCTextFile");

        // This index lets a query fetch all lines of one WTGUID.
        builder.HasIndex(e => e.Wtguid, "WTGUID");

        builder.Property(e => e.Wtguid).HasMaxLength(36).HasColumnName("WTGUID");
        builder.Property(e => e.Pts).HasColumnType("datetime").HasColumnName("PTS");
        builder.Property(e => e.TextLine)
            .HasMaxLength(255);
    }
}
