/*
 * Stores named settings as registry values under a root path that each derived class supplies.
 * Each value is read on demand and written immediately, and every write raises PropertyChanged
 * with the setting's name. The setting lists are built by reflection from the derived class's
 * public properties, grouped by type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace GalviDex.Base
{
    public enum eMode { Setting }

    public enum STypeChar { B, C, L }

    /// <summary>
    /// Named settings under SettingRoot in the registry (Mode Setting); values are written through
    /// at once.
    /// </summary>
    public abstract class WTSettings : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected abstract string TableName { get; }
        protected abstract bool UserDependent { get; }
        protected abstract eMode Mode { get; }
        protected abstract string SettingRoot { get; }

        protected List<string> SettingListB { get { return GetSettingList(t => t == typeof(bool)); } }
        protected List<string> SettingListC { get { return GetSettingList(t => t == typeof(string)); } }
        /// <summary>
        /// Grouped by property type: bool goes in B, string in C, and every other type in L; e.g.
        /// bool A, string P and int N give B = [A], C = [P], L = [N].
        /// </summary>
        protected List<string> SettingListL { get { return GetSettingList(t => t != typeof(bool) && t != typeof(string)); } }

        private List<string> GetSettingList(Func<Type, bool> kind)
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType != typeof(WTSettings) && kind(p.PropertyType))
                .Select(p => p.Name).ToList();
        }

        protected T GetSetting<T>(string name, T defaultValue)
        {
            object val = Registry.GetValue(SettingRoot, name, null);
            // A missing value gives defaultValue; a stored one is converted with the current
            // culture.
            return val == null ? defaultValue : UI.Cvt.ConvertValue<T>(val);
        }

        protected void SetSetting(string name, object value)
        {
            string root = SettingRoot;
            if (value == null)
            {
                // Strips the hive name, so deleting assumes the root lies under HKEY_CURRENT_USER:
                // 'HKEY_CURRENT_USER\Software\X' opens 'Software\X'. DeleteValue with false
                // ignores a missing value.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root.Substring(root.IndexOf('\\') + 1), true))
                    if (key != null) key.DeleteValue(name, false);
            }
            else
            {
                // int and short are stored as DWORD, and everything else as text from ToString;
                // e.g. true becomes 'True', which GetSetting converts back.
                Registry.SetValue(root, name, value is int || value is short ? (object)Convert.ToInt32(value) : value.ToString());
            }
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Nothing to do, since SetSetting writes at once.
        /// </summary>
        public virtual void Flush()
        {
        }

        protected virtual string GetSelectQuery(string FieldName, STypeChar SettingType) { return null; }
        protected virtual string GetUpdateQuery(string FieldName, STypeChar settingType) { return null; }
        protected virtual string GetInsertQuery(string FieldName, STypeChar settingType, int AppUserId) { return null; }
        protected virtual string GetDeleteQuery(string FieldName) { return null; }
    }
}
