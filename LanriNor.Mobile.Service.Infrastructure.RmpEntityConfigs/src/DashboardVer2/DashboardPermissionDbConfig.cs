/*
 * Maps dashboard-level rights to DashboardPermissions. Each row gives one role an integer Right
 * flag set on one dashboard. The flags are limited by a bit check, rows are unique per role and
 * dashboard, and rows are deleted along with their dashboard.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs.DashboardVer2;

public class DashboardPermissionDbConfig : IEntityTypeConfiguration<DashboardPermission>
{
    public void Configure(EntityTypeBuilder<DashboardPermission> builder)
    {
        builder.ToTable("DashboardPermissions", t =>
        {
            // A row with any bit set above the lowest five fails the check, so Right must lie
            // between 0 and 31.
            t.HasCheckConstraint("CK_DashboardPermission_Right_Valid", 
                $"([Right] & ~{31}) = 0");
        });
        
        // Primary key
        builder.HasKey(x => x.Id);
        
        // Properties
        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();
        
        builder.Property(x => x.RoleId)
            .IsRequired();
        
        builder.Property(x => x.Right)
            .IsRequired()
            .HasConversion<int>(); // Store as int
        
        // Foreign key
        builder.HasOne(x => x.Dashboard)
            .WithMany(x => x.Permissions)
            .HasForeignKey(x => x.DashboardId)
            .OnDelete(DeleteBehavior.Cascade);
        
        // Indexes
        builder.HasIndex(x => new { x.RoleId, x.DashboardId })
            .IsUnique();
        
        // Extra index for looking up all of one role's dashboard permissions.
        builder.HasIndex(x => x.RoleId);
    }
}
