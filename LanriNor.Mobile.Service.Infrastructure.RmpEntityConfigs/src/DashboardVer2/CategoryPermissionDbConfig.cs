/*
 * Maps per-role rights on a dashboard category to the CategoryPermissions table. Each row links
 * one role to one category with an integer Right flag set. A bit check, a unique role/category
 * index and cascade delete from the category keep the rows consistent.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;

namespace LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs.DashboardVer2;

public class CategoryPermissionDbConfig : IEntityTypeConfiguration<CategoryPermission>
{
    public void Configure(EntityTypeBuilder<CategoryPermission> builder)
    {
        // Table name
        builder.ToTable("CategoryPermissions", t =>
        {
            // Clearing the lowest five bits must leave zero, so only 0 to 31 pass: 17 passes,
            // while 32 or 40 fail.
            t.HasCheckConstraint("CK_CategoryPermission_Right_Valid", 
                $"([Right] & ~{31}) = 0");
        });
        
        // Primary key
        builder.HasKey(x => x.Id);
        
        // Properties
        builder.Property(x => x.Id)
            .ValueGeneratedOnAdd();
        
        builder.Property(x => x.RoleId)
            .IsRequired();
        
        // Converted to int, the column type that the bitwise check above works on.
        builder.Property(x => x.Right)
            .IsRequired()
            .HasConversion<int>();
        
        // Foreign key
        builder.HasOne(x => x.DashboardCategory)
            .WithMany(x => x.Permissions)
            .HasForeignKey(x => x.DashboardCategoryId)
            .OnDelete(DeleteBehavior.Cascade);
        
        // Indexes
        builder.HasIndex(x => new { x.RoleId, x.DashboardCategoryId })
            .IsUnique();
        
        // Serves queries that filter by role alone.
        builder.HasIndex(x => x.RoleId);
    }
}
