// Stand-in for the COM interop assembly Interop.renteBexPort (the renteBex PDF virtual printer driver's
// port settings). The driver keeps each printer's settings pages in the current user's registry, under
// HKEY_CURRENT_USER\Software\MAY Computer\eDocPrintPro\<printer>\<page>; this base class reads and writes them.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace Interop.renteBexPort
{
    public abstract class SettingsPage
    {
        internal const string RootKey = @"Software\MAY Computer\eDocPrintPro";

        protected SettingsPage(string printerName, string pageName)
        {
            PrinterName = printerName;
            PageName = pageName;
        }

        public string PrinterName { get; private set; }

        protected string PageName { get; private set; }

        string KeyPath
        {
            get { return RootKey + "\\" + PrinterName + "\\" + PageName; }
        }

        /// <summary>Loads the page's values from the device's store; values never written keep their defaults.</summary>
        public void ReadSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath, false))
            {
                if (key != null)
                    Read(key);
            }
        }

        /// <summary>Stores the page's values in the device's store.</summary>
        public void WriteSettings()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                Write(key);
            }
        }

        protected abstract void Read(RegistryKey key);

        protected abstract void Write(RegistryKey key);

        protected static string GetString(RegistryKey key, string name, string def)
        {
            object o = key.GetValue(name);
            return o == null ? def : Convert.ToString(o, CultureInfo.InvariantCulture);
        }

        protected static int GetInt(RegistryKey key, string name, int def)
        {
            int v;
            return int.TryParse(GetString(key, name, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
        }

        protected static bool GetBool(RegistryKey key, string name, bool def)
        {
            return GetInt(key, name, def ? 1 : 0) != 0;
        }

        protected static void Set(RegistryKey key, string name, string value)
        {
            key.SetValue(name, value ?? "");
        }

        protected static void Set(RegistryKey key, string name, int value)
        {
            key.SetValue(name, value.ToString(CultureInfo.InvariantCulture));
        }

        protected static void Set(RegistryKey key, string name, bool value)
        {
            Set(key, name, value ? 1 : 0);
        }
    }
}
