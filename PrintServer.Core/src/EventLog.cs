/*
 * Writes to the Windows event log under a source name fixed by Init. The class shares its name
 * with System.Diagnostics.EventLog, so calls into the framework are fully qualified. Every method
 * catches and discards its own exceptions, so logging never fails the caller.
 */
using System;
using System.Diagnostics;

namespace PrintServer.Core
{
    /// <summary>
    /// Event Logging
    /// </summary>
    public static class EventLog
    {
        #region Public properties

        /// <summary>
        /// Source
        /// </summary>
        public static string Source { get; private set; }

        /// <summary>
        /// Log name
        /// </summary>
        public static string LogName { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes the class
        /// </summary>
        public static void Init(string sourceAppName, string logNameCompany)
        {
            try
            {
                // Source is stored before the existence check, so writes are still tried (and
                // failures ignored) even when creating the source fails.
                Source = sourceAppName;
                LogName = logNameCompany;
                if (!System.Diagnostics.EventLog.SourceExists(sourceAppName))
                {
                    System.Diagnostics.EventLog.CreateEventSource(Source, LogName);
                }
            }
            catch { }
        }

        /// <summary>
        /// Informational message
        /// </summary>
        /// <param name="message">Message</param>
        public static void WriteInfo(string message)
        {
            try
            {
                // Writes are skipped until Init has set a non-empty Source.
                if (!string.IsNullOrEmpty(Source))
                {
                    System.Diagnostics.EventLog.WriteEntry(Source, message, EventLogEntryType.Information);
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes a warning message
        /// </summary>
        /// <param name="message"></param>
        public static void WriteWarning(string message)
        {
            try
            {
                if (!string.IsNullOrEmpty(Source))
                {
                    System.Diagnostics.EventLog.WriteEntry(Source, message, EventLogEntryType.Warning);
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes an error message
        /// </summary>
        /// <param name="message">Message</param>
        public static void WriteError(string message)
        {
            try
            {
                if (!string.IsNullOrEmpty(Source))
                {
                    System.Diagnostics.EventLog.WriteEntry(Source, message, EventLogEntryType.Error);
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the full exception message including inner exceptions
        /// </summary>
        /// <param name="ex">Exception</param>
        private static string GetExceptionMessage(Exception ex)
        {
            // Walks the inner-exception chain, adding the message and stack trace of each; an
            // exception with one inner exception yields four CRLF-terminated lines.
            string text = "";
            while (ex != null)
            {
                text += ex.Message + "\r\n";
                text += ex.StackTrace + "\r\n";
                ex = ex.InnerException;
            }

            return text;
        }

        /// <summary>
        /// Writes an error message
        /// </summary>
        /// <param name="ex">Exception</param>
        public static void WriteError(string message, Exception ex)
        {
            try
            {
                if (!string.IsNullOrEmpty(Source))
                {
                    string t = message;
                    // The separator is added only when a message was given, so WriteError(ex)
                    // starts directly with the exception text.
                    if (!string.IsNullOrEmpty(t)) t += "\r\n";
                    t += GetExceptionMessage(ex);
                    System.Diagnostics.EventLog.WriteEntry(Source, t, EventLogEntryType.Error);
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes an error message
        /// </summary>
        /// <param name="ex">Exception</param>
        public static void WriteError(Exception ex)
        {
            try
            {
                WriteError("", ex);
            }
            catch { }
        }


        #endregion
    }
}
