using System;
using System.IO;
using System.Reflection;

namespace NETCommon.Shell
{
    /// <summary>
    /// Well-known folders: the user's and all users' application data, the documents folder, the
    /// folder of the running program and the maker's common folder.
    /// </summary>
    public static class Folders
    {
        /// <summary>Per-user application data (on mono: ~/.config).</summary>
        public static string GetAppDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>All users' application data (on mono: /usr/share).</summary>
        public static string GetCommonAppDataFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        public static string GetMyDocumentsFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// Folder of the entry assembly; falls back to the process folder when there is no managed
        /// entry assembly (e.g. a test host).
        /// </summary>
        public static string GetEntryAssemblyFolder()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null && !string.IsNullOrEmpty(entry.Location))
                return Path.GetDirectoryName(entry.Location);
            return GetCurrentProcessFolder();
        }

        /// <summary>
        /// Full path of the program's own .exe. Under mono the process image is mono itself, so the
        /// managed entry assembly (or the first command line argument mono was given) is used, not
        /// Process.MainModule.
        /// </summary>
        public static string GetCurrentProcessPath()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null && !string.IsNullOrEmpty(entry.Location))
                return entry.Location;
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 0 && !string.IsNullOrEmpty(args[0]))
                return Path.GetFullPath(args[0]);
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName);
        }

        /// <summary>
        /// The program's folder (where the action plug-ins are looked for): the application base of the running
        /// domain, which is the .exe's folder, also where a host such as mono-service or a test runner loads the
        /// program's assembly into a domain of its own.
        /// </summary>
        public static string GetCurrentProcessFolder()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The maker's common folder ("MAY Computer" under the common program files). Where the
        /// system has no common program files folder (mono gives ""), the program's own folder is
        /// used.
        /// </summary>
        public static string GetMAYComputerFolder()
        {
            string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            if (string.IsNullOrEmpty(common))
                return GetCurrentProcessFolder();
            return Path.Combine(common, "MAY Computer");
        }
    }
}
