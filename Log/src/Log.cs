using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;

/// <summary>
/// Singleton Log Stream. Log engine class
/// </summary>
public static class Log
{
    /// <summary>
    /// Static CTOR - sets the defaults
    /// </summary>
    static Log()
    {
        LogErrors = true;
        LogWarnings = true;
        LogInformation = true;
        LogInSysEventLog = false;
    }

    /// <summary>
    /// Log errors in log file, default: true
    /// </summary>
    public static bool LogErrors { get; set; }

    /// <summary>
    /// Log warnings in log file, default: true
    /// </summary>
    public static bool LogWarnings { get; set; }

    /// <summary>
    /// Log information in log file, default: true
    /// </summary>
    public static bool LogInformation { get; set; }

    /// <summary>
    /// Log all in system event log
    /// </summary>
    public static bool LogInSysEventLog { get; set; }

    /// <summary>
    /// Returns the path where the log file is located
    /// </summary>
    public static string LogFileName { get { return _logFileName; } set { _logFileName = value; } }

    /// <summary>
    /// Writes information log entry
    /// </summary>
    /// <param name="format">Format @see string.Format</param>
    /// <param name="par">Parameters @see string.Format</param>
    public static void Information(string format, params object[] par)
    {
        if (!IsInitialized()) return; // Log subsystem not initialized
        LogEntry entry = CreateLogEntry();
        entry.EntryType = LogEntryType.Information;
        entry.Format = format;
        entry.Params = par;
        lock (_entries)
        {
            _entries.Enqueue(entry);
        }
    }

    /// <summary>
    /// Writes warning log entry
    /// </summary>
    /// <param name="format">Format @see string.Format</param>
    /// <param name="par">Parameters @see string.Format</param>
    public static void Warning(string format, params object[] par)
    {
        if (!IsInitialized()) return; // Log subsystem not initialized
        LogEntry entry = CreateLogEntry();
        entry.EntryType = LogEntryType.Warning;
        entry.Format = format;
        entry.Params = par;
        lock (_entries)
        { _entries.Enqueue(entry); }
    }

    /// <summary>
    /// Writes error log entry
    /// </summary>
    /// <param name="format">Format @see string.Format</param>
    /// <param name="par">Parameters @see string.Format</param>
    public static void Error(string format, params object[] par)
    {
        if (!IsInitialized()) return; // Log subsystem not initialized
        LogEntry entry = CreateLogEntry();
        entry.EntryType = LogEntryType.Error;
        entry.Format = format;
        entry.Params = par;
        lock (_entries)
        {
            _entries.Enqueue(entry);
        }
    }

    /// <summary>
    /// Writes information log entry
    /// </summary>
    /// <param name="le">Log entry class derived from LogEntry, can have its own format and properties</param>
    public static void Information(LogEntry le)
    {
        if (!IsInitialized()) return; // Log subsystem not initialized
        le.EntryType = LogEntryType.Information;
        lock (_entries)
        { _entries.Enqueue(le); }
    }

    /// <summary>
    /// Writes warning log entry
    /// </summary>
    /// <param name="le">Log entry class derived from LogEntry, can have its own format and properties</param>
    public static void Warning(LogEntry le)
    {
        if (!IsInitialized()) return; // Log subsystem not initialized
        le.EntryType = LogEntryType.Warning;
        lock (_entries)
        { _entries.Enqueue(le); }
    }

    /// <summary>
    /// Writes error log entry
    /// </summary>
    /// <param name="le">Log entry class derived from LogEntry, can have its own format and properties</param>
    public static void Error(LogEntry le)
    {
        if (!IsInitialized()) return; // Log subsystem not initialized
        le.EntryType = LogEntryType.Error;
        lock (_entries)
        {
            _entries.Enqueue(le);
        }
    }

