/*
 * Maps NcroleObjectTypeVerb onto NCRoleObjectTypeVerbs as a link between user roles and object
 * type verbs. Its composite key of UserRoleId and NcobjectTypeVerbNr allows each pair once, and
 * both foreign keys have named constraints.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcroleObjectTypeVerbConfiguration : IEntityTypeConfiguration<NcroleObjectTypeVerb>
{
    public void Configure(EntityTypeBuilder<NcroleObjectTypeVerb> builder)
    {
        builder.HasKey(e => new { e.UserRoleId, e.NcobjectTypeVerbNr });

        builder.ToTable("NCRoleObjectTypeVerbs");

        // The column name is given explicitly because its capitalisation differs from the property
        // name.
        builder.Property(e => e.NcobjectTypeVerbNr).HasColumnName("NCObjectTypeVerbNr");

        builder.HasOne(d => d.NcobjectTypeVerbNrNavigation)
            .WithMany(p => p.NcroleObjectTypeVerbs)
            .HasForeignKey(d => d.NcobjectTypeVerbNr)
            .HasConstraintName("NCObjectTypeVerbsNCRoleObjectTypeVerbs");

        builder.HasOne(d => d.UserRole)
            .WithMany(p => p.NcroleObjectTypeVerbs)
            .HasForeignKey(d => d.UserRoleId)
            .HasConstraintName("AppUserRolesNCRoleObjectTypeVerbs");
    }
}
