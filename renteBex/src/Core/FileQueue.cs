/*
 * Keeps an ordered list of files in a "Queue" subfolder of the capture folder, saves that list to
 * queue.xml, and merges the queued files into one PDF. The constructor sets up the folder and
 * settings path and loads any saved list. Import copies or moves a file in, works out a display
 * name, appends an item and saves. Remove, RemoveAt and Clear also delete each removed item's file
 * from disk, while MoveUp and MoveDown reorder through base methods so the files stay. MergeQueue
 * passes the items in list order to PdfMerge, copies metadata from the first item, and writes a
 * temp PDF whose name holds "$" plus the first item's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using NETCommon.Shell;
using NETCommon.DataAccessLayer;
using PdfNET;
using System.Reflection;

namespace renteBex.Core
{
	public class FileQueue : XmlDataObjectsEx<FileQueueItem>
	{
		protected override string ElementName
		{
			get { return "FileQueueItem"; }
		}

		protected override string CollectionName
		{
			get { return "FileQueue"; }
		}

		public override FileQueueItem CreateElement()
		{
			return new FileQueueItem();
		}

		public string QueueFolder { get; private set; }
		public string QueueSettingsFile { get; private set; }

		public FileQueueItem Import(string filePath, bool move)
		{
			renteBex.Actions.renteBexLogEntry logEntry1 = new renteBex.Actions.renteBexLogEntry();
			logEntry1.FilePath = filePath;
			logEntry1.Format = "Import, move: {0}";
			logEntry1.Params = new object[] { move };
			Log.Information(logEntry1);

			// The destination keeps the source file name but sits in QueueFolder, passed through
			// FileName.GetUniquePath.
			string dest = FileName.ChangeFolderOfFile(filePath, QueueFolder);
			dest = FileName.GetUniquePath(dest);

			Log.Information("Queue: destination file will be: {0}", dest);

			if (move)
			{
				renteBex.Actions.renteBexLogEntry logEntry3 = new renteBex.Actions.renteBexLogEntry();
				logEntry3.FilePath = filePath;
				logEntry3.Format = "Before moving file to: {0}";
				logEntry3.Params = new object[] { dest };
				Log.Information(logEntry3);
                // On a failed move or copy the method returns null before anything is added to the
                // list or saved.
                if (FileName.SafeMoveFile(filePath, dest) == false)
                {
                    Log.Error("Failed to move {0} to {1}", filePath, dest);
                    return null;
                }
			}
			else
			{
				renteBex.Actions.renteBexLogEntry logEntry2 = new renteBex.Actions.renteBexLogEntry();
				logEntry2.FilePath = filePath;
				logEntry2.Format = "Before copying file to: {0}";
				logEntry2.Params = new object[] { dest };
				Log.Information(logEntry2);
				if (FileName.SafeCopyFile(filePath, dest, true) == false)
                {
                    Log.Error("Failed to copy {0} to {1}", filePath, dest);
                    return null;
                }
			}

			renteBex.Actions.renteBexLogEntry logEntry = new renteBex.Actions.renteBexLogEntry();
			logEntry.FilePath = dest;
			Log.Information(logEntry);

			
				// We need to check if $ExtractMetaFromFileName is in use, in 
				// which case we have to remove the _dd count suffix
				string bookmark = Path.GetFileNameWithoutExtension(dest);
				// Names after "$" follow the pattern MergeQueue gives its output, so a merged file
				// that is imported again gets back its display name. For example,
				// "tmpA1$Report_0003" becomes "Report_0003" and then "Report".
				int index = bookmark.IndexOf("$");
				if (index >= 0)
				{
					bookmark = bookmark.Substring(index + 1);
					// Yes we have to remove something, it has this format: _dddd
                    index = bookmark.LastIndexOf('_');
					// Only an all-digit tail is stripped: "Report_v2" stays as it is. An empty
					// tail counts as numeric, so "Report_" becomes "Report". Because the test is
					// index > 0, an underscore at the very start is never stripped.
					if (index > 0)
					{
                        string strRest = bookmark.Substring(index + 1);
                        bool numeric = true;
                        foreach (char c in strRest)
                            if (!char.IsDigit(c))
                            {
                                numeric = false;
                                break;
                            }
                        if (numeric)
                            bookmark = bookmark.Substring(0, index);
					}
				}
				else
				{
					// Without "$", the name comes from the original file rather than from the
					// unique destination name.
					bookmark = Path.GetFileNameWithoutExtension(filePath);
				}

			string displayName = "";
			// Only a move uses the bookmark. A copy always shows the source file name, even if it
			// contains "$".
			if (move)
				displayName = bookmark;
			else
				displayName = Path.GetFileNameWithoutExtension(filePath);

			FileQueueItem item = new FileQueueItem()
			{
				FilePath = dest,
				DisplayName = displayName,
			};

			this.Add(item);

			// Every import saves the list at once, so queue.xml matches the folder contents after
			// each call.
			Save();
			Log.Information("Import End");
			return item;
		}

        public FileQueue()
        {
            string path = Application.Current.Config.FileCaptureFolder;
            path = Path.Combine(path, "Queue");
            FileName.SafeCreateFolder(path);
            QueueFolder = path;
            QueueSettingsFile = Path.Combine(QueueFolder, "queue.xml");

            // If queue.xml cannot be read, the list is emptied and the queue starts with no items.
            try
            {
                if (FileName.SafeFileExists(QueueSettingsFile))
                    this.FromFile(QueueSettingsFile);
            }
            catch
            {
                ((XmlDataObjectCollection<FileQueueItem>)this).Clear();
            }
        }

		public void Save()
		{
			this.ToFile(QueueSettingsFile);
		}

		public override bool Remove(FileQueueItem item)
		{
			// The file is deleted only when the item was actually in the list.
			if (base.Remove(item))
			{
				FileName.SafeDeleteFile(item.FilePath);
				return true;
			}
			return false;
		}

		public override void RemoveAt(int index)
		{
			// The file is deleted only for an index in range, but base.RemoveAt is still called
			// with whatever index was passed.
			if (index >= 0 && index < Count)
			{
				FileName.SafeDeleteFile(this[index].FilePath);
			}
			base.RemoveAt(index);
		}

		public override void Clear()
		{
			foreach (FileQueueItem item in this)
			{
				FileName.SafeDeleteFile(item.FilePath);
			}
			base.Clear();
		}

		/// <summary>
		/// With three items, index 0 moves to 1 and 1 is returned. Index 2 stays where it is and 3
		/// is returned.
		/// </summary>
		public int MoveDown(FileQueueItem item)
		{
			int index = IndexOf(item);
			// The last item does not move down, nor the first up; the index returned is then out
			// of range.
			if (index < Count - 1)
			{
				base.RemoveAt(index);
				base.Insert(index + 1, item);
			}
			return index + 1;
		}

		public int MoveUp(FileQueueItem item)
		{
			int index = IndexOf(item);
			// The first item stays where it is and -1 is returned.
			if (index > 0)
			{
				base.RemoveAt(index);
				base.Insert(index - 1, item);
			}
			return index - 1;
		}

		public override XmlDataObjectView View
		{
			get
			{
				// The grid shows two 200-wide columns, the display name and the queued file path.
				return new XmlDataObjectView(
					new XmlDataObjectViewColumn("DisplayName",
						Properties.Resources.strBookmark,
						200, DataPropertyType.All),
					new XmlDataObjectViewColumn("FilePath",
						Properties.Resources.strFilePath,
						200, DataPropertyType.All));
			}
		}


		/// <summary>
		/// Returns the path of the merged PDF. firstFileName receives the first item's display
		/// name, with characters that are not allowed in file names replaced by spaces.
		/// </summary>
		public string MergeQueue(string fileName, bool clearQueue, out string firstFileName)
		{
			string dest = "";
            firstFileName = "";
            try
			{
				PdfMerge mergeProcesor = new PdfMerge();
                foreach (FileQueueItem item in this)
                {
                    mergeProcesor.Add(new PdfMergeFile(item.DisplayName, item.FilePath));
                    // The check relies on the value being non-empty. If a display name cleans up
                    // to an empty string, the next item is examined as well and its metadata
                    // replaces the earlier values.
                    if (string.IsNullOrEmpty(firstFileName))
                    {
                        firstFileName = FileName.ReplaceNotAllowed(item.DisplayName, " ", true);
                        IDictionary<string, string> metadata = PdfDocument.GetMetadata(item.FilePath);
                        if (metadata != null)
                        { 
                            mergeProcesor.PdfExportSettings.Metadata.Title = metadata["Title"];
                            mergeProcesor.PdfExportSettings.Metadata.Subject = metadata["Subject"];
                            mergeProcesor.PdfExportSettings.Metadata.Author = metadata["Author"];
                            mergeProcesor.PdfExportSettings.Metadata.Keywords = metadata["Keywords"];
                            mergeProcesor.PdfExportSettings.Metadata.Creator = metadata["Creator"];
                            // Producer has no public setter used here, so it is set by reflection
                            // through the non-public SetProducer method.
                            mergeProcesor.PdfExportSettings.Metadata.GetType().InvokeMember("SetProducer",
                                BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic,
                                null, mergeProcesor.PdfExportSettings.Metadata, new object[] { metadata["Producer"] });
                        }
                    }
                }

                dest = FileName.GetTempFile("pdf");
                // For a temp file "tmpA1.pdf" and first name "Report", the result is
                // "tmpA1$Report.pdf" in the temp folder.
                dest = Path.Combine(Path.GetDirectoryName(dest), Path.GetFileNameWithoutExtension(dest) + "$" + firstFileName + ".pdf");
                mergeProcesor.Process(dest);

				if (clearQueue)
				{
					// Files are deleted first and the list is emptied afterwards.
					foreach (FileQueueItem item in this)
					{
						FileName.SafeDeleteFile(item.FilePath);
					}
					((XmlDataObjectCollection<FileQueueItem>)this).Clear();
				}

				// The list is saved even when clearQueue is false.
				Save();

				return dest;
			}
			catch (Exception ex)
			{
				// A merged output that was started is deleted before the exception is rethrown to
				// the caller.
				FileName.SafeDeleteFile(dest);
				throw ex;
			}
		}

	}
}
