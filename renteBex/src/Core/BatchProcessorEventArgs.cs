/*
 * Carries one batch processor notification: the event type, folder name, file path and queue
 * total, which default to BatchProcessorStarted, empty strings and 0.
 */
using System;

namespace renteBex.Core {
    public class BatchProcessorEventArgs : EventArgs {
        public string FolderName { get; internal set; }
        public string FilePath { get; internal set; }
        public BatchProcessorEventType Type { get; internal set; }
        public int TotalFilesInQueue { get; internal set; }

        public BatchProcessorEventArgs() {
            FolderName = FilePath = "";
            TotalFilesInQueue = 0;
            Type = BatchProcessorEventType.BatchProcessorStarted;
        }
    }



}
