/*
 * Shows a modal dialog that edits one watched folder: the input path, subfolder use, priority,
 * what happens to processed files, the output path, a PDF password and which printers receive the
 * output. The constructor fills the printer and priority lists and then copies the folder's values
 * into the controls. Every change to the name, the paths or the output option reruns EnableOK,
 * which decides whether OK can be pressed. After the dialog closes with OK, the caller reads the
 * results through the internal properties. Two edits take effect at once instead: the Enabled
 * checkbox writes into the passed folder, and printer settings are written into the shared
 * printers object.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;
namespace PbView.PbPrint {
    /// <summary>
    /// Dialog for creating or editing one watched folder; a null folder means a new entry,
    /// otherwise its values fill the controls.
    /// </summary>
    public class FolderProps : Form {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private TextBox textBoxName;
        private Label label2;
        private TextBox textBoxFolder;
        private Button buttonFolder;
        private CheckBox checkBoxSubfolders;
        private GroupBox groupBox1;
        private RadioButton radioButtonAuto;
        private RadioButton radioButtonOver;
        private RadioButton radioButtonDelete;
        private Button buttonOutput;
        private TextBox textBoxOutput;
        private Label labelOutput;
        private Button buttonOk;
        private Button buttonCancel;
        private ComboBox comboBoxPriority;
        private Label label3;
        private TextBox textBoxPass;
        private Label label4;
        private CheckBox checkBoxEnabled;
        private PbLightPanel pbLightPanel1;
        private CheckedListBox checkedListBoxPrinters;
        private Label label5;
        private PbLightPanel pbLightPanel2;
        private Button buttonSettings;
        /// <summary>
        /// Names of the other configured folders, checked so that the new name is not already in
        /// use.
        /// </summary>
        private string[] names;
        private PbFolder folder;
        /// <summary>
        /// Shared printer collection. It supplies the list items and receives the changes made in
        /// the settings dialog.
        /// </summary>
        private PbPrinters printers;
        /// <summary>
        /// The name passed in. In edit mode, entries matching it are skipped in the duplicate
        /// check, so the entry can keep its own name.
        /// </summary>
        private string originalName;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls, with texts and layout taken from the resource file. Delete is
        /// checked before its CheckedChanged handler is attached, so no handler runs during setup.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderProps));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.pbLightPanel2 = new PbLightPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.labelOutput = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonAuto = new System.Windows.Forms.RadioButton();
            this.radioButtonOver = new System.Windows.Forms.RadioButton();
            this.radioButtonDelete = new System.Windows.Forms.RadioButton();
            this.buttonOutput = new System.Windows.Forms.Button();
            this.checkBoxSubfolders = new System.Windows.Forms.CheckBox();
            this.textBoxOutput = new System.Windows.Forms.TextBox();
            this.pbLightPanel1 = new PbLightPanel();
            this.buttonSettings = new System.Windows.Forms.Button();
            this.checkedListBoxPrinters = new System.Windows.Forms.CheckedListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxPass = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxPriority = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pbLightPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pbLightPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.AccessibleDescription = null;
            this.buttonOk.AccessibleName = null;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackgroundImage = null;
            this.buttonOk.Font = null;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // pbLightPanel2
            // 
            this.pbLightPanel2.AccessibleDescription = null;
            this.pbLightPanel2.AccessibleName = null;
            resources.ApplyResources(this.pbLightPanel2, "pbLightPanel2");
            this.pbLightPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.pbLightPanel2.BackgroundImage = null;
            this.pbLightPanel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbLightPanel2.Controls.Add(this.label2);
            this.pbLightPanel2.Controls.Add(this.textBoxFolder);
            this.pbLightPanel2.Controls.Add(this.buttonFolder);
            this.pbLightPanel2.Controls.Add(this.labelOutput);
            this.pbLightPanel2.Controls.Add(this.groupBox1);
            this.pbLightPanel2.Controls.Add(this.buttonOutput);
            this.pbLightPanel2.Controls.Add(this.checkBoxSubfolders);
            this.pbLightPanel2.Controls.Add(this.textBoxOutput);
            this.pbLightPanel2.Font = null;
            this.pbLightPanel2.Name = "pbLightPanel2";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.AccessibleDescription = null;
            this.textBoxFolder.AccessibleName = null;
            resources.ApplyResources(this.textBoxFolder, "textBoxFolder");
            this.textBoxFolder.BackgroundImage = null;
            this.textBoxFolder.Font = null;
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.TextChanged += new System.EventHandler(this.textBoxFolder_TextChanged);
            // 
            // buttonFolder
            // 
            this.buttonFolder.AccessibleDescription = null;
            this.buttonFolder.AccessibleName = null;
            resources.ApplyResources(this.buttonFolder, "buttonFolder");
            this.buttonFolder.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonFolder.BackgroundImage = null;
            this.buttonFolder.Font = null;
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.UseVisualStyleBackColor = false;
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // labelOutput
            // 
            this.labelOutput.AccessibleDescription = null;
            this.labelOutput.AccessibleName = null;
            resources.ApplyResources(this.labelOutput, "labelOutput");
            this.labelOutput.Font = null;
            this.labelOutput.Name = "labelOutput";
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.radioButtonAuto);
            this.groupBox1.Controls.Add(this.radioButtonOver);
            this.groupBox1.Controls.Add(this.radioButtonDelete);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButtonAuto
            // 
            this.radioButtonAuto.AccessibleDescription = null;
            this.radioButtonAuto.AccessibleName = null;
            resources.ApplyResources(this.radioButtonAuto, "radioButtonAuto");
            this.radioButtonAuto.BackgroundImage = null;
            this.radioButtonAuto.Font = null;
            this.radioButtonAuto.Name = "radioButtonAuto";
            this.radioButtonAuto.UseVisualStyleBackColor = true;
            this.radioButtonAuto.CheckedChanged += new System.EventHandler(this.radioButtonAuto_CheckedChanged);
            // 
            // radioButtonOver
            // 
            this.radioButtonOver.AccessibleDescription = null;
            this.radioButtonOver.AccessibleName = null;
            resources.ApplyResources(this.radioButtonOver, "radioButtonOver");
            this.radioButtonOver.BackgroundImage = null;
            this.radioButtonOver.Font = null;
            this.radioButtonOver.Name = "radioButtonOver";
            this.radioButtonOver.UseVisualStyleBackColor = true;
            this.radioButtonOver.CheckedChanged += new System.EventHandler(this.radioButtonOver_CheckedChanged);
            // 
            // radioButtonDelete
            // 
            this.radioButtonDelete.AccessibleDescription = null;
            this.radioButtonDelete.AccessibleName = null;
            resources.ApplyResources(this.radioButtonDelete, "radioButtonDelete");
            this.radioButtonDelete.BackgroundImage = null;
            this.radioButtonDelete.Checked = true;
            this.radioButtonDelete.Font = null;
            this.radioButtonDelete.Name = "radioButtonDelete";
            this.radioButtonDelete.TabStop = true;
            this.radioButtonDelete.UseVisualStyleBackColor = true;
            this.radioButtonDelete.CheckedChanged += new System.EventHandler(this.radioButtonDelete_CheckedChanged);
            // 
            // buttonOutput
            // 
            this.buttonOutput.AccessibleDescription = null;
            this.buttonOutput.AccessibleName = null;
            resources.ApplyResources(this.buttonOutput, "buttonOutput");
            this.buttonOutput.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonOutput.BackgroundImage = null;
            this.buttonOutput.Font = null;
            this.buttonOutput.Name = "buttonOutput";
            this.buttonOutput.UseVisualStyleBackColor = false;
            this.buttonOutput.Click += new System.EventHandler(this.buttonOutput_Click);
            // 
            // checkBoxSubfolders
            // 
            this.checkBoxSubfolders.AccessibleDescription = null;
            this.checkBoxSubfolders.AccessibleName = null;
            resources.ApplyResources(this.checkBoxSubfolders, "checkBoxSubfolders");
            this.checkBoxSubfolders.BackgroundImage = null;
            this.checkBoxSubfolders.Font = null;
            this.checkBoxSubfolders.Name = "checkBoxSubfolders";
            this.checkBoxSubfolders.UseVisualStyleBackColor = true;
            // 
            // textBoxOutput
            // 
            this.textBoxOutput.AccessibleDescription = null;
            this.textBoxOutput.AccessibleName = null;
            resources.ApplyResources(this.textBoxOutput, "textBoxOutput");
            this.textBoxOutput.BackgroundImage = null;
            this.textBoxOutput.Font = null;
            this.textBoxOutput.Name = "textBoxOutput";
            this.textBoxOutput.TextChanged += new System.EventHandler(this.textBoxOutput_TextChanged);
            // 
            // pbLightPanel1
            // 
            this.pbLightPanel1.AccessibleDescription = null;
            this.pbLightPanel1.AccessibleName = null;
            resources.ApplyResources(this.pbLightPanel1, "pbLightPanel1");
            this.pbLightPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
            this.pbLightPanel1.BackgroundImage = null;
            this.pbLightPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbLightPanel1.Controls.Add(this.buttonSettings);
            this.pbLightPanel1.Controls.Add(this.checkedListBoxPrinters);
            this.pbLightPanel1.Controls.Add(this.label5);
            this.pbLightPanel1.Controls.Add(this.textBoxName);
            this.pbLightPanel1.Controls.Add(this.checkBoxEnabled);
            this.pbLightPanel1.Controls.Add(this.label1);
            this.pbLightPanel1.Controls.Add(this.textBoxPass);
            this.pbLightPanel1.Controls.Add(this.label4);
            this.pbLightPanel1.Controls.Add(this.comboBoxPriority);
            this.pbLightPanel1.Controls.Add(this.label3);
            this.pbLightPanel1.Font = null;
            this.pbLightPanel1.Name = "pbLightPanel1";
            // 
            // buttonSettings
            // 
            this.buttonSettings.AccessibleDescription = null;
            this.buttonSettings.AccessibleName = null;
            resources.ApplyResources(this.buttonSettings, "buttonSettings");
            this.buttonSettings.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonSettings.BackgroundImage = null;
            this.buttonSettings.Font = null;
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.UseVisualStyleBackColor = false;
            this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
            // 
            // checkedListBoxPrinters
            // 
            this.checkedListBoxPrinters.AccessibleDescription = null;
            this.checkedListBoxPrinters.AccessibleName = null;
            resources.ApplyResources(this.checkedListBoxPrinters, "checkedListBoxPrinters");
            this.checkedListBoxPrinters.BackgroundImage = null;
            this.checkedListBoxPrinters.Font = null;
            this.checkedListBoxPrinters.FormattingEnabled = true;
            this.checkedListBoxPrinters.Name = "checkedListBoxPrinters";
            this.checkedListBoxPrinters.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxPrinters_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // textBoxName
            // 
            this.textBoxName.AccessibleDescription = null;
            this.textBoxName.AccessibleName = null;
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.BackgroundImage = null;
            this.textBoxName.Font = null;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // checkBoxEnabled
            // 
            this.checkBoxEnabled.AccessibleDescription = null;
            this.checkBoxEnabled.AccessibleName = null;
            resources.ApplyResources(this.checkBoxEnabled, "checkBoxEnabled");
            this.checkBoxEnabled.BackgroundImage = null;
            this.checkBoxEnabled.Font = null;
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEnabled_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // textBoxPass
            // 
            this.textBoxPass.AccessibleDescription = null;
            this.textBoxPass.AccessibleName = null;
            resources.ApplyResources(this.textBoxPass, "textBoxPass");
            this.textBoxPass.BackgroundImage = null;
            this.textBoxPass.Font = null;
            this.textBoxPass.Name = "textBoxPass";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // comboBoxPriority
            // 
            this.comboBoxPriority.AccessibleDescription = null;
            this.comboBoxPriority.AccessibleName = null;
            resources.ApplyResources(this.comboBoxPriority, "comboBoxPriority");
            this.comboBoxPriority.BackgroundImage = null;
            this.comboBoxPriority.Font = null;
            this.comboBoxPriority.FormattingEnabled = true;
            this.comboBoxPriority.Name = "comboBoxPriority";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // FolderProps
            // 
            this.AcceptButton = this.buttonOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.pbLightPanel2);
            this.Controls.Add(this.pbLightPanel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderProps";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.pbLightPanel2.ResumeLayout(false);
            this.pbLightPanel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pbLightPanel1.ResumeLayout(false);
            this.pbLightPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The printer list must be filled before the edit branch, because the checks are applied
        /// by index into these items.
        /// </summary>
        public FolderProps(string name, string[] names, PbFolder folder, PbPrinters printers) {
            InitializeComponent();
            this.printers = printers;
            foreach(PbPrinter printer in printers.Printers) {
                checkedListBoxPrinters.Items.Add(printer.PrinterName);
            }
            this.names = names;
            this.originalName = name;
            this.folder = folder;
            // Each enum name becomes one combo item in declaration order, so item indexes follow
            // the enum order.
            foreach(string str in Enum.GetNames(typeof(PbPrintSet.Priorities))) {
                comboBoxPriority.Items.Add(str);
            }
            textBoxName.Text = name;
            // A new entry starts with the third priority name in enum order.
            if(folder == null) {
                //
                //new
                //
                comboBoxPriority.SelectedIndex = 2;
            }
            else {
                //
                //edit
                //
                textBoxFolder.Text = folder.FolderPath;
                checkBoxSubfolders.Checked = folder.UseSubfolders;
                // Setting Text selects the matching item because the list was filled from the same
                // enum names.
                comboBoxPriority.Text = folder.Priority.ToString();
                // Checking a different radio button raises CheckedChanged, which runs
                // EnableControls and EnableOK while some fields are still unloaded. Checking
                // delete when it is already checked raises nothing.
                if(folder.OutputOption == PbFolder.OutputOptions.delete) {
                    radioButtonDelete.Checked = true;
                }
                else if(folder.OutputOption == PbFolder.OutputOptions.overwrite) {
                    radioButtonOver.Checked = true;
                }
                else {
                    radioButtonAuto.Checked = true;
                }
                // If the value changes, the checkbox handler writes the same value back into
                // folder.Enabled.
                checkBoxEnabled.Checked = folder.Enabled;
                textBoxOutput.Text = folder.OutputFolder;
                textBoxPass.Text = folder.PDFPassword;
                // Printer names are matched case-insensitively, and only printers marked Selected
                // in the folder get checked; saved printers missing from the list are skipped.
                for(int i = 0; i<checkedListBoxPrinters.Items.Count;i++) { 
                    foreach(PbPrinter printer in folder.Printers.Printers) {
                        if(printer.PrinterName.ToLower() == checkedListBoxPrinters.Items[i].ToString().ToLower() && printer.Selected) {
                            checkedListBoxPrinters.SetItemCheckState(i, CheckState.Checked);
                        }
                    }
                }
            }
            // Runs once after all fields are filled, so OK reflects the loaded values before any
            // edit.
            EnableOK();
        }

        /// <summary>
        /// OK is enabled only when the trimmed name is non-empty, has no invalid file name
        /// characters and is not already in names, and when the input folder exists. Unless delete
        /// is chosen, the output folder must exist too.
        /// </summary>
        private void EnableOK() {
            // Names are compared trimmed and lower-cased, so "Scan " and "scan" count as the same
            // name.
            string name = textBoxName.Text.Trim().ToLower();
            bool OK = true;
            //
            //test name
            //
            if(name.Length == 0) {
                OK = false;
            }
            //
            //test invalid characters
            //
            if(OK && name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) {
                OK = false;
            }
            //
            //test in list
            //
            if(OK) {
                // Example: names {"Scan","Fax"}. For a new entry, typing "scan " trims to "scan",
                // which matches "Scan", so OK is disabled. When editing with originalName "Scan",
                // that entry is skipped and "Fax" does not match, so OK stays enabled.
                foreach(string str in names) {
                    if(folder == null) {
                        if(str.ToLower() == name) {
                            OK = false;
                            break;
                        }
                    }
                    else if(string.Compare(str, originalName, true) != 0) {
                        if(str.ToLower() == name) {
                            OK = false;
                            break;
                        }

                    }
                }
            }
            //
            //test input folder
            //
            if(OK && textBoxFolder.Text.Trim().Length == 0) {
                OK = false;
            }
            // The existence check uses the untrimmed text, so surrounding spaces can make an
            // existing folder fail.
            if(OK && !Directory.Exists(textBoxFolder.Text)) {
                OK = false;
            }
            // The output folder only matters when processed files are kept, so it is not checked
            // for delete.
            if(!radioButtonDelete.Checked) {
                //
                //test output folder
                //
                if(textBoxOutput.Text.Trim().Length == 0) {
                    // This test does not first check OK, but it can only clear OK, so the result
                    // is the same.
                    OK = false;
                }
                if(OK && !Directory.Exists(textBoxOutput.Text)) {
                    OK = false;
                }
            }

            // This is the only place that sets OK's state. Every validation path ends here.
            buttonOk.Enabled = OK;
        }
        private void EnableControls() {
            // The output path controls are usable only when files are kept.
            labelOutput.Enabled = textBoxOutput.Enabled = buttonOutput.Enabled = !radioButtonDelete.Checked;
            // The check runs again because switching to or from delete changes whether the output
            // folder is required.
            EnableOK();
        }

        /// <summary>
        /// A single switch raises CheckedChanged on both the old and the new button, so
        /// EnableControls runs once for each.
        /// </summary>
        private void radioButtonDelete_CheckedChanged(object sender, EventArgs e) {
            EnableControls();
            EnableOK();
        }

        private void radioButtonOver_CheckedChanged(object sender, EventArgs e) {
            EnableControls();
        }

        private void radioButtonAuto_CheckedChanged(object sender, EventArgs e) {
            EnableControls();
            EnableOK();
        }

        /// <summary>
        /// Returns the raw text, while EnableOK validated the trimmed, lower-cased form, so
        /// surrounding spaces reach the caller.
        /// </summary>
        internal string FolderName {
            get { return textBoxName.Text; }
            set { textBoxName.Text = value; }
        }
        /// <summary>
        /// The raw path text, which EnableOK checked with Directory.Exists as it stands.
        /// </summary>
        internal string InputFolder {
            get { return textBoxFolder.Text; }
            set { textBoxFolder.Text = value; }
        }
        internal string OutputFolder {
            get { return textBoxOutput.Text; }
            set { textBoxOutput.Text = value; }
        }
        /// <summary>
        /// Anything other than delete or overwrite maps to counter, which is the Auto radio button.
        /// </summary>
        internal PbFolder.OutputOptions OuputOption {
            get {
                if(radioButtonDelete.Checked) {
                    return PbFolder.OutputOptions.delete;
                }
                else if(radioButtonOver.Checked) {
                    return PbFolder.OutputOptions.overwrite;
                }
                else {
                    return PbFolder.OutputOptions.counter;
                }
            }
            // Checking one button in the group unchecks the others, and their handlers update the
            // output controls and OK.
            set {
                if(value == PbFolder.OutputOptions.delete) {
                    radioButtonDelete.Checked = true;
                }
                else if(value == PbFolder.OutputOptions.overwrite) {
                    radioButtonOver.Checked = true;
                }
                else {
                    radioButtonAuto.Checked = true;
                }
            }
        }
        internal bool UseSubfolders {
            get { return checkBoxSubfolders.Checked; }
            set { checkBoxSubfolders.Checked = value; }
        }
        internal PbPrintSet.Priorities Priority {
            // Needs a selected item, since SelectedItem is null otherwise. The item text parses
            // back because the list holds the enum's own names.
            get { return (PbPrintSet.Priorities)Enum.Parse(typeof(PbPrintSet.Priorities), comboBoxPriority.SelectedItem.ToString()); }
            // Changes the selection that the getter reads only when the text matches one of the
            // listed enum names.
            set { comboBoxPriority.Text = value.ToString(); }
        }
        internal bool ItemEnabled {
            get { return checkBoxEnabled.Checked; }
            set { checkBoxEnabled.Enabled = value; }
        }
        /// <summary>
        /// Plain text taken straight from the box, with no trimming.
        /// </summary>
        internal string Password {
            get { return textBoxPass.Text; }
            set { textBoxPass.Text = value; }
        }
        private void buttonFolder_Click(object sender, EventArgs e) {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            // The browser starts at the current path only if that folder still exists.
            if(textBoxFolder.Text.Trim().Length > 0 && Directory.Exists(textBoxFolder.Text)) {
                fd.SelectedPath = textBoxFolder.Text;
            }
            if(fd.ShowDialog() == DialogResult.OK) {
                // Setting Text raises TextChanged, so OK is re-evaluated for the chosen folder. On
                // cancel the text stays as it was.
                textBoxFolder.Text = fd.SelectedPath;
            }

        }

        private void buttonOutput_Click(object sender, EventArgs e) {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            if(textBoxOutput.Text.Trim().Length > 0 && Directory.Exists(textBoxOutput.Text)) {
                fd.SelectedPath = textBoxOutput.Text;
            }
            if(fd.ShowDialog() == DialogResult.OK) {
                // Setting the text raises textBoxOutput_TextChanged, which re-evaluates OK.
                textBoxOutput.Text = fd.SelectedPath;
            }
        }

        private void textBoxName_TextChanged(object sender, EventArgs e) {
            // Each keystroke re-runs the full validation, including the duplicate check and the
            // folder existence checks.
            EnableOK();
        }

        private void textBoxFolder_TextChanged(object sender, EventArgs e) {
            EnableOK();
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog; the caller then reads the properties.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Escape reaches this through CancelButton. The button's own DialogResult is already
        /// Cancel, so the dialog closes either way.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        private void textBoxOutput_TextChanged(object sender, EventArgs e) {
            EnableOK();
        }

        private void checkBoxEnabled_CheckedChanged(object sender, EventArgs e) {
            // In edit mode this writes straight into the passed folder object rather than waiting
            // for OK.
            if(folder != null) {
                folder.Enabled = checkBoxEnabled.Checked;
            }
        }
        /// <summary>
        /// Returns the checked printer names in list order, or an empty array when none are
        /// checked.
        /// </summary>
        internal string[] SelectedPrinters {
            get {
                List<string> pr = new List<string>();
                for(int i = 0; i < checkedListBoxPrinters.Items.Count; i++) {
                    if(checkedListBoxPrinters.GetItemCheckState(i) == CheckState.Checked) {
                        pr.Add(checkedListBoxPrinters.Items[i].ToString());
                    }
                }
                return pr.ToArray();
            }
        }

        /// <summary>
        /// No row is highlighted after the constructor, so Settings depends on its initial state
        /// from the resources until a row is selected.
        /// </summary>
        private void checkedListBoxPrinters_SelectedIndexChanged(object sender, EventArgs e) {
            // Settings apply to the highlighted row, which need not be checked.
            buttonSettings.Enabled = checkedListBoxPrinters.SelectedIndex >= 0;
        }

        private void buttonSettings_Click(object sender, EventArgs e) {
            if(checkedListBoxPrinters.SelectedIndex >= 0) {
                // The settings dialog writes into the shared printers object as soon as it returns
                // OK, so cancelling this form does not undo those printer settings.
                PbPrinter printer = printers.GetPrinter(checkedListBoxPrinters.SelectedItem.ToString());
                // The printer is looked up by its displayed name. Usage is seeded from the
                // printer, and both its settings and its usage are replaced only when the settings
                // form returns OK.
                PrinterSettingsForm f = new PrinterSettingsForm(SettingsType.printer);
                f.Printer = printer;
                f.Usage = printer.SettingsUsage;
                if(f.ShowDialog() == DialogResult.OK) {
                    printer.PbSettings = f.Settings;
                    printer.SettingsUsage = f.Usage;
                }
            }
        }
    }
}
