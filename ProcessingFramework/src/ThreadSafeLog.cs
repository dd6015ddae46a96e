using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Globalization;

namespace ProcessingFramework
{
    /// <summary>
    /// Provides logging features from multiple threads.
    /// </summary>
    public static class ThreadSafeLog
    {
        /// <summary>
        /// Auto-clear is on by default. MaxLogSize is in kilobytes, so 4096 means 4 MB.
        /// </summary>
        static bool autoClear = true;
        static long maxLogSizeKB = 4096;

        /// <summary>
        /// Pending entries, shared between all callers and the writer thread. Every access locks
        /// this list.
        /// </summary>
        static List<Entry> entries = new List<Entry>();
        static Thread writerThread = null;

        /// <summary>
        /// Gets or sets a value indicating whether username should be written into the log.
        /// </summary>
        public static bool WriteUserName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether computer name should be written into the log.
        /// </summary>
        public static bool WriteWSName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether timestamp should be written into the log.
        /// </summary>
        public static bool WriteTimeStamp { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether log should be cleared to prevent size overflow.
        /// </summary>
        public static bool AutoClearLog { get { return autoClear; } set { autoClear = value; } }
        /// <summary>
        /// Gets or sets a value indicating log max size (in Kb).
        /// </summary>
        public static long MaxLogSize { get { return maxLogSizeKB; } set { maxLogSizeKB = value; } }

        /// <summary>
        /// At application domain creation.
        /// </summary>
        static ThreadSafeLog()
        {
            // By default each entry gets a header with the timestamp, machine name and user name.
            WriteUserName = true;
            WriteWSName = true;
            WriteTimeStamp = true;
        }

        /// <summary>
        /// Adds the new log entry into log.
        /// </summary>
        /// <param name="e">new log entry.</param>
        static private void AddEntry(Entry e)
        {
            lock (entries)
            {
                entries.Add(e);
            }
        }
        
        /// <summary>
        /// Gets the log entries from queue and clears it.
        /// </summary>
        /// <returns>the log entries.</returns>
        static private Entry[] GetEntries()
        {
            // The queue is taken and emptied in one locked step, so file I/O runs outside the lock
            // and writers never wait on the disk.
            lock (entries)
            {
                Entry[] cur = entries.ToArray();
                entries.Clear();
                return cur;
            }
        }

        /// <summary>
        /// Writes entries into log file proc.
        /// </summary>
        static private void WriterThreadProc()
        {
            try
            {
                do
                {
                    try
                    {
                        Entry[] cur = GetEntries();

                        if (cur.Length > 0)
                        {
                            // The file is opened once per batch and closed afterwards, so it is
                            // not held between batches. FileShare.Read lets other processes read
                            // it meanwhile.
                            using (StreamWriter stream = new StreamWriter(new FileStream(ThreadSafeLog.LogPath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Read)))
                            {
                                // The size is checked only before a batch, using integer
                                // kilobytes. For example, 4,195,328 bytes gives 4097 > 4096, and
                                // the whole file is emptied rather than trimmed. The file can pass
                                // the limit by up to one batch.
                                if (AutoClearLog && stream.BaseStream.Length / 1024 > MaxLogSize)
                                {
                                    stream.BaseStream.SetLength(0);
                                }
                                // OpenOrCreate starts at offset 0, so without this seek new
                                // entries would overwrite the start of the file.
                                stream.BaseStream.Seek(0, SeekOrigin.End);

                                foreach (Entry e in cur)
                                {
                                    stream.Write(e.ToString());
                                    stream.WriteLine();
                                }

                                stream.Flush();
                                stream.Close();
                            }
                        }
                    }
                    catch (ThreadAbortException)
                    {
                        // An abort ends the loop. Any other error drops the current batch, because
                        // its entries were already removed from the queue, and the loop carries
                        // on.
                        break;
                    }
                    catch { }

                    // Entries reach the file up to about 2 seconds after WriteEntry. The thread is
                    // a background thread, so entries still queued when the process exits are
                    // never written.
                    Thread.Sleep(2000);
                } while (true);
            }
            catch (ThreadAbortException)
            {
            }
            catch { }
        }

        /// <summary>
        /// Gets the log path.
        /// </summary>
        public static string LogPath { get; private set; }

        /// <summary>
        /// Initializes log with specific file path.
        /// </summary>
        /// <param name="logPath">log file path.</param>
        public static void Init(string logPath)
        {
            if (string.IsNullOrEmpty(logPath))
            {
                // Null and empty paths are both rejected.
                throw new ArgumentNullException("logPath");
            }

            // Init can succeed only once per application domain, because LogPath is never reset.
            if (!string.IsNullOrEmpty(LogPath))
            {
                throw new InvalidOperationException("Failed to initialize log. The log already was initialized.");
            }

            LogPath = logPath;
            writerThread = new Thread(new ThreadStart(WriterThreadProc));
            writerThread.SetApartmentState(ApartmentState.STA);
            // As a background thread, the writer does not keep the process alive.
            writerThread.IsBackground = true;
            writerThread.Start();
        }

        /// <summary>
        /// Writes a new log entry.
        /// </summary>
        /// <param name="message">new log entry.</param>
        /// <param name="writeTimestamp"><see langword="true"/> if you want to write timestamp; otherwise, <see langword="false"/>.</param>
        /// <param name="writeWSName"><see langword="true"/> if you want to write work station name; otherwise, <see langword="false"/>.</param>
        /// <param name="writeUserName"><see langword="true"/> if you want to write user name; otherwise, <see langword="false"/>.</param>
        public static void WriteEntry(string message, bool writeTimestamp, bool writeWSName, bool writeUserName)
        {
            // Entries written before Init stay queued and go out in the first batch after Init.
            // The machine name and user name are taken at call time, not at write time.
            Entry entry = new Entry() {
                 Message = message,
                 WSName = Environment.MachineName,
                 UserName = Environment.UserName,
                 WriteTimeStamp = writeTimestamp,
                 WriteUserName = writeUserName,
                 WriteWSName = writeWSName,
            };

            AddEntry(entry);
        }

        /// <summary>
        /// Writes a new log entry with predefined writeXXX flags settings.
        /// </summary>
        /// <param name="message">new log entry.</param>
        public static void WriteEntry(string message)
        {
            WriteEntry(message, WriteTimeStamp, WriteWSName, WriteUserName);
        }

        /// <summary>
        /// Writes a log entry from the supplied message like <see cref="String.Format"/>.
        /// </summary>
        /// <param name="format">the formatted log message.</param>
        /// <param name="parms">the parameters of format.</param>
        public static void WriteEntry(string format, params object[] parms)
        {
            // string.Format throws FormatException on unmatched braces. Messages with literal
            // braces should use the one-argument overload.
            WriteEntry(string.Format(format, parms));
        }

        /// <summary>
        /// Defines a log entry class.
        /// </summary>
        class Entry
        {
            /// <summary>
            /// Gets or sets a value entry timestamp.
            /// </summary>
            public DateTime Timestamp { get; set; }
            /// <summary>
            /// Gets or sets a value user name.
            /// </summary>
            public string UserName { get; set; }
            /// <summary>
            /// Gets or sets a work station name.
            /// </summary>
            public string WSName { get; set; }
            /// <summary>
            /// Gets or sets a value indicating whether write timestamp.
            /// </summary>
            public bool WriteTimeStamp { get; set; }
            /// <summary>
            /// Gets or sets a value indicating whether write user name.
            /// </summary>
            public bool WriteUserName { get; set; }
            /// <summary>
            /// Gets or sets a value indicating whether write work station name.
            /// </summary>
            public bool WriteWSName { get; set; }
            /// <summary>
            /// Gets or sets a value entry message.
            /// </summary>
            public string Message { get; set; }
            /// <summary>
            /// At entry creation.
            /// </summary>
            public Entry()
            {
                // Local time of creation, so the order in the file follows the order of the
                // WriteEntry calls.
                this.Timestamp = DateTime.Now;
                this.UserName = "";
                this.WSName = "";
                this.Message = "";
            }

            public override string ToString()
            {
                string str = "";

                if (this.WriteTimeStamp)
                {
                    str = str + "[" + this.Timestamp.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "]";
                }

                if (this.WriteWSName)
                {
                    str = str + "[" + this.WSName + "]";
                }

                if (this.WriteUserName)
                {
                    str = str + "[" + this.UserName + "]";
                }
            
                // The header, e.g. "[timestamp][machine][user]", gets its own CRLF line before the
                // message. With all flags off, only the message is written.
                if (!string.IsNullOrEmpty(str))
                {
                    str = str + "\r\n";
                }

                str = str + this.Message;

                return str;
            }
        }
    }
}
