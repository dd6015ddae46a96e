using System;
using System.Runtime.InteropServices;

namespace EmailEngines.MAPI
{
	#region Native
	static class MAPI
	{
		internal const uint MAPI_LOGON_UI = 0x00000001;
		internal const uint MAPI_DIALOG = 0x00000008;
		internal const uint MAPI_NEW_SESSION = 0x00000002;
		internal const uint SUCCESS_SUCCESS = 0;

		#region send
        /// <summary>
        /// CharSet.Ansi marshals the strings in the structures below as ANSI, so characters outside
        /// the system code page may not survive.
        /// </summary>
        [DllImport("MAPI32.dll", EntryPoint = "MAPISendMail",
            CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
		internal static extern uint MAPISendMail(IntPtr lhSession,
			uint ulUIParams, ref MapiMessage lpMapiMessage, uint flags, uint ulReserved);
		#endregion

		#region resolve
        /// <summary>
        /// A recipient returned in lpRecip must be released with MAPIFreeBuffer.
        /// </summary>
        [DllImport("MAPI32.dll", EntryPoint = "MAPIResolveName",
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		internal static extern int MAPIResolveName(IntPtr lhSession,
			uint ulUIParam, string lpszName, uint flags, uint reserved,out IntPtr lpRecip);

       [DllImport("MAPI32.dll", EntryPoint = "MAPIFreeBuffer", CallingConvention = CallingConvention.StdCall)]
		internal static extern int MAPIFreeBuffer(IntPtr handle);
		#endregion

		#region logon/off
        [DllImport("MAPI32.dll", EntryPoint = "MAPILogon",
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		internal static extern int MAPILogon(uint uiParam, string lpszProfileName, string
			lpszPassword, uint flags, uint reserved, out IntPtr lphSession);

        [DllImport("MAPI32.dll", EntryPoint = "MAPILogoff",
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		internal static extern int MAPILogoff(IntPtr mapiSession,uint uiParam, uint flags, uint reserved);
		#endregion
	}

	/// <summary>Recipient classes of Simple MAPI (ulRecipClass).</summary>
	internal enum Classes
	{
		ORIG = 0,
		TO = 1,
		CC = 2,
		BCC = 3
	}

	// The same three structs stand in MAPI.cs, which is built (its MapiRecipient.lpEntryID is an IntPtr).
#if MAPI2_STRUCTS
	#region structs
	// The MapiFileDesc structure defines a file 
	//       attachment in a message
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct MapiFileDesc
	{
		public uint ulReserved;
		public uint flFlags;
		public uint nPosition;
		/// <summary>
		/// The fields must keep the order and types of the native Simple MAPI structure, because it
		/// is laid out sequentially.
		/// </summary>
		public string lpszPathName;
		public string lpszFileName;
		public IntPtr lpFileType;
	}

	// The MapiMessage structure defines a message
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct MapiMessage
	{
		/// <summary>
		/// The field order must match the native MapiMessage. lpRecips points to nRecipCount
		/// contiguous MapiRecipient entries, and lpFileDesc points to nFileCount MapiFileDesc
		/// entries.
		/// </summary>
		public uint ulReserved;
		public string lpszSubject;
		public string lpszNoteText;
		public string lpszMessageType;
		public string lpszDateReceived;
		public string lpszConversationID;
		public uint flFlags;
		public IntPtr lpOriginator;
		public uint nRecipCount;
		public IntPtr lpRecips;
		public uint nFileCount;
		public IntPtr lpFileDesc;
	}

	// The MapiRecipient structure defines a recipient in a message
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct MapiRecipient
	{
		public uint ulReserved;
		/// <summary>
		/// ulRecipClass tells MAPI whether the recipient is the originator, a To, a Cc or a Bcc.
		/// </summary>
		public uint ulRecipClass;
		public string lpszName;
		public string lpszAddress;
		public uint ulEIDSize;
		public string lpEntryID;
	}
	#endregion
#endif
	#endregion
}
