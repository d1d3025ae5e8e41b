/*
 * Adds four nullable ids to the temporary settings and keeps them in a singleton of its own, under
 * a separate key when the GalviDex registry root exists. This object is separate from the one
 * TempSettings.GetInstance returns, so the two do not share instance state.
 */
namespace GalviDex.Base
{
    public class ProcessTempSettings : TempSettings
    {
        #region Singleton
        private static ProcessTempSettings instance;

        /// <summary>
        /// Uses the WT-Process key when the GalviDex registry root exists. Otherwise it falls back
        /// to the Temp key from TempSettings.
        /// </summary>
        protected override string SettingRoot
        {
            get { return WTDataExchange.GalviDexRegistryRootExists ? "HKEY_CURRENT_USER\\Software\\LanriNor\\WT-Process" : base.SettingRoot; }
        }
        /// <summary>
        /// Hides TempSettings.GetInstance. It creates the object on the first call, and every later
        /// call returns that same object.
        /// </summary>
        public static ProcessTempSettings GetInstance()
        {
            if (instance == null)
            {
                instance = new ProcessTempSettings();
            }
            return instance;
        }
        #endregion
        #region Setting functions

        public int? JobId
        {
            get { return GetSetting<int?>("JobId", null); }
            set { this.SetSetting("JobId", value); }
        }

        public int? DuploId
        {
            get { return GetSetting<int?>("DuploId", null); }
            set { this.SetSetting("DuploId", value); }
        }

        public int? SearchDuploToolId
        {
            get { return GetSetting<int?>("SearchDuploToolId", null); }
            set { this.SetSetting("SearchDuploToolId", value); }
        }

        public int? SelLocationId
        {
            get { return GetSetting<int?>("SelLocationId", null); }
            set { this.SetSetting("SelLocationId", value); }
        }
        #endregion
    }
}
