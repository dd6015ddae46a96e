/*
 * Drives batch PDF printing from named print sets that each hand out file paths one at a time.
 * PbFiles gives out a fixed list in order and removes each path as it is taken. PbFolder returns
 * the first PDF found in a folder tree and relies on its post-print step to delete or move that
 * file, so the next scan finds a different one. PbPrintBunch keeps the sets in one list guarded by
 * locking that list, sorts them by priority on Start, and runs a worker thread that asks the sets
 * in order for a file, opens it in a PbViewDoc, gives it to the set's printers and then calls the
 * set's PrintFinished. Bunches are saved as .xpb XML files under PbViewStorage.XmlFolder, with
 * each set written as a "files" or "folder" element and read back by that element name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using System.Windows.Forms;


using PbView.PbHelpers;

namespace PbView.PbPrint
{
	/// <summary>
	/// A print set backed by an explicit list of paths, used up from front to back.
	/// </summary>
	public class PbFiles : PbPrintSet
	{
		private List< string > filesList = new List<string>();
		
		/// <summary>
		/// The set starts disabled, because enabled defaults to false in the base class, so
		/// GetNextFile returns nothing until Enabled is set.
		/// </summary>
		public PbFiles(string name , params string[] files)
		{
			printSetName = name;
			filesList.AddRange(files);
		}

		public string[] Files
		{
			get
			{
				// Returns a copy, so callers who change the array do not change the queue.
				return filesList.ToArray();
			}
		}

		public  void Clear()
		{
			filesList.Clear();
		}

		/// <summary>
		/// Nothing to do after printing, because GetNextFile already removed the path from the
		/// list.
		/// </summary>
		internal override void PrintFinished(string path)
		{
			
		}

		public void AddFiles(string[] files)
		{
			foreach(string f in files)
				filesList.Add(f);
		}
		/// <summary>
		/// Parameterless constructor used by PbPrintBunch.Load before Load fills the fields.
		/// </summary>
		public PbFiles()
		{
		}

		/// <summary>
		/// Works as a queue: each call removes and returns the first remaining path, so a list of
		/// "a.pdf", "b.pdf" yields "a.pdf", then "b.pdf", then "". An empty string means no work,
		/// which is what GetNextPair tests for. A disabled set leaves its list untouched.
		/// </summary>
		public override string GetNextFile()
		{
			if (enabled)
			{
				if (filesList.Count > 0)
				{
					string path = filesList[0];
					filesList.RemoveAt(0);
					return path;
				}
			}
			return "";
		}

		internal override void Save(XmlDocument xd , XmlElement e)
		{
			base.Save(xd, e);

			// Only paths not yet handed out are saved, so a reload resumes where printing stopped.
			foreach(string p in filesList)
			{
				XmlElement fileEl = xd.CreateElement("file");
				XmlHelper.SetValue(xd, fileEl, "path", p);
				e.AppendChild(fileEl);
			}
		}

		public override void Load(XmlElement e)
		{
			base.Load(e);
			// Replaces rather than appends, so loading twice does not duplicate paths.
			filesList.Clear();
			
			foreach (XmlElement fileEl in e.ChildNodes)
			{
				// Other children such as "settings" and "printers" are read by the base class and
				// skipped here.
				if (fileEl.Name == "file")
				{
					filesList.Add(fileEl.Attributes["path"].Value);
				}
			}				
		}
	}

	/// <summary>
	/// A print set that watches a folder for PDF files and, after each print, takes the file out of
	/// that folder by deleting it or moving it into OutputFolder.
	/// </summary>
	public class PbFolder : PbPrintSet
	{
		#region folder printing options
		/// <summary>
		/// Chooses what PrintFinished does with a printed file. The member names are also the
		/// strings saved to and parsed from XML, so renaming one breaks existing files.
		/// </summary>
		public enum OutputOptions
		{
			delete,
			overwrite,
			counter
		}

		protected string outputFolder;
		public string OutputFolder
		{
			get { return outputFolder;}
			set { outputFolder = value;}
		}

		protected OutputOptions outputOption = OutputOptions.overwrite;
		public OutputOptions OutputOption
		{
			get { return outputOption;}
			set { outputOption = value;}
		}

		#endregion

		
		/// <summary>
		/// Runs after each print, and only the branch matching outputOption acts. Without this step
		/// the file would stay in the watched folder and GetNextFile would return it again.
		/// Failures are rethrown as PbViewException, which ends the print thread's loop.
		/// </summary>
		internal override void PrintFinished(string path)
		{
			if (outputOption == OutputOptions.delete)
			{
				try
				{
					File.Delete(path);
				}
				catch (Exception x)
				{
					throw new PbViewException("Cannot delete file: " + path, x);
				}
			}


			// Overwrite: move the file into the output folder under the same name, deleting any
			// earlier file of that name first.
			if (outputOption == OutputOptions.overwrite)
			{
				// Creates the output folder on first use, including any missing parent folders.
				if (!Directory.Exists(outputFolder))
				{
					try
					{
						Directory.CreateDirectory(outputFolder);
				
					}
					catch (Exception x)
					{
						throw new PbViewException("Cannot create output folder: " + outputFolder , x);
					}
				}
			
				if (Directory.Exists(outputFolder))
				{
					string newPath = Path.Combine(outputFolder , Path.GetFileName(path));

					if (File.Exists(newPath))
					{
						try
						{
							File.Delete(newPath);					
						}
						catch (Exception x)
						{
							throw new PbViewException("Cannot delete file: " + newPath , x);
						}
					}

					if (!File.Exists(newPath))
					{
						try
						{
							File.Move(path, newPath);
						}
						catch (Exception x)
						{
							throw new PbViewException("Cannot move file: " + path + " to " + newPath , x);
						}
					}
				}
			}

			// Counter: keep earlier outputs and pick a free numbered name instead.
			if (outputOption == OutputOptions.counter)
			{

				if (!Directory.Exists(outputFolder))
				{
					try
					{
						Directory.CreateDirectory(outputFolder);

					}
					catch (Exception x)
					{
						throw new PbViewException("Cannot create output folder: " + outputFolder , x);
					}
				}

				if (Directory.Exists(outputFolder))
				{
					string newPath = Path.Combine(outputFolder, Path.GetFileName(path));
					int index = 1;

					// Tries the plain name first, then adds a four-digit counter starting at 1.
					// With report.pdf and report.0001.pdf already present, the file becomes
					// report.0002.pdf.
					while (File.Exists(newPath))
					{
						newPath = Path.Combine(outputFolder,
							Path.GetFileNameWithoutExtension(path) + "."
							+ (index++).ToString("0000") + Path.GetExtension(path));
					}

					try
					{
						File.Move(path, newPath);
					}
					catch (Exception x)
					{
						throw new PbViewException("Cannot move file: " + path + " to " + newPath , x);
					}
				}
			}
		}
					

		private string folderPath;
		public string FolderPath
		{
			get { return folderPath;}
			set { folderPath = value;}
		}

		/// <summary>
		/// When true, GetNextFile also searches subfolders. Load defaults it to true when the value
		/// is absent.
		/// </summary>
		private bool useSubfolders;
		public bool UseSubfolders
		{
			get{ return useSubfolders;}
			set{ useSubfolders = value;}
		}

		public PbFolder(string name , string path)
		{
			printSetName = name;
			FolderPath = path;
		}

		public PbFolder()
		{
		}

		/// <summary>
		/// Returns the first file whose extension is .pdf in any letter case, checking the folder's
		/// own files before subfolders. Subfolders are searched depth-first and only when nothing
		/// was found at this level. Any exception, such as an unreadable folder, yields "", meaning
		/// no work.
		/// </summary>
		private string GetNextFile(string folderPath , bool recursive)
		{
			string ret = "";

			try
			{
				if (Directory.Exists(folderPath))
				{
					string[] files = Directory.GetFiles(folderPath);
					foreach (string f in files)
					{
						if (Path.GetExtension(f).ToLower() == ".pdf")
						{
							ret = f;
							break;
						}
					}

					if (ret.Length == 0)
					{
						if (recursive)
						{
							string[] folders = Directory.GetDirectories(folderPath);
							foreach (string f in folders)
							{
								ret = GetNextFile(f , true );
								if (ret.Length > 0)
									break;
							}
						}
					}

				}
			}
			catch
			{					
			}

			return ret;
		}

		/// <summary>
		/// Removes nothing: the same path keeps coming back until PrintFinished moves or deletes
		/// it.
		/// </summary>
		public override string GetNextFile()
		{
			if (enabled)
			{
				return GetNextFile(folderPath, useSubfolders);
			}

			return "";
		}

		internal override void Save(XmlDocument xd , XmlElement e)
		{
			base.Save(xd, e);
			XmlHelper.SetValue(xd , e ,"output-folder" , outputFolder);
			XmlHelper.SetValue(xd, e, "output-option", outputOption.ToString());
			XmlHelper.SetValue(xd , e ,"folder-path" , folderPath);
			XmlHelper.SetValue(xd, e, "use-subfolders", useSubfolders);
		}

		public override void  Load(XmlElement e)
		{
			base.Load(e);
			outputFolder = XmlHelper.GetValue(e , "output-folder" , "");
			// A missing value falls back to overwrite; an unknown name makes Enum.Parse throw.
			outputOption = (OutputOptions)Enum.Parse(typeof(OutputOptions) , XmlHelper.GetValue(e, "output-option" , OutputOptions.overwrite.ToString()));
			folderPath = XmlHelper.GetValue(e , "folder-path" , "");
			useSubfolders = XmlHelper.GetValue(e, "use-subfolders", true);
		}

	}

	/// <summary>
	/// Holds the print sets of one bunch, runs the printing thread over them, and saves or loads
	/// them as a named .xpb file. Every access to printSets goes through lock(printSets), because
	/// the print thread reads the list while the UI edits it.
	/// </summary>
	public class PbPrintBunch
	{
		List<PbPrintSet> printSets = new List<PbPrintSet>();
		

		bool isStarted;
		/// <summary>
		/// Set by Stop and read by the print thread at the top of each loop; the thread clears it
		/// when it exits.
		/// </summary>
		bool stopping;
		public bool IsStarted
		{
			get {return isStarted;}
		}

		Thread execThread;

		/// <summary>
		/// Sorting first puts higher-priority sets at the front, which GetNextPair relies on to
		/// serve them first. Sets added after Start stay unsorted until Sort is called again.
		/// </summary>
		public void Start()
		{
			lock (printSets)
			{
				Sort();
			}

			isStarted = true;
			execThread = new Thread(new ThreadStart(PrintThreadProc));
			execThread.Start();			
		}

		/// <summary>
		/// Runs on the worker thread until Stop sets stopping or an exception escapes, such as a
		/// PbViewException from PrintFinished. Either way the loop ends and isStarted is cleared,
		/// which releases Stop's wait.
		/// </summary>
		void PrintThreadProc()
		{
			try
			{
			while (true)
			{
				if (stopping)
					break;
				
				PrintPair printPair = GetNextPair();
				if (printPair != null)
				{
					PbViewDoc pbView = new PbViewDoc();
					Thread.Sleep(100);


					// An empty password opens the document without one.
					if (printPair.Pw.Length > 0)
					{
						pbView.OpenDocument(printPair.Path, printPair.Pw);
					}
					else
					{
						pbView.OpenDocument(printPair.Path);
					}
										
					// Each set has a single printers object, so the document and parent set are
					// assigned just before each print and replaced on the next.
					printPair.PrintSet.Printers.PDFDocument = pbView;
					printPair.PrintSet.Printers.ParentSet = printPair.PrintSet;
					printPair.PrintSet.Printers.PrintPDF();
					pbView.CloseDocument();
					Thread.Sleep(100);


					// Runs only after the document is closed, so a PbFolder can delete or move the
					// file.
					printPair.PrintSet.PrintFinished(printPair.Path);
				}
			}
			}
			catch (Exception)
			{
			}
			isStarted = false;
			stopping = false;
		}

		/// <summary>
		/// Scans sets in list order and returns the first file found. Once the list is sorted, a
		/// high-priority set is drained before lower ones get a turn, since each call starts again
		/// from the front. Null means no set has work.
		/// </summary>
		PrintPair GetNextPair()
		{
			lock (printSets)
			{
				foreach (PbPrintSet set in printSets)
				{
					string file = set.GetNextFile();
					if (file.Length > 0)
					{
						return new PrintPair(set, file, set.PDFPassword);
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Blocks the caller, polling every 10 ms, until the print thread has left its loop and
		/// cleared isStarted. The current document finishes first, because stopping is only checked
		/// between files.
		/// </summary>
		public void Stop()
		{
			stopping = true;
			
			while (true)
			{
				if (!isStarted)
					break;
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Lists saved bunch names: every .xpb file in the storage folder, without its extension. A
		/// missing folder gives an empty array.
		/// </summary>
		public static string[] GetBunches()
		{
			List<string> bunches = new List<string>();
			
			if (Directory.Exists(PbViewStorage.XmlFolder))
			{
				string[] files = Directory.GetFiles(PbViewStorage.XmlFolder);
				foreach (string f in files)
				{
					if (Path.GetExtension(f).ToLower() == ".xpb")
					{
						bunches.Add(Path.GetFileNameWithoutExtension(f));
					}
				}
			}

			return bunches.ToArray();
		}

		/// <summary>
		/// Returns false only when File.Delete throws. A name with no file still returns true,
		/// since File.Delete does not throw for a missing file.
		/// </summary>
		public static bool DeleteBunch(string name)
		{
			bool ret = false;

			try
			{
				System.IO.File.Delete(PbViewStorage.XmlFolder + "\\" + name + ".xpb");
				ret = true;
			}
			catch
			{
			}

			return ret;
		}

		public void Sort()
		{
			lock (printSets)
			{
				printSets.Sort();
			}
		}

		/// <summary>
		/// Matches names ignoring case and returns the first match, or null.
		/// </summary>
		public PbPrintSet GetPrintSet(string name)
		{			
			lock (printSets)
			{
				foreach (PbPrintSet printSet in printSets)
				{
					if (printSet.PrintSetName.ToLower() == name.ToLower())
						return printSet;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds without checking for duplicate names or folders, unlike the other AddFolder
		/// overload.
		/// </summary>
		public PbFolder AddFolder(string printSetName, string folderPath, string outputPath, PbFolder.OutputOptions outputOption, PbPrintSet.Priorities priority, bool useSubfolders, string pdfPassword, bool enabled)
		{
			PbFolder ret = new PbFolder(printSetName , folderPath);
			ret.OutputFolder = outputPath;
			ret.OutputOption = outputOption;
			ret.Priority = priority;
			ret.UseSubfolders = useSubfolders;
			ret.PDFPassword = pdfPassword;
			ret.Enabled = enabled;

			lock (printSets)
			{
				printSets.Add(ret);
			}

			return ret;
		}

		/// <summary>
		/// Returns false if the set's name matches any existing set, or its FolderPath matches an
		/// existing PbFolder's path, both ignoring case.
		/// </summary>
		public bool AddFolder(PbFolder f)
		{
			lock (printSets)
			{
				foreach (PbPrintSet p in printSets)
				{
					if (p.PrintSetName.ToLower() == f.PrintSetName.ToLower())
						return false;

					if (p.GetType() == typeof(PbFolder))
						if (f.FolderPath.ToLower() == (p as PbFolder).FolderPath.ToLower())
							return false;
				}

				printSets.Add(f);
			}
			return true;
		}
		
		/// <summary>
		/// Opens the properties dialog to create or edit a PbFiles set and returns it. Returns null
		/// when the dialog is cancelled or no PbFiles set has that name. The existing set names are
		/// passed to the dialog.
		/// </summary>
		public PbFiles ShowFilesDialog(string name, bool createNew)
		{
			List<string> printSetNames = new List<string>();
			lock (printSets)
			{
				foreach (PbPrintSet p in printSets)
				{
					printSetNames.Add(p.PrintSetName);
				}
			}
			
			if (createNew)
			{
				// A new set gets a fresh printer list, which the dialog fills and which is
				// attached to the set once it is added.
				PbPrinters printers = new PbPrinters();

				FilesProps filesProps = new FilesProps(name , printSetNames.ToArray() , null , printers);
				if (filesProps.ShowDialog() == DialogResult.OK)
				{
					PbFiles files = AddFiles(filesProps.FolderName, filesProps.Files, filesProps.Priority, filesProps.Password, filesProps.ItemEnabled);
					files.Printers = printers;
					return files;
				}
			}
			else
			{
				// The lock stays held while the dialog is open, so the print thread waits in
				// GetNextPair until it closes.
				lock (printSets)
				{
					foreach (PbPrintSet p in printSets)
					{
                        if (p.PrintSetName.ToLower() == name.ToLower() && p.GetType() == typeof(PbFiles))
						{
							PbFiles files = p as PbFiles;
							FilesProps filesProps = new FilesProps(name , printSetNames.ToArray() , files, files.Printers);
							if (filesProps.ShowDialog() == DialogResult.OK)
							{
								files.PrintSetName = filesProps.FolderName;
								files.Priority = filesProps.Priority;
								files.Enabled = filesProps.ItemEnabled;
								// The dialog's file list replaces the remaining queue rather than
								// adding to it.
								files.Clear();
								files.AddFiles(filesProps.Files);	
								files.PDFPassword = filesProps.Password;
								
								// Selection is rebuilt from the dialog: every printer is cleared,
								// then each name the dialog returned is matched ignoring case and
								// selected.
								foreach (PbPrinter printer in files.Printers.Printers)
								{
									printer.Selected = false;
								}
								
								foreach (string printerName in filesProps.SelectedPrinters)
								{
									foreach (PbPrinter printer in files.Printers.Printers)
									{
										if (printerName.ToLower() == printer.PrinterName.ToLower())
										{
											printer.Selected = true;
											break;
										}
									}
								}
								return files;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same flow as ShowFilesDialog, for PbFolder sets and the folder dialog, with the lock
		/// likewise held while the dialog is open.
		/// </summary>
		public PbFolder ShowFolderDialog(string name, bool createNew)
		{
			List<string> printSetNames = new List<string>();
			lock (printSets)
			{
				foreach (PbPrintSet p in printSets)
				{
					printSetNames.Add(p.PrintSetName);
				}
			}
			
			if (createNew)
			{
				PbPrinters printers = new PbPrinters();

				FolderProps folderProps = new FolderProps(name , printSetNames.ToArray() , null , printers);
				if (folderProps.ShowDialog() == DialogResult.OK)
				{
					PbFolder folder = AddFolder(folderProps.FolderName, folderProps.InputFolder, folderProps.OutputFolder, folderProps.OuputOption, folderProps.Priority, folderProps.UseSubfolders, folderProps.Password, folderProps.ItemEnabled);
					folder.Printers = printers;
					return folder;
				}
			}
			else
			{
				lock (printSets)
				{
					foreach (PbPrintSet p in printSets)
					{
                        if (p.PrintSetName.ToLower() == name.ToLower() && p.GetType() == typeof(PbFolder))
						{
							PbFolder folder = p as PbFolder;
							FolderProps folderProps = new FolderProps(name , printSetNames.ToArray() , folder , folder.Printers);
							if (folderProps.ShowDialog() == DialogResult.OK)
							{
								
								folder.PrintSetName = folderProps.FolderName;
								folder.FolderPath = folderProps.InputFolder;
								folder.UseSubfolders = folderProps.UseSubfolders;
								folder.Priority = folderProps.Priority;
								folder.OutputOption = folderProps.OuputOption;
								folder.Enabled = folderProps.ItemEnabled;
								folder.OutputFolder = folderProps.OutputFolder;
								folder.PDFPassword = folderProps.Password;

								foreach (PbPrinter printer in folder.Printers.Printers)
								{
									printer.Selected = false;
								}
								
								foreach (string printerName in folderProps.SelectedPrinters)
								{
									foreach (PbPrinter printer in folder.Printers.Printers)
									{
										if (printerName.ToLower() == printer.PrinterName.ToLower())
										{
											printer.Selected = true;
											break;
										}
									}
								}
								return folder;
							}
						}
					}
				}
			}
			return null;
		}

		public PbFiles AddFiles(string printSetName, string[] files , PbPrintSet.Priorities priority, string password , bool enabled)
		{
			PbFiles ret = new PbFiles(printSetName, files );
			ret.Priority = priority;
			ret.PDFPassword = password;
			ret.Enabled = enabled;

			lock (printSets)
			{
				printSets.Add(ret);
			}

			return ret;
		}

		/// <summary>
		/// Returns a copy taken under the lock, so callers can loop over it while the print thread
		/// runs.
		/// </summary>
		public PbPrintSet[] PrintSets
		{
			get
			{
				PbPrintSet[]  ret = null;
				lock (printSets)
				{
					ret = printSets.ToArray();
				}
				return ret;
			}
		}
		
		string GetPrintSetPath(string name)
		{
			return PbViewStorage.XmlFolder + "\\" + name + ".xpb";
		}

		/// <summary>
		/// The element name records the concrete type, "folder" for PbFolder and "files" for
		/// anything else, so Load can recreate the right class.
		/// </summary>
		public void Save(XmlDocument xd, XmlElement e)
		{
			lock (printSets)
			{
				foreach (PbPrintSet p in printSets)
				{
					XmlElement setElement;
					if (p.GetType() == typeof(PbFolder))
						setElement = xd.CreateElement("folder");
					else
						setElement = xd.CreateElement("files");
					e.AppendChild(setElement);
					p.Save(xd, setElement);
				}
			}
		}

		public bool Save(string name)
		{
			bool ret = false;
			
			lock (printSets)
			{
				try
				{
					string path = GetPrintSetPath(name);
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
					// Any existing file is deleted once the new document is built, so a failure
					// while building returns false and keeps the old file.
					XmlDocument xd = new XmlDocument();
					XmlElement e = xd.CreateElement("sets-root");
					xd.AppendChild(e);
					Save(xd, e);
					if (System.IO.File.Exists(path))
					{
						System.IO.File.Delete(path);
					}
					xd.Save(path);
					ret = true;
				}
				catch
				{
					ret = false;
				}
			}
			return ret;
		}

		public void Clear()
		{
			lock (printSets)
			{
				printSets.Clear();
			}
		}
		
		public bool RemovePrintSet(string setName)
		{
			lock (printSets)
			{
				for (int i = 0; i < printSets.Count; i++)
				{
					if (printSets[i].PrintSetName.ToLower() == setName.ToLower())
					{
						printSets.RemoveAt(i);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Replaces the current sets with those in the element and ignores children with any other
		/// name. The loaded sets stay unsorted until Sort or Start runs.
		/// </summary>
		public void Load(XmlElement e)
		{
			lock (printSets)
			{
				// Clear takes the same lock again, which works because C# locks are reentrant on
				// one thread.
				Clear();

				foreach (XmlElement printSetEl in e.ChildNodes)
				{
					if (printSetEl.Name == "files")
					{
						PbFiles files = new PbFiles();
						files.Load(printSetEl);
						printSets.Add(files);
					}

					if (printSetEl.Name == "folder")
					{
						PbFolder folder = new PbFolder();
						folder.Load(printSetEl);
						printSets.Add(folder);
					}
				}
			}
		}
		/// <summary>
		/// Reads the named .xpb file. Any failure, including a missing file or bad XML, returns
		/// false instead of throwing.
		/// </summary>
		public bool Load(string name)
		{
			bool ret = false;
			
			lock (printSets)
			{
				try
				{
					string path = GetPrintSetPath(name);
					XmlDocument xd = new XmlDocument();
					xd.Load(path);
					XmlElement rootElement = xd.DocumentElement;
					Load(rootElement);
					ret = true;
				}
				catch
				{
					ret = false;
				}
			}
			return ret;
		}
	}

	/// <summary>
	/// Base for a source of files to print, holding its printers, settings, priority and enabled
	/// flag, plus the XML saving and loading shared by both kinds of set.
	/// </summary>
	public abstract class PbPrintSet : IComparable
	{
		/// <summary>
		/// Declared from lowest to highest, so this numeric order is what CompareTo compares.
		/// </summary>
		public enum Priorities
		{
			lowest,
			low,
			normal,
			high,
			highest		
		}

		PbPrinterSettings pbSettings = new PbPrinterSettings();
		public PbPrinterSettings PbSettings
		{
			get { return pbSettings; }
			set { pbSettings = value; }
		}
				
		protected PbPrinters printers = new PbPrinters();
		public PbPrinters Printers 
		{
			get { return printers; }
			set { printers = value; }
		}
	
		protected string printSetName;        
		public string PrintSetName
		{
			get { return printSetName; }
			set { printSetName = value; }
		}

		protected string password = "";
		public string  PDFPassword
		{
			get { return password; }
			set{password = value;}
		}

		protected Priorities priority = Priorities.normal;
		public Priorities Priority
		{
			get{return priority;}
			set{priority = value;}
		}

		protected bool enabled;
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }

		}

		/// <summary>
		/// Returns the next path to print, or "" when there is none; PbPrintBunch treats "" as no
		/// work.
		/// </summary>
		public abstract string GetNextFile();

		/// <summary>
		/// Called by the print thread after a file from GetNextFile has been printed and closed.
		/// </summary>
		internal abstract void PrintFinished(string path);
		
		/// <summary>
		/// Orders by descending priority, so "highest" sorts first and is printed first. Ties fall
		/// back to an ordinal-culture string compare of the set names. PbPrintBunch.Sort relies on this.
		/// </summary>
		public int CompareTo(Object obj)
		{			
			int ret = 0;
			PbPrintSet other = (PbPrintSet)obj;
			if (priority > other.Priority)
				ret = -1;
			else if (priority < other.Priority)
				ret = 1;
			else
			{
				ret = printSetName.CompareTo(other.printSetName);
			}
			return ret;
		}

		/// <summary>
		/// Writes name, enabled and priority, then a "settings" child and a "printers" child. The
		/// "printers" child holds one "printer" element per printer with its name, selected flag,
		/// its own settings and a "usage" child.
		/// </summary>
		internal virtual void Save(XmlDocument xd , XmlElement e)
		{
			XmlHelper.SetValue(xd , e ,"set-name" , printSetName);
			XmlHelper.SetValue(xd , e ,"enabled" , enabled);
			XmlHelper.SetValue(xd, e, "priority", priority.ToString());
			
			XmlElement settingsElement = xd.CreateElement("settings");
			PbSettings.Save(xd, settingsElement);
			e.AppendChild(settingsElement);

			XmlElement printersElement = xd.CreateElement("printers");
			e.AppendChild(printersElement);

			foreach (PbPrinter printer in printers.Printers)
			{
				XmlElement printerElement = xd.CreateElement("printer");
				printersElement.AppendChild(printerElement);
				XmlHelper.SetValue(xd , printerElement ,"printer-name" , printer.PrinterName);
				XmlHelper.SetValue(xd , printerElement ,"selected" , printer.Selected);
				printer.PbSettings.Save(xd , printerElement);

				XmlElement usage = xd.CreateElement("usage");
				printerElement.AppendChild(usage);
				printer.SettingsUsage.Save(xd, usage);
			}
		}
		
		/// <summary>
		/// Reads what Save wrote. Printer entries apply only to printers already in the printers
		/// list, matched by name ignoring case. Entries for other printers are ignored, and
		/// printers without an entry end up deselected.
		/// </summary>
		public virtual void Load(XmlElement e)
		{
			
			printSetName = XmlHelper.GetValue(e,"set-name" ,"");
			enabled = XmlHelper.GetValue(e , "enabled" , false);
			// A missing priority defaults to normal; an unknown name makes Enum.Parse throw.
			priority = (Priorities)Enum.Parse(typeof(Priorities),XmlHelper.GetValue(e, "priority", "normal"));

			XmlElement settingsEl = e["settings"];
			PbSettings.Load(settingsEl);

			XmlElement printersEl = e["printers"];
			foreach (PbPrinter printer in printers.Printers)
			{
				printer.Selected = false;
			}
			
			foreach (XmlElement printerEl in printersEl.ChildNodes)
			{
				string nm = XmlHelper.GetValue(printerEl, "printer-name", "");
				foreach (PbPrinter printer in printers.Printers)
				{
					if (printer.PrinterName.ToLower() == nm.ToLower())
					{
						printer.Selected = XmlHelper.GetValue(printerEl , "selected" , false);
						printer.PbSettings.Load(printerEl);

						XmlElement usageEl = printerEl["usage"];						
						printer.SettingsUsage.Load(usageEl);
					}
				}
			}
		}
	}

	/// <summary>
	/// Carries one unit of work from GetNextPair to the print thread: the set, the file path and
	/// the password to open it with.
	/// </summary>
	public class PrintPair
	{
		PbPrintSet printSet;
		public PbPrintSet PrintSet
		{
			get{return printSet;}
		}
				
		string pw;
		public string Pw
		{
			get { return pw; }
		}

		string path;
		public string Path
		{
			get { return path; }
		}

		public PrintPair(PbPrintSet set, string path , string pw)
		{
			printSet = set;
			this.path = path;
			this.pw = pw;
		}
	}
}
