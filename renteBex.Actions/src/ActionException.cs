/*
 * Exception for action failures that also carries the name of the failing action; every
 * constructor sets that name to empty.
 */
using System;

namespace renteBex.Actions
{
	public class ActionException : Exception
	{
		public string ActionName { get; set; }

        public ActionException()
		{
            ActionName = "";
		}

		public ActionException(string message) : base(message)
		{
            ActionName = "";
		}

		public ActionException(string message, Exception innerException)
            : base(message, innerException)
		{
            ActionName = "";
		}
	}
}
