/*
 * Sets up and migrates the service's startup data. It creates the fixed dashboard categories,
 * dashboards and per-role permissions, and patches settings on existing dashboard rows. It also
 * migrates the RMP database schema, fills unset folder paths and deploys default notification
 * sounds. Each public entry point opens its own DI scope and resolves its database contexts from
 * it; most run their work inside TransactionContextAsync or ErrorHandlerContextAsync from
 * InfrastructureBase. Steps are chained with ErrorOr's ThenAsync, so the first step that returns
 * errors skips every later step in that chain and those errors become the result. Seeding is
 * get-or-create by the fixed UniqueId values in KnownDashboardTypes, and setting writes skip keys
 * already present, so repeating a run adds only missing rows and keys.
 */
using System.Data.Common;
using ErrorOr;
using EntityFrameworkCore.Exceptions.SqlServer;
using EntityFrameworkCore.Exceptions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using LanriNor.Mobile.Service.Application.Repositories;
using LanriNor.Mobile.Service.Application.Services;
using LanriNor.Mobile.Service.Infrastructure.Extensions;
using LanriNor.Mobile.Service.Infrastructure.Persistence;
using LanriNor.Mobile.Shared;
using LanriNor.Mobile.Shared.Domain.Dtos.Dashboard.V2;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Entities.Web.DashboardVer2;
using LanriNor.Mobile.Shared.Domain.Localizations;
using LanriNor.Mobile.Shared.Domain.Models;
using LanriNor.Mobile.Shared.Domain.Models.DashboardV2;
using LanriNor.Mobile.Shared.Domain.Notifications;
using LanriNor.Mobile.Shared.Settings;

using DataPath = LanriNor.Mobile.Shared.Domain.Entities.Data.DataPath;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

