/*
 * Defines the EF Core context for the dashboard data. It holds the obsolete V1 dashboard and
 * permission sets alongside the V2 dashboards, category and dashboard permissions, user data and
 * external processes. Options come in through the constructor, for example from the design-time
 * factory. OnConfiguring then adds the exception processor on top of them, and OnModelCreating
 * loads every entity configuration in the assembly that holds DashboardCategoryV2Configuration.
 */
using System.Reflection;
using EntityFramework.Exceptions.SqlServer;
using Microsoft.EntityFrameworkCore;
using LanriNor.Mobile.Service.Infrastructure.RmpEntityConfigs.DashboardVer2;
using LanriNor.Mobile.Shared.Domain.Entities.Web;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer1;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence;

public class WTRmpDbContext : DbContext
{
    public WTRmpDbContext(DbContextOptions<WTRmpDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// The Obsolete attribute makes any code that uses the V1 sets raise a compiler warning, but
    /// the sets stay part of the model.
    /// </summary>
    [Obsolete("Old F# Dashboard")]
    public DbSet<DashboardCategory> DashboardCategoriesV1 { get; set; } = null!;

    [Obsolete("Old F# Dashboard")]
    public DbSet<DashboardItem> DashboardItemsV1 { get; set; } = null!;

    [Obsolete("Old F# Dashboard")]
    public DbSet<Dashboard> DashboardsV1 { get; set; } = null!;

    [Obsolete("Old F# Dashboard")]
    public DbSet<Permission> PermissionsV1 { get; set; } = null!;

    public DbSet<DashboardCategoryV2> DashboardCategories { get; set; } = null!;

    public DbSet<DashboardV2> Dashboards { get; set; } = null!;

    public DbSet<CategoryPermission> CategoryPermissions { get; set; } = null!;

    public DbSet<DashboardPermission> DashboardPermissions { get; set; } = null!;

    public DbSet<UserData> UserDatas { get; set; } = null!;

    public DbSet<ExternalProcess> ExternalProcesses { get; set; } = null!;

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        base.OnConfiguring(optionsBuilder);
        // UseExceptionProcessor comes from EntityFramework.Exceptions. It turns SQL Server errors
        // such as unique or foreign-key violations into typed exceptions when changes are saved.
        optionsBuilder.UseExceptionProcessor();
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Apply da IEntityTypeConfiguration<T> tipos a partir desse assembly se definidos
        modelBuilder.ApplyConfigurationsFromAssembly(typeof(DashboardCategoryV2Configuration).Assembly);
    }
}
