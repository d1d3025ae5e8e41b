/*
 * Maps SitePart, the row that joins one Part to one Site and carries per-site values such as Place
 * and DSpan, keyed by site and part together.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class SitePartConfiguration : IEntityTypeConfiguration<SitePart>
{
    public void Configure(EntityTypeBuilder<SitePart> builder)
    {
        // With this composite key a part appears once per site: (1, 42) and (2, 42) can coexist,
        // but a second (1, 42) is rejected.
        builder.HasKey(e => new { e.SiteNr, e.PartId });

        builder.Property(e => e.Dduration).HasMaxLength(50).HasColumnName("DDuration");
        builder.Property(e => e.Dspan).HasColumnName("DSpan");
        builder.Property(e => e.Place).HasMaxLength(50);
        builder.Property(e => e.Psused).HasColumnName("PSUsed");

        // Neither link cascades, so the database does not remove SitePart rows when their Part or
        // Site is deleted.
        builder.HasOne(d => d.Part).WithMany(p => p.SiteParts)
            .HasForeignKey(d => d.PartId)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.SiteNrNavigation).WithMany(p => p.SiteParts)
            .HasForeignKey(d => d.SiteNr)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
