/*
 * Maps the WTDIDList table, keyed by WTGUID and ID, with extra indexes on each key column, short
 * parameter texts, a datetime PTS stamp and a link to an app user.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class WtdidlistConfiguration : IEntityTypeConfiguration<Wtdidlist>
{
    public void Configure(EntityTypeBuilder<Wtdidlist> builder)
    {
        builder.HasKey(e => new { e.Wtguid, e.Id });

        builder.ToTable("WTDIDList");

        // ID gets its own index because the composite key's index leads with WTGUID and cannot
        // serve lookups by ID alone.
        builder.HasIndex(e => e.Id, "ID");

        builder.HasIndex(e => e.Wtguid, "WTGUID");

        // 36 characters holds a GUID in its hyphenated text form.
        builder.Property(e => e.Wtguid).HasMaxLength(36).HasColumnName("WTGUID");
        builder.Property(e => e.Id).HasColumnName("ID");
        builder.Property(e => e.Param1).HasMaxLength(50);
        builder.Property(e => e.Param2).HasMaxLength(50);
        builder.Property(e => e.Param3).HasMaxLength(50);
        builder.Property(e => e.Pts).HasColumnType("datetime").HasColumnName("PTS");

        // Each row may point at one app user through AppUserId, and an app user collects its rows
        // in Wtdidlists.
        builder.HasOne(d => d.AppUser).WithMany(p => p.Wtdidlists)
            .HasForeignKey(d => d.AppUserId)
            .HasConstraintName("FK_WTDIDList_AppUsers");
    }
}
