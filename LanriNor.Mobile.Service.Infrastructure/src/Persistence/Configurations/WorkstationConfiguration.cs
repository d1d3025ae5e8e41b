/*
 * Maps the Workstation entity: names unique per site, length limits on text fields, and a link to
 * its site through SiteNr.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class WorkstationConfiguration : IEntityTypeConfiguration<Workstation>
{
    public void Configure(EntityTypeBuilder<Workstation> builder)
    {
        // The uniqueness covers the pair, so one name may recur under a different SiteNr but not
        // twice within the same site.
        builder.HasIndex(e => new { e.SiteNr, e.Name }, "UC_Workstations_SiteNr_Name").IsUnique();

        // WorkstationId is never generated, so the application assigns it.
        builder.Property(e => e.WorkstationId).ValueGeneratedNever();
        builder.Property(e => e.Comment).HasMaxLength(255);
        builder.Property(e => e.Name).HasMaxLength(50);
        // SiteNr falls back to 1 in the database when EF Core sends no value, which places the
        // workstation under site 1.
        builder.Property(e => e.SiteNr).HasDefaultValueSql("((1))");

        builder.HasOne(d => d.SiteNrNavigation).WithMany(p => p.Workstations)
            .HasForeignKey(d => d.SiteNr)
            .HasConstraintName("WorkstationsSites");
    }
}
