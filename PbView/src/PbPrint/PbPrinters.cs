/*
 * Wraps the installed Windows printers as a sorted list of PbPrinter objects. Callers can look a
 * printer up by name ignoring case, push one print set to every printer, and send the assigned
 * document to each printer marked as selected. PDFDocument must be set before PrintPDF, which
 * copies the document onto each selected printer just before that printer prints. The same file
 * also holds the data passed to handlers after a page is drawn. It also holds a dialog that lists
 * saved device settings, creates new ones from the printer dialog and deletes their files from the
 * storage folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;


namespace PbView.PbPrint
{
  public class PbPrinters
  {
    /// <summary>
    /// Filled only in the constructor, so printers installed after this instance is created are not
    /// in it.
    /// </summary>
    List<PbPrinter> printers = new List<PbPrinter>();
    PbViewDoc pdfDocument;

    /// <summary>
    /// Ottiene la lista delle stampanti presenti in Windows.
    /// </summary>
    public static string[] GetPrinters()
    {
      // Static and separate from the instance list: it reads the installed printers again on every
      // call and returns their names sorted with the default string comparison.
      List<string> names = new List<string>();
      foreach (string name in PrinterSettings.InstalledPrinters)
        names.Add(name);
      names.Sort();
      return names.ToArray();
    }

    /// <summary>
    /// Imposta il set di stampa di tutte le stampanti
    /// </summary>
    public PbPrintSet ParentSet
    {
      // Write-only; it reaches only the printers already in the list and stores nothing on this
      // object.
      set
      {
        foreach (PbPrinter p in printers)
          p.ParentSet = value;
      }
    }

    /// <summary>
    /// Documento da stampare
    /// </summary>
    public PbViewDoc PDFDocument
    {
      get
      {
        return pdfDocument;
      }
      set
      {
        pdfDocument = value;
      }
    }

    public PbPrinters()
    {
      foreach (string name in PrinterSettings.InstalledPrinters)
        printers.Add(new PbPrinter(name));
      // List.Sort uses PbPrinter's own comparison, so PbPrinter must implement IComparable or this
      // throws InvalidOperationException.
      printers.Sort();
    }
    
    /// <summary>
    /// Restituisce array delle stampanti
    /// </summary>
    public PbPrinter[] Printers
    {
      get
      {
        // Returns a new array on each call, so changes to the array do not alter the internal
        // list, though the PbPrinter objects inside are the same.
        return printers.ToArray();
      }
    }

    /// <summary>
    /// Cerca una stampante per nome
    /// </summary>
    public PbPrinter GetPrinter(string printerName)
    {

      // Both names are lowered before comparing, so "HP" matches "hp". The result is null when
      // nothing matches, and a null printerName throws NullReferenceException.
      PbPrinter printer = null;
      foreach (PbPrinter p in printers)
        if (p.PrinterName.ToLower() == printerName.ToLower()) 
        {
          printer = p;
          break;
        }
      return printer;
    }

    /// <summary>
    /// Mostra le impostazioni di pagina della stampante
    /// </summary>
    public void ShowSettings(string printerName)
    {
      // Unlike GetPrinter, this does not stop at the first match: every printer whose name matches
      // ignoring case shows its page setup.
      foreach (PbPrinter p in printers)
        if (p.PrinterName.ToLower() == printerName.ToLower())
          p.ShowPrinterPageSetup();
    }

    /// <summary>
    /// Deseleziona tutte le stampanti
    /// </summary>
    public void ResetSelectedPrinters()
    {
      foreach (PbPrinter p in printers)
        p.Selected = false;
    }

    /// <summary>
    /// Stampa il documento su tutte le stampanti selezionate
    /// </summary>
    public void PrintPDF()
    {
      // Prints in list order. The current pdfDocument, even when null, is assigned to each
      // selected printer right before that printer's own PrintPDF call.
      foreach (PbPrinter p in printers)
        if (p.Selected)
        {
          p.PDFDocument = pdfDocument;
          p.PrintPDF();
        }
    }
  }
}
namespace PbView {
    /// <summary>
    /// Lets PageRendered handlers draw over a finished page using the same Graphics, the drawn area
    /// size in pixels and the page. The Graphics comes from a paint event, so it is only usable
    /// during the handler.
    /// </summary>
    public class PageRenderedEventArgs : EventArgs {
        private System.Drawing.Graphics graphics;
        private System.Drawing.Size viewSize;
        private PdfPage page;

        public PageRenderedEventArgs(System.Drawing.Graphics graphics, System.Drawing.Size viewSize, PdfPage page) {
            this.graphics = graphics;
            this.viewSize = viewSize;
            this.page = page;
        }
        public PdfPage Page {
            get {
                return page;
            }
        }
        public System.Drawing.Graphics PageGraphics {
            get {
                return graphics;
            }
        }
        public System.Drawing.Size ViewSize {
            get {
                return viewSize;
            }
        }
    }
}
namespace PbView {
    class DevModesForm : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBoxSettings;
        private System.Windows.Forms.Button buttonDialog;
        private System.Windows.Forms.Button buttonDelete;
        /// <summary>
        /// Assigned after the list is filled and used as the target printer when a new setting is
        /// added.
        /// </summary>
        string printerName = "";
        /// <summary>
        /// Constructor
        /// </summary>
        public DevModesForm(string printerName) {
            InitializeComponent();
            // aggiunge al listbox gli eventuali settings
            foreach (string dmName in PbPrint.DevMode.GetDevModes())
                listBoxSettings.Items.Add(dmName);
            this.printerName = printerName;
        }

        /// <summary>
        /// Asks for a name, then opens the printer dialog for printerName. A null DevMode, as
        /// returned when the dialog yields nothing, saves nothing. If an item already has that name
        /// ignoring case, the user must confirm overwriting, and No leaves before anything is
        /// saved.
        /// </summary>
        private void buttonDialog_Click(object sender, EventArgs e) {
            using (NewName name = new NewName(printerName)) {
                if (name.ShowDialog() == DialogResult.OK) {
                    PbPrint.DevMode dm = PbPrint.DevMode.FromPrinterDialog("", printerName, null, Handle);
                    if (dm != null) {
                        bool exists = false;
                        foreach (object item in listBoxSettings.Items)
                            if (item.ToString().ToLower() == name.SettingsName.ToLower()) {
                                exists = true;
                                if (MessageBox.Show("The Device Settings \"" + name.SettingsName + "\" already exists. Do you want to overwrite it?", "Warning",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                    return;
                            }
                        dm.Name = name.SettingsName;
                        dm.Save();
                        // An overwritten name keeps its existing list entry and only gets
                        // selected. Because the list box is sorted, Add returns the new item's
                        // sorted index, so SelectedIndex lands on it.
                        if (exists) {
                            foreach (object item in listBoxSettings.Items)
                                if (item.ToString().ToLower() == name.SettingsName.ToLower()) {
                                    listBoxSettings.SelectedItem = item;
                                    break;
                                }
                        }
                        else
                            listBoxSettings.SelectedIndex = listBoxSettings.Items.Add(name.SettingsName);
                    }
                }
            }
        }

        private void listBoxSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of selection enables Remove; buttonDelete_Click disables it again after
            // removing.
            buttonDelete.Enabled = true;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (listBoxSettings.SelectedItem != null)
            {
                string name = listBoxSettings.SelectedItem.ToString();
                try
                {
                    // Each setting lives as "<name>.dmx" in the XML storage folder. A failure to
                    // delete is swallowed, so the entry still leaves the list.
                    System.IO.File.Delete(PbViewStorage.XmlFolder+"\\"+name+".dmx");
                }
                catch
                {
                }
                listBoxSettings.Items.Remove(listBoxSettings.SelectedItem);
                buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.buttonClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listBoxSettings = new System.Windows.Forms.ListBox();
            this.buttonDialog = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(113, 222);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Device Settings:";
            // 
            // listBoxSettings
            // 
            this.listBoxSettings.FormattingEnabled = true;
            this.listBoxSettings.Location = new System.Drawing.Point(19, 39);
            this.listBoxSettings.Name = "listBoxSettings";
            this.listBoxSettings.Size = new System.Drawing.Size(177, 160);
            this.listBoxSettings.Sorted = true;
            this.listBoxSettings.TabIndex = 2;
            this.listBoxSettings.SelectedIndexChanged += new System.EventHandler(this.listBoxSettings_SelectedIndexChanged);
            // 
            // buttonDialog
            // 
            this.buttonDialog.Location = new System.Drawing.Point(209, 39);
            this.buttonDialog.Name = "buttonDialog";
            this.buttonDialog.Size = new System.Drawing.Size(75, 23);
            this.buttonDialog.TabIndex = 4;
            this.buttonDialog.Text = "Add...";
            this.buttonDialog.UseVisualStyleBackColor = true;
            this.buttonDialog.Click += new System.EventHandler(this.buttonDialog_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(209, 68);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = "Remove";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // DevModesForm
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 259);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonDialog);
            this.Controls.Add(this.listBoxSettings);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DevModesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DevModesForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
