/*
 * Loads a MergeSettings into a split combo and a folder-level grid, with choices limited to the
 * field array given at construction. The setter fills the controls; the getter builds a fresh
 * MergeSettings from whatever they hold when it is read. OK is enabled only while a split field is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFmdx
{
    /// <summary>
    /// Edits how the split parts of a document are merged: the field whose value splits the
    /// output (MergeSettings.Split) and the folder levels (field, or %PAGENUMBER%) with their sort
    /// order (MergeSettings.Fields: 0 text ascending, 1 text descending, 2 number ascending,
    /// 3 number descending, -1 by date, as PDFmdxHelper.FileFolderCompareFunction sorts).
    /// </summary>
    public class MergeDefinition : Form
    {
        /// <summary>
        /// This array is parallel to sortValues. The grid stores these labels, and conversion goes
        /// by shared index: for example, "Date" at index 4 maps to -1. Keep both arrays in the same
        /// order and length.
        /// </summary>
        private static readonly string[] sortNames = { "Text ascending", "Text descending", "Number ascending", "Number descending", "Date" };
        private static readonly int[] sortValues = { 0, 1, 2, 3, -1 };

        private readonly string[] fields;
        private ComboBox comboBoxSplit;
        private DataGridView dataGridViewParts;
        private DataGridViewComboBoxColumn columnField;
        private DataGridViewComboBoxColumn columnSort;
        private Button buttonOk;

        public MergeDefinition(string[] fields)
        {
            // A null list becomes empty, so the setter then drops every stored part.
            this.fields = fields ?? new string[0];
            InitializeComponent();
            comboBoxSplit.Items.AddRange(this.fields);
            columnField.Items.AddRange(this.fields);
            columnSort.Items.AddRange(sortNames);
        }

        public MergeSettings MergeSettings
        {
            get
            {
                MergeSettings ms = new MergeSettings();
                ms.Split = comboBoxSplit.Text;
                List<KeyValuePair<string, int>> parts = new List<KeyValuePair<string, int>>();
                foreach (DataGridViewRow row in dataGridViewParts.Rows)
                {
                    // Skips the grid's placeholder new row and any row with no field chosen.
                    if (row.IsNewRow || row.Cells[0].Value == null)
                        continue;
                    // A missing or unknown sort label gives -1, which is stored as 0 (text
                    // ascending).
                    int sort = Array.IndexOf(sortNames, row.Cells[1].Value as string);
                    parts.Add(new KeyValuePair<string, int>(row.Cells[0].Value.ToString(), sort < 0 ? 0 : sortValues[sort]));
                }
                ms.Fields = parts.ToArray();
                return ms;
            }
            set
            {
                // Cleared first so that a Split absent from the list leaves nothing selected,
                // which keeps OK disabled.
                comboBoxSplit.SelectedIndex = -1;
                for (int i = 0; i < comboBoxSplit.Items.Count; i++)
                {
                    if (comboBoxSplit.Items[i].ToString() == value.Split)
                        comboBoxSplit.SelectedIndex = i;
                }
                dataGridViewParts.Rows.Clear();
                if (value.Fields != null)
                {
                    foreach (KeyValuePair<string, int> part in value.Fields)
                    {
                        // parts naming a field that is gone are left out
                        if (Array.IndexOf(fields, part.Key) < 0)
                            continue;
                        // This is the reverse lookup: code -1 gives index 4, "Date", and an
                        // unknown code falls back to the first label.
                        int sort = Array.IndexOf(sortValues, part.Value);
                        dataGridViewParts.Rows.Add(part.Key, sortNames[sort < 0 ? 0 : sort]);
                    }
                }
                // Called directly because the index may end where it started, in which case no
                // change event is raised.
                UpdateOk();
            }
        }

        private void UpdateOk()
        {
            buttonOk.Enabled = comboBoxSplit.SelectedIndex >= 0;
        }

        private void InitializeComponent()
        {
            var labelSplit = new Label();
            comboBoxSplit = new ComboBox();
            var labelParts = new Label();
            dataGridViewParts = new DataGridView();
            columnField = new DataGridViewComboBoxColumn();
            columnSort = new DataGridViewComboBoxColumn();
            buttonOk = new Button();
            var buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)dataGridViewParts).BeginInit();
            SuspendLayout();
            labelSplit.AutoSize = true;
            labelSplit.Location = new Point(12, 15);
            labelSplit.Text = "Split by field:";
            comboBoxSplit.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSplit.Location = new Point(120, 12);
            comboBoxSplit.Size = new Size(252, 21);
            comboBoxSplit.SelectedIndexChanged += delegate { UpdateOk(); };
            labelParts.AutoSize = true;
            labelParts.Location = new Point(12, 45);
            labelParts.Text = "Folder levels:";
            columnField.HeaderText = "Field";
            columnField.Width = 180;
            columnSort.HeaderText = "Sort";
            columnSort.Width = 140;
            dataGridViewParts.Columns.AddRange(new DataGridViewColumn[] { columnField, columnSort });
            dataGridViewParts.Location = new Point(12, 62);
            dataGridViewParts.Size = new Size(360, 150);
            dataGridViewParts.RowHeadersWidth = 24;
            dataGridViewParts.AllowUserToAddRows = true;
            dataGridViewParts.AllowUserToDeleteRows = true;
            buttonOk.Location = new Point(216, 224);
            buttonOk.Size = new Size(75, 23);
            buttonOk.Text = "OK";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.Location = new Point(297, 224);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new Size(384, 259);
            Controls.AddRange(new Control[] { labelSplit, comboBoxSplit, labelParts, dataGridViewParts, buttonOk, buttonCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Merge";
            ((System.ComponentModel.ISupportInitialize)dataGridViewParts).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
