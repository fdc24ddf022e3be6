using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    /// <summary>
    /// The static hub behind sytarexRegistryAppSetting and sytarexRegistryFormSettings: every value is
    /// stored by name under HKEY_CURRENT_USER\Software\&lt;company&gt;\&lt;product&gt;\&lt;subkey&gt;.
    /// </summary>
    public static class sytarexRegistry
    {
        public static readonly sytarexRegistryAppSetting AppSetting = new sytarexRegistryAppSetting();
        public static readonly sytarexRegistryFormSettings FormSetting = new sytarexRegistryFormSettings();

        public static string ProductName => Application.ProductName;
        public static string ProductVersion => Application.ProductVersion;

        private static string RootKey => $@"Software\{Application.CompanyName}\{Application.ProductName}";

        public static void SaveSetting(string Name, string Value, string SubKey)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RootKey + "\\" + SubKey))
                key.SetValue(Name, Value ?? "");
        }

        public static string LoadSetting(string Name, string DefaultValue, string SubKey)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RootKey + "\\" + SubKey))
                return key?.GetValue(Name) as string ?? DefaultValue;
        }

        public static bool SettingExists(string Name, string SubKey)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RootKey + "\\" + SubKey))
                return key?.GetValue(Name) != null;
        }

        public static void SaveSettingBool(string Name, bool Value, string SubKey) => SaveSetting(Name, Value.ToString(), SubKey);

        public static bool LoadSettingBool(string Name, bool Default, string SubKey) =>
            bool.TryParse(LoadSetting(Name, Default.ToString(), SubKey), out bool value) ? value : Default;

        public static void SaveSettingInt(string Name, int Value, string SubKey) => SaveSetting(Name, Value.ToString(), SubKey);

        public static int LoadSettingInt(string Name, int Default, string SubKey) => SafeDataCaster.ToInt(LoadSetting(Name, Default.ToString(), SubKey), Default);

        /// <summary>
        /// Registers the document extension for the current user: ".ext" names ProgName, whose
        /// DefaultIcon is IconPath and whose open command starts ExePath with the file.
        /// </summary>
        public static void CreateAssociation(string ExePath, string IconPath, string ProgName, string Description, string Extension)
        {
            using (RegistryKey classes = Registry.CurrentUser.CreateSubKey(@"Software\Classes"))
            {
                using (RegistryKey ext = classes.CreateSubKey("." + Extension.TrimStart('.')))
                    ext.SetValue("", ProgName);
                using (RegistryKey prog = classes.CreateSubKey(ProgName))
                {
                    prog.SetValue("", Description);
                    using (RegistryKey icon = prog.CreateSubKey("DefaultIcon"))
                        icon.SetValue("", IconPath);
                    using (RegistryKey command = prog.CreateSubKey(@"shell\open\command"))
                        command.SetValue("", $"\"{ExePath}\" \"%1\"");
                }
            }
        }
    }
}
