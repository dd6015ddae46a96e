/*
 * Runs a background polling loop that takes files from the application's folders one at a time,
 * hands each to its folder for processing and reports progress through events. Start reads the
 * stationery defaults, starts the folders and launches ProcessingFunction on an AsyncFunction;
 * Stop cancels it and stops the folders. The asyncProcessing field serves as the shared running
 * flag, since IsStarted, the loop's exit check and the queue count all depend on whether it is
 * null. Each failed file raises ErrorCount, which a remoting class exposes together with the queue
 * total.
 */
using System;
using NETCommon;
using System.Xml.XPath;
using NETCommon.DataAccessLayer;
using renteBex.Actions;
using renteBex.Actions.Stationery;
using System.Windows.Forms;
using System.Runtime.Remoting;

namespace renteBex.Core
{
    public class BatchProcessor
    {
        #region Fields
        AsyncFunction asyncProcessing;
        #endregion

        #region Properties
        public Application Application
        { get; private set; }
        public int ErrorCount
        { get; private set; }
        #endregion

        #region Constructors
        public BatchProcessor(Application app)
        {
            Application = app;
        }
        #endregion

        #region Public
        /// <summary>
        /// Does nothing when already started. ErrorCount is reset on each real start, and the
        /// Started event fires after asyncProcessing is set, so that event's queue total is
        /// counted.
        /// </summary>
        public void Start() {
            if (IsStarted) {
                return;
            }          
            ErrorCount = 0;
            Application.Stationeries.ReadFiles(Application.Config.CreateStationeryDefaults());          
            Application.Folders.StartAll();
            System.Threading.Thread.Sleep(500);
            asyncProcessing = new AsyncFunction(ProcessingFunctionCompleted);
            asyncProcessing.Run(ProcessingFunction);
            FireBatchProcessorEvent("", "", BatchProcessorEventType.BatchProcessorStarted);
        }

        /// <summary>
        /// The folders are stopped with any exception from StopAll swallowed, and the field is
        /// cleared before the Finished event, so that event reports a queue total of 0.
        /// </summary>
        public void Stop(int waitSec) {
            if (!IsStarted) {
                return;
            }
            try {
                asyncProcessing.Cancel(waitSec);
                try {
                    Application.Folders.StopAll();
                } catch { }
            } finally {
                asyncProcessing = null;                
                FireBatchProcessorEvent("", "", BatchProcessorEventType.BatchProcessorFinished);
            }
        }

        public bool IsStarted {
            get {
                return asyncProcessing != null;
            }
        }

        private void ProcessingFunctionCompleted(object data) {
        }

        /// <summary>
        /// After an initial pause, visits the folders round-robin, taking at most one file from
        /// each enabled folder per pass, with a 100 ms pause between passes; with three folders,
        /// index runs 0, 1, 2 and then wraps to 0. Any exception ends only the current pass.
        /// </summary>
        private void ProcessingFunction(object data) {
            System.Threading.Thread.Sleep(2000);
            int index = 0;
            while (true) {
                try {
                    // The field is read on every pass, so clearing it in Stop ends the loop even
                    // if the cancellation flag is not observed.
                    AsyncFunction asyncP = asyncProcessing;
                    if (asyncP == null || asyncP.CancellationPending) {
                        break;
                    }
                    // The folder list can change size while running; an out-of-range index skips
                    // the pass, and the wrap below resets it to 0.
                    if (index >= 0 && index < Application.Folders.Count) {
                        renteBexFolder folder = Application.Folders[index];
                        if (folder.Enabled) {
                            string filePath = folder.GetNextFile();
                            if (!string.IsNullOrEmpty(filePath)) {                              
                                ProcessFile(filePath, folder);                               
                            }
                        }
                        index++;
                    }
                    if (index >= Application.Folders.Count) {
                        index = 0;
                    }
                } catch {
                }
                System.Threading.Thread.Sleep(100);
            }
        }

        private void ProcessFile(string filePath, renteBexFolder ipf) {
            FireBatchProcessorEvent(ipf.Name, filePath, BatchProcessorEventType.BeginFileProcess);
            try {
                // A false result from the folder counts one error. An exception skips the count,
                // still fires EndFileProcess, and is then swallowed by the loop.
                if (!ipf.ProcessFile(filePath))
                    ErrorCount += 1;
            }
            finally {
                FireBatchProcessorEvent(ipf.Name, filePath, BatchProcessorEventType.EndFileProcess);
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Returns 0 while stopped; otherwise returns the sum of every folder's own queue count.
        /// </summary>
        public int GetTotalFilesInQueue() {
            int totalFiles = 0;
            if (IsStarted) {
                foreach (renteBexFolder ipf in Application.Folders) {
                    totalFiles += ipf.GetTotalFilesInQueue();
                }
            }
            return totalFiles;
        }

        #endregion
        #region Events
        public event EventHandler<BatchProcessorEventArgs> BatchProcessorEvent;
        /// <summary>
        /// Each handler is invoked separately through reflection and any exception it raises is
        /// swallowed, so one failing subscriber does not stop the others from being called.
        /// </summary>
        protected virtual void OnBatchProcessorEvent(BatchProcessorEventArgs e) {
            try {
                EventHandler<BatchProcessorEventArgs> temp = BatchProcessorEvent;
                if (temp != null) {
                    foreach (Delegate d in temp.GetInvocationList()) {
                        try {
                            d.Method.Invoke(d.Target, new object[] { this, e });
                        } catch { }
                    }
                }
            } catch { }
        }

        private void FireBatchProcessorEvent(string folderName, string filePath, BatchProcessorEventType type) {
            BatchProcessorEventArgs args = new BatchProcessorEventArgs() {
                FolderName = string.IsNullOrEmpty(folderName) ? "" : folderName,
                FilePath = string.IsNullOrEmpty(filePath) ? "" : filePath,
                Type = type,
                TotalFilesInQueue = GetTotalFilesInQueue()
            };
            OnBatchProcessorEvent(args);
        }

        public event EventHandler<ActionCollectionEventArgs> BatchProcessorActionEvent;
        /// <summary>
        /// Unlike the file events, these handlers are called as one delegate, so an exception in
        /// one handler skips the handlers after it and is then swallowed.
        /// </summary>
        protected virtual void OnBatchProcessorActionEvent(ActionCollectionEventArgs e) {
            try {

                EventHandler<ActionCollectionEventArgs> temp = BatchProcessorActionEvent;
                if (temp != null) {
                    temp(this, e);
                }
            } catch { }
        }
        /// <summary>
        /// BatchAction.Run calls this once for each action it runs, including skipped ones.
        /// </summary>
        internal void FireBatchProcessorActionEvent(IAction action, bool success, bool skipped) {
            ActionCollectionEventArgs args = new ActionCollectionEventArgs(action);
            args.Success = success;
            args.Skipped = skipped;
            OnBatchProcessorActionEvent(args);
        }
        #endregion

    }

    #region renteBexServerRemoting
    /// <summary>
    /// Remotable object that reports the current application's queue total and error count; any
    /// exception, such as a missing application or processor, yields 0.
    /// </summary>
    public class renteBexServerRemoting : MarshalByRefObject {
        #region Fields
        #endregion
        #region Constructors

        #endregion
        #region Methods
        public int GetTotalFilesInQueue() {
            try {
                return Application.Current.BatchProcessor.GetTotalFilesInQueue();
            } catch {
                return 0;
            }
        }

        public int GetErrorsCount() {
            try {
                return Application.Current.BatchProcessor.ErrorCount;
            } catch {
                return 0;
            }
        }
        #endregion

    }
    #endregion
}
