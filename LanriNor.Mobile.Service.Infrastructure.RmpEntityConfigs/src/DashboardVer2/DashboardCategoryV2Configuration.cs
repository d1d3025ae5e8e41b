/*
 * Maps dashboard categories to DashboardCategoriesV2 with a generated key, a unique UniqueId,
 * length limits from DbConsts and an index for sorting by DisplayOrder. Custom settings live as
 * JSON inside the category row. Deleting a category cascades to its dashboards and permissions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs.DashboardVer2;

public class DashboardCategoryV2Configuration : IEntityTypeConfiguration<DashboardCategoryV2>
{
    public void Configure(EntityTypeBuilder<DashboardCategoryV2> builder)
    {
        // Table name
        builder.ToTable("DashboardCategoriesV2");
        
        // Primary key
        builder.HasKey(x => x.Id);
        
        // Properties
        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();
        
        builder.HasIndex(x => x.UniqueId)
            .IsUnique();
        
        // Required, and limited to 50 characters through DbConsts.
        builder.Property(x => x.DefaultName)
            .IsRequired()
            .HasMaxLength(DbConsts.ShortStringMaxLength);
        
        // Optional, since IsRequired is not set, and limited to 2000 characters.
        builder.Property(x => x.Description)
            .HasMaxLength(DbConsts.ExtraLongStringMaxLength);
        
        builder.Property(x => x.DisplayOrder)
            .IsRequired();

        // Index on DisplayOrder for fast sorting
        builder.HasIndex(x => x.DisplayOrder);
        
        // Configure JSON owned type for CustomSettings
        builder.OwnsMany(c => c.CustomSettings, x =>
        {
            // ToJson stores the whole CustomSettings collection in one JSON column of this table
            // rather than in a separate table.
            x.ToJson();
        });
        
        // Relationships
        builder.HasMany(x => x.Dashboards)
            .WithOne(x => x.DashboardCategory)
            .HasForeignKey(x => x.DashboardCategoryId)
            .OnDelete(DeleteBehavior.Cascade);
        
        // CategoryPermissionDbConfig configures this same relationship from the permission side;
        // both use Cascade and must stay in agreement.
        builder.HasMany(x => x.Permissions)
            .WithOne(x => x.DashboardCategory)
            .HasForeignKey(x => x.DashboardCategoryId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
