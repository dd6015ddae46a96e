/*
 * Grants one named user right to an account on the local machine. It resolves the account name to
 * a SID with LookupAccountName, opens the local LSA policy, and passes the right to
 * LsaAddAccountRights. SetRight is the only entry point. It reports failure through a false return
 * and a message in err rather than by throwing. Its finally block releases the SID buffer, the
 * right-name buffer and the policy handle, each only if it was obtained.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ProcessingFramework.Services
{
    /// <summary>
    /// Grants user rights (privileges) to accounts through the Local Security Authority.
    /// </summary>
    public static class LSAUtility
    {
        #region Win32 API

        /// <summary>
        /// These two access bits are OR-ed together as the desired access when SetRight opens the
        /// policy.
        /// </summary>
        private const uint POLICY_CREATE_ACCOUNT = 0x00000010;
        private const uint POLICY_LOOKUP_NAMES = 0x00000800;

        /// <summary>
        /// Sequential layout mirrors the native structure. Length and MaximumLength count bytes,
        /// not characters, and Buffer points at UTF-16 text.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            public IntPtr Buffer;
        }

        /// <summary>
        /// SetRight fills only Length here; every other member keeps its default of zero or
        /// IntPtr.Zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public uint Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        /// <summary>
        /// A null systemName makes the lookup run on the local machine.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LookupAccountName(string systemName, string accountName, IntPtr sid, ref int sidSize,
            StringBuilder domainName, ref int domainSize, out int use);

        /// <summary>
        /// The LSA calls return an NTSTATUS where 0 means success; LsaNtStatusToWinError turns a
        /// nonzero status into the Win32 error code shown in err.
        /// </summary>
        [DllImport("advapi32.dll")]
        private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES objectAttributes,
            uint desiredAccess, out IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr policyHandle, IntPtr accountSid,
            LSA_UNICODE_STRING[] userRights, int countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        #endregion

        /// <summary>
        /// Grants <paramref name="right"/> (e.g. "SeServiceLogonRight") to <paramref name="account"/>.
        /// </summary>
        /// <param name="account">account name.</param>
        /// <param name="right">the right's name.</param>
        /// <param name="err">the error message; empty if succeeded.</param>
        /// <returns>true if succeeded; otherwise, false.</returns>
        public static bool SetRight(string account, string right, out string err)
        {
            // err is assigned before anything else, so it is never left unset, even on the success
            // path.
            err = "";
            IntPtr sid = IntPtr.Zero;
            IntPtr policy = IntPtr.Zero;
            IntPtr rightBuffer = IntPtr.Zero;

            try
            {
                // The first call gets the buffer sizes, the second fills them.
                int sidSize = 0;
                int domainSize = 0;
                int use;
                // The return value is ignored here because this sizing call is expected to fail;
                // only the sizes it writes back are used.
                LookupAccountName(null, account, IntPtr.Zero, ref sidSize, null, ref domainSize, out use);

                // Math.Max keeps the allocation and the StringBuilder from being zero-sized when
                // the sizing call reported nothing. For an unknown account sidSize stays 0, a
                // 1-byte buffer is allocated, the check below returns the account-name error, and
                // finally frees the buffer.
                sid = Marshal.AllocHGlobal(Math.Max(sidSize, 1));
                StringBuilder domain = new StringBuilder(Math.Max(domainSize, 1));

                if (sidSize == 0 || !LookupAccountName(null, account, sid, ref sidSize, domain, ref domainSize, out use))
                {
                    err = Properties.Resources.strErrAccountName;
                    return false;
                }

                LSA_OBJECT_ATTRIBUTES attributes = new LSA_OBJECT_ATTRIBUTES();
                // The native call reads Length to learn the structure size, so it is computed with
                // Marshal.SizeOf rather than left at zero.
                attributes.Length = Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES));

                // IntPtr.Zero as the system name opens the policy of the local machine.
                uint status = LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_CREATE_ACCOUNT | POLICY_LOOKUP_NAMES, out policy);
                if (status != 0)
                {
                    err = Properties.Resources.strErrOpenPolicy + " (" + LsaNtStatusToWinError(status) + ")";
                    // Zeroing the handle after a failed open stops the finally block from closing
                    // a handle that was never opened.
                    policy = IntPtr.Zero;
                    return false;
                }

                // StringToHGlobalUni copies the right into unmanaged memory with a terminating
                // null; finally frees it.
                rightBuffer = Marshal.StringToHGlobalUni(right);
                LSA_UNICODE_STRING[] rights = new LSA_UNICODE_STRING[1];
                rights[0].Buffer = rightBuffer;
                // For "SeServiceLogonRight" (19 characters, CharSize 2), Length is 38 bytes and
                // MaximumLength is 40, which includes the terminating null.
                rights[0].Length = (ushort)(right.Length * UnicodeEncoding.CharSize);
                rights[0].MaximumLength = (ushort)((right.Length + 1) * UnicodeEncoding.CharSize);

                // The count of 1 must match the one-element rights array.
                status = LsaAddAccountRights(policy, sid, rights, 1);
                if (status != 0)
                {
                    err = Properties.Resources.strErrAddingAccount + " (" + LsaNtStatusToWinError(status) + ")";
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // Any managed exception raised during the steps above is turned into a message
                // instead of propagating to the caller.
                err = Properties.Resources.strUnknownErr + ": " + e.Message;
                return false;
            }
            finally
            {
                // finally runs on every return path, including the early failure returns, so each
                // resource is released once if it was set.
                if (policy != IntPtr.Zero)
                    LsaClose(policy);
                if (rightBuffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(rightBuffer);
                if (sid != IntPtr.Zero)
                    Marshal.FreeHGlobal(sid);
            }
        }
    }
}
