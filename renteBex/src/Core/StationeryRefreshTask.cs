/*
 * A serializable scheduled task that, when run, refreshes the Application's stationery, fires its
 * auto-refresh notification, and can start an external executable. ExePath and EnableExe are
 * stored alongside the base Task's schedule in both binary serialization and XML. Both read paths
 * turn an out-of-range Repeat into Daily and a zero Interval into 1. InitEvent separately binds a
 * named system wait handle to a handler on a background thread, so any process that signals that
 * name triggers the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.Serialization;
using System.Drawing.Design;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;
using NETCommon.Shell;

using NETCommon.DataAccessLayer;

using TaskScheduler;

namespace renteBex.Core
{
    /// <summary>
    /// Provides a task scheduler based on repetition and start date
    /// </summary>
    /// <example>
    /// StartDate = 28/07/2007, Repeat = RepeatTask.None, Interval = 0
    /// 
    /// StartDate = 28/07/2007, Repeat = RepeatTask.Daily, Interval = 2
    /// Every 2 days, on the day 28/07/2007
    /// </example>
    [Serializable]
    public class StationeryRefreshTask : Task
    {
        #region Variables
        [Obsolete()]
        private const string RegTasksPath = @"SOFTWARE\GalviVel\renteBex\renteBex.NET\Tasks";

        internal const string renteBexNET_NotifyRefreshStationery = "renteBexNET_NotifyRefreshStationery";
        internal const string renteBexNET_NotifySuspendCapture = "renteBexNET_NotifySuspendCapture";
        internal const string renteBexNET_NotifyResumeCapture = "renteBexNET_NotifyResumeCapture";

        /// <summary>
        /// Gets or sets the Application containing/not containing this WorkItem 
        /// </summary>
        public Application Application { get; internal set; }

        /// <summary>
        /// Parallel lists: events[i] pairs with eventHandlers[i], and the index given to each
        /// waiting thread depends on both being appended together.
        /// </summary>
        private List<EventWaitHandle> events = new List<EventWaitHandle>();
        private List<EventHandler> eventHandlers = new List<EventHandler>();
        #endregion

        #region Constructor / Deconstructor
        /// <summary>
		/// Default constructor
		/// </summary>
		public StationeryRefreshTask() : base()
		{
			// The schedule defaults to daily at 12:00 on the day of construction with interval 1
			// and no executable; built at 09:30 it starts at 12:00 today, and built at 15:00 it
			// still starts at 12:00 today.
			ExePath = "";

			Repeat = RepeatTask.Daily;
            var time = DateTime.Now;
            StartDate = new DateTime(time.Year, time.Month, time.Day, 12, 0, 0);
            EnableExe = false;
            Interval = 1;
		}

        /// <summary>
        /// Reads the two keys written by GetObjectData, and a missing key throws
        /// SerializationException. A Repeat of None or Yearly falls outside Minutely..Monthly and
        /// becomes Daily.
        /// </summary>
        protected StationeryRefreshTask(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
			ExePath = info.GetString("ExePath");
            EnableExe = info.GetBoolean("EnableExe");

            if (Repeat < RepeatTask.Minutely || Repeat > RepeatTask.Monthly)
                Repeat = RepeatTask.Daily;
            if (Interval == 0)
                Interval = 1;
		}

        /// <summary>
        /// The key names here must match those read by the deserialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);

			info.AddValue("ExePath", this.ExePath);
            info.AddValue("EnableExe", this.EnableExe);
		}

        /// <summary>
		/// Get string for serilising POCO
		/// </summary>
		/// <returns></returns>
		public string ToXml()
		{
            // WriteToXml is called with false so the stationery-refresh element is opened only
            // once, here.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;

            StringBuilder sb = new StringBuilder();
            var writer = XmlWriter.Create(sb, settings);

            writer.WriteStartElement("stationery-refresh");
            WriteToXml(writer, false);
            writer.WriteEndElement();

            writer.Flush();
            writer.Close();

            return sb.ToString();
		}
        #endregion

        public string ExePath { get; set; }
        public bool EnableExe { get; set; }

        #region Xml handling
        /// <summary>
        /// Applies the same Repeat and Interval correction as the deserialization constructor, so
        /// XML and binary loads give the same schedule.
        /// </summary>
        public override void ReadFromXml(XmlElement el)
        {
			base.ReadFromXml (el);
            var rw = new ElementRW(el);

			this.ExePath = rw.GetString("ExePath");
            this.EnableExe = rw.GetBool("EnableExe");

            if( this.Repeat < RepeatTask.Minutely || this.Repeat > RepeatTask.Monthly)
                this.Repeat = RepeatTask.Daily;
            if( this.Interval == 0)
                this.Interval = 1;
		}

		/// <summary>
		/// The base task is asked not to open its own element, so its fields go into the same
		/// element as ExePath and EnableExe.
		/// </summary>
		public override void WriteToXml(XmlWriter writer, bool writeElement)
		{
            using (var rw = new ElementRW(writer, writeElement ? "stationery-refresh" : ""))
			{
				base.WriteToXml (writer, false);
				rw.WriteString("ExePath", this.ExePath);
                rw.WriteBool("EnableExe", this.EnableExe);
            }
		}
        #endregion

        #region Task implementation
        /// <summary>
        /// Refresh failures are swallowed. The executable starts only when enabled and present, and
        /// disposing the Process right away releases the handle without waiting for it to exit.
        /// </summary>
        public override void Run()
        {
            if (this.Application != null)
            {
                try
                {
                    this.Application.RefreshStationeries();
                    this.Application.FireAutoRefreshStationery();
                }
                catch { }
            }
            if( this.EnableExe && FileName.SafeFileExists(this.ExePath))
            {
                try
                {

                    using (Process proc = Process.Start(this.ExePath))
                    {
                    }
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Unlike Run, it starts no executable and leaves FireAutoRefreshStationery outside the
        /// try, so its exceptions reach the caller; the notification still fires after a failed
        /// refresh.
        /// </summary>
        internal void RefreshStationeryHandler()
        {
            if (this.Application != null)
            {
                try
                {
                    this.Application.RefreshStationeries();
                }
                catch { }
                this.Application.FireAutoRefreshStationery();
            }
        }

        internal void InitEvent(string eventName, EventHandler handler)
        {
            // An auto-reset handle lets each Set release one wait, so the handler runs once per
            // signal; if a handle with this name already exists, it is opened and shared.
            var waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, eventName);
            events.Add(waitHandle);
            eventHandlers.Add(handler);
            int index = events.Count - 1;

            var thread = new Thread(data =>
            {
                try
                {
                    int i = (int)data;
                    while (true)
                    {
                        try
                        {
                            // The sender is Application.Current, not this task's Application
                            // property.
                            if (events[i].WaitOne())
                                eventHandlers[i](renteBex.Core.Application.Current, new EventArgs());
                        }
                        catch (ThreadAbortException)
                        {
                            // Cancelling the abort and returning ends this thread without the
                            // abort propagating.
                            Thread.ResetAbort();
                            return;
                        }
                        catch
                        {
                            // Handler failures are swallowed; the thread pauses 100 ms and then
                            // waits again.
                            Thread.Sleep(100);
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                }
            });
            // A background thread does not keep the process alive at exit.
            thread.IsBackground = true;
            thread.Start(index);

            // The caller is held 100 ms after the waiting thread starts.
            Thread.Sleep(100);
        }
        #endregion
    }
}
