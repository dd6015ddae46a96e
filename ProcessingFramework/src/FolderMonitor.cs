using System;
using System.Collections.Generic;
using System.IO;

namespace ProcessingFramework
{
    /// <summary>
    /// Provides mechanism for monitoring specific folder.
    /// </summary>
    public class FolderMonitor
    {
        /// <summary>
        /// Filled and drained only by the Synchronized methods below, which lock on this instance.
        /// </summary>
        private Queue<string> fileQueue = new Queue<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderMonitor"/>.
        /// </summary>
        public FolderMonitor()
        {
            // An empty extension list makes every file match.
            Extensions = new string[] { };
            RootFolder = "";
            Subfolders = false;
            BlockSize = 1000;
        }

        /// <summary>
		/// Gets or sets a flag that indicates whether subfolders should be processed to.
		/// </summary>
		public bool Subfolders { get; set; }
        /// <summary>
        /// Gets or sets folders's full path.
        /// </summary>
        public string RootFolder { get; set; }
        /// <summary>
        /// Gets or sets an extensions of files that should be controled.
        /// </summary>
        public string[] Extensions { get; set; }
        /// <summary>
        /// Gets or sets an additional file queue size.
        /// </summary>
        public int BlockSize { get; set; }
        /// <summary>
        /// Gets or sets a user specific data.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets the control files.
        /// </summary>
        /// <param name="folder">the folder path.</param>
        private void GetFiles(string folder)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            foreach (string ext in this.Extensions)
            {
                // Keys are lower-cased for case-insensitive matching. They are compared with the
                // file's extension after its dot is removed, so extensions must be given without a
                // dot, e.g. "txt", not ".txt".
                dict[ext.ToLower()] = ext;
            }

            string[] files = this.Subfolders ? Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories) : Directory.GetFiles(folder);

            foreach (string file in files)
            {
                string ext = Path.GetExtension(file).TrimStart('.').ToLower();

                // The break below runs once Count exceeds BlockSize, so with 1000 one scan queues
                // at most 1001 files.
                if (dict.Count == 0 || dict.ContainsKey(ext))
                {
                    this.fileQueue.Enqueue(file);

                    // We should prevent overflowing of queue size if root folder contains
                    // large amount of files. So we should read only BlockSize of files at time.
                    if (this.fileQueue.Count > BlockSize)
                        break;
                }
            }
        }

        /// <summary>
        /// Starts monitoring.
        /// </summary>
        public void Start()
        {
            // Start only checks RootFolder. Scanning happens lazily in GetNextFile.
            try
            {
                if (string.IsNullOrEmpty(this.RootFolder))
                    throw new ProcessingFrameworkException(Properties.Resources.strRootFolderNotSet);
                if (!Directory.Exists(this.RootFolder))
                    throw new ProcessingFrameworkException(Properties.Resources.strRootFoolderNotExists);
            }
            catch (ProcessingFrameworkException e1)
            {
                throw e1;
            }
            catch (Exception e2)
            {
                // Validation errors pass through unchanged. Any other exception is wrapped with
                // strUnknownErr as its inner exception.
                throw new ProcessingFrameworkException(Properties.Resources.strUnknownErr, e2);
            }
        }

        /// <summary>
        /// Gets next control file to processing.
        /// </summary>
        /// <returns>path to control file; empty string if all control files were processed.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public string GetNextFile()
        {
            // The folder is rescanned only once the queue is empty. A returned file that is still
            // on disk is listed again by the next scan.
            if (fileQueue.Count == 0)
                GetFiles(this.RootFolder);

            // Returns an empty string, never null, when nothing matches.
            if (fileQueue.Count == 0)
                return "";

            return fileQueue.Dequeue();
        }

        /// <summary>
        /// Gets the count of files waiting in the queue.
        /// </summary>
        /// <returns>queued file count.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public int GetFileCount()
        {
            return this.fileQueue.Count;
        }

        /// <summary>
        /// Checks whether if the <paramref name="filePath"/> is in the <see cref="RootFolder"/>.
        /// </summary>
        /// <param name="filePath">path to file that should be checked.</param>
        /// <returns>true if file in the <see cref="RootFolder"/>; otherwise, false.</returns>
        public bool IsFileInRoot(string filePath)
        {
            // True only for files directly in the root, compared without case. With root "C:\In\",
            // the path "c:\in\a.txt" gives true and "C:\In\sub\a.txt" gives false.
            string root = this.RootFolder.TrimEnd('\\', Path.DirectorySeparatorChar).ToLower();
            string path = filePath.ToLower();
            int pos = path.IndexOf(root);

            if (pos < 0)
                return false;

            path = path.Substring(root.Length + pos).TrimStart('\\', Path.DirectorySeparatorChar);
            string file = Path.GetFileName(filePath).ToLower();

            return (path == file); 
        }       
    }
}
