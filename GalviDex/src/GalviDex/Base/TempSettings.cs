/*
 * Holds short-lived shared state: a set of nullable record numbers under names such as
 * ActivePartID, some strings, and three flags. Each property reads or writes its named value
 * through the inherited GetSetting and SetSetting. Numbers and strings pass null as the default
 * and booleans pass false. The overrides give the inherited storage the TempSettings table and a
 * Temp key path. One lazily created instance is shared through GetInstance. ProcessTempSettings
 * derives from this class, keeps a separate instance and overrides the key path.
 */
using System.Data.SqlClient;

namespace GalviDex.Base
{
    public class TempSettings : WTSettings
    {
        #region singleton
        /// <summary>
        /// Holds only the TempSettings object; a ProcessTempSettings instance is stored in its own
        /// field.
        /// </summary>
        private static TempSettings Instance;

        public static TempSettings GetInstance()
        {
            // The ?? operator creates the object on the first call and returns the stored one on
            // every later call.
            return Instance ?? (Instance = new TempSettings());
        }
        #endregion singleton

        /// <summary>
        /// Names the table given to the inherited storage. Unlike LocalSettings, this class
        /// supplies no query overrides of its own.
        /// </summary>
        protected override string TableName
        {
            get { return "TempSettings"; }
        }

        protected override bool UserDependent
        {
            get { return false; }
        }

        protected override eMode Mode
        {
            get { return eMode.Setting; }
        }

        /// <summary>
        /// Chooses the same root as LocalSettings, with a Temp subkey appended.
        /// </summary>
        protected override string SettingRoot
        {
            get
            {
                return WTDataExchange.GalviDexRegistryRootExists
                    ? "HKEY_CURRENT_USER\\Software\\LanriNor\\LanriNor\\Settings\\Temp"
                    : "HKEY_CURRENT_USER\\Software\\Datos\\LanriNor\\Settings\\Temp";
            }
        }

        #region Temp Settings
        /// <summary>
        /// Nullable ids pass null as the GetSetting default rather than 0, and a null assignment is
        /// handed to SetSetting as is.
        /// </summary>
        public int? ActivePartID
        {
            get { return this.GetSetting<int?>("ActivePartID", null); }
            set { this.SetSetting("ActivePartID", value); }
        }

        public int? ActivePartPicID
        {
            get { return this.GetSetting<int?>("ActivePartPicID", null); }
            set { this.SetSetting("ActivePartPicID", value); }
        }

        public int? ActiveGroupID
        {
            get { return this.GetSetting<int?>("ActiveGroupID", null); }
            set { this.SetSetting("ActiveGroupID", value); }
        }

        public int? ActiveMatchCodeID
        {
            get { return this.GetSetting<int?>("ActiveMatchCodeID", null); }
            set { this.SetSetting("ActiveMatchCodeID", value); }
        }

        /// <summary>
        /// The only setting typed short? rather than int?, so callers comparing it with the int ids
        /// must convert.
        /// </summary>
        public short? ActiveMaskNr
        {
            get { return this.GetSetting<short?>("ActiveMaskNr", null); }
            set { this.SetSetting("ActiveMaskNr", value); }
        }

        public int? ActiveMachineNr
        {
            get { return this.GetSetting<int?>("ActiveMachineNr", null); }
            set { this.SetSetting("ActiveMachineNr", value); }
        }

        public int? ActiveToolNr
        {
            get { return this.GetSetting<int?>("ActiveToolNr", null); }
            set { this.SetSetting("ActiveToolNr", value); }
        }

        public int? ActiveToolListNr
        {
            get { return this.GetSetting<int?>("ActiveToolListNr", null); }
            set { this.SetSetting("ActiveToolListNr", value); }
        }

        public int? ActiveToolListEntryNr
        {
            get { return this.GetSetting<int?>("ActiveToolListEntryNr", null); }
            set { this.SetSetting("ActiveToolListEntryNr", value); }
        }

        public int? ActiveToolListAddOn
        {
            get { return this.GetSetting<int?>("ActiveToolListAddOn", null); }
            set { this.SetSetting("ActiveToolListAddOn", value); }
        }

