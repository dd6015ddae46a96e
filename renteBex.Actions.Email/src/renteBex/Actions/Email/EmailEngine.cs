using System;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions.Email
{
	/// <summary>
	/// The supported engine types
	/// </summary>
	public enum EmailEngineType
	{
		/// <summary>
		/// Simple Mail Transfer Protocol
		/// </summary>
		Smtp,
		/// <summary>
		/// Mail Application Programming Interface. Depends on Simple MAPI
		/// </summary>
		MAPI,
		/// <summary>
		/// Microsoft Outlook Object Library.
		/// </summary>
		Outlook,
		/// <summary>
		/// Lotus Domino/Notes.
		/// </summary>
		Notes
	}

	/// <summary>
	/// From is last, so To, Cc and Bcc keep the same numbers (0 to 2) as in EmailField.
	/// </summary>
	public enum RecipientType
	{
		// ReSharper disable InconsistentNaming
		To,
		Cc,
		Bcc,
		From
		// ReSharper restore InconsistentNaming
	}
}
