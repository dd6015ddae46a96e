using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
    /// <summary>
    /// The files of one drop, already filtered by extension.
    /// </summary>
    public class DragDropHandlerEventArgs : EventArgs
    {
        public DragDropHandlerEventArgs(string[] files)
        {
            Files = files;
        }

        public string[] Files { get; private set; }
    }

    /// <summary>
    /// Lets files be dropped from the shell onto a control. Only files whose extension is in the
    /// list (without dot, any case) are accepted; an empty or null list accepts every file.
    /// </summary>
    public class DragDropHandler
    {
        private readonly Control control;
        private readonly string[] extensions;

        public event EventHandler<DragDropHandlerEventArgs> Drop;

        public DragDropHandler(Control control, string[] extensions)
        {
            this.control = control;
            this.extensions = extensions ?? new string[0];
            control.AllowDrop = true;
            control.DragEnter += new DragEventHandler(control_DragEnter);
            control.DragOver += new DragEventHandler(control_DragEnter);
            control.DragDrop += new DragEventHandler(control_DragDrop);
        }

        /// <summary>
        /// The dropped names that pass the extension filter; folders and other names are left out.
        /// </summary>
        private string[] FilterFiles(string[] names)
        {
            List<string> result = new List<string>();
            if (names == null)
                return result.ToArray();
            foreach (string name in names)
            {
                if (string.IsNullOrEmpty(name) || Directory.Exists(name))
                    continue;
                if (IsAccepted(name))
                    result.Add(name);
            }
            return result.ToArray();
        }

        private bool IsAccepted(string name)
        {
            if (extensions.Length == 0)
                return true;
            string ext = Path.GetExtension(name).TrimStart('.');
            foreach (string e in extensions)
            {
                if (string.Equals(e.TrimStart('.'), ext, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private string[] GetFiles(DragEventArgs e)
        {
            if (e.Data == null || !e.Data.GetDataPresent(DataFormats.FileDrop))
                return new string[0];
            return FilterFiles(e.Data.GetData(DataFormats.FileDrop) as string[]);
        }

        private void control_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = GetFiles(e).Length > 0 ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void control_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = GetFiles(e);
            if (files.Length == 0)
                return;
            EventHandler<DragDropHandlerEventArgs> handler = Drop;
            if (handler != null)
                handler(this, new DragDropHandlerEventArgs(files));
        }
    }
}
