/*
 * Wraps the Windows Service Control Manager so a caller can delete a service by name on the local
 * machine. One manager handle is kept in a field. OpenSCManager fills it with full access, or
 * reuses it if it is already open, and CloseSCManager or Dispose releases it and resets it to
 * zero. DeleteService opens the manager itself when needed and closes it afterwards only if it did
 * the opening, so a caller that opened the manager beforehand keeps its handle.
 */
using System;
using System.Runtime.InteropServices;

namespace renteBex.Setup.Utils
{
    /// <summary>
    /// This class encapsulates the Service Control Manager API calls for services
    /// related operatins.
    /// </summary>
    public class SCM : IDisposable
    {
        #region SCM_Consts
        public const uint SC_MANAGER_ALL_ACCESS = 0xf003f;

        public const uint SERVICE_ALL_ACCESS = 0xF01FF;

        public const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        #endregion

        #region Definitions

        [DllImport("advapi32.dll")]
        private static extern IntPtr OpenSCManager(
            string machineName,
            string databaseName,
            uint desiredAccess);

        [DllImport("advapi32.dll")]
        private static extern int CloseServiceHandle(IntPtr serviceHandle);

        [DllImport("advapi32.dll")]
        private static extern int DeleteService(IntPtr serviceHandle);

        [DllImport("advapi32.dll")]
        private static extern int ChangeServiceConfig(
            IntPtr serviceHandle,
            uint serviceType,
            uint startType,
            uint errorControl,
            string binaryPath,
            string loadGroupOrder,
            out uint tagId,
            string dependencies,
            string serviceStartName,
            string password,
            string displayName);

        [DllImport("advapi32.dll")]
        private static extern IntPtr OpenService(
            IntPtr scmHandle,
            string serviceName,
            uint desiredAccess);

        #endregion


        /// <summary>
        /// Zero means no manager is open; IsSCManagerOpen and every public method test this value.
        /// </summary>
        private IntPtr scmHandle = IntPtr.Zero;

        #region Properties

        public bool IsSCManagerOpen
        {
            get
            {
                return (scmHandle != IntPtr.Zero);
            }
        }

        #endregion

        #region Public Functions

        public bool OpenSCManager()
        {
            if (this.IsSCManagerOpen)
                return true;

            // Null machine and database names select the local machine's default services
            // database; a failed call leaves the field zero, so the method returns false.
            scmHandle = OpenSCManager(
                null,
                null,
                SC_MANAGER_ALL_ACCESS);

            return (scmHandle != IntPtr.Zero);
        }

        public bool DeleteService(string serviceName)
        {
            // Recorded before opening so the finally block closes only a handle this call created.
            // Example: if the manager is already open, mustClose is false and the handle outlives
            // the call.
            bool mustClose = !this.IsSCManagerOpen;

            try
            {
                if (this.OpenSCManager())
                {
                    IntPtr svcHandle = OpenService(scmHandle, serviceName, SERVICE_ALL_ACCESS);

                    try
                    {
                        if (svcHandle != IntPtr.Zero)
                        {
                            // The native call returns nonzero on success, so the result is true
                            // only when the service was opened and its deletion was accepted.
                            return (DeleteService(svcHandle) != 0);
                        }
                    }
                    finally
                    {
                        CloseServiceHandle(svcHandle);
                    }
                }

                // Reached when either the manager or the named service could not be opened.
                return false;
            }
            finally
            {
                if (mustClose)
                    this.CloseSCManager();
            }
        }

        public void CloseSCManager()
        {
            try
            {
                if (scmHandle != IntPtr.Zero)
                    CloseServiceHandle(scmHandle);
            }
            finally
            {
                // Reset in finally so the object reads as closed even if the native close throws,
                // and a later close or Dispose skips the native call.
                this.scmHandle = IntPtr.Zero;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.CloseSCManager();
        }

        #endregion
    }
}