    /// <summary>
    /// Format that is written per line
    /// </summary>
    public static string LineFormat { get { return _lineFormat; } set { _lineFormat = value; } }
    private static string _logFileName = "log.txt";
    private static char _fieldSep = ';';
    private static string _lineFormat = "%time%;%processid%;%type%;%message%;%fields%";
    private static Queue<LogEntry> _entries = new Queue<LogEntry>();
    private static Thread _thread = null;
    private static string _filePath = "";
    private static int _processId = 0;

    /// <summary>
    /// If Fields are enabled, this is the field separator of fields on OUTPUT, default is ';'
    /// </summary>
    public static char CustomFieldsSeparator { get { return _fieldSep; } set { _fieldSep = value; } }

    /// <summary>
    /// Replaces all charachters that are not allowed in file path or name
    /// </summary>
    /// <param name="fileName">Path to be cleared</param>
    /// <param name="replaceWith">Replace with char</param>
    /// <returns>Fixed path</returns>
    private static string ReplaceNotAllowed(string fileName, string replaceWith, bool isFile)
    {
        string ret = fileName;

        char[] invalid = isFile ? System.IO.Path.GetInvalidFileNameChars() : System.IO.Path.GetInvalidPathChars();

        foreach (char c in invalid)
        {
            if (c != '.')
                ret = ret.Replace(c.ToString(), replaceWith);
        }

        return ret;
    }

    /// <summary>
    /// Gets the log file path
    /// </summary>
    /// <param name="appName">Application, the folder will be created IN COMMON AppData</param>
    public static string FormatLogPath(string appName)
    {
        // UserName
        string curUser = ReplaceNotAllowed(System.Environment.UserName, "_", true);

        // Common data path
        string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData); // Non roaming
        appName = ReplaceNotAllowed(appName, "_", true);

        // Add the app name and create full path
        string dir = System.IO.Path.Combine(app, appName);
        dir = System.IO.Path.Combine(dir, "logs");
        dir = System.IO.Path.Combine(dir, curUser);
        System.IO.Directory.CreateDirectory(dir);

        // Make it accessible for all users
        AllowAccessEveryoneDirectory(dir);

