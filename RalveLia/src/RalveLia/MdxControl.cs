/*
 * Lets the user manage a folder of *.pmdx template files and the layouts inside each one. A
 * toolbar combo lists the templates and a second combo lists the selected template's layouts,
 * while tab 0 hosts templateControl1 and tab 1 hosts the PDFmdxEditor for the selected layout.
 * SetNames must run first: it sets the folder and the allowed stationery names, loads every file,
 * and restores the selection that the constructor read from the registry. All handlers share
 * currentTemplate, and Save copies editor and templateControl1 state into it before writing it
 * back to its file. When the parent form closes, the current template is saved and the selection,
 * zoom, splitter distance and tab index are written to the registry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using PDFmdx;
using System.IO;

namespace RalveLia
{
    /// <summary>
    /// UserControl which allows editing the templates for stationery merge.
    /// </summary>
    public partial class MdxControl : UserControl
    {
        /// <summary>
        /// Is the OCR tab visible?
        /// </summary>
        public bool OcrVisible
        {
            get { return ocrVisible; }
            set
            {
                // The value is stored first, and templateControl1 is then told to hide its OCR
                // part when the flag is false.
                ocrVisible = value;
                templateControl1.HideOcr(!value);
            }
        }

        /// <summary>
        /// Holds the template shown in both tabs, or null when none is selected. It is the same
        /// object as the selected combo item, so edits made through it also change that item.
        /// </summary>
        private MdxTemplate currentTemplate;
        private string folderPath = "";
        /// <summary>
        /// Fetched once and passed to every SetContext call on the editor.
        /// </summary>
        private MDXTextInterface textEngine = MDXTextEngines.GetEngine("Standard");
        private bool ocrVisible;
        /// <summary>
        /// Holds the splitter distance restored from the registry. It is applied at the first
        /// template selection and then reset to 0, so it is used only once.
        /// </summary>
        private int sDist;
        /// <summary>
        /// Holds the tab index restored from the registry. It is applied at the end of SetNames.
        /// Some handlers declare a local variable with the same name, which hides this field inside
        /// them.
        /// </summary>
        private int index;
        /// <summary>
        /// Holds the allowed stationery names. It stays null until SetNames runs, and UpdateButtons
        /// reads its Length.
        /// </summary>
        private string[] layouts;
        private string lastTemplate = "";
        private string lastLayout = "";
        /// <summary>
        /// Set while a template switch fills the layout combo, so the layout handler does not jump
        /// to the editor tab.
        /// </summary>
        private bool loading;

        public MdxControl()
        {
            InitializeComponent();
            templateControl1.HideControls();
            ((ToolStripDropDownMenu)toolStripDropDownButtonAddLayout.DropDown).ShowCheckMargin = false;
            ((ToolStripDropDownMenu)toolStripDropDownButtonAddLayout.DropDown).ShowImageMargin = false;
            // Any failure while reading the registry is swallowed and the defaults remain. For
            // example, a value of an unexpected type makes a cast throw, and the fields keep their
            // initial values.
            try
            {
                // CreateSubKey opens the key, or creates it on first run, so GetValue falls back
                // to the given defaults.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Example Vendor\MdxControl"))
                {
                    lastTemplate = (string)(key.GetValue("template", ""));
                    lastLayout = (string)(key.GetValue("layout", ""));
                    string zoom = (string)(key.GetValue("zoom", ""));
                    sDist = (int)(key.GetValue("splitter", 0));
                    index = (int)(key.GetValue("selection", 0));
                    // An empty stored zoom leaves the editor's own ZoomText unchanged.
                    if (zoom.Length > 0)
                        pdFmdxEditor1.ZoomText = zoom;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set the folder which will store the templates control information and the set of allowed stationery names.
        /// </summary>
        /// <param name="templatesFolderPath"></param>
        /// <param name="stationeries"></param>
        public void SetNames(string templatesFolderPath, string[] stationeries)
        {
            folderPath = templatesFolderPath;
            pdFmdxEditor1.TemplatesFolder = templatesFolderPath;
            layouts = stationeries;
            toolStripComboBoxTemplates.Items.Clear();
            // Directory.GetFiles throws if the folder does not exist, and nothing here catches
            // that.
            foreach (string file in Directory.GetFiles(templatesFolderPath, "*.pmdx"))
            {
                MdxTemplate template = new MdxTemplate();
                // The template is named after the file without its extension, so "Invoice.pmdx"
                // becomes "Invoice".
                template.Load(Path.GetFileNameWithoutExtension(file), file);
                List<MdxLayout> remove = new List<MdxLayout>();
                foreach (MdxLayout layout in template.Layouts)
                {
                    // Here found means "not among the allowed names", so true marks the layout for
                    // removal. The comparison ignores case. With stationeries {"Letter"} and
                    // layouts "letter" and "Memo", only Memo is removed. This happens in memory,
                    // and a later Save of this template writes the file without it.
                    bool found = true;
                    foreach (string name in layouts)
                    {
                        if (name.ToLower() == layout.Name.ToLower())
                        {
                            found = false;
                            break;
                        }
                    }
                    if (found)
                        remove.Add(layout);
                }
                // Removal is done in a second pass because changing template.Layouts inside the
                // foreach above would break its enumerator.
                foreach (MdxLayout layout in remove)
                {
                    template.Layouts.Remove(layout);
                }
                // The combo is Sorted, so items appear in alphabetical order of their text rather
                // than in file order.
                toolStripComboBoxTemplates.Items.Add(template);
            }
            for (int i = 0; i < toolStripComboBoxTemplates.Items.Count; i++)
            {
                // Setting SelectedIndex here fires the template handler, which refills the layout
                // combo. That is why the inner loop can look up lastLayout among this template's
                // layouts.
                if (toolStripComboBoxTemplates.Items[i].ToString().ToLower() == lastTemplate.ToLower())
                {
                    toolStripComboBoxTemplates.SelectedIndex = i;
                    for (int j = 0; j < toolStripComboBoxLayouts.Items.Count; j++)
                    {
                        if (toolStripComboBoxLayouts.Items[j].ToString().ToLower() == lastLayout.ToLower())
                        {
                            // This selection runs after the template handler has cleared loading,
                            // so the layout handler switches to tab 1. The tab index set at the
                            // end of the method then overrides that switch.
                            toolStripComboBoxLayouts.SelectedIndex = j;
                            break;
                        }
                    }
                    break;
                }
            }
            // If the stored template name matched nothing, the first template is selected.
            if (toolStripComboBoxTemplates.Items.Count>0 && toolStripComboBoxTemplates.SelectedIndex<0)
                toolStripComboBoxTemplates.SelectedIndex = 0;
            UpdateButtons();
            // Restores the saved tab last. If the tab actually changes, this fires
            // tabControl1_SelectedIndexChanged, which saves.
            tabControl1.SelectedIndex = index;
        }

        /// <summary>
        /// Returns the known template names.
        /// </summary>
        /// <returns>Names of template</returns>
        public string[] GetTemplates()
        {
            List<string> names = new List<string>();
            // Reads the folder set by SetNames again rather than using the combo, so files created
            // elsewhere are also listed. Before SetNames runs, folderPath is empty.
            foreach (string file in Directory.GetFiles(folderPath, "*.pmdx"))
            {
                names.Add(Path.GetFileNameWithoutExtension(file));
            }
            return names.ToArray();
        }

        /// <summary>
        /// From a given path to a multipage PDF the method tries to find matching templates.
        /// </summary>
        /// <param name="templatesFolder"></param>
        /// <param name="pdfPath"></param>
        /// <param name="stationeries"></param>
        /// <returns></returns>
        public static MatchingResult GetMatchingTemplate(string templatesFolder, string pdfPath, string[] stationeries)
        {
            // Both static methods pass their arguments straight to PDFmdxHelper and use no
            // instance state.
            return PDFmdxHelper.GetMatchingTemplate(templatesFolder, pdfPath, stationeries);
        }

        /// <summary>
        /// Using the templates in the "templatesFolder" split the inputPath.
        /// </summary>
        /// <param name="templatesFolder"></param>
        /// <param name="pdfPath"></param>
        /// <param name="stationeries"></param>
        /// <returns></returns>
        public static int[] Split(string templatesFolder, string pdfPath, string[] stationeries)
        {
            return PDFmdxHelper.Split(templatesFolder, pdfPath, stationeries);
        }

        private void UpdateButtons()
        {
            toolStripButtonRenameTemplate.Enabled = currentTemplate != null;
            toolStripButtonCopyTemplate.Enabled = currentTemplate != null;
            toolStripButtonDeleteTemplate.Enabled = currentTemplate != null;
            // The layout combo holds the default layout plus the template's layouts. With 3
            // allowed names and 2 layouts added, the count is 3, which is ≤ 3, so adding stays
            // enabled. Once all 3 are added the count is 4 and adding is disabled.
            toolStripDropDownButtonAddLayout.Enabled = toolStripComboBoxLayouts.Items.Count <= layouts.Length;
            // Deleting is refused for an empty combo and for the entry whose text is "<DEFAULT>".
            toolStripButtonDeleteLayout.Enabled = toolStripComboBoxLayouts.Items.Count > 0 && toolStripComboBoxLayouts.Text != "<DEFAULT>";
        }

        private void buttonExchange_Click(object sender, EventArgs e)
        {
            if (templateControl1.Visible)
            {
                templateControl1.Visible = false;
                pdFmdxEditor1.Visible = true;
            }
        }

        private void pdFmdxEditor1_AddEmpty(string name, string value, string layout)
        {
            // Adds a new condition to the template's root condition in one of three ways. If the
            // root is empty, the condition is added directly. If the root's first child is an OR
            // or AND node, the condition is appended to that node. Otherwise the first child and
            // the new condition are wrapped together under a new OR node.
            MdxCondition condition1 = currentTemplate.Condition;
            MdxCondition condition = new MdxCondition("D", name, value, "1-$", name, false, layout);
            if (condition1.Conditions.Length == 0)
            {
                condition1.AddCondition(condition);
                currentTemplate.SetDirty();
                templateControl1.FromTemplate(currentTemplate);
                return;
            }
            MdxCondition c1 = condition1.Conditions[0];
            if (c1.Name == "OR" || c1.Name == "AND")
            {                
                c1.AddCondition(condition);
                currentTemplate.SetDirty();
                templateControl1.FromTemplate(currentTemplate);
                return;
            }
            // Example: a root holding the single condition X becomes root → OR(X, new).
            condition1.Clear();
            condition1.AddCondition(new MdxCondition("", "OR", "", "", "", false, layout));
            condition1.Conditions[0].AddCondition(c1);
            condition1.Conditions[0].AddCondition(condition);
            currentTemplate.SetDirty();
            // After every branch the template is marked dirty and templateControl1 is reloaded, so
            // the condition view shows the change.
            templateControl1.FromTemplate(currentTemplate);
        }

        private MdxTemplate pdFmdxEditor1_GetTemplate()
        {
            // Returns null when no template is selected.
            return currentTemplate;
        }

        private void pdFmdxEditor1_SaveTemplate()
        {
            Save();
        }

        /// <summary>
        /// Save the current template.
        /// </summary>
        public void Save()
        {
            if (currentTemplate == null)
                return;
            // The editor computes its shift pages and templateControl1 writes its fields into the
            // template before the file is written. The path uses the pattern folderPath\Name.pmdx,
            // as rename, copy and delete do, so Name must match the file name.
            pdFmdxEditor1.ComputeShiftPages();
            templateControl1.ToTemplate(currentTemplate);
            currentTemplate.Save(folderPath + "\\" + currentTemplate.Name + ".pmdx");
        }

        private void toolStripButtonNewTemplate_Click(object sender, EventArgs e)
        {
            List<string> names = new List<string>();
            foreach (MdxTemplate template in toolStripComboBoxTemplates.Items)
            {
                names.Add(template.Name);
            }
            using (Name namer = new Name(names.ToArray(), "",RalveLia.Properties.Resources.newTemplate))
            {
                if (namer.ShowDialog() == DialogResult.OK)
                {
                    // Saves the old template first, because currentTemplate is replaced next and
                    // any unsaved edits would otherwise be lost.
                    Save();
                    currentTemplate = new MdxTemplate();
                    currentTemplate.Name = namer.NewName;
                    // FromTemplate must run before Save. Save calls ToTemplate, which would
                    // otherwise copy the previous template's control values into the new one.
                    templateControl1.FromTemplate(currentTemplate);
                    Save();
                    int index = toolStripComboBoxTemplates.Items.Add(currentTemplate);
                    // Selecting the item fires the template handler, which saves again and loads
                    // the new template into both tabs.
                    toolStripComboBoxTemplates.SelectedIndex = index;
                }
            }
        }

        private void toolStripButtonRenameTemplate_Click(object sender, EventArgs e)
        {
            List<string> names = new List<string>();
            foreach (MdxTemplate template in toolStripComboBoxTemplates.Items)
            {
                names.Add(template.Name);
            }
            using (Name namer = new Name(names.ToArray(), currentTemplate.Name, RalveLia.Properties.Resources.renameTemplate))
            {
                if (namer.ShowDialog() == DialogResult.OK)
                {
                    // Saving first makes the file on disk current before it is moved. File.Move
                    // throws if a file with the new name already exists.
                    Save();
                    File.Move(folderPath + "\\" + currentTemplate.Name + ".pmdx", folderPath + "\\" + namer.NewName + ".pmdx");
                    toolStripComboBoxTemplates.Items.Remove(currentTemplate);
                    currentTemplate.Name = namer.NewName;
                    // Removing the item and adding it back lets the sorted combo place and display
                    // the template under its new name.
                    toolStripComboBoxTemplates.Items.Add(currentTemplate);
                    toolStripComboBoxTemplates.SelectedItem = currentTemplate;
                }
            }
        }

        private void toolStripButtonCopyTemplate_Click(object sender, EventArgs e)
        {
            List<string> names = new List<string>();
            foreach (MdxTemplate template in toolStripComboBoxTemplates.Items)
            {
                names.Add(template.Name);
            }
            using (Name namer = new Name(names.ToArray(), "",RalveLia.Properties.Resources.copyTemplate))
            {
                if (namer.ShowDialog() == DialogResult.OK)
                {
                    // Copying saves the current template, then loads a separate object from its
                    // file under the new name and saves that object as the new template file.
                    Save();
                    MdxTemplate copy = new MdxTemplate();
                    // Load receives the new name, so copy carries that name. Copy is a separate
                    // object, so later edits do not touch the original.
                    copy.Load(namer.NewName, folderPath + "\\" + currentTemplate.Name + ".pmdx");
                    copy.Save(folderPath + "\\" + namer.NewName + ".pmdx");
                    toolStripComboBoxTemplates.Items.Add(copy);
                    // Selecting the copy fires the template handler, which saves the original and
                    // switches to the copy.
                    toolStripComboBoxTemplates.SelectedItem = copy;
                }
            }
        }

        private void toolStripButtonDeleteTemplate_Click(object sender, EventArgs e)
        {
            // The second button, No, is the default choice.
            if (MessageBox.Show(this, RalveLia.Properties.Resources.delTemplate, RalveLia.Properties.Resources.warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                File.Delete(folderPath + "\\" + currentTemplate.Name + ".pmdx");
                toolStripComboBoxTemplates.Items.Remove(currentTemplate);
                // currentTemplate is cleared before the new selection so the handler's Save
                // returns at once and does not write the deleted file back.
                currentTemplate = null;
                if (toolStripComboBoxTemplates.Items.Count > 0)
                {
                    toolStripComboBoxTemplates.SelectedIndex = 0;
                }
            }
        }

        private void toolStripButtonDeleteLayout_Click(object sender, EventArgs e)
        {
            if (currentTemplate == null)
                return;
            if (toolStripComboBoxLayouts.SelectedItem == null)
                return;            
            if (MessageBox.Show(this, RalveLia.Properties.Resources.delLayout, RalveLia.Properties.Resources.warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The layout is removed from the template, from the combo and from
                // templateControl1 by name. It disappears from the file only at the next Save.
                MdxLayout layout = (MdxLayout)toolStripComboBoxLayouts.SelectedItem;
                currentTemplate.Layouts.Remove(layout);
                toolStripComboBoxLayouts.Items.Remove(layout);
                templateControl1.DeleteLayout(layout.Name);
                if (toolStripComboBoxLayouts.Items.Count > 0)
                {
                    // Selecting index 0, the default entry, fires the layout handler, which
                    // reloads the editor.
                    toolStripComboBoxLayouts.SelectedIndex = 0;
                }
                else
                {
                    pdFmdxEditor1.ClearPrototype();
                }
                UpdateButtons();
            }
        }

        private void toolStripComboBoxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            loading = true;
            // Save runs while currentTemplate is still the previous template, so the previous
            // template is written before the switch.
            if (toolStripComboBoxTemplates.SelectedIndex>=0)
            {
                Save();
                currentTemplate = (MdxTemplate)toolStripComboBoxTemplates.SelectedItem;
            }
            else
            {
                currentTemplate = null;
                templateControl1.FromTemplate(new MdxTemplate());
                toolStripComboBoxLayouts.Items.Clear();
                pdFmdxEditor1.ClearPrototype();
                templateControl1.SetLayouts(new string[0]);
            }           
            if (currentTemplate != null)
            {
                templateControl1.FromTemplate(currentTemplate);
                toolStripComboBoxLayouts.Items.Clear();
                // The default layout is added first, so it always sits at index 0. Because one
                // item has just been added, the count check below always passes.
                toolStripComboBoxLayouts.Items.Add(currentTemplate.DefaultLayout);
                foreach (MdxLayout layout in currentTemplate.Layouts)
                {
                    toolStripComboBoxLayouts.Items.Add(layout);
                }
                // Index 0, which is the default entry, is selected, and the editor is first given
                // the default layout.
                if (toolStripComboBoxLayouts.Items.Count > 0)
                {
                    pdFmdxEditor1.SetContext(currentTemplate.DefaultLayout, currentTemplate.GetFields(), textEngine);
                    toolStripComboBoxLayouts.SelectedIndex = 0;
                }
                List<string> names = new List<string>();
                foreach (MdxLayout layout in currentTemplate.Layouts)
                {
                    names.Add(layout.Name);
                }
                // templateControl1 receives only the named layouts, not the default one.
                templateControl1.SetLayouts(names.ToArray());
            }
            else
            {
                templateControl1.FromTemplate(new MdxTemplate());
                toolStripComboBoxLayouts.Items.Clear();
                pdFmdxEditor1.ClearPrototype();
                templateControl1.SetLayouts(new string[0]);
            }
            UpdateButtons();
            // The restored splitter distance is applied only on the first switch that finds it
            // above zero.
            if (sDist > 0)
            {
                pdFmdxEditor1.SetSplitterDistance(sDist);
                sDist = 0;
            }
            loading = false;
        }

        /// <summary>
        /// The form whose FormClosing event is currently hooked. It is kept so the handler can be
        /// removed when the parent changes.
        /// </summary>
        private Form closingForm;

        protected override void OnParentChanged(EventArgs e)
        {
            // The handler is detached from the previous form and attached to the current one,
            // if any.
            if (closingForm != null)
                closingForm.FormClosing -= new FormClosingEventHandler(ParentForm_FormClosing);
            closingForm = this.ParentForm;
            if (closingForm != null)
                closingForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            base.OnParentChanged(e);
        }

        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the template and stores the combo texts, zoom, splitter distance and tab
            // index. These are read back by the constructor and matched without regard to case in
            // SetNames.
            Save();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Example Vendor\MdxControl"))
            {
                key.SetValue("template", toolStripComboBoxTemplates.Text);
                key.SetValue("layout", toolStripComboBoxLayouts.Text);
                key.SetValue("zoom", pdFmdxEditor1.ZoomText);
                // SetValue stores these ints as DWORD values, which is what the constructor's
                // (int) casts expect.
                key.SetValue("splitter", pdFmdxEditor1.GetSplitterDistance());
                key.SetValue("selection", tabControl1.SelectedIndex);
            }
        }

        private void toolStripDropDownButtonAddLayout_DropDownOpening(object sender, EventArgs e)
        {
            // Rebuilds the menu each time it opens. It lists the allowed names that the template
            // does not yet use, comparing without regard to case. With allowed names {"A","B"} and
            // an existing layout "a", only "B" is offered. When no template is selected, the menu
            // stays empty.
            toolStripDropDownButtonAddLayout.DropDownItems.Clear();
            if (currentTemplate != null)
            {
                foreach (string name in layouts)
                {
                    bool found = false;
                    foreach (MdxLayout layout in currentTemplate.Layouts)
                    {
                        if (name.ToLower() == layout.Name.ToLower())
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        toolStripDropDownButtonAddLayout.DropDownItems.Add(name);
                    }
                }
            }
        }

        private void toolStripDropDownButtonAddLayout_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The new layout takes the clicked menu text as its name. It reaches the file only
            // when a later Save runs.
            MdxLayout layout = new MdxLayout(e.ClickedItem.Text);
            currentTemplate.Layouts.Add(layout);
            templateControl1.AddLayout(layout.Name);
            int index=toolStripComboBoxLayouts.Items.Add(layout);
            // The selection fires the layout handler. The switch to tab 1 then fires the tab
            // handler, which saves.
            toolStripComboBoxLayouts.SelectedIndex = index;
            tabControl1.SelectedIndex = 1;
        }

        private void toolStripComboBoxLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (currentTemplate == null)
                return;
            if (toolStripComboBoxLayouts.SelectedItem == null)
                return;
            // The template's OCR settings are copied to the editor before SetContext gives it the
            // selected layout.
            pdFmdxEditor1.OcrSettings = currentTemplate.OcrSettings;
            pdFmdxEditor1.OcrResolution = currentTemplate.OcrResolution;
            pdFmdxEditor1.OcrLanguage = currentTemplate.OcrLanguage;
            pdFmdxEditor1.SetContext((MdxLayout)toolStripComboBoxLayouts.SelectedItem, currentTemplate.GetFields(), textEngine);

            // During a template switch the current tab is kept. Otherwise picking a layout opens
            // the editor tab.
            if (!loading)
            {
                tabControl1.SelectedIndex = 1;
            }
            UpdateButtons();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every tab change saves, whichever tab is opened.
            Save();
            if (tabControl1.SelectedIndex == 1)
            {
                if (currentTemplate != null)
                {
                    // Opening the editor tab reloads the editor with the selected layout and
                    // refreshes templateControl1's layout names.
                    pdFmdxEditor1.SetContext((MdxLayout)toolStripComboBoxLayouts.SelectedItem, currentTemplate.GetFields(), textEngine);
                    List<string> names = new List<string>();
                    foreach (MdxLayout layout in currentTemplate.Layouts)
                    {
                        names.Add(layout.Name);
                    }
                    templateControl1.SetLayouts(names.ToArray());
                }
                else
                {
                    templateControl1.FromTemplate(new MdxTemplate());
                    toolStripComboBoxLayouts.Items.Clear();
                    pdFmdxEditor1.ClearPrototype();
                    templateControl1.SetLayouts(new string[0]);
                }
            }
        }
    }
}
