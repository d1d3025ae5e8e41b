/*
 * Maps database tables to entity classes: tools and parts share a base with geometry fields, and
 * there are also materials, material classes, machines, cut data and application users. Most
 * classes derive from WTDataBound and name their table and key column with DBTable, while some add
 * queries of their own. Users are found by name, checked against a truncated SHA-256 hash and
 * granted rights through role links. A user's saved selections are keyed by the user name in
 * TempSettings, and the ID handoff rows by TempSettings.WTGUID.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// Each value is a distinct bit, so operations combine with | and are tested with &amp;.
    /// </summary>
    [Flags]
    public enum OperationTypes
    {
        Drilling = 1,
        Lathe = 2,
        Reaming = 4,
        Screw = 8,
        Planen = 16,
        Milling = 32
    }

    public abstract class ToolAndPartBase : WTDataBound
    {
        [DBField] public bool NonMetric;
        [DBField] public float CLength;
        [DBField] public float CRadius;
        [DBField] public float DMC;
        [DBField] public int MaskNr;
        [DBField] public int Teeth;
        [DBFieldString] public string Sort;
        [DBFieldString] public string Design;
        [DBFieldString] public string Descript;

        protected ToolAndPartBase(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }

        public int NrAsInt
        {
            // Convert.ToInt32 throws OverflowException when Nr lies outside the int range.
            get { return Convert.ToInt32(Nr); }
        }

        /// <summary>
        /// The tool and part tables hold no operation type, so every operation applies.
        /// </summary>
        public OperationTypes GetOperationType()
        {
            // All six bits together, value 63.
            return OperationTypes.Drilling | OperationTypes.Lathe | OperationTypes.Reaming
                | OperationTypes.Screw | OperationTypes.Planen | OperationTypes.Milling;
        }

        /// <summary>
        /// The active tool (entity "Tool…") or part (entity "Part…") from TempSettings; null when
        /// none is set or found.
        /// </summary>
        public static ToolAndPartBase GetCurrentToolPart(string entityName, WTDataProvider wtdp)
        {
            // A null name becomes empty and matches neither prefix, giving null; matching ignores
            // case, so 'ToolData' selects a tool.
            string name = (entityName ?? "").ToLowerInvariant();
            ToolAndPartBase entity = null;
            // Each branch needs the matching active number in TempSettings; a tool name with no
            // active tool gives null rather than trying a part.
            if (name.StartsWith("tool") && TempSettings.GetInstance().ActiveToolNr.HasValue)
                entity = new Tool(wtdp, TempSettings.GetInstance().ActiveToolNr.Value);
            else if (name.StartsWith("part") && TempSettings.GetInstance().ActivePartID.HasValue)
                entity = new Part(wtdp, TempSettings.GetInstance().ActivePartID.Value);
            if (entity == null) return null;
            entity.FillData(true);
            // Only an entity whose Loaded is true after FillData is returned.
            return entity.Loaded ? entity : null;
        }
    }

    [DBTable("Tools", "Nr")]
    public class Tool : ToolAndPartBase
    {
        public Tool(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    [DBTable("Parts", "Id")]
    public class Part : ToolAndPartBase
    {
        public Part(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }

        public long ID { get { return Nr; } }
    }

    [DBTable("Materials", "Nr")]
    public class MaterialBase : WTDataBound
    {
        [DBFieldString] public string Description;
        [DBFieldString] public string Quality;
        [DBFieldString] public string StNr;

        public MaterialBase(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    [DBTable("MatClasses", "Nr")]
    public class MatClass : WTDataBound
    {
        [DBFieldString] public string DMC;
        [DBFieldString] public string Description;
        [DBFieldString] public string Quality;

        public MatClass(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }
    }

    [DBTable("Machines", "Nr")]
    public class Machine : WTDataBound
    {
        public const float DefaultSMax = 99999;
        [DBField] public float SMax;

        public Machine(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }

        /// <summary>No machine chosen: no speed limit of its own.</summary>
        public void SetDefault()
        {
            SMax = DefaultSMax;
        }
    }

    [DBTable("CutData", "Nr")]
    public class CutData : WTDataBound
    {
        /// <summary>
        /// These fields carry no DBField attribute; DBInsert binds them one by one.
        /// </summary>
        public float Vc, fz, F, DM, ap, ae;
        public int S, Teeth, MaterialNr;
        public int? ToolNr, PartId;
        public long MatClassNr;
        public bool IsMetric;

        public CutData() { }

        public CutData(WTDataProvider wtdp) : base(wtdp, 0) { }

        public void DBInsert()
        {
            // Time, P, L and Tc are written as 0. A null PartId or ToolNr is bound as SQL NULL, so
            // a row can belong to a part, a tool or neither.
            WTDP.ExecuteNonQuery(
                "INSERT INTO CutData (PartId, ToolNr, MatClassNr, MaterialNr, Ap, Ae, Dm, Vc, Fz, S, F, Teeth, Metric, Time, P, L, Tc) " +
                "VALUES (@PartId, @ToolNr, @MatClassNr, @MaterialNr, @Ap, @Ae, @Dm, @Vc, @Fz, @S, @F, @Teeth, @Metric, 0, 0, 0, 0);",
                new[] {
                    new QueryParametersDefinition("@PartId", null, DbType.Int32, 0, PartId, true),
                    new QueryParametersDefinition("@ToolNr", null, DbType.Int32, 0, ToolNr, true),
                    new QueryParametersDefinition("@MatClassNr", null, DbType.Int32, 0, MatClassNr, false),
                    new QueryParametersDefinition("@MaterialNr", null, DbType.Int32, 0, MaterialNr, false),
                    new QueryParametersDefinition("@Ap", null, DbType.Single, 0, ap, false),
                    new QueryParametersDefinition("@Ae", null, DbType.Single, 0, ae, false),
                    new QueryParametersDefinition("@Dm", null, DbType.Single, 0, DM, false),
                    new QueryParametersDefinition("@Vc", null, DbType.Single, 0, Vc, false),
                    new QueryParametersDefinition("@Fz", null, DbType.Single, 0, fz, false),
                    new QueryParametersDefinition("@S", null, DbType.Int32, 0, S, false),
                    new QueryParametersDefinition("@F", null, DbType.Single, 0, F, false),
                    new QueryParametersDefinition("@Teeth", null, DbType.Int16, 0, Teeth, false),
                    new QueryParametersDefinition("@Metric", null, DbType.Boolean, 0, IsMetric, false)
                });
        }
    }

    [DBTable("AppUsers", "AppUserId")]
    public class AppUser : WTDataBound
    {
        [DBFieldString] public string Name;
        [DBFieldString] public string PHash;

        public AppUser(WTDataProvider wtdp, long id) : base(wtdp, id) { }

        public int AppUserId
        {
            // As with NrAsInt, Convert.ToInt32 throws when Nr exceeds the int range.
            get { return Convert.ToInt32(Nr); }
        }

        /// <summary>Null when no user has this name.</summary>
        public static AppUser GetUserByName(WTDataProvider wtdp, string name)
        {
            // The name is bound as a parameter of at most 50 characters, so the user's text never
            // becomes part of the SQL.
            using (WTDataSet ds = wtdp.OpenDataset("SELECT AppUserId FROM AppUsers WHERE Name=@Name;",
                new[] { new QueryParametersDefinition("@Name", null, DbType.String, 50, name, false) }))
            {
                if (ds.IsEmpty()) return null;
                AppUser user = new AppUser(wtdp, ds.GetFieldValue<long>("AppUserId"));
                user.FillData(true);
                return user;
            }
        }

        /// <summary>
        /// PHash is Base64 of the first 24 bytes of SHA-256 over UTF-8 "AppUserId:password", as the
        /// service stores it.
        /// </summary>
        public bool IsPasswordValid(string password)
        {
            // Example: for user 7 and password 'pw' the UTF-8 bytes of '7:pw' are hashed, and the
            // 32-byte digest is cut to 24 bytes, whose Base64 is 32 characters. A null PHash
            // always fails, and the comparison is exact and case-sensitive.
            using (SHA256 sha = SHA256.Create())
                return PHash != null && PHash == Convert.ToBase64String(
                    sha.ComputeHash(Encoding.UTF8.GetBytes(AppUserId + ":" + password)), 0, 24);
        }

        /// <summary>True when one of the user's roles holds the right.</summary>
        public bool GetRight(string rightName)
        {
            // Joins the user's role links to each role's right links and then to the rights by
            // name; any resulting row grants the right.
            using (WTDataSet ds = WTDP.OpenDataset(
                "SELECT r.AppRightId FROM AppUserRoleLinks l JOIN AppRoleRightLinks rr ON rr.UserRoleId = l.UserRoleId " +
                "JOIN AppUserRights r ON r.AppRightId = rr.AppRightId WHERE l.AppUserId=@AppUserId AND r.Name=@Name;",
                new[] {
                    new QueryParametersDefinition("@AppUserId", null, DbType.Int32, 0, AppUserId, false),
                    new QueryParametersDefinition("@Name", null, DbType.String, 50, rightName, false)
                }))
                return !ds.IsEmpty();
        }
    }

    /// <summary>
    /// The selections (machine, material, material class) saved for the user in TempSettings.
    /// </summary>
    public class AppUserSelections
    {
        private static AppUserSelections Instance;
        private readonly WTDataProvider WTDP = WTDataProvider.GetInstance();

        public static AppUserSelections GetInstance()
        {
            // Created on first call and kept for the rest of the run.
            return Instance ?? (Instance = new AppUserSelections());
        }

        /// <summary>
        /// Each read runs a new query; nothing is cached.
        /// </summary>
        public int? SelMachineNr { get { return GetSelection("SelMachineNr"); } }
        public int? SelMaterialNr { get { return GetSelection("SelMaterialNr"); } }
        public int? SelMatClassNr { get { return GetSelection("SelMatClassNr"); } }

        private int? GetSelection(string selection)
        {
            // Matched through the user name in TempSettings, not an id; no row or a NULL ValL
            // gives null.
            using (WTDataSet ds = WTDP.OpenDataset(
                "SELECT s.ValL FROM AppUserSelections s JOIN AppUsers u ON u.AppUserId = s.AppUserId WHERE u.Name=@Name AND s.Selection=@Selection;",
                new[] {
                    new QueryParametersDefinition("@Name", null, DbType.String, 50, TempSettings.GetInstance().UserName, false),
                    new QueryParametersDefinition("@Selection", null, DbType.String, 255, selection, false)
                }))
                return ds.GetFieldValue<int?>("ValL");
        }
    }

    /// <summary>
    /// A row of WTDIDList: an ID handed to another program for the user under TempSettings.WTGUID.
    /// </summary>
    public class WTDIDListEntry
    {
        private readonly WTDataProvider WTDP;
        public int AppUserId;
        public long ID;

        public WTDIDListEntry(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        public void DBDeleteAll()
        {
            // Removes every row of this user, whatever its WTGUID.
            WTDP.ExecuteNonQuery("DELETE FROM WTDIDList WHERE AppUserId=@AppUserId;",
                new[] { new QueryParametersDefinition("@AppUserId", null, DbType.Int32, 0, AppUserId, false) });
        }

        public void DBInsert()
        {
            // WTGUID comes from TempSettings, and its size of 36 fits a GUID in its usual
            // hyphenated form; PTS is the local time of insertion.
            WTDP.ExecuteNonQuery("INSERT INTO WTDIDList (WTGUID, ID, AppUserId, PTS) VALUES (@WTGUID, @ID, @AppUserId, @PTS);",
                new[] {
                    new QueryParametersDefinition("@WTGUID", null, DbType.String, 36, TempSettings.GetInstance().WTGUID, false),
                    new QueryParametersDefinition("@ID", null, DbType.Int32, 0, ID, false),
                    new QueryParametersDefinition("@AppUserId", null, DbType.Int32, 0, AppUserId, false),
                    new QueryParametersDefinition("@PTS", null, DbType.DateTime, 0, DateTime.Now, false)
                });
        }
    }
}
