using System;
using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
    /// <summary>
    /// Open / save file dialogs in one call. A cancelled dialog gives "" (or null for several files).
    /// </summary>
    public static class FileFolderSelection
    {
        public static string GetOpenFileName(string filter)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = filter;
                dlg.CheckFileExists = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return "";
                return dlg.FileName;
            }
        }

        public static string GetSaveFileName(string filter)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = filter;
                dlg.OverwritePrompt = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return "";
                return dlg.FileName;
            }
        }

        /// <summary>
        /// Empty initialFolder / title keep the dialog's defaults.
        /// </summary>
        public static string[] GetOpenFileNames(string filter, string initialFolder, string title, bool multiSelect)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = filter;
                dlg.CheckFileExists = true;
                dlg.Multiselect = multiSelect;
                if (!string.IsNullOrEmpty(initialFolder))
                    dlg.InitialDirectory = initialFolder;
                if (!string.IsNullOrEmpty(title))
                    dlg.Title = title;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;
                return dlg.FileNames;
            }
        }
    }
}
