using System;
using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
    /// <summary>
    /// The application's message boxes, all under one caption set once at start-up.
    /// </summary>
    public static class AppMessageBox
    {
        private static string caption = "";

        /// <summary>
        /// Title of every box; the programs set it at start-up ("renteBex.NET", "renteBex.NET Server").
        /// </summary>
        public static string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; }
        }

        public static void DisplayMessage(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void DisplayWarning(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void DisplayError(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void DisplayError(Exception ex)
        {
            DisplayError(ex == null ? "" : ex.Message);
        }

        /// <summary>
        /// The message, then the exception's message on the next line.
        /// </summary>
        public static void DisplayError(string message, Exception ex)
        {
            if (ex == null)
                DisplayError(message);
            else
                DisplayError(message + Environment.NewLine + ex.Message);
        }

        public static DialogResult AskYesNo(string question)
        {
            return MessageBox.Show(question, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
