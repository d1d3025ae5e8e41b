/*
 * Holds one process-wide set of machine-level settings, such as menu collapse flags, logon options
 * and a site number. Each property reads or writes a named value through the inherited GetSetting
 * and SetSetting and supplies its own default. The overrides below give the inherited storage its
 * table name, its select and update queries, and a HKEY_CURRENT_USER key path. ReReadFromXml and
 * WriteToXml copy the same named values to and from WTLSet.xml in the application data directory,
 * matching XML element names to property names by reflection. A PropertyChanged notification for
 * SiteNr is turned into CurrentSiteChanged by a static handler that is attached when the singleton
 * is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.IO;

namespace GalviDex.Base
{
    public class LocalSettings : WTSettings
	{
        #region singleton
        /// <summary>
        /// Guards the null check and the creation in GetInstance, so two threads making the first
        /// call cannot each create and hook a separate instance.
        /// </summary>
        private static object LSMTLock = new object(); //monitor lock
        private static LocalSettings Instance;

        /// <summary>
        /// An object created here directly is outside the singleton, and only GetInstance attaches
        /// Instance_PropertyChanged.
        /// </summary>
        public LocalSettings()
        {
        }

        public static LocalSettings GetInstance()
        {
            lock (LSMTLock)
            {
                if (Instance == null)
                {
                    Instance = new LocalSettings();
                    // Attached once, inside the lock and at the moment the shared instance is
                    // created, so the handler is never attached twice.
                    Instance.PropertyChanged += Instance_PropertyChanged;
                }
            }
            return Instance;
        }
        #endregion singleton

        /// <summary>
        /// Bracketed into the select and update queries built below as the table name.
        /// </summary>
        protected override string TableName
        {
            get { return "LanriNor"; }
        }

        protected string XMLName
        {
            get { return "WTLSet.xml"; }
        }

        /// <summary>
        /// With an application data directory D, this gives D\WTLSet.xml. Both XML methods read and
        /// write this one path.
        /// </summary>
        protected string WTLSXMLPath
        {
            get { return Path.Combine(WTIO.WTApplicationDataDirectory, XMLName); }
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
        /// Uses the LanriNor key when WTDataExchange reports that the GalviDex registry root
        /// exists, and the Datos key otherwise.
        /// </summary>
        protected override string SettingRoot
        {
            get 
            {
                return (WTDataExchange.GalviDexRegistryRootExists
                    ? "HKEY_CURRENT_USER\\Software\\LanriNor\\LanriNor\\Settings"
                    : "HKEY_CURRENT_USER\\Software\\Datos\\LanriNor\\Settings");
            }
        }

        #region local settings

        public bool WTInitialized
        {
            get { return GetSetting<bool>("WTInitialized", false); }
            set { this.SetSetting("WTInitialized", value); }
        }

        public bool Menu1Collapsed
        {
            get { return GetSetting<bool>("Menu1Collapsed", false); }
            set { this.SetSetting("Menu1Collapsed", value); }
        }

        public bool Menu2Collapsed
        {
            get { return GetSetting<bool>("Menu2Collapsed", false); }
            set { this.SetSetting("Menu2Collapsed", value); }
        }

        public bool Menu3Collapsed
        {
            get { return GetSetting<bool>("Menu3Collapsed", false); }
            set { this.SetSetting("Menu3Collapsed", value); }
        }
        public bool Menu4Collapsed
        {
            get { return GetSetting<bool>("Menu4Collapsed", false); }
            set { this.SetSetting("Menu4Collapsed", value); }
        }

        public bool Menu5Collapsed
        {
            get { return GetSetting<bool>("Menu5Collapsed", false); }
            set { this.SetSetting("Menu5Collapsed", value); }
        }

        public string PreviousUser
        {
            get { return GetSetting<string>("PreviousUser", string.Empty); }
            set { this.SetSetting("PreviousUser", value); }
        }

        public bool UseWinLogon
        {
            get { return GetSetting<bool>("UseWinLogon", false); }
            set { this.SetSetting("UseWinLogon", value); }
        }

        public bool UseAutoLogon
        {
            get { return GetSetting<bool>("UseAutoLogon", false); }
            set { this.SetSetting("UseAutoLogon", value); }
        }

        public bool NoDispSSlow
        {
            get { return GetSetting<bool>("NoDispSSlow", false); }
            set { this.SetSetting("NoDispSSlow", value); }
        }

        public bool NoDispSOld
        {
            get { return GetSetting<bool>("NoDispSOld", false); }
            set { this.SetSetting("NoDispSOld", value); }
        }

        public bool NoDispCOld
        {
            get { return GetSetting<bool>("NoDispCOld", false); }
            set { this.SetSetting("NoDispCOld", value); }
        }

        public bool NoDispDBSize
        {
            get { return GetSetting<bool>("NoDispDBSize", false); }
            set { this.SetSetting("NoDispDBSize", value); }
        }

        public bool SkipStockCheck
        {
            get { return GetSetting<bool>("SkipStockCheck", false); }
            set { this.SetSetting("SkipStockCheck", value); }
        }
                
        /// <summary>
        /// Nullable with null as its default, unlike the boolean settings. ReReadFromXml sets it to
        /// 0 on first use when no XML file exists. Only a PropertyChanged named "SiteNr" leads to
        /// CurrentSiteChanged.
        /// </summary>
        public int? SiteNr
        {
            get { return GetSetting<int?>("SiteNr", null); }
            set { this.SetSetting("SiteNr", value); }
        }

        public bool BatchRebuild
        {
            get { return GetSetting<bool>("BatchRebuild", false); }
            set { this.SetSetting("BatchRebuild", value); }
        }

        public event EventHandler CurrentSiteChanged;
        /// <summary>
        /// The null check skips the call when nothing has subscribed.
        /// </summary>
        protected virtual void OnCurrentSiteChanged(EventArgs e)
        {
            if (CurrentSiteChanged != null)
            {
                CurrentSiteChanged(this, e);
            }
        }

        //Local Settings w/ default values:
        public string LogisticsHistory
        {
            // Read-only settings have no setter, so GetSettingNames(true) leaves them out.
            // WriteToXml therefore only adds them to an existing file when their element is
            // missing and never overwrites a value already there.
            get { return GetSetting<string>("LogisticsHistory", string.Empty); }
        }

        public string ToolExec
        {
            get { return GetSetting<string>("ToolExec", string.Empty); }
        }
        public string ToolExecHint
        {
            get { return GetSetting<string>("ToolExecHint", string.Empty); }
        }

        public string JobExec
        {
            get { return GetSetting<string>("JobExec", string.Empty); }
        }
        public string JobExecHint
        {
            get { return GetSetting<string>("JobExecHint", string.Empty); }
        }

        public string CutDataExec
        {
            // This reads the "CutDataExec" key, separate from the one used by
            // JobExec.
            get { return GetSetting<string>("CutDataExec", string.Empty); }
        }
        public string CutDataExecHint
        {
            get { return GetSetting<string>("CutDataExecHint", string.Empty); }
        }

        public string WorkstationName
        {
            get { return GetSetting<string>("WorkstationName", string.Empty); }
        }

        /// <summary>
        /// Kept as text with an empty default; any conversion to a number is left to the caller.
        /// </summary>
        public string SQLConnectionTimeout
        {
            get { return GetSetting<string>("SQLConnectionTimeout", string.Empty); }
        }

        public bool SkipCatalogUpdate
        {
            get { return GetSetting<bool>("SkipCatalogUpdate", false); }
        }
        #endregion local settings

        /// <summary>
        /// Static, so it reaches the event through Instance rather than through sender. Any other
        /// property name is ignored.
        /// </summary>
        private static void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SiteNr")
            {
                Instance.OnCurrentSiteChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Loads settings from WTLSet.xml into this object after the inherited Flush. When the file
        /// is missing, it sets first-use defaults instead.
        /// </summary>
        public void ReReadFromXml()
        {
            Flush();
            try
            {
                if (File.Exists(this.WTLSXMLPath))
                {
                    Type LSType = this.GetType();

                    XDocument SettingsXml = XDocument.Load(this.WTLSXMLPath);
                    // Elements whose names are not in the setting lists are skipped, so unknown
                    // entries in the file are ignored.
                    List<string> SettingNames = this.GetSettingNames(false);
                    // Descendants() walks every nested element under any LocalSettings element,
                    // not only its direct children.
                    foreach (XElement xmlElem in SettingsXml.Descendants("LocalSettings").Descendants())
                    {
                        if (SettingNames.Contains(xmlElem.Name.LocalName))
                        {
                            // The raw element text is handed to SetSetting as a string, whatever
                            // the property's type.
                            SetSetting(xmlElem.Name.LocalName, xmlElem.Value);
                        }
                    }
                }
                else
                {
                    //Initialize for first time use
                    PreviousUser = "Admin";
                    UseAutoLogon = true;
                    WTInitialized = false;
                    SiteNr = 0;
                }
            }
            catch (XmlException e)
            {
                // Only XML parse errors are wrapped, as the file path, a blank line and the parser
                // message. All other exceptions propagate unchanged.
                throw new WTException(string.Format("{0}:\n\n{1}", WTLSXMLPath, e.Message));
            }
        }
        
        /// <summary>
        /// Writes the current setting values to WTLSet.xml, merging into an existing file so that
        /// elements it already holds are kept.
        /// </summary>
        public void WriteToXml()
        {
            XDocument SettingsXml = new XDocument();
            Type LSType = this.GetType();

            if (File.Exists(this.WTLSXMLPath))
            {
                // The loaded document must have a root element, and missing settings are appended
                // to it.
                SettingsXml = XDocument.Load(this.WTLSXMLPath);
                foreach (string setting in this.GetSettingNames(false))
                {
                    // Element looks only at direct children of the root, while the update loop
                    // below searches all descendants of LocalSettings.
                    if (SettingsXml.Root.Element(setting) == null)
                    {
                        SettingsXml.Root.Add(new XElement(setting,LSType.GetProperty(setting).GetValue(this,null)));
                    }
                }
            }
            else
            {
                // A new file gets one element for every listed setting, with null values written
                // as empty text.
                SettingsXml = new XDocument(new XElement("LocalSettings"));
                this.GetSettingNames(false).ForEach(setting =>
                    SettingsXml.Root.Add(
                        new XElement(setting,
                            LSType.GetProperty(setting).GetValue(this, null) ?? string.Empty)));
            }

            // Only settings with a public setter are refreshed; read-only ones keep whatever the
            // file already held.
            List<string> SettingNames = this.GetSettingNames(true);
            // ToList takes a snapshot first, because calling Remove inside the loop would
            // otherwise change the tree being enumerated.
            foreach (XElement xmlElem
                in SettingsXml.Descendants("LocalSettings").Descendants().Where(xmlElem => { return xmlElem!=null;}).ToList())
                {
                if (SettingNames.Contains(xmlElem.Name.LocalName))
                {
                    object PropVal = LSType.GetProperty(xmlElem.Name.LocalName).GetValue(this, null);
                    // A null value removes the element, so a null SiteNr drops the SiteNr element
                    // from the file until the value is non-null again.
                    if (PropVal != null)
                    {
                        xmlElem.SetValue(PropVal);
                    }
                    else
                    {
                        xmlElem.Remove();
                    }
                }
            }

            SettingsXml.Save(this.WTLSXMLPath);
        }

        /// <summary>
        /// Combines the three inherited name lists in order. With readWriteOnly true, it removes
        /// the name of every public property that lacks a public setter, so ToolExec is dropped
        /// while PreviousUser stays. List.Remove drops only the first match, so a name listed twice
        /// would keep one copy.
        /// </summary>
        private List<string> GetSettingNames(bool readWriteOnly)
        {
            List<string> setList = new List<string>();

            setList.AddRange(SettingListB);
            setList.AddRange(SettingListC);
            setList.AddRange(SettingListL);

            if (readWriteOnly)
            {
                foreach (PropertyInfo prop in GetType().GetProperties())
                {
                    if (prop.GetSetMethod() == null)
                    {
                        setList.Remove(prop.Name);
                    }
                }
            }
            
            return setList;
        }

        protected override string GetSelectQuery(string FieldName, STypeChar SettingType)
        {
            return string.Format("SELECT [{0}] FROM [{1}] WHERE 1=1", FieldName, this.TableName);
        }

        protected override string GetUpdateQuery(string FieldName, STypeChar settingType)
        {
            return string.Format("UPDATE [{0}] SET [{1}] = @SettingVal WHERE 1=1", TableName, FieldName);
        }

        protected override string GetInsertQuery(string FieldName, STypeChar settingType, int AppUserId)
        {
            throw new NotImplementedException();
        }

        protected override string GetDeleteQuery(string FieldName)
        {
            throw new NotImplementedException();
        }
    }
}
