/*
 * Maps DashboardItem to the DashboardItems table and ties each item to one dashboard through
 * DashboardId, with that column indexed under an explicitly given name.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;

namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs.DashboardVer1;

[Obsolete("Obsolete class. This class is only used for migration. Do not use it in code.")]
public class DashboardItemConfiguration : IEntityTypeConfiguration<DashboardItem>
{
    public void Configure(EntityTypeBuilder<DashboardItem> entity)
    {
        entity.ToTable("DashboardItems");

        entity.HasIndex(e => e.DashboardId, "IX_DashboardItems_DashboardId");

        // Items are reached from a dashboard through its DashboardItems collection; no delete
        // behavior is set here, so the convention default applies.
        entity.HasOne(d => d.Dashboard).WithMany(p => p.DashboardItems).HasForeignKey(d => d.DashboardId);
    }
}
