/*
 * Maps NcroleObjectType onto NCRoleObjectTypes as a link between user roles and object types. Its
 * composite key of UserRoleId and NcobjectTypeNr allows each pair once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence.Configurations;

public class NcroleObjectTypeConfiguration : IEntityTypeConfiguration<NcroleObjectType>
{
    public void Configure(EntityTypeBuilder<NcroleObjectType> builder)
    {
        builder.HasKey(e => new { e.UserRoleId, e.NcobjectTypeNr });

        builder.ToTable("NCRoleObjectTypes");

        builder.Property(e => e.NcobjectTypeNr).HasColumnName("NCObjectTypeNr");

        // Both relationships keep the default delete behaviour, which is cascade, because each
        // foreign key is part of the primary key and therefore required.
        builder.HasOne(d => d.NcobjectTypeNrNavigation)
            .WithMany(p => p.NcroleObjectTypes)
            .HasForeignKey(d => d.NcobjectTypeNr)
            .HasConstraintName("NCObjectTypesNCRoleObjectTypes");

        builder.HasOne(d => d.UserRole)
            .WithMany(p => p.NcroleObjectTypes)
            .HasForeignKey(d => d.UserRoleId)
            .HasConstraintName("AppUserRolesNCRoleObjectTypes");
    }
}