        // Add log file name
        return System.IO.Path.Combine(dir, _logFileName);
    }

    /// <summary>
    /// Allows READ and WRITE ACCESS to every body, like a secure shared folder (no delete or permission change)
    /// </summary>
    /// <param name="filePath"></param>
    private static void AllowAccessEveryoneFile(string filePath)
    {
        try
        {
            System.Security.AccessControl.FileSecurity fs = System.IO.File.GetAccessControl(filePath);
            System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
            System.Security.Principal.NTAccount ntAccount = sid.Translate(typeof(System.Security.Principal.NTAccount)) as System.Security.Principal.NTAccount;
            fs.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(ntAccount.ToString(), System.Security.AccessControl.FileSystemRights.Read | System.Security.AccessControl.FileSystemRights.Write, System.Security.AccessControl.AccessControlType.Allow));
            System.IO.File.SetAccessControl(filePath, fs);
        }
        catch { }
    }

    /// <summary>
    /// Allows READ and WRITE ACCESS to every body, like a secure shared folder (list and create, no delete or permission change)
    /// </summary>
    /// <param name="filePath"></param>
    private static void AllowAccessEveryoneDirectory(string filePath)
    {
        try
        {
            System.Security.AccessControl.DirectorySecurity ds = System.IO.Directory.GetAccessControl(filePath);
            System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
            System.Security.Principal.NTAccount ntAccount = sid.Translate(typeof(System.Security.Principal.NTAccount)) as System.Security.Principal.NTAccount;
            ds.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(ntAccount.ToString(), System.Security.AccessControl.FileSystemRights.ReadAndExecute | System.Security.AccessControl.FileSystemRights.Write, System.Security.AccessControl.AccessControlType.Allow));
            System.IO.Directory.SetAccessControl(filePath, ds);
        }
        catch { }
    }

    /// <summary>
    /// Background task
    /// </summary>
    private static void WriterThread()
    {
        while (true)
        {
            try
            {
                LogEntry[] entries = new LogEntry[0];
                lock (_entries)
                {
                    entries = _entries.ToArray();
                    _entries.Clear();
                }

                // Check if asked to include the fields part
                bool printFields = (_lineFormat.IndexOf("%fields%") >= 0);

                using (StreamWriter Wr = new StreamWriter(_filePath, true))
                {
                    foreach (LogEntry le in entries)
                    {
                        // Skip writing if required
                        try
                        {
                            if (le.EntryType == LogEntryType.Error && !LogErrors) continue;
                            if (le.EntryType == LogEntryType.Information && !LogInformation) continue;
                            if (le.EntryType == LogEntryType.Warning && !LogWarnings) continue;

                            // Write on file
                            string line = _lineFormat;
                            line = line.Replace("%time%", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture))
                                .Replace("%processid%", _processId.ToString())
                                .Replace("%type%", le.EntryType.ToString())
                                .Replace("%message%", le.FormattedMessage)
                                .Replace("%fields%", printFields ? string.Join(_fieldSep.ToString(), le.GetFields()) : ""); //SLOW
                            Wr.WriteLine(line);
                        }
                        catch { } // Exception in writing one log entry
                    }
                }
            }
            catch { }
            try
            {
                Thread.Sleep(10);
            }
            catch { }
        }
    }

    /// <summary>
    /// Returns TRUE if the log is initialized
    /// </summary>
    private static bool IsInitialized()
    {
        return (!string.IsNullOrEmpty(_filePath) && _thread != null);
    }

    /// <summary>
    /// Initializes log
    /// </summary>
    /// <param name="appName">Application, this has impact only for auto-discovery of the log file</param>
    /// <exception cref="System.Exception"/>
    public static void Init<T>(string appName) where T : LogEntry
    {
        try
        {
            _entryType = typeof(T);

            // Handle log file
            if (string.IsNullOrEmpty(_filePath))
                _filePath = FormatLogPath(appName);

            // Create log file
            using (StreamWriter SW = new StreamWriter(_filePath, true))
            {
                SW.Close();
            }

            // Make it accessible for all users
            AllowAccessEveryoneFile(_filePath);

            // Handle process ID
            using (Process p = System.Diagnostics.Process.GetCurrentProcess())
            {
                _processId = p.Id;
            }

            // Start singleton thread handler
            _thread = new Thread(new ThreadStart(WriterThread));
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.IsBackground = true;
            _thread.Start();
        }
        catch (Exception ex)
        {
            _entryType = null;
            _thread = null;
            _filePath = "";
            _processId = 0;
            throw new Exception("Failed to initialize the log system.",ex);
        }
    }

    /// <summary>
    /// The type of entry that extends "LogEntry"
    /// </summary>
    private static Type _entryType = null;

    /// <summary>
    /// Creates entry dynamically from constructor
    /// </summary>
    private static LogEntry CreateLogEntry()
    {
        return Activator.CreateInstance(_entryType) as LogEntry;
    }

    /// <summary>
    /// Gets the current file path being logged to
    /// </summary>
    public static string LogFilePath { get { return _filePath; } set { _filePath = value; } }

    /// <summary>
    /// Clear log file
    /// </summary>
    public static void Clear()
    {
        try
        {
            // wait for up to 5 seconds until you can delete
            int wait = 100;
            while (wait-- > 0)
            {
                try
                {
                    if (!string.IsNullOrEmpty(_filePath) && File.Exists(_filePath))
                    {
                        File.Delete(_filePath);
                        break; // End of try/catch loop
                    }
                    else
                        break; // Was not existing
                }
                catch { /* No exceptions */ }
                System.Threading.Thread.Sleep(50);
            }
        }
        catch { }
    }
}

/// <summary>
/// Log message types
/// </summary>
public enum LogEntryType
{
    Information = 0,
    Warning = 1,
    Error = 2
}
