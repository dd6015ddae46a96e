using System;
using System.Drawing;
using System.Windows.Forms;
using NETCommon.UI.Utils;

namespace renteBex.UI
{
    /// <summary>
    /// The drop zone: a small window that stays on top; PDF files dropped on it are handed to the
    /// client's ReceiveFilesUI (one file is processed, several go to the file queue). Its bounds
    /// are kept in Config.DropRectangle. It is opened and closed from the tray menu.
    /// </summary>
    public class DropZoneForm : Form
    {
        private readonly MainFormClient frmClient;
        private readonly Label labelDrop;
        private readonly DragDropHandler handler;
        private readonly DragDropHandler handlerLabel;

        public DropZoneForm(MainFormClient frmClient)
        {
            this.frmClient = frmClient;

            labelDrop = new Label();
            labelDrop.Dock = DockStyle.Fill;
            labelDrop.TextAlign = ContentAlignment.MiddleCenter;
            labelDrop.Text = "Drop PDF files here";
            labelDrop.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(labelDrop);

            Text = "renteBex.NET";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(140, 90);
            Rectangle r = renteBex.Core.Application.Current.Config.DropRectangle;
            Location = r.Location.IsEmpty ? new Point(Screen.PrimaryScreen.WorkingArea.Right - 160, Screen.PrimaryScreen.WorkingArea.Top + 20) : r.Location;

            handler = new DragDropHandler(this, new string[] { "pdf" });
            handler.Drop += new EventHandler<DragDropHandlerEventArgs>(handler_Drop);
            handlerLabel = new DragDropHandler(labelDrop, new string[] { "pdf" });
            handlerLabel.Drop += new EventHandler<DragDropHandlerEventArgs>(handler_Drop);

            LocationChanged += delegate(object sender, EventArgs e)
            {
                renteBex.Core.Application.Current.Config.DropRectangle = Bounds;
            };
        }

        private void handler_Drop(object sender, DragDropHandlerEventArgs e)
        {
            frmClient.ReceiveFilesUI(e.Files);
        }
    }
}
