using System;
using System.Collections.Generic;
using System.Threading;

namespace ProcessingFramework
{
    /// <summary>
    /// Processes a file found by a <see cref="FolderMonitor"/>.
    /// </summary>
    /// <param name="monitoredFolder">the monitor that found the file.</param>
    /// <param name="filePath">the file's full path.</param>
    public delegate void ParallelProcessingFunctionDelegate(FolderMonitor monitoredFolder, string filePath);

    /// <summary>
    /// Polls monitored folders and hands each file found to <see cref="ProcessingFunction"/> on up to
    /// <see cref="MaxThreads"/> threads at a time.
    /// </summary>
    public class ParallelProcessing
    {
        private Thread dispatcherThread = null;
        private List<Thread> workers = new List<Thread>();
        private HashSet<string> inProgress = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private volatile bool stopping = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelProcessing"/>.
        /// </summary>
        public ParallelProcessing()
        {
            MonitoredFolders = new FolderMonitor[] { };
            MaxThreads = 1;
        }

        /// <summary>
        /// Gets or sets the folders to watch.
        /// </summary>
        public FolderMonitor[] MonitoredFolders { get; set; }
        /// <summary>
        /// Gets or sets the maximum count of files processed at the same time.
        /// </summary>
        public int MaxThreads { get; set; }
        /// <summary>
        /// Gets or sets the function called for each file found.
        /// </summary>
        public ParallelProcessingFunctionDelegate ProcessingFunction { get; set; }
        /// <summary>
        /// Pause between two scans of the folders (in milliseconds).
        /// </summary>
        private const int PollInterval = 1000;

        private bool IsStarted { get { return dispatcherThread != null; } }

        /// <summary>
        /// Starts monitoring the folders and processing their files.
        /// </summary>
        public void Start()
        {
            if (IsStarted)
                throw new ProcessingFrameworkException(Properties.Resources.strParallelProcessingAlreadyStarted);

            foreach (FolderMonitor m in MonitoredFolders)
                m.Start();

            stopping = false;
            dispatcherThread = new Thread(new ThreadStart(DispatcherProc));
            dispatcherThread.IsBackground = true;
            dispatcherThread.Start();
        }

        /// <summary>
        /// Stops processing: no new file is taken, files being processed get <paramref name="timeout"/>
        /// seconds to finish, then their threads are aborted.
        /// </summary>
        /// <param name="timeout">time to wait (in seconds).</param>
        public void Stop(int timeout)
        {
            if (!IsStarted)
                throw new ProcessingFrameworkException(Properties.Resources.strParallelProcessingNotStarted);
            if (timeout < 1)
                throw new ProcessingFrameworkException(Properties.Resources.strTimeoutSmall);

            stopping = true;
            DateTime end = DateTime.Now.AddSeconds(timeout);

            List<Thread> threads = new List<Thread>();
            threads.Add(dispatcherThread);
            lock (workers)
                threads.AddRange(workers);

            foreach (Thread t in threads)
            {
                TimeSpan left = end - DateTime.Now;
                if (!t.Join(left > TimeSpan.Zero ? left : TimeSpan.Zero))
                {
                    try { t.Abort(); }
                    catch { }
                }
            }

            lock (workers)
                workers.Clear();
            dispatcherThread = null;
        }

        /// <summary>
        /// Scans the folders until stopped and starts a worker for each file not already being processed.
        /// </summary>
        private void DispatcherProc()
        {
            try
            {
                while (!stopping)
                {
                    foreach (FolderMonitor m in MonitoredFolders)
                    {
                        // A file still on disk is listed again by the next scan, so one round ends
                        // at the first file seen twice.
                        HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                        while (!stopping)
                        {
                            string file = "";
                            try { file = m.GetNextFile(); }
                            catch { }

                            if (string.IsNullOrEmpty(file) || !seen.Add(file))
                                break;

                            lock (workers)
                            {
                                if (inProgress.Contains(file))
                                    continue;
                            }

                            WaitForFreeThread();
                            if (stopping)
                                break;

                            StartWorker(m, file);
                        }
                    }

                    for (int i = 0; i < PollInterval / 100 && !stopping; i++)
                        Thread.Sleep(100);
                }
            }
            catch (ThreadAbortException)
            {
            }
        }

        private void WaitForFreeThread()
        {
            while (!stopping)
            {
                lock (workers)
                {
                    workers.RemoveAll(t => !t.IsAlive);
                    if (workers.Count < Math.Max(1, MaxThreads))
                        return;
                }
                Thread.Sleep(50);
            }
        }

        private void StartWorker(FolderMonitor monitor, string file)
        {
            Thread t = new Thread(() =>
            {
                try
                {
                    if (ProcessingFunction != null)
                        ProcessingFunction(monitor, file);
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception e)
                {
                    ThreadSafeLog.WriteEntry("Failed to process file: " + file + "\r\n" + e.Message);
                }
                finally
                {
                    lock (workers)
                        inProgress.Remove(file);
                }
            });
            t.IsBackground = true;
            // Same apartment as the other worker threads of this framework (print and log threads).
            t.SetApartmentState(ApartmentState.STA);

            lock (workers)
            {
                inProgress.Add(file);
                workers.Add(t);
            }
            t.Start();
        }
    }
}
