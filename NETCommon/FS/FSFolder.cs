using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace NETCommon.FS
{
    /// <summary>How an FSFolder follows its folder.</summary>
    public enum TrackingType
    {
        /// <summary>
        /// The files lying in the folder are the queue: the folder is scanned again and again,
        /// and a file is queued once until it has left the folder (it is deleted or moved by
        /// whoever processed it).
        /// </summary>
        QueueOnDisk,
    }

    /// <summary>A file found in a tracked folder.</summary>
    public class FSFile
    {
        public string FilePath { get; private set; }

        public FSFile(string filePath)
        {
            FilePath = filePath;
        }
    }

    /// <summary>The files found in a tracked folder, oldest first; safe to use from several threads.</summary>
    public class FSFileQueue
    {
        readonly Queue<FSFile> queue = new Queue<FSFile>();

        /// <summary>The next file, or null when none is waiting.</summary>
        public FSFile Dequeue()
        {
            lock (queue)
            {
                while (queue.Count > 0)
                {
                    FSFile f = queue.Dequeue();
                    if (File.Exists(f.FilePath))
                        return f;
                }
                return null;
            }
        }

        internal void Enqueue(FSFile file)
        {
            lock (queue)
                queue.Enqueue(file);
        }

        public int SafeCount
        {
            get
            {
                lock (queue)
                    return queue.Count;
            }
        }
    }

    /// <summary>
    /// Tracks a folder (optionally with its subfolders) and puts the files matching Filter into
    /// Queue. Filter is a ';' list of extensions ("pdf;xml;"); empty means every file. A file that
    /// cannot be opened for exclusive reading yet (still being written) waits for a later scan.
    /// </summary>
    public class FSFolder
    {
        /// <summary>Milliseconds between scans.</summary>
        const int PollInterval = 500;
        Thread thread;
        volatile bool stop;
        readonly object sync = new object();
        /// <summary>Files already handed to Queue and still lying in the folder.</summary>
        readonly HashSet<string> known = new HashSet<string>(StringComparer.Ordinal);

        public FSFolder()
        {
            MaxFilesToRead = 1000;
            TrackingType = TrackingType.QueueOnDisk;
            Filter = "";
            FolderPath = "";
        }

        /// <summary>Most files waiting in Queue at a time.</summary>
        public int MaxFilesToRead { get; set; }

        public TrackingType TrackingType { get; set; }

        public string FolderPath { get; set; }

        public bool Subfolders { get; set; }

        public string Filter { get; set; }

        public FSFileQueue Queue { get; set; }

        public void StartTracking()
        {
            if (thread != null)
                return;
            if (Queue == null)
                Queue = new FSFileQueue();
            lock (sync)
                known.Clear();
            stop = false;
            Scan();
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "FSFolder " + FolderPath;
            thread.Start();
        }

        public void StopTracking()
        {
            Thread t = thread;
            if (t == null)
                return;
            stop = true;
            t.Join(5000);
            thread = null;
        }

        void Run()
        {
            while (!stop)
            {
                Thread.Sleep(PollInterval);
                if (stop)
                    break;
                try { Scan(); }
                catch { }
            }
        }

        bool Matches(string filePath)
        {
            if (string.IsNullOrEmpty(Filter))
                return true;
            string ext = Path.GetExtension(filePath).TrimStart('.');
            foreach (string f in Filter.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string e = f.Trim().TrimStart('*').TrimStart('.');
                if (e == "" || e == "*" || string.Equals(e, ext, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        static bool IsReady(string filePath)
        {
            try
            {
                using (new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                    return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Queues the matching files not queued yet, oldest first.</summary>
        void Scan()
        {
            if (string.IsNullOrEmpty(FolderPath) || !Directory.Exists(FolderPath))
                return;
            string[] files = Directory.GetFiles(FolderPath, "*", Subfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            lock (sync)
            {
                // forget files that left the folder, so a new file of the same name is queued again
                HashSet<string> present = new HashSet<string>(files, StringComparer.Ordinal);
                known.RemoveWhere(k => !present.Contains(k));

                List<FileInfo> fresh = new List<FileInfo>();
                foreach (string f in files)
                {
                    if (!known.Contains(f) && Matches(f))
                        fresh.Add(new FileInfo(f));
                }
                fresh.Sort((a, b) => a.LastWriteTimeUtc.CompareTo(b.LastWriteTimeUtc));
                foreach (FileInfo fi in fresh)
                {
                    if (Queue.SafeCount >= MaxFilesToRead)
                        break;
                    if (!IsReady(fi.FullName))
                        continue;
                    known.Add(fi.FullName);
                    Queue.Enqueue(new FSFile(fi.FullName));
                }
            }
        }
    }
}