/// <summary>
/// The primary constructor's logger goes to InfrastructureBase, which supplies the Logger property
/// and the TransactionContextAsync and ErrorHandlerContextAsync wrappers used below; the other two
/// parameters are copied into fields.
/// </summary>
internal class InitializationService(
    ILogger<InitializationService> logger,
    IServiceProvider serviceProvider,
    IEfCoreMigrationService migrationService) : InfrastructureBase(logger), IInitializationService
{
    /// <summary>
    /// Root provider. Every method that touches a database creates a child scope from it, so the
    /// scoped contexts and repositories it resolves are disposed when that method finishes.
    /// ConfigureFolderPathDefaultsAsync reads its options straight from this root provider.
    /// </summary>
    private readonly IServiceProvider _serviceProvider = serviceProvider;
    /// <summary>
    /// Used only by CopyLegacyMigrationTableAsync and CreateLegacyMigrationTableAsync, which hand
    /// it the raw connection of the RMP context rather than the context itself.
    /// </summary>
    private readonly IEfCoreMigrationService _migrationService = migrationService;
    /// <summary>
    /// Audit user name passed to every repository create call during dashboard and permission
    /// seeding.
    /// </summary>
    private const string CREATOR_USER = "system";
    /// <summary>
    /// Shared text colour for the selected state of every category, so all five SELECTED_FORECOLOR
    /// constants below resolve to this one value.
    /// </summary>
    private const string COLOR_WHITE = "#ffffffff";

    #region Constants

    /// <summary>
    /// Each category has a pair of constants: the DEFAULT colour is written as both ForeColor and
    /// SelectedBackColor, and the SELECTED_FORECOLOR is written as SelectedForeColor. Seeding and
    /// WriteColorsForDashboardItemsAsync both read these constants, so a change here affects new
    /// and migrated rows alike.
    /// </summary>
    private const string TOOL_DEFAULT_COLOR = "#3761a0ff";
    private const string TOOL_SELECTED_FORECOLOR = COLOR_WHITE;

    private const string CNC_ARCHIVE_DEFAULT_COLOR = "#007f82ff";
    private const string CNC_ARCHIVE_SELECTED_FORECOLOR = COLOR_WHITE;

    private const string PROCESS_MANAGER_DEFAULT_COLOR = "#a26936ff";
    private const string PROCESS_MANAGER_SELECTED_FORECOLOR = COLOR_WHITE;

    private const string LOGISTICS_DEFAULT_COLOR = "#c91517ff";
    private const string LOGISTICS_SELECTED_FORECOLOR = COLOR_WHITE;

    /// <summary>
    /// A named colour rather than a hex value. WriteColorsForDashboardItemsAsync only writes the
    /// Tool, CncArchive, ProcessManager and Logistics categories, so this value reaches the Admin
    /// category only when that category is first created by seeding.
    /// </summary>
    private const string ADMINISTRATION_DEFAULT_COLOR = "black";
    private const string ADMINISTRATION_SELECTED_FORECOLOR = COLOR_WHITE;

    #endregion

    #region KnownDashboardRmpConfiguration

    /// <summary>
    /// Initializes RMP dashboard categories, dashboards, and permissions.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    public async Task<ErrorOr<Success>> InitializeDashboardsAsync(CancellationToken cancellationToken = default)
    {
        // Both contexts and both repositories come from this one scope. Because these are using
        // declarations in an async method, disposal waits until the awaited transaction below has
        // completed.
        using var scope = _serviceProvider.CreateScope();
        using var dataDbContext = scope.ServiceProvider.GetRequiredService<WTDataDbContext>();
        using var rmpDbContext = scope.ServiceProvider.GetRequiredService<WTRmpDbContext>();
        // The transaction wrapper is bound to rmpDbContext only. The role list that
        // CreatePermissionsAsync reads from dataDbContext is queried outside that transaction.
        return await TransactionContextAsync<Success>(
            rmpDbContext,
            async () =>
            {
                if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("Starting RMP dashboard setup...");
                // Translations is used through its type name, so Culture is a static setting.
                // Pinning it to en-US makes the Translations.* display names stored with newly
                // created categories and dashboards English. The setting also stays in force for
                // every later Translations lookup in the process.
                Translations.Culture = new System.Globalization.CultureInfo("en-US");

                // Resolved from the same scope as the contexts above, so any scoped services these
                // repositories depend on are the same instances.
                var dashboardRepository = scope.ServiceProvider.GetRequiredService<IDashboardRepositoryV2>();
                var permissionRepository = scope.ServiceProvider.GetRequiredService<IPermissionRepository>();

                // The categories are created in the same order as the display order values they
                // pass (0 to 4). Any error stops the rest of the chain, including the final rights
                // correction. CorrectSecurityRightForDashboards runs last so it also adjusts the
                // Admin-level permissions just created by CreatePermissionsAsync.
                var result = await CreateToolCategoryAsync(dataDbContext, permissionRepository, dashboardRepository, cancellationToken)
                .ThenAsync(async _ => await CreateCncArchiveCategoryAsync(dataDbContext, permissionRepository, dashboardRepository, cancellationToken))
                .ThenAsync(async _ => await CreateProcessManagerCategoryAsync(dataDbContext, permissionRepository, dashboardRepository, cancellationToken))
                .ThenAsync(async _ => await CreateLogisticsCategoryAsync(dataDbContext, permissionRepository, dashboardRepository, cancellationToken))
                .ThenAsync(async _ => await CreateAdministrationCategoryAsync(dataDbContext, permissionRepository, dashboardRepository, cancellationToken))
                        .ThenAsync(async _ => await CorrectSecurityRightForDashboards(rmpDbContext, dataDbContext, cancellationToken))
                        .ThenDo(_ =>
                        {
                            // Reached only when every step in the chain succeeded.
                            if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("RMP dashboard setup finished");
                        })
                        .Else(errors =>
                        {
                            // Else runs only when some step returned errors. Each error
                            // description is logged separately so that every failure in the list
                            // is visible, not just the first.
                            if (Logger.IsEnabled(LogLevel.Critical)) Logger.LogCritical("RMP dashboard setup failed");
                            if (Logger.IsEnabled(LogLevel.Error))
                            {
                                foreach (var error in errors)
                                    Logger.LogError("Error: {Error}", error.Description);
                            }

                            // Returning the same errors keeps result in the error state; this Else
                            // only logs and does not recover.
                            return errors;
                        });

                // The ErrorOr value is handed back to TransactionContextAsync, which receives
                // either Success or the collected errors.
                return result;
            }, cancellationToken);
    }

    /// <summary>
    /// Builds the Tool category with three dashboards and passes it to the shared get-or-create
    /// routine. Everything specific to the category lives in the CategoryData literal.
    /// </summary>
    private static async Task<ErrorOr<Success>> CreateToolCategoryAsync(WTDataDbContext dataDbContext,
        IPermissionRepository permissionRepository, IDashboardRepositoryV2 dashboardRepository,
        CancellationToken cancellationToken)
        {
            // Argument order follows the CategoryData record: UniqueId, display name, description
            // (null here), category order 0, the dashboard list, then category settings. In each
            // DashboardData, the number after the null is its order within the category, counted
            // from 0. The TranslationId strings must match those written by
            // WriteLocalizationIdentifierForDashboardItemsAsync, because that method fills the
            // same keys on databases seeded before the key existed.
            return await CheckCategoryExistsAsync(new CategoryData(
                KnownDashboardTypes.Guid_Category_Tool,
                Translations.DashboardCategory_Tool,
                null,
                0,
                [
                    new DashboardData(KnownDashboardTypes.Guid_Tool_Components, "components", Translations.Dashboard_Tool_Components,
                        null, 0, [new ConfigurationSetting("TranslationId", "Dashboard.Tool.Components")]),
                    new DashboardData(KnownDashboardTypes.Guid_Tool_ToolAssemblies, "toolassemblies", Translations.Dashboard_Tool_ToolAssemblies,
                        null, 1, [new ConfigurationSetting("TranslationId", "Dashboard.Tool.ToolAssemblies")]),
                    new DashboardData(KnownDashboardTypes.Guid_Tool_ToolLists, "toollists", Translations.Dashboard_Tool_ToolLists,
                        null, 2, [new ConfigurationSetting("TranslationId", "Dashboard.Tool.ToolLists")])
                ],
                [
                    new ConfigurationSetting("TranslationId", "DashboardCategory.Tool"),
                    new ConfigurationSetting("ForeColor", TOOL_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedBackColor", TOOL_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedForeColor", TOOL_SELECTED_FORECOLOR)
                ]),
                dataDbContext,
                permissionRepository,
                dashboardRepository,
                cancellationToken);
        }

        /// <summary>
        /// Same pattern as CreateToolCategoryAsync, with category order 1 and a single dashboard.
        /// </summary>
        private static async Task<ErrorOr<Success>> CreateCncArchiveCategoryAsync(WTDataDbContext dataDbContext,
            IPermissionRepository permissionRepository, IDashboardRepositoryV2 dashboardRepository,
            CancellationToken cancellationToken)
        {
            // The one dashboard takes order 0 within this category. The category reuses one colour
            // for ForeColor and SelectedBackColor, and the shared white for SelectedForeColor.
            return await CheckCategoryExistsAsync(new CategoryData(
                KnownDashboardTypes.Guid_Category_CncArchive,
                Translations.DashboardCategory_CncArchive,
                null,
                1,
                [
                    new DashboardData(KnownDashboardTypes.Guid_CncArchive_NcFolders, "ncfolders", Translations.Dashboard_CncArchive_NcFolders,
                        null, 0, [new ConfigurationSetting("TranslationId", "Dashboard.CncArchive.NcFolders")])
                ],
                [
                    new ConfigurationSetting("TranslationId", "DashboardCategory.CncArchive"),
                    new ConfigurationSetting("ForeColor", CNC_ARCHIVE_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedBackColor", CNC_ARCHIVE_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedForeColor", CNC_ARCHIVE_SELECTED_FORECOLOR)
                ]),
                dataDbContext,
                permissionRepository,
                dashboardRepository,
                cancellationToken);
        }

        /// <summary>
        /// Same pattern with category order 2 and four dashboards.
        /// </summary>
        private static async Task<ErrorOr<Success>> CreateProcessManagerCategoryAsync(WTDataDbContext dataDbContext,
            IPermissionRepository permissionRepository, IDashboardRepositoryV2 dashboardRepository,
            CancellationToken cancellationToken)
        {
            // Dashboard orders run 0 to 3 in list order. Note that the route segment "duplos"
            // differs from the DuploTransfers name used in the TranslationId.
            return await CheckCategoryExistsAsync(new CategoryData(
                KnownDashboardTypes.Guid_Category_ProcessManager,
                Translations.DashboardCategory_ProcessManager,
                null,
                2,
                [
                    new DashboardData(KnownDashboardTypes.Guid_ProcessManager_Jobs, "jobs", Translations.Dashboard_ProcessManager_Jobs,
                        null, 0, [new ConfigurationSetting("TranslationId", "Dashboard.ProcessManager.Jobs")]),
                    new DashboardData(KnownDashboardTypes.Guid_ProcessManager_Duplicates, "duplicates",
                        Translations.Dashboard_ProcessManager_Duplicates, null, 1,
                        [new ConfigurationSetting("TranslationId", "Dashboard.ProcessManager.Duplicates")]),
                    new DashboardData(KnownDashboardTypes.Guid_ProcessManager_DuploTransfers, "duplos",
                        Translations.Dashboard_ProcessManager_DuploTransfers, null, 2,
                        [new ConfigurationSetting("TranslationId", "Dashboard.ProcessManager.DuploTransfers")]),
                    new DashboardData(KnownDashboardTypes.Guid_ProcessManager_TextId, "textid",
                        Translations.Dashboard_ProcessManager_TextId, null, 3,
                        [new ConfigurationSetting("TranslationId", "Dashboard.ProcessManager.TextId")])
                ],
                [
                    new ConfigurationSetting("TranslationId", "DashboardCategory.ProcessManager"),
                    new ConfigurationSetting("ForeColor", PROCESS_MANAGER_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedBackColor", PROCESS_MANAGER_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedForeColor", PROCESS_MANAGER_SELECTED_FORECOLOR)
                ]),
                dataDbContext,
                permissionRepository,
                dashboardRepository,
                cancellationToken);
        }

        /// <summary>
        /// Same pattern with category order 3 and seven dashboards.
        /// </summary>
        private static async Task<ErrorOr<Success>> CreateLogisticsCategoryAsync(WTDataDbContext dataDbContext,
            IPermissionRepository permissionRepository, IDashboardRepositoryV2 dashboardRepository,
            CancellationToken cancellationToken)
        {
            // NewRequests and Settings take orders 5 and 6 here.
            // WriteLogisticsDashboardChangesAsync writes the same two values onto existing rows,
            // so changing either order needs the same change there.
            return await CheckCategoryExistsAsync(new CategoryData(
                KnownDashboardTypes.Guid_Category_Logistics,
                Translations.DashboardCategory_Logistics,
                null,
                3,
                [
                    new DashboardData(KnownDashboardTypes.Guid_Logistics_ToolRequestor, "toolrequestor",
                        Translations.Dashboard_Logistics_ToolRequestor, null, 0,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Logistics.ToolRequestor")]),
                    new DashboardData(KnownDashboardTypes.Guid_Logistics_SmartBooker, "smartbooker",
                        Translations.Dashboard_Logistics_SmartBooker, null, 1,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Logistics.SmartBooker")]),
                    new DashboardData(KnownDashboardTypes.Guid_Logistics_ErrorBookings, "errorbookings",
                        Translations.Dashboard_Logistics_ErrorBookings, null, 2,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Logistics.ErrorBookings")]),
                    new DashboardData(KnownDashboardTypes.Guid_Logistics_BookingAnalysis, "bookinganalysis",
                        Translations.Dashboard_Logistics_BookingAnalysis, null, 3,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Logistics.BookingAnalysis")]),
                    new DashboardData(KnownDashboardTypes.Guid_Logistics_Transactions, "transactions",
                        Translations.Dashboard_Logistics_Transactions, null, 4,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Logistics.Transactions")]),
                    new DashboardData(KnownDashboardTypes.Guid_Logistics_NewRequests, "newrequests",
                        Translations.Dashboard_Logistics_NewRequests, null, 5,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Logistics.NewRequests")]),
                    new DashboardData(KnownDashboardTypes.Guid_Logistics_Settings, "logisticsettings",
                        Translations.Dashboard_Logistics_Settings, null, 6,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Logistics.Settings")])
                ],
                [
                    new ConfigurationSetting("TranslationId", "DashboardCategory.Logistics"),
                    new ConfigurationSetting("ForeColor", LOGISTICS_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedBackColor", LOGISTICS_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedForeColor", LOGISTICS_SELECTED_FORECOLOR)
                ]),
                dataDbContext,
                permissionRepository,
                dashboardRepository,
                cancellationToken);
        }
        /// <summary>
        /// Same pattern with category order 4. This is the only category created with a
        /// description, and its dashboards carry an extra IconClass setting.
        /// </summary>
        private static async Task<ErrorOr<Success>> CreateAdministrationCategoryAsync(WTDataDbContext dataDbContext,
            IPermissionRepository permissionRepository, IDashboardRepositoryV2 dashboardRepository,
            CancellationToken cancellationToken)
        {
            // Besides TranslationId, each admin dashboard gets an IconClass setting; the other
            // categories' dashboards have only TranslationId. The Admin category's UniqueId is
            // also the one CorrectSecurityRightForDashboards uses to restrict access to the admin
            // role.
            return await CheckCategoryExistsAsync(new CategoryData(
                KnownDashboardTypes.Guid_Category_Admin,
                Translations.DashboardCategory_Administration,
                "This menu option is just for administration tasks.",
                4,
                [
                    new DashboardData(KnownDashboardTypes.Guid_Admin_Manage_Rights, "permission", Translations.Dashboard_Admin_ManageRights,
                        null, 0,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Admin.ManageRights"), new ConfigurationSetting("IconClass", "fa-solid fa-users")]),
                    new DashboardData(KnownDashboardTypes.Guid_Admin_Manage_Dashboard, "dashboardcategory", Translations.Dashboard_Admin_ManageDashboards,
                        null, 1,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Admin.ManageDashboards"), new ConfigurationSetting("IconClass", "fa-solid fa-table-cells")]),
                    new DashboardData(KnownDashboardTypes.Guid_Admin_Settings, "settings", Translations.Dashboard_Admin_Settings, null, 2,
                        [new ConfigurationSetting("TranslationId", "Dashboard.Admin.Settings"), new ConfigurationSetting("IconClass", "fa-solid fa-gear")]),
                ],
                [
                    new ConfigurationSetting("TranslationId", "DashboardCategory.Administration"),
                    new ConfigurationSetting("ForeColor", ADMINISTRATION_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedBackColor", ADMINISTRATION_DEFAULT_COLOR),
                    new ConfigurationSetting("SelectedForeColor", ADMINISTRATION_SELECTED_FORECOLOR)
                ]),
                dataDbContext,
                permissionRepository,
                dashboardRepository,
                cancellationToken);
        }

        /// <summary>
        /// Get-or-create for one category. First it looks the category up by UniqueId. Only if that
        /// returns errors does it create the category and read it back. A failure in either the
        /// create or the re-read is turned into null by Match. The category's dashboards are then
        /// ensured one by one, and finally permissions are added on the category itself. An
        /// existing category goes through the same dashboard and permission steps, so a rerun fills
        /// in dashboards or role permissions that are still missing.
        /// </summary>
        private static async Task<ErrorOr<Success>> CheckCategoryExistsAsync(CategoryData categoryData,
            WTDataDbContext dataDbContext, IPermissionRepository permissionRepository,
            IDashboardRepositoryV2 dashboardRepository, CancellationToken cancellationToken)
            => await dashboardRepository
            .GetCategoryByUniqueIdAsync(categoryData.UniqueId, cancellationToken)
            .ElseAsync(async errors => (await dashboardRepository.CreateCategoryAsync(CREATOR_USER, categoryData.ToDto(), cancellationToken)
            .ThenAsync(async _ => await dashboardRepository.GetCategoryByUniqueIdAsync(categoryData.UniqueId, cancellationToken)))
            .Match(category => category, _ => null!))
            .ThenAsync(async category =>
            {
                // Null here means the create or re-read failed. Match discarded the original
                // errors, so this generic failure carrying the UniqueId is what the caller sees.
                if (category is null)
                    return (ErrorOr<DashboardCategoryDto>)Error.Failure(
                        "General.Failure",
                        $"Failed to create or retrieve category with UniqueId {categoryData.UniqueId}.");

                // Dashboards are handled in list order, and the first one that fails ends the loop
                // and returns its errors. Dashboards earlier in the list stay processed, and the
                // category's own permissions are not written.
                foreach (var dashboardData in categoryData.Dashboards)
                {
                    // category.Id is the database key of the found or created row. New dashboards
                    // are attached to it, while dashboards that already exist keep whatever
                    // category they have.
                    var result = await CheckDashboardExistsAsync(category.Id, dashboardData, dataDbContext, permissionRepository, dashboardRepository, cancellationToken);
                    if (result.IsError)
                        return (ErrorOr<DashboardCategoryDto>)result.Errors;
                }

                // The category is passed on to the next ThenAsync so its Id can be used for the
                // category-level permissions.
                return ErrorOrFactory.From(category);
            })
            .ThenAsync(async existingCategory => await CreatePermissionsAsync(existingCategory.Id, DashboardTypes.Category, dataDbContext, permissionRepository, cancellationToken));

        /// <summary>
        /// Dashboard counterpart of CheckCategoryExistsAsync: look up by UniqueId; on any error,
        /// create the dashboard with DashboardCategoryId set through a with-expression on the DTO,
        /// then re-read it. Permissions are added in both the found and the created case.
        /// </summary>
        private static async Task<ErrorOr<Success>> CheckDashboardExistsAsync(int categoryId, DashboardData dashboardData, WTDataDbContext dataDbContext,
            IPermissionRepository permissionRepository, IDashboardRepositoryV2 dashboardRepository, CancellationToken cancellationToken)
        {
            return await dashboardRepository.GetDashboardByUniqueIdAsync(dashboardData.UniqueId, cancellationToken)
                .ElseAsync(async errors =>
                    (await dashboardRepository.CreateDashboardAsync(CREATOR_USER, dashboardData.ToDto() with { DashboardCategoryId = categoryId },
                        cancellationToken)
                        .ThenAsync(async _ =>
                            await dashboardRepository.GetDashboardByUniqueIdAsync(dashboardData.UniqueId, cancellationToken)))
                    .Match(dashboard => dashboard, _ => null!))
                .ThenAsync(async dashboard =>
                {
                    // As in the category routine, null stands for a failed create or re-read. The
                    // original repository errors are lost at this point.
                    if (dashboard is null)
                        return (ErrorOr<Success>)Error.Failure(
                            "General.Failure",
                            $"Failed to create or retrieve dashboard with UniqueId {dashboardData.UniqueId}.");

                    // The dashboard's database Id, not its UniqueId, is the key the permission
                    // rows refer to.
                    return await CreatePermissionsAsync(dashboard.Id, DashboardTypes.Dashboard, dataDbContext, permissionRepository, cancellationToken);
                });
        }

        /// <summary>
        /// Ensures that every role in the data database's AppUserRoles has a permission row for the
        /// given category or dashboard; dashboardType decides which foreign key the row uses. With
        /// no roles, nothing is written and Success is returned.
        /// </summary>
        private static async Task<ErrorOr<Success>> CreatePermissionsAsync(int id, DashboardTypes dashboardType, WTDataDbContext dataDbContext,
            IPermissionRepository permissionRepository, CancellationToken cancellationToken)
        {
            // Only the role ids are selected, and the query is enumerated directly by this foreach
            // while the permission calls inside it are awaited.
            foreach (var roleId in dataDbContext.AppUserRoles.Select(role => role.UserRoleId))
            {
                var checkExistsResult =
                    await permissionRepository.IsPermissionExistAsync(id, roleId, dashboardType, cancellationToken);
                // Any error from the existence check is treated as "no permission yet" and leads
                // to a create. A check that returns success skips the role, whatever right it
                // currently has.
                if (checkExistsResult.IsError)
                {
                    // Exactly one of the two ids is set: for a category with id 7,
                    // DashboardCategoryId is 7 and DashboardId is null, and for a dashboard it is
                    // the other way round. The right starts at Admin here; when called from
                    // InitializeDashboardsAsync, it is lowered later in the same chain.
                    var result = await permissionRepository.CreateOrUpdateAsync(CREATOR_USER,
                        new PermissionDto()
                        {
                            RoleId = roleId,
                            DashboardCategoryId = dashboardType == DashboardTypes.Category ? id : null,
                            DashboardId = dashboardType == DashboardTypes.Dashboard ? id : null,
                            Right = DashboardRights.Admin
                        }, cancellationToken);

                    // The first failing write stops the loop, so roles later in the list get no
                    // row in this run.
                    if (result.IsError)
                        return result;
                }
            }

            // Reached when every role either already had a row or was given one.
            return Result.Success;
        }
        /// <summary>
        /// Lowers permissions after seeding using set-based ExecuteUpdateAsync statements, which
        /// run directly in the database without loading entities. Example: a non-admin role seeded
        /// with Admin on the Admin category is first set to Read by step 1, and then to Off by step
        /// 3.
        /// </summary>
        private static async Task<ErrorOr<Success>> CorrectSecurityRightForDashboards(WTRmpDbContext rmpDbContext, WTDataDbContext dataDbContext,
            CancellationToken cancellationToken)
        {
            // 1. Update CategoryPermissions: all rights > 1 → Read (1)
            await rmpDbContext.CategoryPermissions
                .Where(cp => (int)cp.Right > 1)
                .ExecuteUpdateAsync(setters => setters.SetProperty(d => d.Right, DashboardRights.Read), cancellationToken);

            // 2. Update DashboardPermissions: all rights > 1 → Read (1)
            await rmpDbContext.DashboardPermissions
                .Where(dp => (int)dp.Right > 1)
                .ExecuteUpdateAsync(setters => setters.SetProperty(d => d.Right, DashboardRights.Read), cancellationToken);

            // 3. Under UniqueId = KnownDashboardTypes.Guid_Category_Admin, all permissions must be 0, except of Role = Admins = 1
            var adminRole = await dataDbContext.AppUserRoles.FirstOrDefaultAsync(x => x.UserRole.ToLower() == SysConsts.AdminRole, cancellationToken);
            // When no role matches SysConsts.AdminRole after lowercasing the stored name, step 3
            // is skipped and non-admin roles keep Read on the admin category. Only category
            // permission rows are changed here, so dashboard rows inside the admin category keep
            // the Read set by step 2. Rows already at Off or below are not matched, because the
            // filter requires a right of exactly 1.
            if (adminRole != null)
                await rmpDbContext.CategoryPermissions
                    .Where(cp => (int)cp.Right == 1 && cp.RoleId != adminRole.UserRoleId &&
                        cp.DashboardCategory.UniqueId == KnownDashboardTypes.Guid_Category_Admin)
                    .ExecuteUpdateAsync(setters => setters.SetProperty(d => d.Right, DashboardRights.Off), cancellationToken);

            // The statements return affected row counts; these are not checked, so zero matching
            // rows still counts as success.
            return Result.Success;
        }
    #endregion

    /// <summary>
    /// Applies data migrations and updates existing RMP dashboard configuration.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token.</param>
    public async Task<ErrorOr<Success>> DoDataMigrationsAsync(CancellationToken cancellationToken = default)
    {
        // Runs four independent migrations in a fixed order, each with its own scope and
        // transaction. An error from one step skips the steps after it. Method groups returning
        // Task are passed directly, so no extra async lambdas are needed here.
        return await WriteLocalizationIdentifierForDashboardItemsAsync(cancellationToken)
            .ThenAsync(_ => WriteColorsForDashboardItemsAsync(cancellationToken))
            .ThenAsync(_ => WriteAdminMenuKeyForDashboardItemsAsync(cancellationToken))
            .ThenAsync(_ => WriteLogisticsDashboardChangesAsync(cancellationToken));
    }
    /// <summary>
    /// Adds the three colour keys to the four coloured categories that may predate them. Because
    /// AddConfigurationSettingToCategoryAsync skips existing keys, colours a user has already
    /// changed are not overwritten.
    /// </summary>
    private async Task<ErrorOr<Success>> WriteColorsForDashboardItemsAsync(CancellationToken cancellationToken = default)
    {
        using var scope = _serviceProvider.CreateScope();
        using var rmpDbContext = scope.ServiceProvider.GetRequiredService<WTRmpDbContext>();
        return await TransactionContextAsync<Success>(rmpDbContext, async () =>
        {
            if (Logger.IsEnabled(LogLevel.Information))
                Logger.LogInformation("Starting dashboard color settings migration...");
            // Twelve writes, grouped by key: ForeColor for all four categories, then
            // SelectedForeColor, then SelectedBackColor. A category row missing from the database
            // fails its first lookup and stops every remaining write, including those for other
            // categories.
            var result =
            await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Tool, "ForeColor", TOOL_DEFAULT_COLOR, cancellationToken)
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_CncArchive, "ForeColor", CNC_ARCHIVE_DEFAULT_COLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_ProcessManager, "ForeColor", PROCESS_MANAGER_DEFAULT_COLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Logistics, "ForeColor", LOGISTICS_DEFAULT_COLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Tool, "SelectedForeColor", TOOL_SELECTED_FORECOLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_CncArchive, "SelectedForeColor", CNC_ARCHIVE_SELECTED_FORECOLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_ProcessManager, "SelectedForeColor", PROCESS_MANAGER_SELECTED_FORECOLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Logistics, "SelectedForeColor", LOGISTICS_SELECTED_FORECOLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Tool, "SelectedBackColor", TOOL_DEFAULT_COLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_CncArchive, "SelectedBackColor", CNC_ARCHIVE_DEFAULT_COLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_ProcessManager, "SelectedBackColor", PROCESS_MANAGER_DEFAULT_COLOR, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Logistics, "SelectedBackColor", LOGISTICS_DEFAULT_COLOR, cancellationToken))
            .ThenDo(_ =>
            {
                if (Logger.IsEnabled(LogLevel.Information))
                    Logger.LogInformation("Dashboard color settings migration finished");
            })
            .Else(errors =>
            {
                // Same error logging as in InitializeDashboardsAsync: the errors are logged and
                // then returned unchanged, so the caller still receives the failure.
                if (Logger.IsEnabled(LogLevel.Critical))
                    Logger.LogCritical("Dashboard color settings migration failed");
                if (Logger.IsEnabled(LogLevel.Error))
                {
                    foreach (var error in errors)
                        Logger.LogError("Error: {Error}", error.Description);
                }
                return errors;
            });
            return result;
        }, cancellationToken);
    }
    /// <summary>
    /// Adds TranslationId and Icon keys to the four main categories, the AdminMenu and Icon keys to
    /// the Admin category, and a TranslationId to each of the fourteen seeded dashboards. The
    /// TranslationId values repeat those used in the seeding methods above, so that rows created
    /// before these keys existed get the same identifiers as fresh ones.
    /// </summary>
    private async Task<ErrorOr<Success>> WriteLocalizationIdentifierForDashboardItemsAsync(CancellationToken cancellationToken = default)
    {
        using var scope = _serviceProvider.CreateScope();
        using var rmpDbContext = scope.ServiceProvider.GetRequiredService<WTRmpDbContext>();
        return await TransactionContextAsync<Success>(rmpDbContext, async () =>
        {
            if (Logger.IsEnabled(LogLevel.Information))
                Logger.LogInformation("Starting dashboard localization identifiers migration...");

            // Categories are written first, then dashboards in the order listed. Any dashboard or
            // category missing from the database ends the chain with errors at that point. There
            // is no Else branch in this chain, so an error is returned without being logged here.
            var result =
            await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Tool, "TranslationId", "DashboardCategory.Tool", cancellationToken)
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Tool, "Icon", "./_content/LanriNor.Mobile.Client.UI/img/nav/tooling.ico", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_CncArchive, "TranslationId", "DashboardCategory.CncArchive", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_CncArchive, "Icon", "./_content/LanriNor.Mobile.Client.UI/img/nav/cnc.ico", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_ProcessManager, "TranslationId", "DashboardCategory.ProcessManager", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_ProcessManager, "Icon", "./_content/LanriNor.Mobile.Client.UI/img/nav/process.ico", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Logistics, "TranslationId", "DashboardCategory.Logistics", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Logistics, "Icon", "./_content/LanriNor.Mobile.Client.UI/img/nav/logistics.ico", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Admin, "AdminMenu", bool.TrueString, cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Admin, "Icon", "./_content/LanriNor.Mobile.Client.UI/img/nav/general.ico", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Tool_Components, "TranslationId", "Dashboard.Tool.Components", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Tool_ToolAssemblies, "TranslationId", "Dashboard.Tool.ToolAssemblies", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Tool_ToolLists, "TranslationId", "Dashboard.Tool.ToolLists", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_CncArchive_NcFolders, "TranslationId", "Dashboard.CncArchive.NcFolders", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_ProcessManager_Jobs, "TranslationId", "Dashboard.ProcessManager.Jobs", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_ProcessManager_Duplicates, "TranslationId", "Dashboard.ProcessManager.Duplicates", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_ProcessManager_DuploTransfers, "TranslationId", "Dashboard.ProcessManager.DuploTransfers", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_ProcessManager_TextId, "TranslationId", "Dashboard.ProcessManager.TextId", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Logistics_ToolRequestor, "TranslationId", "Dashboard.Logistics.ToolRequestor", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Logistics_SmartBooker, "TranslationId", "Dashboard.Logistics.SmartBooker", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Logistics_ErrorBookings, "TranslationId", "Dashboard.Logistics.ErrorBookings", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Logistics_BookingAnalysis, "TranslationId", "Dashboard.Logistics.BookingAnalysis", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Logistics_Transactions, "TranslationId", "Dashboard.Logistics.Transactions", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Logistics_Settings, "TranslationId", "Dashboard.Logistics.Settings", cancellationToken))
            .ThenAsync(async _ => await AddConfigurationSettingToDashboardAsync(rmpDbContext, KnownDashboardTypes.Guid_Logistics_NewRequests, "TranslationId", "Dashboard.Logistics.NewRequests", cancellationToken))
            .ThenDo(_ =>
            {
                // Runs only when all twenty-four setting writes succeeded.
                if (Logger.IsEnabled(LogLevel.Information))
                    Logger.LogInformation("Dashboard localization identifier migration finished");
            });

            return result;
        }, cancellationToken);
    }

    /// <summary>
    /// Writes AdminMenu key on the RMP dashboard category(Admin).
    /// </summary>
    /// <param name="cancellationToken"></param>
    private async Task<ErrorOr<Success>> WriteAdminMenuKeyForDashboardItemsAsync(CancellationToken cancellationToken = default)
    {
        // Ensures the Admin category carries AdminMenu = "True" (bool.TrueString), using its own
        // scope and transaction.
        using var scope = _serviceProvider.CreateScope();
        using var rmpDbContext = scope.ServiceProvider.GetRequiredService<WTRmpDbContext>();
        return await TransactionContextAsync(rmpDbContext, async () =>
        {
            if (Logger.IsEnabled(LogLevel.Information))
                Logger.LogInformation("Starting admin menu key migration...");
            // WriteLocalizationIdentifierForDashboardItemsAsync runs earlier and already adds this
            // key, so in the usual order this call finds the key and saves nothing. It still
            // returns errors if the Admin category row does not exist.
            var result = await AddConfigurationSettingToCategoryAsync(rmpDbContext, KnownDashboardTypes.Guid_Category_Admin, "AdminMenu", bool.TrueString, cancellationToken)
            .ThenDo(_ =>
            {
                if (Logger.IsEnabled(LogLevel.Information))
                    Logger.LogInformation("Dashboard admin menu key migration finished");
            });

            return result;
        }, cancellationToken);
    }
    /// <summary>
    /// Sets the display order of two Logistics dashboards on existing databases so they match the 5
    /// and 6 used when seeding. Unlike the setting writes, this overwrites the value on every run.
    /// </summary>
    private async Task<ErrorOr<Success>> WriteLogisticsDashboardChangesAsync(CancellationToken cancellationToken = default)
    {
        using var scope = _serviceProvider.CreateScope();
        using var rmpDbContext = scope.ServiceProvider.GetRequiredService<WTRmpDbContext>();
        return await TransactionContextAsync(rmpDbContext, async () =>
        {
            if (Logger.IsEnabled(LogLevel.Information))
                Logger.LogInformation("Starting admin menu key migration...");
            var dashboardRepository = scope.ServiceProvider.GetRequiredService<IDashboardRepositoryV2>();
            // A missing dashboard makes the lookup return errors, which skips every later step,
            // including the second dashboard.
            var result = await dashboardRepository.GetDashboardByUniqueIdAsync(KnownDashboardTypes.Guid_Logistics_NewRequests, cancellationToken)
            .ThenAsync(async dashboard =>
                {
                    // The lambda has no awaits and just sets the field on the DTO returned by the
                    // repository; ThenAsync passes the changed DTO on to the update step.
                    dashboard.DisplayOrder = 5;
                    return dashboard;
                })
            .ThenAsync(async dashboard =>
                {
                    // The value returned by UpdateDashboardAsync is not inspected; the step
                    // reports Success as soon as the call finishes without throwing.
                    await dashboardRepository.UpdateDashboardAsync("System", dashboard, cancellationToken);
                    return Result.Success;
                })
            .ThenAsync(_ => dashboardRepository.GetDashboardByUniqueIdAsync(KnownDashboardTypes.Guid_Logistics_Settings, cancellationToken))
            .ThenAsync(async dashboard =>
                {
                    // Same change for the Settings dashboard, which places it after NewRequests
                    // within the Logistics category.
                    dashboard.DisplayOrder = 6;
                    return dashboard;
                })
            .ThenAsync(async dashboard =>
                {
                    await dashboardRepository.UpdateDashboardAsync("System", dashboard, cancellationToken);
                    return Result.Success;
                });

            return result;
        }, cancellationToken);
    }

    /// <summary>
    /// Adds a configuration setting to the category if it doesn't already exist
    /// </summary>
    /// <param name="rmpDbContext"></param>
    /// <param name="uniqueId"></param>
    /// <param name="configKey"></param>
    /// <param name="configValue"></param>
    /// <param name="cancellationToken"></param>
    private static async Task<ErrorOr<Success>> AddConfigurationSettingToCategoryAsync(WTRmpDbContext rmpDbContext, Guid uniqueId, string configKey,
        string configValue, CancellationToken cancellationToken)
            => await rmpDbContext.DashboardCategories
            .FirstOrErrorAsync(x => x.UniqueId == uniqueId, cancellationToken, "AddConfigurationSettingToCategoryAsync")
            .ThenAsync(async dashboardCategory =>
            {
                // A null settings list becomes an empty list, so the Any check and Add below also
                // work on rows that never had settings.
                dashboardCategory.CustomSettings ??= [];
                // Keys are compared with ordinal, case-sensitive string equality, and an existing
                // key keeps its current value. Example: a category that already has ForeColor
                // "black" is left alone when asked to add ForeColor with the Tool colour.
                if (!dashboardCategory.CustomSettings.Any(s => s.Name == configKey))
                {
                    dashboardCategory.CustomSettings.Add(new ConfigurationSetting(configKey, configValue));
                    // Update marks the entity as Modified, so the next save writes it. Each added
                    // key is saved straight away, which means one database round trip per key that
                    // was missing.
                    rmpDbContext.DashboardCategories.Update(dashboardCategory);
                    await rmpDbContext.SaveChangesAsync(cancellationToken);
                }

                // Success is returned whether or not anything was added, so chains continue past
                // keys that already exist. The lambda runs only when the lookup found a category.
                return Result.Success;
            });

    /// <summary>
    /// Adds a configuration setting to the dashboard if it doesn't already exist
    /// </summary>
    /// <param name="rmpDbContext"></param>
    /// <param name="uniqueId"></param>
    /// <param name="configKey"></param>
    /// <param name="configValue"></param>
    /// <param name="cancellationToken"></param>
    private static async Task<ErrorOr<Success>> AddConfigurationSettingToDashboardAsync(WTRmpDbContext rmpDbContext, Guid uniqueId, string configKey,
        string configValue, CancellationToken cancellationToken)
            => await rmpDbContext.Dashboards
            .FirstOrErrorAsync(x => x.UniqueId == uniqueId, cancellationToken, "AddConfigurationSettingToDashboardAsync")
            .ThenAsync(async dashboard =>
            {
                // Same logic as the category version, applied to a Dashboards row looked up by its
                // UniqueId: a null settings list becomes empty, and a key that is already present
                // keeps its value.
                dashboard.CustomSettings ??= [];
                if (!dashboard.CustomSettings.Any(s => s.Name == configKey))
                {
                    dashboard.CustomSettings.Add(new ConfigurationSetting(configKey, configValue));
                    // Saved straight away so that each call leaves the database up to date, just
                    // like the category version.
                    rmpDbContext.Dashboards.Update(dashboard);
                    await rmpDbContext.SaveChangesAsync(cancellationToken);
                }

                return Result.Success;
            });

    /// <summary>
    /// Updates data migration history table to take into account Migrations found in the old 'EntityFramework' namespace
    /// </summary>
    /// <param name="cancellationToken"></param>
    public async Task<ErrorOr<Success>> MigrateRmpDatabaseSchemaAsync(CancellationToken cancellationToken = default) =>
        await ErrorHandlerContextAsync<Success>(async () =>
        {
            // Handles the legacy migration table on both sides of the EF Core migration: it is
            // copied before MigrateAsync, and CreateLegacyMigrationTable runs on the same
            // connection afterwards. Either helper returning errors ends the method before the
            // remaining steps.
            if (Logger.IsEnabled(LogLevel.Information))
                Logger.LogInformation("Starting RMP database schema migration...");
            using var scope = _serviceProvider.CreateScope();
            using var dbContext = scope.ServiceProvider.GetRequiredService<WTRmpDbContext>();
            // The connection belongs to dbContext and is shared by both helpers and MigrateAsync.
            // The helpers open it if needed, and EF Core reuses an already open connection and
            // leaves it open.
            using var connection = dbContext.Database.GetDbConnection();
            // Runs before MigrateAsync so that the migration history EF Core reads already
            // reflects the migrations recorded in the legacy table, as the summary above
            // describes.
            var copyResult = await CopyLegacyMigrationTableAsync(connection, cancellationToken);
            if (copyResult.IsError)
                return copyResult;
            // MigrateAsync is supported only by relational providers, so non-relational providers
            // skip the schema migration and go straight on to the table creation step.
            if (dbContext.Database.IsRelational())
                await dbContext.Database.MigrateAsync(cancellationToken);
            var createResult = await CreateLegacyMigrationTableAsync(connection, cancellationToken);
            if (createResult.IsError)
                return createResult;
            if (Logger.IsEnabled(LogLevel.Information))
                Logger.LogInformation("RMP database schema migration completed.");
            return Result.Success;
        });

    private async Task<ErrorOr<Success>> CopyLegacyMigrationTableAsync(DbConnection connection, CancellationToken cancellationToken = default) =>
        await ErrorHandlerContextAsync<Success>(async () =>
        {
            // Opening a connection that is already open throws, so the state is checked first.
            // After MigrateAsync, the connection may already be open for the second helper.
            if (connection.State != System.Data.ConnectionState.Open)
                await connection.OpenAsync(cancellationToken);
            // The migration service works synchronously on the open connection. Its ErrorOr result
            // is returned unchanged.
            return _migrationService.CopyLegacyMigrationTable(connection);
        });

    private async Task<ErrorOr<Success>> CreateLegacyMigrationTableAsync(DbConnection connection, CancellationToken cancellationToken = default) =>
        await ErrorHandlerContextAsync<Success>(async () =>
        {
            // Same guard as in the copy helper, for the case where this runs on a connection that
            // is still closed.
            if (connection.State != System.Data.ConnectionState.Open)
                await connection.OpenAsync(cancellationToken);
            return _migrationService.CreateLegacyMigrationTable(connection);
        });

    /// <summary>
    /// Sets default folder path values in UserFolders if they are not configured.
    /// Reads FileServerPath, DefUserReports and PresetDefs from the DataPaths table;
    /// derives the remaining folders from the file server path.
    /// </summary>
    public async Task<ErrorOr<Success>> ConfigureFolderPathDefaultsAsync(CancellationToken cancellationToken = default)
    {
        // IOptions<T>.Value is a single cached instance, so the assignments below change the
        // settings object that other consumers of IOptions<UserFolders> read.
        var userFolders = _serviceProvider.GetRequiredService<IOptions<UserFolders>>().Value;

        using var scope = _serviceProvider.CreateScope();
        using var dataDbContext = scope.ServiceProvider.GetRequiredService<WTDataDbContext>();

        // Resolve FileServerPath from DB first (as it is the base for others)
        var fileServerPath = UserFolders.FileServerDir = await GetDataPathValueByKey(dataDbContext, "FileServerPath", cancellationToken);

        // UserFolders.FileServerDir is static and is always replaced with the DataPaths value,
        // unlike the other folders, which keep a configured value. If the FileServerPath row is
        // missing, it becomes an empty string, and Path.Combine then yields relative paths such as
        // "UserReports".
        if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("FileServerPath: {FileServerPath}", fileServerPath);

        // Precedence: configured value, then the DefUserReports row, then the file server path
        // plus "UserReports". Example: if nothing is configured, the row is missing and
        // FileServerPath is D:\Files, the result is D:\Files\UserReports.
        userFolders.UserReportsDir = await ResolveFromDbOrFallbackAsync(dataDbContext, userFolders.UserReportsDir, "DefUserReports", Path.Combine(fileServerPath, "UserReports"), cancellationToken);
        if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("UserReportsDir: {UserReportsDir}", userFolders.UserReportsDir);

        // These two folders fall back to the file server directory itself rather than a subfolder,
        // and there is no DataPaths lookup for them.
        if (string.IsNullOrWhiteSpace(userFolders.Part3DDir))
            userFolders.Part3DDir = UserFolders.FileServerDir;
        if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("Part3DDir: {Part3DDir}", userFolders.Part3DDir);

        // Falls back to a "3D" subfolder of the file server directory, for example D:\Files\3D.
        if (string.IsNullOrWhiteSpace(userFolders.Tool3DDir))
            userFolders.Tool3DDir = Path.Combine(UserFolders.FileServerDir, "3D");
        if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("Tool3DDir: {Tool3DDir}", userFolders.Tool3DDir);

        if (string.IsNullOrWhiteSpace(userFolders.Catalogs))
            userFolders.Catalogs = UserFolders.FileServerDir;
        if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("Catalogs: {Catalogs}", userFolders.Catalogs);


        // Same precedence as UserReportsDir: a configured value, then the PresetDefs row, then the
        // file server path plus "Presetting".
        userFolders.PresettingDir = await ResolveFromDbOrFallbackAsync(dataDbContext, userFolders.PresettingDir, "PresetDefs", Path.Combine(fileServerPath, "Presetting"), cancellationToken);
        if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("PresettingDir: {PresettingDir}", userFolders.PresettingDir);

        // This fallback is built from the file server path, not from PresettingDir. Path.Combine
        // appends the backslash-separated text as it stands, so a value taken from PresetDefs does
        // not change this folder.
        if (string.IsNullOrWhiteSpace(userFolders.PresettingToolListDir))
            userFolders.PresettingToolListDir = Path.Combine(fileServerPath, @"Presetting\ToolList");
        if (Logger.IsEnabled(LogLevel.Information)) Logger.LogInformation("PresettingToolListDir: {PresettingToolListDir}", userFolders.PresettingToolListDir);

        // Missing folder values never cause an error here; they end up as fallbacks or empty
        // strings.
        return Result.Success;
    }

    /// <summary>
    /// Returns currentValue when it has text. Otherwise it returns the DataPaths value for dbKey,
    /// and uses fallback when that is missing or blank. The database is queried only when no value
    /// is configured.
    /// </summary>
    private static async Task<string> ResolveFromDbOrFallbackAsync(WTDataDbContext dbContext, string currentValue, string dbKey, string fallback,
        CancellationToken cancellationToken)
    {
        if (!string.IsNullOrWhiteSpace(currentValue))
            return currentValue;

        var dbValue = await GetDataPathValueByKey(dbContext, dbKey, cancellationToken);
        // A row that exists but holds only whitespace counts as missing, so the fallback is used.
        return string.IsNullOrWhiteSpace(dbValue) ? fallback : dbValue;
    }

    private static async Task<string> GetDataPathValueByKey(WTDataDbContext dbContext, string key, CancellationToken cancellationToken = default)
    {
        // A read-only lookup without tracking. If several rows share the key, whichever row the
        // database returns first is used, since the query has no ordering.
        var dataPath = await dbContext.DataPaths
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.Dpname == key, cancellationToken);

        // A missing row becomes an empty string rather than null, which lets callers test it with
        // IsNullOrWhiteSpace.
        return dataPath is null ? string.Empty : dataPath.DataPathValue;
    }

    /// <summary>
    /// Deploys the embedded error, success and warning sounds via ISoundService
    /// for every notification kind that has no sound file yet.
    /// </summary>
    public async Task<ErrorOr<Success>> DeploySoundFilesAsync(CancellationToken cancellationToken = default)
    {
        using var scope = _serviceProvider.CreateScope();
        using var rmpDbContext = scope.ServiceProvider.GetRequiredService<WTRmpDbContext>();
        // Runs inside a transaction on rmpDbContext, although the writes themselves go through
        // ISoundService.
        return await TransactionContextAsync(rmpDbContext, async () =>
        {
            if (Logger.IsEnabled(LogLevel.Information))
                Logger.LogInformation("Deploying sound files...");

            var soundService = scope.ServiceProvider.GetRequiredService<ISoundService>();

            // Any error from the location lookup is taken to mean that no sound is stored for that
            // kind, and the embedded bytes are uploaded. A lookup that succeeds leaves the
            // existing file in place.
            async Task<ErrorOr<Success>> UploadSoundFile(NotificationKind kind, byte[] content) =>
                await soundService.GetSoundFileLocationAsync((int)kind, cancellationToken)
                    .Then(location => Result.Success)
                    .ElseAsync(async errors =>
                    {
                        // Each upload wraps the resource bytes in a new stream, which is disposed
                        // once the upload completes.
                        using var stream = new MemoryStream(content);
                        stream.Position = 0;
                        // The NotificationKind value cast to int is the key that both the lookup
                        // and the upload use. The created value returned by UploadAsync is reduced
                        // to Success.
                        return await soundService.UploadAsync((int)kind, "audio/mp3", stream, "System", cancellationToken)
                            .Then(created => Result.Success);
                    });

            // The three kinds are deployed in turn, and the first failure skips the rest. Kinds
            // that already have a sound are skipped without an upload, so a rerun only fills gaps.
            return await UploadSoundFile(NotificationKind.Error, Properties.Resources.Error)
                .ThenAsync(_ => UploadSoundFile(NotificationKind.Success, Properties.Resources.Success))
                .ThenAsync(_ => UploadSoundFile(NotificationKind.Warning, Properties.Resources.Warning));
        }, cancellationToken);
    }
}
