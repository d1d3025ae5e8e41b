/*
 * Maps Permission to the Permissions table and gives its UpdateddBy column a database default.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;

namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs.DashboardVer1;

[Obsolete("Obsolete class. This class is only used for migration. Do not use it in code.")]
public class PermissionConfiguration : IEntityTypeConfiguration<Permission>
{
    public void Configure(EntityTypeBuilder<Permission> entity)
    {
        entity.ToTable("Permissions");

        // The database fills this default when an insert omits the column, so the value is not
        // left null.
        entity.Property(e => e.UpdateddBy).HasDefaultValue("");
    }
}
