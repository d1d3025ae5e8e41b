/*
 * Exposes the application's database tables to Entity Framework Core and builds the model from
 * configuration classes in this assembly plus the extra mappings below. Before those mappings are
 * applied, the schema version is read once per process from the WTData table, using the static
 * ConnectionString, and cached in static fields. If that version is at most 9 and its second part
 * is below 5, a few Ncfolder and NcobjectsFile members are left out of the model. EF Core normally
 * builds the model once per context type and caches it, so ConnectionString must be set before the
 * first context is used for that check to have any effect.
 */
using EntityFramework.Exceptions.SqlServer;
using SqlServerStandIn;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.Data;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Service.Infrastructure.Persistence
{
    public class WTDataDbContext : DbContext
    {
        /// <summary>
        /// All provider and connection settings arrive through the options; OnConfiguring only adds
        /// exception translation on top of them.
        /// </summary>
        public WTDataDbContext(DbContextOptions<WTDataDbContext> options) : base(options) { }

        /// <summary>
        /// The null! initializers only silence nullable warnings, because DbContext assigns its
        /// DbSet properties when it is constructed.
        /// </summary>
        public virtual DbSet<Account> Accounts { get; set; } = null!;
        public virtual DbSet<AccountType> AccountTypes { get; set; } = null!;
        public virtual DbSet<Shared.Domain.Entities.Data.Action> Actions { get; set; } = null!;
        public virtual DbSet<ActionType> ActionTypes { get; set; } = null!;
        public virtual DbSet<Address> Addresses { get; set; } = null!;
        public virtual DbSet<AppRoleRightLink> AppRoleRightLinks { get; set; } = null!;
        public virtual DbSet<AppSetting> AppSettings { get; set; } = null!;
        public virtual DbSet<AppUser> AppUsers { get; set; } = null!;
        public virtual DbSet<AppUserRight> AppUserRights { get; set; } = null!;
        public virtual DbSet<AppUserRole> AppUserRoles { get; set; } = null!;
        public virtual DbSet<AppUserRoleLink> AppUserRoleLinks { get; set; } = null!;
        public virtual DbSet<AppUserSelection> AppUserSelections { get; set; } = null!;
        public virtual DbSet<AppUserSetting> AppUserSettings { get; set; } = null!;
        public virtual DbSet<Cam> Cams { get; set; } = null!;
        public virtual DbSet<Camtool> Camtools { get; set; } = null!;
        public virtual DbSet<Class> Classes { get; set; } = null!;
        public virtual DbSet<ClassGroups1> ClassGroups1s { get; set; } = null!;
        public virtual DbSet<ClassGroups2> ClassGroups2s { get; set; } = null!;
        public virtual DbSet<Commission> Commissions { get; set; } = null!;
        public virtual DbSet<CoolentType> CoolentTypes { get; set; } = null!;
        public virtual DbSet<CustomData> CustomData { get; set; } = null!;
        public virtual DbSet<CutData> CutData { get; set; } = null!;
        public virtual DbSet<DataPath> DataPaths { get; set; } = null!;
        public virtual DbSet<EntityLog> EntityLogs { get; set; } = null!;
        public virtual DbSet<Filter> Filters { get; set; } = null!;
        public virtual DbSet<FiltersOrder> FiltersOrders { get; set; } = null!;
        public virtual DbSet<Group> Groups { get; set; } = null!;
        public virtual DbSet<Job> Jobs { get; set; } = null!;
        public virtual DbSet<JobAddOn> JobAddOns { get; set; } = null!;
        public virtual DbSet<JobDuplo> JobDuplos { get; set; } = null!;
        public virtual DbSet<JobMaster> JobMasters { get; set; } = null!;
        public virtual DbSet<JobStatus> JobStatuses { get; set; } = null!;
        public virtual DbSet<JobStep> JobSteps { get; set; } = null!;
        public virtual DbSet<License> Licenses { get; set; } = null!;
        public virtual DbSet<Location> Locations { get; set; } = null!;
        public virtual DbSet<LocationPlace> LocationPlaces { get; set; } = null!;
        public virtual DbSet<LocationType> LocationTypes { get; set; } = null!;
        public virtual DbSet<Machine> Machines { get; set; } = null!;
        public virtual DbSet<Mask> Masks { get; set; } = null!;
        public virtual DbSet<MasksSub> MasksSubs { get; set; } = null!;
        public virtual DbSet<MatClass> MatClasses { get; set; } = null!;
        public virtual DbSet<MatGroups1> MatGroups1s { get; set; } = null!;
        public virtual DbSet<MatGroups2> MatGroups2s { get; set; } = null!;
        public virtual DbSet<MatchCode> MatchCodes { get; set; } = null!;
        public virtual DbSet<Material> Materials { get; set; } = null!;
        public virtual DbSet<Ncfolder> Ncfolders { get; set; } = null!;
        public virtual DbSet<NcfolderStati> NcfolderStatis { get; set; } = null!;
        public virtual DbSet<NcfoldersObjectsFile> NcfoldersObjectsFiles { get; set; } = null!;
        public virtual DbSet<Ncmachine> Ncmachines { get; set; } = null!;
        public virtual DbSet<NcmachineEditor> NcmachineEditors { get; set; } = null!;
        public virtual DbSet<NcmachinePath> NcmachinePaths { get; set; } = null!;
        public virtual DbSet<NcobjectType> NcobjectTypes { get; set; } = null!;
        public virtual DbSet<NcobjectTypeVerb> NcobjectTypeVerbs { get; set; } = null!;
        public virtual DbSet<NcobjectVerb> NcobjectVerbs { get; set; } = null!;
        public virtual DbSet<NcobjectsFile> NcobjectsFiles { get; set; } = null!;
        public virtual DbSet<Ncport> Ncports { get; set; } = null!;
        public virtual DbSet<NcroleFolderStati> NcroleFolderStatis { get; set; } = null!;
        public virtual DbSet<NcroleMachine> NcroleMachines { get; set; } = null!;
        public virtual DbSet<NcroleObjectType> NcroleObjectTypes { get; set; } = null!;
        public virtual DbSet<NcroleObjectTypeVerb> NcroleObjectTypeVerbs { get; set; } = null!;
        public virtual DbSet<NoteNcfolder> NoteNcfolders { get; set; } = null!;
        public virtual DbSet<NotePart> NoteParts { get; set; } = null!;
        public virtual DbSet<NoteTool> NoteTools { get; set; } = null!;
        public virtual DbSet<NoteToolList> NoteToolLists { get; set; } = null!;
        public virtual DbSet<Owner> Owners { get; set; } = null!;
        public virtual DbSet<Part> Parts { get; set; } = null!;
        public virtual DbSet<PartAddOn> PartAddOns { get; set; } = null!;
        public virtual DbSet<PartPic> PartPics { get; set; } = null!;
        public virtual DbSet<PartsDefault> PartsDefaults { get; set; } = null!;
        public virtual DbSet<PartsDimming> PartsDimmings { get; set; } = null!;
        public virtual DbSet<PartsValidation> PartsValidations { get; set; } = null!;
        public virtual DbSet<Rcncfolder> Rcncfolders { get; set; } = null!;
        public virtual DbSet<RcncobjectsFile> RcncobjectsFiles { get; set; } = null!;
        public virtual DbSet<Rcpart> Rcparts { get; set; } = null!;
        public virtual DbSet<Rcstate> Rcstates { get; set; } = null!;
        public virtual DbSet<Rctool> Rctools { get; set; } = null!;
        public virtual DbSet<RctoolList> RctoolLists { get; set; } = null!;
        public virtual DbSet<RoleActionAccount> RoleActionAccounts { get; set; } = null!;
        public virtual DbSet<Site> Sites { get; set; } = null!;
        public virtual DbSet<SitePart> SiteParts { get; set; } = null!;
        public virtual DbSet<SiteUserRoleLink> SiteUserRoleLinks { get; set; } = null!;
        public virtual DbSet<Standard> Standards { get; set; } = null!;
        public virtual DbSet<Tool> Tools { get; set; } = null!;
        public virtual DbSet<ToolAddOn> ToolAddOns { get; set; } = null!;
        public virtual DbSet<ToolDuplo> ToolDuplos { get; set; } = null!;
        public virtual DbSet<ToolList> ToolLists { get; set; } = null!;
        /// <summary>
        /// The suffix is needed because the property name ToolLists is already taken by the set of
        /// ToolList entities above, while this set holds the separate ToolLists type.
        /// </summary>
        public virtual DbSet<ToolLists> ToolLists1 { get; set; } = null!;
        public virtual DbSet<ToolListAddOn> ToolListAddOns { get; set; } = null!;
        public virtual DbSet<ToolMulti> ToolMultis { get; set; } = null!;
        public virtual DbSet<ToolPart> ToolParts { get; set; } = null!;
        public virtual DbSet<TypeOfAssemblyState> TypeOfAssemblyStates { get; set; } = null!;
        public virtual DbSet<TypeOfCut> TypeOfCuts { get; set; } = null!;
        public virtual DbSet<TypeOfJobMaster> TypeOfJobMasters { get; set; } = null!;
        public virtual DbSet<TypeOfLogisticsState> TypeOfLogisticsStates { get; set; } = null!;
        public virtual DbSet<TypeOfMatchMode> TypeOfMatchModes { get; set; } = null!;
        public virtual DbSet<TypeOfRotation> TypeOfRotations { get; set; } = null!;
        public virtual DbSet<TypeOfWearPart> TypeOfWearParts { get; set; } = null!;
        public virtual DbSet<Workstation> Workstations { get; set; } = null!;
        public virtual DbSet<WtData> Wtdata { get; set; } = null!;
        public virtual DbSet<Wtdidlist> Wtdidlists { get; set; } = null!;
        public virtual DbSet<WtdnctextFile> WtdnctextFiles { get; set; } = null!;

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Every IEntityTypeConfiguration class in this assembly is applied first, so the
            // fluent calls in OnModelCreatingPartial run afterwards and take precedence for the
            // same entity and property.
            modelBuilder.ApplyConfigurationsFromAssembly(typeof(WTDataDbContext).Assembly);
            OnModelCreatingPartial(modelBuilder);
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.OnConfiguring(optionsBuilder);
            // Database errors raised by SaveChanges are rethrown as typed exceptions, such as
            // unique or reference constraint violations, instead of raw provider exceptions.
            optionsBuilder.UseExceptionProcessor();
        }

        /// <summary>
        /// Runs on every model build, but the version query inside is guarded so it reaches the
        /// database at most once per process after it succeeds.
        /// </summary>
        private static void OnModelCreatingPartial(ModelBuilder modelBuilder)
        {
            // Without a connection string, the defaults of 9 and 9 stay in place: 9 <= 9 holds but
            // 9 < 5 fails, so the full model is kept.
            if (ConnectionString != null)
            {
                FetchVersion();
            }

            modelBuilder.Entity<Shared.Domain.Entities.Data.Action>(entity =>
            {
                // These entities use Nr or an explicit Id as their primary key, so the key is
                // declared here rather than left to naming conventions.
                entity.HasKey(e => e.Nr);
            });

            modelBuilder.Entity<Part>(entity =>
            {
                entity.HasKey(e => e.Id);
            });

            modelBuilder.Entity<ToolList>(entity =>
            {
                entity.HasKey(e => e.Nr);
            });

            modelBuilder.Entity<ToolList>(entity =>
            {
                entity.HasKey(e => e.Nr);
            });

            modelBuilder.Entity<Tool>(entity =>
            {
                entity.HasKey(e => e.Nr);
            });


            // Example: a stored version of 9 and 4 gives 9 <= 9 and 4 < 5, so the members are
            // ignored; 10 and 2 fails the first test and keeps them; 8 and 7 fails the second test
            // and also keeps them.
            if (_mainVersion <= 9 && _version < 5)
            {
                modelBuilder.Entity<Ncfolder>(entity =>
                {
                    // Ignore removes these members from the model, so EF Core neither selects nor
                    // writes their columns and does not build the navigation.
                    entity.Ignore(e => e.RelDir);
                    entity.Ignore(e => e.NcfoldersObjectsFiles);
                });

                modelBuilder.Entity<NcobjectsFile>(entity =>
                {
                    // The NcobjectsFile side of the same link is removed too, so neither entity
                    // refers to members the model no longer has.
                    entity.Ignore(e => e.NcfolderAsObject);
                    entity.Ignore(e => e.NcfolderAsObjectNavigation);
                });

            }

            modelBuilder.Entity<Shared.Domain.Entities.Data.Action>(entity =>
            {
                // Action has two navigations to Account, one for each direction, so each one is
                // paired with its own collection and foreign key. NoAction means deleting a
                // referenced account is refused by the database instead of deleting its actions.
                entity.HasOne(e => e.AccountNrFromNavigation).WithMany(p => p.ActionsFrom).OnDelete(DeleteBehavior.NoAction).HasForeignKey(e => e.AccountNrFrom);
            });

            modelBuilder.Entity<Shared.Domain.Entities.Data.Action>(entity =>
            {
                entity.HasOne(e => e.AccountNrToNavigation).WithMany(p => p.ActionsTo).OnDelete(DeleteBehavior.NoAction).HasForeignKey(e => e.AccountNrTo);
            });

            modelBuilder.Entity<Shared.Domain.Entities.Data.Action>(entity =>
            {
                // The commission and address links follow the same pattern: deleting a commission
                // or address that an action still points to is not cascaded.
                entity.HasOne(e => e.CommissionNrNavigation).WithMany(p => p.Actions).OnDelete(DeleteBehavior.NoAction).HasForeignKey(e => e.CommissionNr);
            });

            modelBuilder.Entity<Shared.Domain.Entities.Data.Action>(entity =>
            {
                entity.HasOne(e => e.AddressNrNavigation).WithMany(p => p.Actions).OnDelete(DeleteBehavior.NoAction).HasForeignKey(e => e.AddressNr);
            });

            modelBuilder.Entity<Shared.Domain.Entities.Data.Action>(entity =>
            {
                entity.HasOne(e => e.AddressNrNavigation).WithMany(p => p.Actions).OnDelete(DeleteBehavior.NoAction).HasForeignKey(e => e.AddressNr);
            });

            modelBuilder.Entity<Location>(entity =>
            {
                // Locations form a tree through UpLocationId. Restrict makes deleting a location
                // that still has children fail instead of removing or orphaning them.
                entity.HasOne(x => x.UpLocation).WithMany(x => x.Children)
                .HasForeignKey(l => l.UpLocationId).OnDelete(DeleteBehavior.Restrict);
            });

            modelBuilder.Entity<LocationPlaceDuplo>(entity =>
            {
                // Clears any view mapping for this type, including one a configuration class
                // applied earlier could have set.
                entity.ToView(null);

                // CurLocationId is the key, so there is at most one row per current location.
                entity.HasKey(x => x.CurLocationId);

                // The foreign key sits on Location, so Location is the dependent: a Location whose
                // LocationId is 42 pairs with the row whose CurLocationId is 42.
                entity.HasOne(x => x.CurLocation).WithOne().HasForeignKey<Location>(x => x.LocationId);

                // LocationPlace is the principal here through its Id. The matching foreign key on
                // this type is found by EF naming conventions.
                entity.HasOne(x => x.CurPlace)
                .WithOne(x => x.LocationPlaceDuplo)
                .HasPrincipalKey<LocationPlace>(x => x.Id);

                // Same arrangement for ToolDuplo: its Id is the principal key of a one-to-one link
                // back to this type.
                entity.HasOne(x => x.ToolDuplo)
                .WithOne(x => x.LocationPlaceDuplo)
                .HasPrincipalKey<ToolDuplo>(x => x.Id);
            });
        }

        /// <summary>
        /// Defaults used until a fetch succeeds. These values keep every member in the model.
        /// </summary>
        private static int _mainVersion = 9;
        private static int _version = 9;
        /// <summary>
        /// Set only after the query has run, so a failed query leaves it false and the next model
        /// build tries again.
        /// </summary>
        private static bool _isVersionFetched = false;
        /// <summary>
        /// Shared by all instances because it is static. It is read only while the model is being
        /// built.
        /// </summary>
        public static string? ConnectionString { get; set; } = null;
        private static readonly object _LOCK = new();

        private static void FetchVersion()
        {
            // The outer check skips the lock once the version is known. The inner check stops a
            // second query when several threads waited on the lock together.
            if (!_isVersionFetched)
            {
                lock (_LOCK)
                {
                    if (!_isVersionFetched)
                    {
                        using var sqlConnection = StandInDatabase.CreateConnection(ConnectionString!);
                        using var cmd = sqlConnection.CreateCommand();
                        // Plain ADO.NET is used because this runs while the model is still being
                        // built, so no DbSet can be queried yet.
                        cmd.CommandText = "select MainVersion, Version from WTData";
                        sqlConnection.Open();
                        using var reader = cmd.ExecuteReader();
                        // If the table has several rows, the last one read wins; if it has none,
                        // the defaults remain and the flag is still set.
                        while (reader.Read())
                        {
                            // Both columns are read as 16-bit integers and widened into the int
                            // fields.
                            _mainVersion = reader.GetFieldValue<short>(0);
                            _version = reader.GetFieldValue<short>(1);
                        }

                        // An exception from the connection, command or reader skips this line,
                        // propagates out of model building, and leaves the version unfetched.
                        _isVersionFetched = true;
                    }
                }
            }
        }
    }
}
