/*
 * A WinForms editor for the print action with two radio-selected modes, each with its own panel.
 * The local mode lists this machine's installed printers. The folder mode lists printer names read
 * from a "printers.pnames" file in the chosen folder. LoadFrom copies an action's settings into
 * the controls and SaveTo copies them back. Both store the action so its DisabledOptions can
 * switch off inputs. Two small helper classes wrap a paper size and an installed printer name.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace renteBex.Actions.AutoPrint2
{
    public partial class SettingsControl : UserControl
    {
        public const int IDOK = 1;
        public const int IDCANCEL = 2;

        /// <summary>
        /// Set by LoadFrom and SaveTo; until then, ProcessDisabledOptions() does nothing.
        /// </summary>
        AutoPrintAction2 action;
        /// <summary>
        /// True only while LoadFrom runs; the finally block resets it even when loading throws.
        /// </summary>
        bool isLoading;
        public SettingsControl()
        {
            InitializeComponent();
            LoadLocalPrinters();
            // Switching this on raises the CheckedChanged handlers wired in InitializeComponent,
            // which set which panel is enabled.
            rLocalPrinting.Checked = true;
        }
        /// <summary>
        /// Any failure while enumerating printers leaves an empty list with no selection instead of
        /// throwing.
        /// </summary>
        void LoadLocalPrinters()
        {
            try
            {
                cmbLocalPrinters.Items.Clear();
                foreach (string prn in PrinterSettings.InstalledPrinters)
                {
                    cmbLocalPrinters.Items.Add(prn);
                }
                if (cmbLocalPrinters.Items.Count > 0)
                    cmbLocalPrinters.SelectedIndex = 0;
                else
                    cmbLocalPrinters.SelectedIndex = -1;
            }
            catch
            {
                cmbLocalPrinters.Items.Clear();
                cmbLocalPrinters.SelectedIndex = -1;
            }
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }
        /// <summary>
        /// Matches names case-insensitively and only selects; a name that is not in the list is not
        /// added, so the current selection stays, which is the first item right after a reload.
        /// </summary>
        void AddOrSelectPrinter(ComboBox cmbPrinters, string printerName, bool select)
        {
            for (int i = 0; i < cmbPrinters.Items.Count; i++)
            {
                string name = cmbPrinters.Items[i] as string;
                if (name.ToLower() == printerName.ToLower())
                {
                    if (select)
                        cmbPrinters.SelectedIndex = i;
                    return;
                }
            }
        }
        /// <summary>
        /// LoadFrom calls this directly with null arguments; exceptions from applying disabled
        /// options are swallowed here.
        /// </summary>
        private void cmbPrinters_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ProcessDisabledOptions();
            }
            catch
            {

            }
        }
        void ProcessDisabledOptions()
        {
            if (action != null)
            {
                ProcessDisabledOptions(action);
            }
        }
        /// <summary>
        /// Option names mirror the XML setting names, e.g. "folder-path" disables both the folder
        /// text box and its browse button; this method only disables and never re-enables.
        /// </summary>
        void ProcessDisabledOptions(AutoPrintAction2 a)
        {
            if (a.DisabledOptions.Options.Contains("server-printing"))
            {
                rServerPrinting.Enabled = false;
                panelServerPrinting.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("printer-selection"))
            {
                cmbPrinters.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("folder-path"))
            {
                txtFolderPath.Enabled = btnFolder.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("local-printer-name"))
            {
                cmbLocalPrinters.Enabled = false;
            }
            if (a.DisabledOptions.Options.Contains("is-local-printing"))
            {
                panelLocalPrinting.Enabled = false;
                rLocalPrinting.Enabled = false;
            }
        }
        /// <summary>
        /// Compares names case-insensitively and treats null as "". E.g. for "hp" with items
        /// ["HP","Canon"] it returns 0 and can select it; for "x" it returns -1 but still selects
        /// index 0 when select and selectFirstIfNotFound are set.
        /// </summary>
        internal int FindCmbIndex(string value, ComboBox cmb, bool select, bool selectFirstIfNotFound)
        {
            value = value == null ? "" : value;
            int index = -1;
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                if (value.ToLower() == cmb.Items[i].ToString().ToLower())
                {
                    index = i;
                    break;
                }
            }
            if (select)
            {
                if (index >= 0)
                {
                    cmb.SelectedIndex = index;
                }
                else
                {
                    if (selectFirstIfNotFound && cmb.Items.Count > 0)
                        cmb.SelectedIndex = 0;
                }
            }
            return index;
        }
        /// <summary>
        /// The order matters: both lists are rebuilt first, and each rebuild clears the list and
        /// selects the first entry, so the stored names must be selected afterwards.
        /// </summary>
        internal void LoadFrom(AutoPrintAction2 a)
        {
            isLoading = true;
            try
            {
                action = a;
                
                LoadLocalPrinters();
                txtFolderPath.Text = a.FolderPath;
                // Calls the folder-selected handler directly so the server printer list comes from
                // the loaded folder's printers file.
                fileFolderBrowserExtension1_FileFolderSelected(this, EventArgs.Empty);
                AddOrSelectPrinter(this.cmbPrinters, a.PrinterName, true);
                AddOrSelectPrinter(this.cmbLocalPrinters, a.LocalPrinterName, true);
                
                rServerPrinting.Checked = !a.IsLocalPrinting;
                rLocalPrinting.Checked = a.IsLocalPrinting;
                cmbPrinters_SelectedIndexChanged(null, null);

                // Runs again outside the swallowing handler, so a failure here reaches the caller.
                ProcessDisabledOptions(a);
            }
            finally
            {
                isLoading = false;
            }
        }
        /// <summary>
        /// Reads the combo Text, which is empty when nothing is selected; PrintDocument then
        /// rejects an empty name in the active mode.
        /// </summary>
        internal void SaveTo(AutoPrintAction2 a)
        {
            action = a;
            a.PrinterName = cmbPrinters.Text;
            a.FolderPath = txtFolderPath.Text;
            if(rLocalPrinting.Checked)
                a.IsLocalPrinting = true;
            else
                a.IsLocalPrinting = false;

            a.LocalPrinterName = cmbLocalPrinters.Text;

        }

        /// <summary>
        /// Each line is split at tabs and its first field is taken as a printer name, e.g.
        /// "Office1&lt;TAB&gt;x" gives "Office1". Blank names are skipped, and a missing file or
        /// any read error leaves the list empty.
        /// </summary>
        private void fileFolderBrowserExtension1_FileFolderSelected(object sender, EventArgs e)
        {
            try
            {
                cmbPrinters.Items.Clear();
                string folderPath = txtFolderPath.Text.Trim();
                string printersFile = System.IO.Path.Combine(folderPath, "printers.pnames");
                foreach (string line in System.IO.File.ReadAllLines(printersFile))
                {
                    string[] split = line.Split('\t');
                    string prnName = split.Length > 0 ? split[0] : "";
                    if (!string.IsNullOrEmpty(prnName))
                    {
                        cmbPrinters.Items.Add(prnName);
                    }
                }
                if (cmbPrinters.Items.Count > 0)
                    cmbPrinters.SelectedIndex = 0;
                else
                    cmbPrinters.SelectedIndex = -1;
            }
            catch
            {
                cmbPrinters.Items.Clear();
                cmbPrinters.SelectedIndex = -1;
            }
        }

        private void rServerPrinting_CheckedChanged(object sender, EventArgs e)
        {
            panelServerPrinting.Enabled = true;
            panelLocalPrinting.Enabled = false;
        }

        private void rLocalPrinting_CheckedChanged(object sender, EventArgs e)
        {
            panelServerPrinting.Enabled = false;
            panelLocalPrinting.Enabled = true;
        }

    }

    /// <summary>
    /// Width and Height convert PaperSize's hundredths of an inch to whole millimetres, truncating:
    /// 850 gives 8.5 × 25.4 = 215.9, so 215.
    /// </summary>
    class MyPaperSize
    {
        public PaperSize PaperSize { get; private set; }
        public MyPaperSize(PaperSize paperSize)
        {
            this.PaperSize = paperSize;
        }
        /// <summary>
        /// Always creates a PaperSize named "Custom" from the given dimensions.
        /// </summary>
        public MyPaperSize(string name, int width, int height)
        {
            PaperSize = new PaperSize("Custom", width, height);
        }
        /// <summary>
        /// A combo box or list shows this object by its paper name.
        /// </summary>
        public override string ToString()
        {
            return PaperSize.PaperName;
        }
        public int Width
        {
            get
            {
                return (int)(((float)PaperSize.Width / 100f) * 25.4f);
            }
        }
        public int Height
        {
            get
            {
                return (int)(((float)PaperSize.Height / 100f) * 25.4f);
            }
        }
    }
    class InstalledPrinter
    {
        public string PrinterName { get; set; }
        public bool WasAvailable { get; set; }
        public InstalledPrinter()
        {
            this.PrinterName = "";
            this.WasAvailable = false;
        }
        public override string ToString()
        {
            return this.PrinterName;
        }
        /// <summary>
        /// Marks every printer found as available; a printer built with the default constructor
        /// keeps WasAvailable false.
        /// </summary>
        public static InstalledPrinter[] GetInstalledPrinters()
        {
            List<InstalledPrinter> ret = new List<InstalledPrinter>();
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                ret.Add(new InstalledPrinter { PrinterName = printerName, WasAvailable = true  });
            }
            return ret.ToArray();
        }
    }
}
