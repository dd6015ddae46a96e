using System;
using Microsoft.Win32;
using NETCommon.Shell;

namespace NETCommon.App
{
    /// <summary>The running program: its name and its start with the user's (or machine's) session.</summary>
    public static class NETApplication
    {
        const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        public static string ApplicationName { get; set; }

        static RegistryKey Root(bool currentUser)
        {
            return currentUser ? Registry.CurrentUser : Registry.LocalMachine;
        }

        /// <summary>
        /// Whether the program is in the Run key under ApplicationName; false when that cannot be
        /// read (result then is not set).
        /// </summary>
        public static bool GetAutoStart(bool currentUser, ref bool result)
        {
            try
            {
                using (RegistryKey key = Root(currentUser).OpenSubKey(RunKey, false))
                {
                    result = key != null && key.GetValue(ApplicationName) != null;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Adds the program (with arguments) to the Run key under ApplicationName, or removes it.</summary>
        public static bool SetAutoStart(bool currentUser, bool autoStart, string arguments)
        {
            try
            {
                using (RegistryKey key = Root(currentUser).CreateSubKey(RunKey))
                {
                    if (autoStart)
                    {
                        string cmd = "\"" + Folders.GetCurrentProcessPath() + "\"";
                        if (!string.IsNullOrEmpty(arguments))
                            cmd += " " + arguments;
                        key.SetValue(ApplicationName, cmd);
                    }
                    else if (key.GetValue(ApplicationName) != null)
                    {
                        key.DeleteValue(ApplicationName);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