        public int? ActiveCutDataNrP
        {
            get { return this.GetSetting<int?>("ActiveCutDataNrP", null); }
            set { this.SetSetting("ActiveCutDataNrP", value); }
        }

        public int? ActiveCutDataNrT
        {
            get { return this.GetSetting<int?>("ActiveCutDataNrT", null); }
            set { this.SetSetting("ActiveCutDataNrT", value); }
        }

        public int? ActiveGroupTreeID
        {
            get { return this.GetSetting<int?>("ActiveGroupTreeID", null); }
            set { this.SetSetting("ActiveGroupTreeID", value); }
        }

        public int? ActiveActionNr
        {
            get { return this.GetSetting<int?>("ActiveActionNr", null); }
            set { this.SetSetting("ActiveActionNr", value); }
        }

        public int? ActiveActionTypeNr
        {
            get { return this.GetSetting<int?>("ActiveActionTypeNr", null); }
            set { this.SetSetting("ActiveActionTypeNr", value); }
        }

        public int? ActiveRoleActionAccountNr
        {
            get { return this.GetSetting<int?>("ActiveRoleActionAccountNr", null); }
            set { this.SetSetting("ActiveRoleActionAccountNr", value); }
        }

        public int? ActiveCommissionNr
        {
            get { return this.GetSetting<int?>("ActiveCommissionNr", null); }
            set { this.SetSetting("ActiveCommissionNr", value); }
        }

        public int? ActiveJobMasterId
        {
            get { return this.GetSetting<int?>("ActiveJobMasterId", null); }
            set { this.SetSetting("ActiveJobMasterId", value); }
        }

        public int? ActiveNCObjectFileNr
        {
            get { return this.GetSetting<int?>("ActiveNCObjectFileNr", null); }
            set { this.SetSetting("ActiveNCObjectFileNr", value); }
        }

        public int? ActiveNCFolderNr
        {
            get { return this.GetSetting<int?>("ActiveNCFolderNr", null); }
            set { this.SetSetting("ActiveNCFolderNr", value); }
        }

        /// <summary>
        /// String settings here default to null, not string.Empty as in LocalSettings, so callers
        /// must check for null before using the text.
        /// </summary>
        public string UserName
        {
            get { return this.GetSetting<string>("UserName", null); }
            set { this.SetSetting("UserName", value); }
        }

        public string LVal
        {
            get { return this.GetSetting<string>("LVal", null); }
            set { this.SetSetting("LVal", value); }
        }

        public string LValCNC
        {
            get { return this.GetSetting<string>("LValCNC", null); }
            set { this.SetSetting("LValCNC", value); }
        }

        public string SelFilter
        {
            get { return this.GetSetting<string>("SelFilter", null); }
            set { this.SetSetting("SelFilter", value); }
        }
        
        public string WTGUID
        {
            get { return this.GetSetting<string>("WTGUID", null); }
            set { this.SetSetting("WTGUID", value); }
        }

        public string SentinelSerial
        {
            get { return this.GetSetting<string>("SentinelSerial", null); }
            set { this.SetSetting("SentinelSerial", value); }
        }

        /// <summary>
        /// Like every boolean in this class, it passes false as its default.
        /// </summary>
        public bool CNCIsReady
        {
            get { return GetSetting<bool>("CNCIsReady", false); }
            set { SetSetting("CNCIsReady", value); }
        }

        public bool UserAddNoLogin
        {
            get { return GetSetting<bool>("UserAddNoLogin", false); }
            set { SetSetting("UserAddNoLogin", value); }
        }

        public bool WTIsReady
        {
            get { return GetSetting<bool>("WTIsReady", false); }
            set { SetSetting("WTIsReady", value); }
        }
        #endregion Temp Settings

        /// <summary>
        /// Hides the inherited Flush with a public method that only forwards to it. Because it is
        /// new rather than override, a call through a WTSettings reference binds straight to the
        /// base method, with the same effect.
        /// </summary>
        public new void Flush()
        {
            base.Flush();
        }
    }
}
