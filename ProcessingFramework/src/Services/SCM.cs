/*
 * Wraps the Windows Service Control Manager. It opens the manager with full access, opens a named
 * service, and reads the account the service runs under, changes that account, or deletes the
 * service. The manager handle is shared state. DeleteService, ChangeServiceAccount and
 * GetServiceAccount each open it when needed and close it again only if it was closed when they
 * started. A caller that opens it first therefore keeps it across several calls until
 * CloseSCManager or Dispose. Static helpers show the account dialog and find or create the Desktop
 * folder of the system profile under the system directory.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace ProcessingFramework.Services
{
    /// <summary>
    /// Provides access to SCM API and service management features.
    /// </summary>
    public class SCM : IDisposable
    {
        #region Win32 constants

        /// <summary>
        /// Access masks requested from OpenSCManager and OpenService; every service operation here
        /// asks for full access, so the process needs administrative rights for the calls to return
        /// a handle.
        /// </summary>
        public const uint SC_MANAGER_ALL_ACCESS = 0xF003F;
        public const uint SERVICE_ALL_ACCESS = 0xF01FF;
        /// <summary>
        /// Passed to ChangeServiceConfig for the type, start and error-control arguments so those
        /// settings are left as they are and only the account and password change.
        /// </summary>
        public const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        /// <summary>
        /// Win32 error returned by the first QueryServiceConfig call in GetServiceAccount, which
        /// passes no buffer only to learn the size it needs.
        /// </summary>
        public const uint ERROR_INSUFFICIENT_BUFFER = 122;
        #endregion

        #region Win32 structures
        /// <summary>
        /// Field order mirrors the Win32 service configuration record so Marshal.PtrToStructure can
        /// map the buffer filled by QueryServiceConfig; reordering fields would read the wrong
        /// values.
        /// </summary>
        private struct QUERY_SERVICE_CONFIG
        {
            public uint serviceType;
            public uint startType;
            public uint errorControl;
            public string binaryPath;
            public string loadGroupOrder;
            public uint tagId;
            public string dependencies;
            public string serviceStartName;
            public string displayName;
        }
        #endregion

        #region Win32 API

        [DllImport("advapi32.dll")]
        private static extern IntPtr OpenSCManager(
            string machineName,
            string databaseName,
            uint desiredAccess
        );

        [DllImport("advapi32.dll")]
        private static extern Int32 CloseServiceHandle(
            IntPtr serviceHandle
        );

        [DllImport("advapi32.dll")]
        private static extern Int32 DeleteService(
            IntPtr serviceHandle
        );

        [DllImport("advapi32.dll")]
        private static extern int ChangeServiceConfig(
            IntPtr serviceHandle,
            uint serviceType,
            uint startType,
            uint errorControl,
            string binaryPath,
            string loadGroupOrder,
            uint tagId,
            string dependencies,
            string serviceStartName,
            string password,
            string displayName
        );

        [DllImport("advapi32.dll")]
        private static extern IntPtr OpenService(
            IntPtr scmHandle,
            string serviceName,
            uint desiredAccess
        );

        /// <summary>
        /// SetLastError is required here because GetServiceAccount reads Marshal.GetLastWin32Error
        /// after this call to tell a size request from a real failure.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int QueryServiceConfig(
            IntPtr serviceHandle,
            IntPtr qsc,
            uint buffSize,
            out uint bytesNeeded
        );

        [DllImport("kernel32.dll")]
        private static extern uint GetLastError();

        #endregion

        #region Win32 API helpers

        /// <summary>
        /// Shared manager handle; IntPtr.Zero means closed, and CloseSCManager always resets it to
        /// that value.
        /// </summary>
        private IntPtr scmHandle = IntPtr.Zero;

        /// <summary>
        /// Determines whether if SCManager is open.
        /// </summary>
        /// <value>
        ///   <c>true</c> if SCManager is open; otherwise, <c>false</c>.
        /// </value>
        public bool IsSCManagerOpen { get { return (this.scmHandle != IntPtr.Zero); } }

        /// <summary>
        /// Opens the SCM.
        /// </summary>
        /// <returns></returns>
        public bool OpenSCManager()
        {
            if (this.IsSCManagerOpen)
                return true;

            // Local machine and default database (both null); a zero handle means the open failed
            // and leaves IsSCManagerOpen false.
            return ((this.scmHandle = SCM.OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS)) != IntPtr.Zero);
        }

        /// <summary>
        /// Deletes work service.
        /// </summary>
        /// <param name="serviceName">work service name.</param>
        /// <returns>true if succeeded; otherwise, false.</returns>
        public bool DeleteService(string serviceName)
        {
            // True when the manager was closed on entry, so the finally block closes only a handle
            // this call opened itself.
            bool scmWasOpen = !this.IsSCManagerOpen;

            try
            {
                if (OpenSCManager())
                {
                    IntPtr serviceHandle = SCM.OpenService(this.scmHandle, serviceName, SERVICE_ALL_ACCESS);

                    try
                    {
                        if (serviceHandle != IntPtr.Zero)
                        {
                            // The Win32 call returns nonzero on success, so zero is mapped to
                            // false.
                            return !(SCM.DeleteService(serviceHandle) == 0);
                        }
                    }
                    finally
                    {
                        // The service handle is closed on every path, including the early return
                        // above.
                        if (serviceHandle != IntPtr.Zero)
                        {
                            SCM.CloseServiceHandle(serviceHandle);
                        }
                    }
                }

                return false;
            }
            finally
            {
                if (scmWasOpen)
                    this.CloseSCManager();
            }
        }

        /// <summary>
        /// Closes SCM.
        /// </summary>
        public void CloseSCManager()
        {
            try
            {
                if (this.scmHandle != IntPtr.Zero)
                {
                    SCM.CloseServiceHandle(this.scmHandle);
                }
            }
            finally
            {
                // Reset in finally so the object reports closed even if closing the handle throws.
                this.scmHandle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Changes service account.
        /// </summary>
        /// <param name="serviceName">service name.</param>
        /// <param name="account">service account.</param>
        /// <param name="password">service account password.</param>
        /// <returns></returns>
        public bool ChangeServiceAccount(string serviceName, string account, string password)
        {
            bool scmWasOpen = !this.IsSCManagerOpen;

            try
            {
                // Returns false before opening the service if the manager cannot be opened.
                if (!OpenSCManager())
                    return false;

                IntPtr serviceHandle = SCM.OpenService(this.scmHandle, serviceName, SERVICE_ALL_ACCESS);

                try
                {
                    if (serviceHandle == IntPtr.Zero)
                        return false;

                    string serviceStartName = account;

                    // Only the start name and password are passed; null for the path, group,
                    // dependencies and display name leaves those settings unchanged. A null
                    // password also leaves the stored password unchanged, which the account dialog
                    // relies on.
                    int ret = ChangeServiceConfig(serviceHandle,
                        SERVICE_NO_CHANGE,
                        SERVICE_NO_CHANGE,
                        SERVICE_NO_CHANGE,
                        null,
                        null,
                        0,
                        null,
                        serviceStartName,
                        password,
                        null
                    );

                    // After a successful change, any account other than LocalSystem is given the
                    // right to log on as a service.
                    if (ret != 0)
                    {
                        string err = "";

                        if (serviceStartName.ToLower() != "LocalSystem".ToLower())
                        {
                            // The dialog builds local accounts as ".\name"; the prefix is removed
                            // so only the bare name is passed, for example ".\svc" becomes "svc".
                            if (serviceStartName.StartsWith(".\\"))
                                serviceStartName = serviceStartName.Substring(2);

                            // Any error text produced while granting the right is shown to the
                            // user, but the method still reports success because the account
                            // change itself succeeded.
                            LSAUtility.SetRight(serviceStartName, "SeServiceLogonRight", out err);

                            if (!string.IsNullOrEmpty(err))
                                MessageBox.Show(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    return !(ret == 0);
                }
                finally
                {
                    if (serviceHandle != IntPtr.Zero)
                    {
                        SCM.CloseServiceHandle(serviceHandle);
                    }
                }
            }
            finally
            {
                if (scmWasOpen)
                    this.CloseSCManager();
            }

        }

        /// <summary>
        /// Gets service account.
        /// </summary>
        /// <param name="serviceName">service name.</param>
        /// <returns>service account; <see langword="null"/> if failed to opem SCManager or service name does not exists.</returns>
        public string GetServiceAccount(string serviceName)
        {
            bool scmWasOpen = !this.IsSCManagerOpen;

            try
            {
                if (!OpenSCManager())
                    return null;

                IntPtr serviceHandle = SCM.OpenService(this.scmHandle, serviceName, SERVICE_ALL_ACCESS);

                if (serviceHandle == IntPtr.Zero)
                    return null;

                try
                {
                    IntPtr ptr = IntPtr.Zero;
                    uint bytesNeeded = 0;
                    // First call passes no buffer; on failure it reports the required size in
                    // bytesNeeded.
                    int ret = QueryServiceConfig(serviceHandle, IntPtr.Zero, 0, out bytesNeeded);

                    if (ret == 0) // the call without a buffer fails with ERROR_INSUFFICIENT_BUFFER
                    {
                        // Any error other than insufficient buffer means the configuration cannot
                        // be read, so null is returned.
                        if ((uint)Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER) // failed to get buffer size
                            return null;

                        // Buffer sized from the first call; the second call fills it with the
                        // record and the strings it points to.
                        ptr = Marshal.AllocHGlobal((int)bytesNeeded);

                        try
                        {
                            // read service config..
                            ret = QueryServiceConfig(serviceHandle, ptr, bytesNeeded, out bytesNeeded);

                            if (ret == 0) // failed to read buffer
                                return null;

                            // The strings in the record point into the same buffer, so they must
                            // be copied out here before the buffer is freed in the finally block.
                            QUERY_SERVICE_CONFIG config = (QUERY_SERVICE_CONFIG)Marshal.PtrToStructure(ptr, typeof(QUERY_SERVICE_CONFIG));

                            return config.serviceStartName;
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(ptr);
                        }
                    }

                    // Reached only if the zero-size call unexpectedly succeeded, which leaves
                    // nothing to read.
                    return null;
                }
                finally
                {
                    if (serviceHandle != IntPtr.Zero)
                    {
                        SCM.CloseServiceHandle(serviceHandle);
                    }
                }
            }
            finally
            {
                if (scmWasOpen)
                    this.CloseSCManager();
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Closes SCM on <see cref="Dispose"/> call.
        /// </summary>
        public void Dispose()
        {
            // Closes the manager handle even when a caller opened it explicitly.
            this.CloseSCManager();
        }

        #endregion

        /// <summary>
        /// Opens dialog window to enter work service account.
        /// </summary>
        /// <param name="svcName">the work service name.</param>
        /// <returns>true if successfully set account; otherwise, false.</returns>
        public static bool ConfigureServiceAccount(string svcName)
        {
            // The form reads the current account on load and applies the new one itself when OK is
            // pressed; this method only reports whether the dialog ended with OK.
            using (ServiceAccountForm f = new ServiceAccountForm())
            {
                f.ServiceName = svcName;

                if (f.ShowDialog() != DialogResult.OK)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Gets system32 or SysWOW64 directory.
        /// </summary>
        /// <returns>the system directory path.</returns>
        public static string GetSystemDirectory()
        {
            // The Program Files path contains "(x86)" when a 32-bit process runs on 64-bit
            // Windows, for example "C:\Program Files (x86)"; in that case the 32-bit system folder
            // is %windir%\SysWOW64 instead of System32.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            if (path.ToLower().IndexOf("(x86)") >= 0)
                return Path.Combine(Environment.ExpandEnvironmentVariables("%windir%"), "SysWOW64");

            return Environment.SystemDirectory;
        }

        /// <summary>
        /// Gets path to SystemProfile
        /// </summary>
        /// <returns></returns>
        public static string GetSystemProfilePath()
        {
            try
            {
                string path = SCM.GetSystemDirectory();
                // For example "C:\Windows\System32" becomes
                // "C:\Windows\System32\config\systemprofile".
                path = System.IO.Path.Combine(path, @"config\systemprofile");

                return path;
            }
            catch (Exception)
            {
                // An empty string signals failure; CheckSystemProfile treats it as "not present".
                return "";
            }
        }

        /// <summary>
        /// Checks whether if the SystemProfile path already exists.
        /// </summary>
        /// <returns>true if path exists; otherwise, false.</returns>
        public static bool CheckSystemProfile()
        {
            try
            {
                string path = SCM.GetSystemProfilePath();

                if (string.IsNullOrEmpty(path))
                    return false;

                // The profile counts as present only when its Desktop subfolder exists.
                path = System.IO.Path.Combine(path, "Desktop");

                return System.IO.Directory.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates SystemProfile path.
        /// </summary>
        /// <returns>true if path created; otherwise, false.</returns>
        public static bool CreateSystemProfile()
        {
            try
            {
                string path = SCM.GetSystemProfilePath();
                path = System.IO.Path.Combine(path, "Desktop");

                if (string.IsNullOrEmpty(path))
                    return false;

                // CreateDirectory also succeeds when the folder already exists, so repeated calls
                // return true.
                return (System.IO.Directory.CreateDirectory(path) != null);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
