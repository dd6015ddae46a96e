using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace NETCommon
{
    public enum FileFolderBrowserExtensionType
    {
        Folder,
        OpenFile
    }

    /// <summary>
    /// Ties a "..." button to a text box: the button opens a folder browser (Type Folder) or an
    /// open-file dialog with Filter (Type OpenFile), starting from the text box's path. On OK the
    /// path goes into the text box and FileFolderSelected is raised.
    /// </summary>
    public class FileFolderBrowserExtension : Component
    {
        private Button button;

        public event EventHandler FileFolderSelected;

        public FileFolderBrowserExtension()
        {
            Filter = "";
            Type = FileFolderBrowserExtensionType.Folder;
        }

        public Button Button
        {
            get { return button; }
            set
            {
                if (button != null)
                    button.Click -= new EventHandler(button_Click);
                button = value;
                if (button != null)
                    button.Click += new EventHandler(button_Click);
            }
        }

        public TextBox TextBox { get; set; }

        public string Filter { get; set; }

        public FileFolderBrowserExtensionType Type { get; set; }

        private void button_Click(object sender, EventArgs e)
        {
            string current = TextBox == null ? "" : Environment.ExpandEnvironmentVariables(TextBox.Text.Trim());
            string selected = null;
            if (Type == FileFolderBrowserExtensionType.Folder)
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                {
                    if (current.Length > 0 && Directory.Exists(current))
                        dlg.SelectedPath = current;
                    if (dlg.ShowDialog(button == null ? null : button.FindForm()) == DialogResult.OK)
                        selected = dlg.SelectedPath;
                }
            }
            else
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = Filter ?? "";
                    dlg.CheckFileExists = true;
                    if (current.Length > 0)
                    {
                        try
                        {
                            string folder = Path.GetDirectoryName(current);
                            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                                dlg.InitialDirectory = folder;
                            dlg.FileName = Path.GetFileName(current);
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                    if (dlg.ShowDialog(button == null ? null : button.FindForm()) == DialogResult.OK)
                        selected = dlg.FileName;
                }
            }

            if (selected == null)
                return;
            if (TextBox != null)
                TextBox.Text = selected;
            EventHandler handler = FileFolderSelected;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Button = null;
            base.Dispose(disposing);
        }
    }
}
