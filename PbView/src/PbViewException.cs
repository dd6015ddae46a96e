using System;

namespace PbView
{
	/// <summary>
	/// Type of exception that we throw for fatal errors
	/// </summary>
	public class PbViewException : Exception
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="message">Exception message</param>
		/// <param name="inner">Inner exception</param>
		public PbViewException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
