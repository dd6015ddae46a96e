/*
 * Hosts the print server's static state and its folder-processing loop. Init finds the
 * per-application folder under common application data, loads config.xml from it, then fills in
 * missing archive, error and log locations and a default watched folder. StartProcessing fills the
 * installed-printer table, wraps each configured folder in a FolderMonitor and hands
 * ProcessingFunction to a single-threaded ParallelProcessing instance. Each PDF or .pcf control
 * file it picks up is printed through PdfPrint, then moved or deleted according to the folder's
 * actions, with one log entry per file. StopProcessing ends the run, and Done(true) writes the
 * settings back to the file Init loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NETCommon.Shell;
using System.IO;
using ProcessingFramework;
using System.Diagnostics;
using NETCommon;

using System.Drawing.Printing;

namespace PrintServer.Core
{
	/// <summary>
	/// App - here goes all custom client code
	/// </summary>
	public class App
	{

		#region Init & Done

        /// <summary>
        /// Set by the private Init so that SaveSettings writes back to the same file; while it is
        /// empty, SaveSettings does nothing.
        /// </summary>
        private static string configFilePath = "";

        /// <summary>
        /// Null until Init runs; nearly every other member here reads it, so Init must be called
        /// first.
        /// </summary>
        public static AppSettings Settings { get; private set; }

		/// <summary>
		/// Initializes the application
		/// </summary>
		/// <param name="configPath"></param>
		private static void Init(string configPath)
		{
            // Settings is assigned before Load so that it is never null once Init has run, even if
            // Load throws.
            Settings = new AppSettings();            
            Settings.Load(configPath);
            configFilePath = configPath;
            EventLog.Init(AppSettings.AppName, "");
		}

		/// <summary>
		/// Initializes the application
		/// </summary>
		public static void Init()
		{
			// CommonAppData Folder			
			string dataFolder = NETCommon.Shell.Folders.GetCommonAppDataFolder();
			    // Creating this folder first gives Load, and any later Save, a folder to hold
			    // config.xml.
			    dataFolder = System.IO.Path.Combine(dataFolder, AppSettings.AppName);
            FileName.SafeCreateFolder(dataFolder);

			// Configuration file			
			string configPath = System.IO.Path.Combine(dataFolder, "config.xml");

			// Initialize
			Init(configPath);
            
            // Must run after Init because it reads and patches the loaded Settings.
            CreateDefaultFolders();
		}

        /// <summary>
        /// Repairs the loaded settings so processing has usable archive, error and log locations
        /// and at least one watched folder. Each missing item points into the application data
        /// folder.
        /// </summary>
        private static void CreateDefaultFolders()
        {
            string dataFolder = NETCommon.Shell.Folders.GetCommonAppDataFolder();
            dataFolder = System.IO.Path.Combine(dataFolder, AppSettings.AppName);

            // A configured folder that no longer exists is replaced by the default rather than
            // recreated; for example, a missing D:\Archive becomes <data folder>\Archive.
            if (string.IsNullOrEmpty(Settings.ArchiveFolder) || !FileName.SafeFolderExists(Settings.ArchiveFolder))
            {
                Settings.ArchiveFolder = System.IO.Path.Combine(dataFolder, "Archive");
                FileName.SafeCreateFolder(Settings.ArchiveFolder);
            }

            if (string.IsNullOrEmpty(Settings.ErrorFolder) || !FileName.SafeFolderExists(Settings.ErrorFolder))
            {
                Settings.ErrorFolder = System.IO.Path.Combine(dataFolder, "Error");
                FileName.SafeCreateFolder(Settings.ErrorFolder);
            }

            // This checks that the file exists, not just its folder, so a configured log file that
            // has not been written yet also falls back to log.txt in the data folder.
            if (string.IsNullOrEmpty(Settings.LogFilePath) || !FileName.SafeFileExists(Settings.LogFilePath))
            {                
                Settings.LogFilePath = System.IO.Path.Combine(dataFolder, "log.txt");
            }

            // The log options are set before ThreadSafeLog.Init, which receives the path resolved
            // above.
            ThreadSafeLog.WriteTimeStamp = true;
            ThreadSafeLog.WriteUserName = false;
            ThreadSafeLog.WriteWSName = false;
            ThreadSafeLog.Init(Settings.LogFilePath);

            // With no folders configured, a single "Default" folder under the data folder is
            // created and watched, printing to the system default printer.
            if (Settings.Folders.Count == 0)
            {
                string defaultFolder = System.IO.Path.Combine(dataFolder, "Default");
                FileName.SafeCreateFolder(defaultFolder);

                Folder f = new Folder();
                f.Name = "Default";
                f.Subfolders = false;
                f.Path = defaultFolder;
                // If the default printer lookup throws, the folder is still added with an empty
                // printer name, and ProcessingFunction will then log that the printer is not
                // configured.
                try
                {
                    if (string.IsNullOrEmpty(f.PrintPrinterName))
                    {
                        f.PrintPrinterName = PrintServer.Core.PdfPrint.GetDefaultPrinterName();
                    }
                }
                catch
                { }

                Settings.Folders.Add(f);
            }
            else
            {
                // With folders already configured, only the first one is adjusted: it gets
                // Subfolders set and an empty printer name filled with the system default.
                Settings.Folders[0].Subfolders = true;
                if (string.IsNullOrEmpty(Settings.Folders[0].PrintPrinterName))
                {
                    Settings.Folders[0].PrintPrinterName = PrintServer.Core.PdfPrint.GetDefaultPrinterName();
                }
            }            
        }

		/// <summary>
		/// Releases all resources
		/// </summary>
        public static void Done(bool saveSettings)
		{
            // Done releases nothing else; with saveSettings false, changes made by
            // CreateDefaultFolders are not written.
            if (saveSettings)
            {
                SaveSettings();
            }
		}

        public static void SaveSettings()
        {
            // Skips saving if Init never ran.
            if (!string.IsNullOrEmpty(configFilePath) && Settings != null)
            {
                Settings.Save(configFilePath);
            }
        }

		#endregion

		#region Processing

        /// <summary>
        /// Called by ParallelProcessing for each .pdf or .pcf file found. The file's location
        /// decides what happens. A PDF in the watched root is printed directly. A .pcf file in a
        /// subfolder lists the files to print from that subfolder. A .pcf file in the root is
        /// deleted, and a PDF in a subfolder is left alone until a control file names it.
        /// Exceptions are logged and leave the file in place.
        /// </summary>
        private static void ProcessingFunction(FolderMonitor monitoredFolder, string filePath)
        {
            try
            {
                bool isPcfFile = Path.GetExtension(filePath).ToLower().TrimStart(new char[] { '.' }) == "pcf";
                bool isFileInRootFolder = monitoredFolder.IsFileInRoot(filePath);
                // A control file dropped straight into the root is discarded without printing
                // anything.
                if ((isPcfFile && isFileInRootFolder))
                {
                    FileName.SafeDeleteFile(filePath);
                    return;
                }

                // A loose PDF in a subfolder is left alone; it is printed only through a control
                // file in the same subfolder.
                if (!isPcfFile && !isFileInRootFolder)
                {
                    return;
                }

                string controlFilePath = "";

                string errorMessage = "";

                Folder folder = monitoredFolder.Data as Folder;

                // _installedPrinters is filled by GetInstalledPrinters in StartProcessing; if it
                // is empty, every file stops here and stays where it is.
                if (string.IsNullOrEmpty(folder.PrintPrinterName) || !_installedPrinters.ContainsKey(folder.PrintPrinterName))
                {
                    ThreadSafeLog.WriteEntry("The printer is not configured correctly");
                    return;
                }

                List<string> fileList = new List<string>();
                List<string> printerList = new List<string>();

                // fileList and printerList are filled in step, one entry each per accepted line,
                // so index i pairs a file with its printer.
                if (isPcfFile)
                {
                    // Control file format:
                    // <filename> <TAB> <printer name (optional)>
                    // *** The folder's printer is selected if not specified or not installed

                    controlFilePath = filePath;

                    ThreadSafeLog.WriteEntry("Control file: " + controlFilePath);

                    // Read control file
                    string[] lines = File.ReadAllLines(filePath);

                    fileList.Clear();
                    printerList.Clear();

                    for (int i = 0; i < lines.Length; i++)
                    {

                        // Only the first two tab-separated fields are used; extra fields are
                        // ignored.
                        string[] items = lines[i].Split(new char[] { '\t' });

                        // Split always returns at least one item, so every line gets here. A blank
                        // line combines to the control folder itself, which fails the
                        // IsPathInFolder check and is logged.
                        if (items.Length >= 1)
                        {
                            // Entries are resolved relative to the control file's own folder, not
                            // the watched root.
                            string controlFolder = Path.GetDirectoryName(filePath);
                            string entryPath = Path.Combine(controlFolder, items[0]);
                            // For example, "..\other.pdf" in C:\In\Job1\list.pcf resolves to
                            // C:\In\other.pdf, which is rejected.
                            if (!IsPathInFolder(entryPath, controlFolder))
                            {
                                ThreadSafeLog.WriteEntry("The file is outside the control file folder: " + items[0]);
                                continue;
                            }

                            fileList.Add(entryPath);

                            // A printer name that is empty or not in the installed table falls
                            // back to the folder's printer, so one bad line does not stop its file
                            // from printing.
                            if (items.Length > 1)
                            {
                                if (string.IsNullOrEmpty(items[1]) || !_installedPrinters.ContainsKey(items[1]))
                                {
                                    printerList.Add(folder.PrintPrinterName);
                                }
                                else
                                {
                                    printerList.Add(items[1]);
                                }
                            }
                            else
                            {
                                printerList.Add(folder.PrintPrinterName);
                            }
                        }
                    }
                }
                else
                {
                    // A plain PDF in the root is printed on the folder's printer.
                    fileList.Add(filePath);
                    printerList.Add(folder.PrintPrinterName);
                }

                for (int i = 0; i < fileList.Count; i++)
                {
                    string fPath = fileList[i];
                    string fPrinter = printerList[i];

                    StringBuilder logEntry = new StringBuilder();
                    logEntry.AppendLine("Printing file: " + fPath);
                    logEntry.AppendLine("Printer: " + fPrinter);

                    // Print file
                    bool success = PdfPrint.PrintDocument(fPath, fPrinter, out errorMessage);

                    // Only the file name is kept, so files from different subfolders land in the
                    // same archive or error folder.
                    string fileName = System.IO.Path.GetFileName(fPath);

                    if (success)
                    {
                        // SuccessAction 0 moves the file into ArchiveFolder via
                        // FileName.GetUniquePath; any other value deletes it.
                        logEntry.AppendLine("Status: Success");
                        // Take successful processing action
                        if (folder.SuccessAction == 0)
                        {
                            // Move to archive folder
                            string archivePath = System.IO.Path.Combine(Settings.ArchiveFolder, fileName);
                            archivePath = FileName.GetUniquePath(archivePath, 1000);
                            if (FileName.SafeMoveFile(fPath, archivePath))
                            {
                                logEntry.AppendLine("The file was moved to the archive folder: " + archivePath);
                            }
                            else
                            {
                                logEntry.AppendLine("Failed to move the file to the archive folder: " + archivePath);
                            }
                        }
                        else
                        {
                            // Delete
                            if (!FileName.SafeDeleteFile(fPath))
                            {
                                logEntry.AppendLine("Failed to delete file from the input folder: " + fPath);
                            }
                            else
                            {
                                logEntry.AppendLine("The file was deleted from the input folder: " + fPath);
                            }
                        }
                    }
                    else
                    {
                        // ErrorAction 0 moves the file into ErrorFolder the same way; any other
                        // value deletes it.
                        logEntry.AppendLine("Status: Error");
                        logEntry.AppendLine("Error: " + errorMessage);
                        // Take error processing action
                        if (folder.ErrorAction == 0)
                        {
                            // Move to error folder
                            string archivePath = System.IO.Path.Combine(Settings.ErrorFolder, fileName);
                            archivePath = FileName.GetUniquePath(archivePath, 1000);
                            if (FileName.SafeMoveFile(fPath, archivePath))
                            {
                                logEntry.AppendLine("The file was moved to the error folder: " + archivePath);
                            }
                            else
                            {
                                logEntry.AppendLine("Failed to move the file to the error folder: " + archivePath);
                            }
                        }
                        else
                        {
                            // Delete
                            if (!FileName.SafeDeleteFile(fPath))
                            {
                                logEntry.AppendLine("Failed to delete file from the input folder: " + fPath);
                            }
                            else
                            {
                                logEntry.AppendLine("The file was deleted from the input folder: " + fPath);
                            }
                        }
                    }

                    // Each printed file produces one multi-line log entry holding its printer,
                    // status and what happened to the file.
                    ThreadSafeLog.WriteEntry(logEntry.ToString(), true, true, true);
                }

                // The control file is deleted once all its entries have been handled, whatever
                // their outcome.
                FileName.SafeDeleteFile(controlFilePath);

                if (isPcfFile && !isFileInRootFolder && !string.IsNullOrEmpty(controlFilePath))
                {
                    // A subfolder job ends by removing the subfolder that held its control file.
                    FileName.SafeDeleteFolder(Path.GetDirectoryName(controlFilePath), false);
                }

            }
            catch (Exception ex)
            {
                ThreadSafeLog.WriteEntry("Failed to process file: " + filePath + " - " + ex.Message);
            }
        }


        /// <summary>
        /// Checks by prefix that path resolves inside folder. The separator is appended so that
        /// C:\In\Job10\a.pdf does not pass for folder C:\In\Job1. The folder itself ("C:\In\Job1")
        /// fails, because it lacks the trailing separator. Any exception from GetFullPath counts as
        /// outside.
        /// </summary>
        private static bool IsPathInFolder(string path, string folder)
        {
            try
            {
                string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

		/// <summary>
		/// Non-null only while processing runs; StartProcessing uses it to ignore repeated calls.
		/// </summary>
		static ParallelProcessing paralell = null;

        /// <summary>
        /// Keys and values are both the printer name; lookups ignore case. Cleared and refilled by
        /// each GetInstalledPrinters call.
        /// </summary>
        private static Dictionary<string, string> _installedPrinters = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Rebuilds _installedPrinters and returns one "&lt;printer&gt;\t&lt;machine name&gt;" line
        /// per installed printer. On an exception it returns an empty array, and the table keeps
        /// whatever was added before the failure.
        /// </summary>
        public static string[] GetInstalledPrinters()
		{
            try
            {
                _installedPrinters.Clear();

                List<string> printers = new List<string>();

                string machineName = System.Environment.MachineName;

                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    printers.Add(printer + "\t" + machineName);

                    _installedPrinters[printer] = printer;
                }


                return printers.ToArray();
            }
            catch
            { return new string[]{}; }
		}

        /// <summary>
        /// Writes the lines to printers.pnames in the given folder, creating the folder if needed;
        /// any failure is ignored.
        /// </summary>
        public static void WriteInstalledPrintersToFolder(string folder, string[] installedPrinters)
        {
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                
                File.WriteAllLines(Path.Combine(folder, "printers.pnames"), installedPrinters);
            }
            catch
            { }
        }

		/// <summary>
		/// Calling this again while running does nothing; StopProcessing must run first.
		/// </summary>
		public static void StartProcessing()
		{
			if (paralell != null)
				return;

            paralell = new ParallelProcessing();

            List<FolderMonitor> monitoredFolders = new List<FolderMonitor>();
            FolderMonitor monitoredFolder;

			foreach (Folder folder in Settings.Folders)
			{
                monitoredFolder = new FolderMonitor();
				monitoredFolder.RootFolder = folder.Path;
				monitoredFolder.Data = folder;
				monitoredFolder.Extensions = new string[] { "pdf", "pcf" };
				// Every monitor watches subfolders and both extensions regardless of each Folder's
				// own Subfolders value, because ProcessingFunction relies on seeing subfolder
				// control files.
				monitoredFolder.Subfolders = true;
                monitoredFolders.Add(monitoredFolder);
			}

            // Both branches fill _installedPrinters before Start, which ProcessingFunction needs
            // to accept any printer.
            if (Settings.CreatePrintersListAtStart)
            {
                CreatePrintersList();
            }
            else
            {
                GetInstalledPrinters();
            }
			
            paralell.MonitoredFolders = monitoredFolders.ToArray();
			// One worker thread, so files are printed one at a time.
			paralell.MaxThreads = 1;
			paralell.ProcessingFunction = new ParallelProcessingFunctionDelegate(ProcessingFunction);
			paralell.Start();
		}

        /// <summary>
        /// Refreshes the printer table and writes printers.pnames into each watched folder, but
        /// only when CreatePrintersListAtStart is set.
        /// </summary>
        public static void CreatePrintersList()
        {
            string[] printers = GetInstalledPrinters();
            foreach (Folder folder in Settings.Folders)
            {
                if (Settings.CreatePrintersListAtStart)
                {
                    WriteInstalledPrintersToFolder(folder.Path, printers);
                }
            }
        }        

		/// <summary>
		/// The finally block clears paralell even if Stop throws, so StartProcessing can run again
		/// afterwards.
		/// </summary>
		public static void StopProcessing()
		{
			try
			{
				if (paralell != null)
					paralell.Stop(10);
			}
			finally
			{
				paralell = null;
			}
		}

		#endregion
	}
}
