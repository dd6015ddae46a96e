/*
 * Implements a recurring task scheduler built on one-shot System.Timers.Timer instances. A Task
 * works out its next run from StartDate or LastRun plus a repeat step, arms a timer, calls the
 * virtual Run when the timer fires, records the status and run count, and rearms itself until it
 * is stopped, closed or past its end date. Task state is saved in binary form to files, byte
 * arrays or the registry, and also as an XML element. NextRun is never saved; it is recalculated
 * on every Start. TaskManager loads tasks from *.task files in a folder, starts and stops them
 * together, and saves each one under its ID.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Timers;
using System.Runtime.Serialization;

using NETCommon.DataAccessLayer;


namespace TaskScheduler
{
    /// <summary>
    /// Subclasses override Run for the actual work; extra state needs its own GetObjectData
    /// override and a matching protected serialization constructor.
    /// </summary>
    [Serializable]
    public class Task : ISerializable, IXmlDataObject
    {
        /// <summary>
        /// Upper limit for the timer interval in milliseconds, one below Int32.MaxValue, which is
        /// about 24.8 days. Longer waits are split up by the rescheduling in timer_Elapsed.
        /// </summary>
        const double MaxTimerInterval = 2147483646d;
        /// <summary>
        /// Holds the one-shot timer for the pending run; it is null while nothing is scheduled, and
        /// IsStarted reports exactly that.
        /// </summary>
        Timer timer;
        /// <summary>
        /// Volatile because Stop may set it on another thread while the Elapsed handler, running on
        /// a thread-pool thread, reads it before rearming.
        /// </summary>
        volatile bool stopRequested;

        public string ID { get; set; }
        public RepeatTask Repeat { get; set; }
        public int Interval { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool NeverEnd { get; set; }
        public DateTime LastRun { get; private set; }
        /// <summary>
        /// Only Start sets this value, and it is not serialized, so a task that has just been
        /// loaded keeps the default value until it is started.
        /// </summary>
        public DateTime NextRun { get; private set; }
        public int LastStatus { get; private set; }
        public int RunCount { get; private set; }
        public bool Enabled { get; set; }
        public bool Closed { get; private set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// True only while Run executes inside timer_Elapsed; Stop checks it so that timer cleanup
        /// is left to the handler.
        /// </summary>
        internal bool IsRunning { get; set; }

        public Task()
            : this(true)
        {

        }

        /// <summary>
        /// Shared initialiser: the task is enabled, never ends, does not repeat, and its dates are
        /// set to the current time. newId is false for deserialization, so a GUID is generated only
        /// when the stored data has no ID.
        /// </summary>
        Task(bool newId)
        {
            Name = Description = "";
            RunCount = 0;
            Enabled = true;
            StartDate = EndDate = LastRun = DateTime.Now;
            NeverEnd = true;
            LastStatus = 0;
            Interval = 0;
            Repeat = RepeatTask.None;
            Closed = false;

            if (newId)
            {
                ID = Guid.NewGuid().ToString();
            }
            else
            {
                ID = "";
            }
        }

        /// <summary>
        /// The keys read here must match those written by GetObjectData. The ID is read inside a
        /// try: if the data has no ID entry, GetString throws and the task receives a fresh GUID
        /// instead.
        /// </summary>
        protected Task(SerializationInfo info, StreamingContext context) : this(false)
        {
            Repeat = (RepeatTask)info.GetInt32("Repeat");
            Interval = info.GetInt32("Interval");
            StartDate = info.GetDateTime("StartDate");
            EndDate = info.GetDateTime("EndDate");
            NeverEnd = info.GetBoolean("NeverEnd");
            LastRun = info.GetDateTime("LastRun");
            LastStatus = info.GetInt32("LastStatus");
            RunCount = info.GetInt32("RunCount");
            Enabled = info.GetBoolean("Enabled");
            Closed = info.GetBoolean("Closed");
            Name = info.GetString("Name");
            Description = info.GetString("Description");
            
            try
            {
                ID = info.GetString("ID");
            }
            catch
            {
                ID = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Moves nextRun forward by the repeat step until it is later than now. Example: Hourly
        /// with Interval 2, nextRun 08:00 and now 11:30 gives 10:00, then 12:00, and returns 12:00.
        /// </summary>
        DateTime Adjust(DateTime now, DateTime nextRun)
        {
            // With a zero or negative Interval the additions could never get past now, so the
            // value is returned unchanged. None and Weekly do not use Interval. Start then sees a
            // time that is not in the future and closes the task.
            if (Interval <= 0 && Repeat != RepeatTask.None && Repeat != RepeatTask.Weekly)
            {
                return nextRun;
            }

            while (nextRun <= now)
            {
                switch(Repeat)
                {
                    // A one-time task gets its StartDate back, which is already past at this
                    // point, so Start closes it.
                    case RepeatTask.None:
                        nextRun = StartDate;
                        return nextRun;
                    case RepeatTask.Minutely:
                        nextRun = nextRun.AddMinutes(Interval);
                        break;
                    case RepeatTask.Hourly:
                        nextRun = nextRun.AddHours(Interval);
                        break;
                    case RepeatTask.Daily:
                        nextRun = nextRun.AddDays(Interval);
                        break;
                    case RepeatTask.Weekly:
                        nextRun = nextRun.AddDays(7);
                        break;
                    case RepeatTask.Monthly:
                        nextRun = nextRun.AddMonths(Interval);
                        break;
                    case RepeatTask.Yearly:
                        nextRun = nextRun.AddYears(Interval);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
            }

            return nextRun;
        }

        /// <summary>
        /// Each teardown step has its own try, so a failure in one step does not skip the later
        /// ones. The finally block clears the field so that IsStarted returns false and Start can
        /// create a new timer.
        /// </summary>
        void CloseTimer()
        {
            try
            {
                if (timer != null)
                {
                    try
                    {
                        timer.Enabled = false;
                    }
                    catch
                    {
                    }

                    try
                    {
                        timer.Stop();
                    }
                    catch
                    {
                    }

                    try
                    {
                        timer.Close();
                    }
                    catch
                    {
                    }

                    try
                    {
                        timer.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                timer = null;
            }
        }

        /// <summary>
        /// The first run is measured from StartDate and later runs from LastRun. Example: Daily
        /// with Interval 1, StartDate Monday 09:00 and RunCount 0 gives Tuesday 09:00, so with a
        /// positive Interval a repeating task first runs one step after StartDate. Weekly always
        /// adds 7 days and ignores Interval.
        /// </summary>
        DateTime GetNextRun()
        {
            DateTime nextRun;
            DateTime referenceDate = LastRun;
            
            if (RunCount == 0)
            {
                referenceDate = StartDate;
            }

            switch (Repeat)
            {
                case RepeatTask.None:
                    nextRun = StartDate;
                    break;
                case RepeatTask.Minutely:
                    nextRun = referenceDate.AddMinutes(Interval);
                    break;
                case RepeatTask.Hourly:
                    nextRun = referenceDate.AddHours(Interval);
                    break;
                case RepeatTask.Daily:
                    nextRun = referenceDate.AddDays(Interval);
                    break;
                case RepeatTask.Weekly:
                    nextRun = referenceDate.AddDays(7);
                    break;
                case RepeatTask.Monthly:
                    nextRun = referenceDate.AddMonths(Interval);
                    break;
                case RepeatTask.Yearly:
                    nextRun = referenceDate.AddYears(Interval);
                    break;
                default:
                    throw new InvalidOperationException();
            }

            DateTime now = DateTime.Now;

            // A computed time that has already passed, for example after a long shutdown, is moved
            // forward by Adjust instead of being run late.
            if (now >= nextRun)
            {
                nextRun = Adjust(now, nextRun);
            }

            return nextRun;
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            DateTime now = DateTime.Now;

            // The timer is disabled first so it cannot fire again while this handler decides what
            // to do.
            timer.Enabled = false;

            // The timer fired early because its interval was capped, so it is rearmed for the
            // remaining time, capped again, and the run is skipped. Example: with NextRun 40 days
            // away, the timer first fires after about 24.8 days and is then rearmed for the
            // remaining 15.2 days or so.
            if (now < NextRun)
            {
                TimeSpan d = NextRun - now;
                double t = d.TotalMilliseconds;
                timer.Interval = t < MaxTimerInterval ? t : MaxTimerInterval;
                timer.Enabled = true;
                Console.WriteLine("{0} was rescheduled: {1}", Name, timer.Interval);
                return;
            }

            // Exceptions thrown by Run are swallowed and recorded as TaskStatus.Fail.
            IsRunning = true;
            try
            {
                Run();
                LastStatus = (int)TaskStatus.Success;
            }
            catch
            {
                LastStatus = (int)TaskStatus.Fail;
            }
            finally
            {
                // RunCount and LastRun are updated after the run, so the next time is counted from
                // the end of this run. Example: Minutely with Interval 5, scheduled at 10:00 and
                // taking 2 minutes, sets LastRun to 10:02 and the next run to 10:07.
                RunCount++;
                IsRunning = false;

                Console.WriteLine((now - LastRun).TotalSeconds);

                LastRun = DateTime.Now;

                // The spent timer is discarded; Start builds a new one from the updated LastRun
                // unless Stop was requested while Run was executing.
                CloseTimer();
                if (!stopRequested)
                    Start();
            }
        }

        /// <summary>
        /// If Run is in progress, the timer is left alone here; the handler's finally block closes
        /// it and skips the restart because of the flag.
        /// </summary>
        public void Stop()
        {
            stopRequested = true;

            if (IsRunning)
                return;

            CloseTimer();
        }

        /// <summary>
        /// Clearing stopRequested first lets a stopped task resume. Closed is permanent and is also
        /// saved, so once it is set this method returns at once.
        /// </summary>
        public void Start()
        {
            stopRequested = false;

            if (Closed)
            {
                return;
            }

            DateTime now = DateTime.Now;
            DateTime nextRun = GetNextRun();

            // A next run that is not in the future, such as a one-time task whose StartDate has
            // passed or a task with Interval of zero or less, closes the task for good.
            if (now >= nextRun)
            {
                Closed = true;
                return;
            }

            // With a finite schedule, the task closes as soon as its next run would fall after
            // EndDate.
            if (!NeverEnd && nextRun > EndDate)
            {
                Closed = true;
                return;
            }

            NextRun = nextRun;
            // The format places NextRun in {1} and LastRun in {2}.
            Console.WriteLine("Task '{0}' started. Last run: {2:HH:mm:ss}, Next run: {1:HH:mm:ss}.", Name, NextRun, LastRun);
            double res = (nextRun - DateTime.Now).TotalMilliseconds;
            double p = res < MaxTimerInterval ? res : MaxTimerInterval;

            // With AutoReset false the timer fires only once, and timer_Elapsed rearms it. For a
            // disabled task the timer is created but never fires, yet IsStarted still returns
            // true.
            timer = new Timer();
            timer.Interval = p;
            timer.AutoReset = false;
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Enabled = Enabled;
        }

        /// <summary>
        /// Does nothing by default; subclasses put the work here, and any exception it throws is
        /// recorded as Fail.
        /// </summary>
        public virtual void Run()
        {
        }

        public bool IsStarted()
        {
            return timer != null;
        }

        #region Serialization

        /// <summary>
        /// NextRun and IsRunning are not stored. Subclasses that override this method should also
        /// call it so the base fields are kept.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Repeat", (int)Repeat);
            info.AddValue("Interval", Interval);
            info.AddValue("StartDate", StartDate);
            info.AddValue("EndDate", EndDate);
            info.AddValue("NeverEnd", NeverEnd);
            info.AddValue("LastRun", LastRun);
            info.AddValue("LastStatus", LastStatus);
            info.AddValue("RunCount", RunCount);
            info.AddValue("Enabled", Enabled);
            info.AddValue("Closed", Closed);
            info.AddValue("Name", Name);
            info.AddValue("Description", Description);
            info.AddValue("ID", ID);
        }

        /// <summary>
        /// BinaryFormatter records the runtime type, so a derived task is read back as that
        /// subclass provided the type can be loaded. The stream is flushed but left open for the
        /// caller.
        /// </summary>
        public virtual void ToStream(Stream stm)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            bf.Serialize(stm, this);

            stm.Flush();
        }

        /// <summary>
        /// FileMode.Create replaces any existing file at the path.
        /// </summary>
        public void ToFile(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                ToStream(fs);
            }
        }

        public byte[] ToByteArray()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ToStream(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The as cast returns null when the stream holds an object that is not a Task; unreadable
        /// data makes Deserialize throw.
        /// </summary>
        public static Task FromStream(Stream stm)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            return bf.Deserialize(stm) as Task;
        }

        public static Task FromFile(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return FromStream(fs);
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, and the task is stored as a binary value
        /// holding ToByteArray output. Any exception is turned into false.
        /// </summary>
        public bool ToRegistry(string path, string valueName, bool localMachine)
        {
            RegistryKey regKey = null;
            try
            {
                regKey = localMachine ? Registry.LocalMachine.CreateSubKey(path) : Registry.CurrentUser.CreateSubKey(path);
                if (regKey == null)
                    return false;

                regKey.SetValue(valueName, ToByteArray(), RegistryValueKind.Binary);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
        }

        /// <summary>
        /// Uses CreateSubKey as well, so reading can create an empty key. Returns null for a
        /// missing or non-binary value, or for any failure.
        /// </summary>
        public static Task FromRegistry(string path, string valueName, bool localMachine)
        {
            RegistryKey regKey = null;

            try
            {
                regKey = localMachine ? Registry.LocalMachine.CreateSubKey(path) : Registry.CurrentUser.CreateSubKey(path);
                if (regKey == null)
                    return null;

                byte[] data = regKey.GetValue(valueName, null) as byte[];
                if (data == null)
                    return null;

                using (MemoryStream ms = new MemoryStream(data))
                {
                    return FromStream(ms);
                }
            }
            catch
            {
                return null;
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
        }

        /// <summary>
        /// Reads the same field names as the binary form; NextRun is not read. If reading ID
        /// throws, the task gets a new GUID, as in the deserialization constructor.
        /// </summary>
        public virtual void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW e = new ElementRW(el);

            Repeat = (RepeatTask)e.GetInt32("Repeat");
            Interval = e.GetInt32("Interval");
            StartDate = e.GetDateTime("StartDate");
            EndDate = e.GetDateTime("EndDate");
            NeverEnd = e.GetBool("NeverEnd");
            LastRun = e.GetDateTime("LastRun");
            LastStatus = e.GetInt32("LastStatus");
            RunCount = e.GetInt32("RunCount");
            Enabled = e.GetBool("Enabled");
            Closed = e.GetBool("Closed");
            Name = e.GetString("Name");
            Description = e.GetString("Description");

            try
            {
                ID = e.GetString("ID");
            }
            catch
            {
                ID = Guid.NewGuid().ToString();
            }
        }

        public virtual void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            // writeElement decides whether ElementRW receives the element name or an empty string.
            using (ElementRW e = new ElementRW(writer, writeElement ? "stationery-refresh" : ""))
            {
                e.WriteInt32("Repeat", (int)Repeat);
                e.WriteInt32("Interval", Interval);
                e.WriteDateTime("StartDate", StartDate);
                e.WriteDateTime("EndDate", EndDate);
                e.WriteBool("NeverEnd", NeverEnd);
                e.WriteDateTime("LastRun", LastRun);
                e.WriteInt32("LastStatus", LastStatus);
                e.WriteInt32("RunCount", RunCount);
                e.WriteBool("Enabled", Enabled);
                e.WriteBool("Closed", Closed);
                e.WriteString("Name", Name);
                e.WriteString("Description", Description);
                e.WriteString("ID", ID);
            }
        }

        #endregion
    }

    /// <summary>
    /// Keeps one in-memory list of tasks backed by a folder in which each task is stored as
    /// &lt;ID&gt;.task.
    /// </summary>
    public class TaskManager : IDisposable
    {
        List<Task> tasks;
        bool started;

        public string TasksFolder { get; private set; }

        /// <summary>
        /// These flags are static, so they apply to every manager. AutoLoad must be set before a
        /// manager is constructed; the static constructor sets both to true.
        /// </summary>
        public static bool AutoSave { get; set; }
        public static bool AutoLoad { get; set; }

        static TaskManager()
        {
            AutoSave = true;
            AutoLoad = true;
        }

        public TaskManager(string tasksFolder)
        {
            tasks = new List<Task>();

            TasksFolder = tasksFolder;

            // A null or empty folder falls back to the directory of the entry assembly's file.
            if (string.IsNullOrEmpty(TasksFolder))
            {
                TasksFolder = Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetEntryAssembly().CodeBase).LocalPath);
            }

            if (AutoLoad)
            {
                ReadTasks();
            }
        }

        public TaskManager()
            : this("")
        {
        }

        /// <summary>
        /// Only saves the tasks, and only when AutoSave is set; it does not stop them, so their
        /// timers keep running.
        /// </summary>
        public void Dispose()
        {
            if (AutoSave)
            {
                SaveTasks();
            }
        }

        /// <summary>
        /// Replaces the list with the contents of the folder and silently skips files that cannot
        /// be read. Tasks loaded here are not started.
        /// </summary>
        public void ReadTasks()
        {
            tasks.Clear();

            foreach (var f in Directory.GetFiles(TasksFolder, "*.task"))
            {
                try
                {
                    Task t = Task.FromFile(f);
                    tasks.Add(t);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Overwrites &lt;ID&gt;.task in TasksFolder, whether or not the task is in the list.
        /// </summary>
        public void SaveTask(Task task)
        {
            string f = System.IO.Path.Combine(TasksFolder, task.ID + ".task");
            task.ToFile(f);
        }

        public void SaveTasks()
        {
            foreach (Task t in tasks)
            {
                SaveTask(t);
            }
        }

        /// <summary>
        /// started is set in finally even if a task's Start throws, so tasks later in the list stay
        /// unstarted and further calls to Start are ignored until Stop is called.
        /// </summary>
        public void Start()
        {
            if (started)
                return;

            try
            {
                foreach (Task t in tasks)
                {
                    t.Start();
                }
            }
            finally
            {
                started = true;
            }
        }

        public void Stop()
        {
            if (!started)
                return;

            try
            {
                foreach (Task t in tasks)
                {
                    t.Stop();
                }
            }
            finally
            {
                started = false;
            }
        }

        /// <summary>
        /// The duplicate check goes through GetTask and so ignores case. A new task is started only
        /// if the manager is already running, and it is saved at once when AutoSave is set.
        /// </summary>
        public void AddTask(Task task)
        {
            if (GetTask(task.ID) != null)
            {
                throw new InvalidOperationException("The task already exists");
            }

            tasks.Add(task);
            if (started)
            {
                task.Start();
            }

            if (AutoSave)
            {
                SaveTask(task);
            }
        }

        /// <summary>
        /// Deletes the task's file first, then removes the task from the list and stops it,
        /// ignoring any failure from Stop. Any other exception is rethrown wrapped, with the
        /// original as the inner exception.
        /// </summary>
        public void DeleteTask(Task task)
        {
            try
            {
                string f = System.IO.Path.Combine(TasksFolder, task.ID + ".task");
                if (System.IO.File.Exists(f))
                {
                    System.IO.File.Delete(f);
                }

                if (tasks.Remove(task))
                {
                    try
                    {
                        task.Stop();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    new Exception("The task does not exists");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed to delete the task", e);
            }
        }

        public Task GetTask(string id)
        {
            // Compares IDs case-insensitively by lowering both sides, and returns the first match
            // or null if none is found.
            return tasks.Find(delegate(Task task) { if (task.ID.ToLower() == id.ToLower()) return true; return false; });
        }

        public Task GetTaskByName(string name)
        {
            return tasks.Find(delegate(Task task) { if (task.Name.ToLower() == name.ToLower()) return true; return false; });
        }
    }
}
