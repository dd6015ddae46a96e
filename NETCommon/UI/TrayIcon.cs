using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NETCommon.UI
{
    /// <summary>
    /// The program's icon in the notification area. A click brings up Form (when set); a double
    /// click raises DoubleClick; the context menu is ContextMenuStrip. Nif is the NotifyIcon itself
    /// (null once disposed).
    /// </summary>
    public class TrayIcon : Component
    {
        // Windows refuses a notify icon text longer than 63 characters.
        private const int MaxTextLength = 63;

        private string text = "";

        public event EventHandler DoubleClick;

        public TrayIcon()
        {
            Nif = new NotifyIcon();
            Nif.MouseClick += new MouseEventHandler(Nif_MouseClick);
            Nif.DoubleClick += new EventHandler(Nif_DoubleClick);
        }

        public NotifyIcon Nif { get; private set; }

        /// <summary>
        /// The window shown by a click on the icon; null leaves the click to DoubleClick handlers.
        /// </summary>
        public Form Form { get; set; }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return Nif == null ? null : Nif.ContextMenuStrip; }
            set
            {
                if (Nif != null)
                    Nif.ContextMenuStrip = value;
            }
        }

        /// <summary>
        /// The icon appears in the notification area as soon as it has an image.
        /// </summary>
        public Icon Icon
        {
            get { return Nif == null ? null : Nif.Icon; }
            set
            {
                if (Nif == null)
                    return;
                Nif.Icon = value;
                Nif.Visible = value != null;
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                if (Nif != null)
                    Nif.Text = text.Length > MaxTextLength ? text.Substring(0, MaxTextLength) : text;
            }
        }

        /// <summary>
        /// Shows Form, restores it from minimized and brings it to the front.
        /// </summary>
        public void ProcessClick()
        {
            Form form = Form;
            if (form == null || form.IsDisposed)
                return;
            if (!form.Visible)
                form.Show();
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.Activate();
        }

        private void Nif_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                ProcessClick();
        }

        private void Nif_DoubleClick(object sender, EventArgs e)
        {
            EventHandler handler = DoubleClick;
            if (handler != null)
                handler(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Nif != null)
            {
                Nif.Visible = false;
                Nif.Dispose();
                Nif = null;
            }
            base.Dispose(disposing);
        }
    }
}
