/*
 * Maps SiteUserRoleLink, a join row keyed by SiteNr and UserRoleId that links a user role to a
 * site; neither side cascades on delete.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class SiteUserRoleLinkConfiguration : IEntityTypeConfiguration<SiteUserRoleLink>
{
    public void Configure(EntityTypeBuilder<SiteUserRoleLink> builder)
    {
        // Because the pair is the key, a role can be linked to a given site only once; the same
        // role on another site is a separate row.
        builder.HasKey(e => new { e.SiteNr, e.UserRoleId });

        builder.HasOne(d => d.SiteNrNavigation).WithMany(p => p.SiteUserRoleLinks)
            .HasForeignKey(d => d.SiteNr)
            .OnDelete(DeleteBehavior.ClientSetNull);

        builder.HasOne(d => d.UserRole).WithMany(p => p.SiteUserRoleLinks)
            .HasForeignKey(d => d.UserRoleId)
            .OnDelete(DeleteBehavior.ClientSetNull);
    }
}
