/*
 * Maps DashboardV2 to the Dashboards table, with its custom settings held as JSON.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs.DashboardVer2;

public class DashboardV2Configuration : IEntityTypeConfiguration<DashboardV2>
{
    public void Configure(EntityTypeBuilder<DashboardV2> builder)
    {
        builder.ToTable("Dashboards");

        // CustomSettings get no table of their own; they are serialized into a JSON column of each
        // dashboard row.
        builder.OwnsMany(c => c.CustomSettings, x =>
        {
            x.ToJson();
        });
    }
}
