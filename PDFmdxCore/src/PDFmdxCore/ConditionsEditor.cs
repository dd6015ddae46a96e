/*
 * Edits, in a WinForms user control, a tree of match conditions together with the options for
 * splitting a document. Under the root the tree holds OR and AND group nodes and leaf nodes named
 * Condition. A leaf's display text is the only store of its settings, as
 * TYPE=…;TEXT=…;PAGES=…;AREA=… with optional WILDCARDS and LAYOUT parts. SetCondition fills the
 * tree from an MdxCondition and GetCondition rebuilds one from it. Selecting a leaf loads its text
 * into the fields, and field edits write it back through ChangeCondition. The host supplies the
 * area and layout lists through SetFields and SetLayouts and learns of edits through the Dirty
 * event.
 */
namespace PDFmdxCore
{
    using global::System;
    using global::System.Collections;
    using global::System.ComponentModel;
    using global::System.Drawing;
    using global::System.Runtime.InteropServices;
    using global::System.Windows.Forms;

    /// <summary>
    /// Most of the state lives in the child controls themselves: the tree's node texts hold the
    /// conditions, and the Split… properties read and write the split controls directly.
    /// </summary>
    public class ConditionsEditor : UserControl
    {
        private CheckBox checkBoxWild;
        private ComboBox comboBoxArea;
        private Label labelArea;
        private TextBox textBoxPages;
        private Label labelPages;
        private TextBox textBoxText;
        private Label labelText;
        private Button buttonCompact;
        private Button buttonDelete;
        private Button buttonCond;
        private Button buttonAnd;
        private Button buttonOr;
        /// <summary>
        /// Node 0 is the root loaded from resources and is never rewritten; the code reads Name to
        /// tell Condition leaves from OR/AND groups, while a leaf's Text carries all of its
        /// settings.
        /// </summary>
        private TreeView treeViewConditions;
        private ToolTip toolTip1;
        private Label labelType;
        private CheckBox checkBoxDetection;
        private CheckBox checkBoxSplit;
        private CheckBox checkBoxSlid;
        private RadioButton radioButtonCond;
        private RadioButton radioButtonFix;
        private RadioButton radioButtonArea;
        private CheckBox checkBoxSplitDocument;
        private NumericUpDown numericUpDownPages;
        private ComboBox comboBoxSplitArea;
        private CheckBox checkBoxDelete;
        private Label labelLayout;
        /// <summary>
        /// The first entry is kept by SetLayouts and skipped by the name loops, which start at
        /// index 1; ChangeCondition treats SelectedIndex 0 as no layout.
        /// </summary>
        private ComboBox comboBoxLayouts;
        private PictureBox pictureBoxArea;
        private PictureBox pictureBoxConditions;
        /// <summary>
        /// Cleared while the tree or the fields are filled in code, so the change events this
        /// causes don't make ChangeCondition rewrite the selected node; only ChangeCondition checks
        /// it, so the field handlers still call SetDirty.
        /// </summary>
        private bool allowEvent = true;
        /// <summary>
        /// Set while one of the Detection/Split checkboxes is cleared in code, so the cleared box's
        /// handler returns at once instead of running its own exclusion, ChangeCondition and
        /// SetDirty.
        /// </summary>
        private bool blockChecked = false;
        private IContainer components = null;
        public bool SplitDocument
        {
            get { return(this.checkBoxSplitDocument.Checked); }
            set { this.checkBoxSplitDocument.Checked = value; }
        }
        public bool SplitPages
        {
            get { return(this.radioButtonFix.Checked); }
            // Fix, Area and Cond are radio buttons on this same control, so setting one to true
            // clears the other two; setting one to false can leave none checked.
            set { this.radioButtonFix.Checked = value; }
        }
        public bool SplitOnChange
        {
            get { return(this.radioButtonArea.Checked); }
            set { this.radioButtonArea.Checked = value; }
        }
        public bool SplitOnCondition
        {
            get { return(this.radioButtonCond.Checked); }
            set { this.radioButtonCond.Checked = value; }
        }
        /// <summary>
        /// The Minimum is set to 1 in InitializeComponent; assigning a value outside the control's
        /// range makes the NumericUpDown setter throw ArgumentOutOfRangeException.
        /// </summary>
        public int SplitCount
        {
            get { return((int)this.numericUpDownPages.Value); }
            set { this.numericUpDownPages.Value = (decimal)value; }
        }
        public string SplitArea
        {
            // Returns null when nothing is selected.
            get { return((string)this.comboBoxSplitArea.SelectedItem); }
            set
            {
                // Null or empty clears the selection; a name that is not in the list leaves the
                // current selection as it was.
                if((value == null) || (value.Length == 0))
                {
                    this.comboBoxSplitArea.SelectedIndex = -1;
                    return;
                }
                for(int n = 0; n < this.comboBoxSplitArea.Items.Count; ++n)
                {
                    if((string)this.comboBoxSplitArea.Items[n] == value)
                    {
                        this.comboBoxSplitArea.SelectedIndex = n;
                        break;
                    }
                }
            }
        }
        public ConditionsEditor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Renames a layout in every condition that refers to it and in the layout list, then
        /// reselects by text. The new name is needed for that lookup because the sorted list places
        /// it at a new index. An empty selected text falls back to entry 0. The new name is added
        /// even when the old one is not found in the list.
        /// </summary>
        public void RenameLayout(string oldName, string newName)
        {
            foreach(TreeNode tn in this.treeViewConditions.Nodes)
            {
                RenameLayout(tn, oldName, newName);
            }
            string selectedLayout = this.comboBoxLayouts.Text;
            if(selectedLayout == oldName)
            {
                selectedLayout = newName;
            }
            for(int n = 1; n < this.comboBoxLayouts.Items.Count; ++n)
            {
                if(this.comboBoxLayouts.Items[n].ToString() == oldName)
                {
                    this.comboBoxLayouts.Items.RemoveAt(n);
                    break;
                }
            }
            this.comboBoxLayouts.Items.Add(newName);
            if(selectedLayout.Length == 0)
            {
                this.comboBoxLayouts.SelectedIndex = 0;
            }
            else
            {
                for(int n = 1; n < this.comboBoxLayouts.Items.Count; ++n)
                {
                    if(this.comboBoxLayouts.Items[n].ToString() == selectedLayout)
                    {
                        this.comboBoxLayouts.SelectedIndex = n;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Keeps the text up to and including "LAYOUT=" (p + 7) and appends the new name, e.g.
        /// "TYPE=D;TEXT=x;PAGES=1;AREA=;LAYOUT=old" becomes "…;LAYOUT=new". SetCondition and
        /// ChangeCondition always write LAYOUT last, so nothing after it is lost. Leaf texts begin
        /// with TYPE=, which is why p &gt; 0 is the test. Recurses so that nested groups are
        /// reached.
        /// </summary>
        private void RenameLayout(TreeNode tn, string oldName, string newName)
        {
            int p = tn.Text.IndexOf("LAYOUT=" + oldName);
            if(p > 0)
            {
                tn.Text = tn.Text.Substring(0, p + 7) + newName;
                SetDirty();
            }
            foreach(TreeNode tn2 in tn.Nodes)
            {
                RenameLayout(tn2, oldName, newName);
            }
        }
        /// <summary>
        /// Removes every condition that uses the layout, then the layout's list entry. Matches are
        /// first collected by the private overload and removed only afterwards, so no collection
        /// changes while the recursive walk enumerates it. Groups emptied this way stay until
        /// CompactTree removes them. The selection is cleared only when the entry is found, and
        /// Dirty is raised even if nothing matched.
        /// </summary>
        public void DeleteLayout(string name)
        {
            ArrayList forDel = new ArrayList();
            foreach(TreeNode tn in this.treeViewConditions.Nodes)
            {
                DeleteLayout(tn, name, forDel);
            }
            foreach(TreeNode tn in forDel)
            {
                tn.Parent.Nodes.Remove(tn);
            }
            for(int n = 1; n < this.comboBoxLayouts.Items.Count; ++n)
            {
                if(this.comboBoxLayouts.Items[n].ToString() == name)
                {
                    this.comboBoxLayouts.Items.RemoveAt(n);
                    this.treeViewConditions.SelectedNode = null;
                    break;
                }
            }
            SetDirty();
        }
        /// <summary>
        /// Adds to the sorted list without checking for an existing entry of the same name.
        /// </summary>
        public void AddLayout(string name)
        {
            this.comboBoxLayouts.Items.Add(name);
        }
        /// <summary>
        /// Collects nodes at any depth whose text contains "LAYOUT=" followed by the name.
        /// </summary>
        private void DeleteLayout(TreeNode tn, string name, ArrayList forDel)
        {
            int p = tn.Text.IndexOf("LAYOUT=" + name);
            if(p > 0)
            {
                forDel.Add(tn);
            }
            foreach(TreeNode tn2 in tn.Nodes)
            {
                DeleteLayout(tn2, name, forDel);
            }
        }
        /// <summary>
        /// Simplifies one subtree and returns true if anything was removed or moved. A childless
        /// node that is not a Condition is removed. A node with exactly one child is replaced by
        /// that child, which is appended at the end of the grandparent's list rather than kept in
        /// the old position. A node with more children is recursed into.
        /// </summary>
        private bool Compact(TreeNode tn)
        {
            bool compacted = false;
            if(tn.Nodes.Count == 0)
            {
                if(tn.Name != "Condition")
                {
                    // remove if empty and not a condition
                    compacted = true;
                    tn.Remove();
                }
            }
            else if(tn.Nodes.Count == 1)
            {
                // remove and hoist child node
                compacted = true;
                TreeNode tn2 = tn.Nodes[0];
                tn2.Remove();
                tn.Parent.Nodes.Add(tn2);
                tn.Remove();
            }
            else
            {
                // The loop walks a copy, because removing a node changes the child collection.
                foreach(TreeNode tn2 in new ArrayList(tn.Nodes))
                {
                    if(Compact(tn2))
                    {
                        compacted = true;
                    }
                }
            }
            return(compacted);
        }
        /// <summary>
        /// Repeats passes over the root's children until a pass changes nothing, because a hoist
        /// can leave a new empty or one-child group behind. The root itself is never passed to
        /// Compact, so it stays even when empty. Example: root → AND → OR → Condition takes three
        /// passes: the first hoists OR to the root, the second hoists the Condition, and the third
        /// finds nothing to change.
        /// </summary>
        public void CompactTree()
        {
            bool compacted = true;
            while(compacted)
            {
                compacted = false;
                // Iterates over a snapshot, because Compact removes and re-adds nodes among the
                // root's children.
                foreach(TreeNode tn in new ArrayList(this.treeViewConditions.Nodes[0].Nodes))
                {
                    if(Compact(tn))
                    {
                        compacted = true;
                    }
                }
            }
        }
        /// <summary>
        /// Expects the root to have at least one child, otherwise the indexing throws; the
        /// selection runs AfterSelect, which loads the fields.
        /// </summary>
        public void SelectRoot()
        {
            this.treeViewConditions.SelectedNode = this.treeViewConditions.Nodes[0].Nodes[0];
        }
        /// <summary>
        /// Builds nodes under tn from con's children, or clears the root and starts there when tn
        /// is null. Children named OR or AND become group nodes filled recursively. Any other child
        /// becomes a Condition leaf whose text is composed from its properties, so its own name is
        /// not kept. WILDCARDS is added only when Wild is set and LAYOUT only for a non-empty
        /// Layout, which must not be null.
        /// </summary>
        public void SetCondition(PDFmdx.MdxCondition con, TreeNode tn)
        {
            this.allowEvent = false;
            if(tn == null)
            {
                tn = this.treeViewConditions.Nodes[0];
                tn.Nodes.Clear();
            }
            foreach(PDFmdx.MdxCondition c in con.Conditions)
            {
                TreeNode tn2 = new TreeNode();
                tn2.Name = c.Name;
                if((c.Name == "OR") || (c.Name == "AND"))
                {
                    tn2.Text = tn2.Name;
                    tn.Nodes.Add(tn2);
                    SetCondition(c, tn2);
                }
                else
                {
                    tn2.Name = "Condition";
                    tn2.Text = "TYPE=" + c.Type + ";TEXT=" + c.Text + ";PAGES=" + c.Pages + ";AREA=" + c.Field
                        + (c.Wild ? ";WILDCARDS" : "") + (c.Layout.Length > 0 ? ";LAYOUT=" + c.Layout : "");
                    tn.Nodes.Add(tn2);
                }
            }
            tn.Expand();
            this.allowEvent = true;
        }
        /// <summary>
        /// Reverses SetCondition by appending one child to con for each node under tn, starting at
        /// the root when tn is null. Groups become an MdxCondition with empty fields and the
        /// group's name, and are filled recursively. For a leaf, the type is the text between
        /// "TYPE=" and ";TEXT=": for "TYPE=DS;TEXT=abc;…", l = 7 and Substring(5, 2) gives "DS".
        /// The other values are looked up with GetParam by their marker's index in param. Wild is
        /// true when the WILDCARDS lookup is non-empty.
        /// </summary>
        public void GetCondition(PDFmdx.MdxCondition con, TreeNode tn)
        {
            if(tn == null)
            {
                tn = this.treeViewConditions.Nodes[0];
            }
            foreach(TreeNode tn2 in tn.Nodes)
            {
                if(tn2.Name == "Condition")
                {
                    string[] param = {";TEXT=", ";PAGES=", ";AREA=", ";WILDCARDS", ";LAYOUT="};
                    string txt = tn2.Text;
                    int l = txt.IndexOf(";TEXT=");
                    con.AddCondition(new PDFmdx.MdxCondition(txt.Substring(5, l - 5), tn2.Name, PDFmdx.MdxCondition.GetParam(txt,
                        param, 0), PDFmdx.MdxCondition.GetParam(txt, param, 1), PDFmdx.MdxCondition.GetParam(txt, param, 2),
                        PDFmdx.MdxCondition.GetParam(txt, param, 3).Length > 0, PDFmdx.MdxCondition.GetParam(txt, param, 4)));
                }
                else
                {
                    PDFmdx.MdxCondition child = new PDFmdx.MdxCondition("", tn2.Name, "", "", "", false, "");
                    con.AddCondition(child);
                    GetCondition(child, tn2);
                }
            }
        }
        /// <summary>
        /// Decides which buttons apply to the selection, then loads a leaf's settings into the
        /// fields, or clears and disables the fields for the root and groups. On the root, the add
        /// buttons are enabled only while it is empty, so they can only give it a first child, and
        /// Delete is disabled. A leaf can be wrapped in OR/AND but cannot take a new condition.
        /// allowEvent stays false throughout, so this loading doesn't rewrite the node.
        /// </summary>
        private void treeViewConditions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.allowEvent = false;
            if(e.Node == this.treeViewConditions.Nodes[0])
            {
                this.buttonDelete.Enabled = false;
                if(e.Node.Nodes.Count > 0)
                {
                    this.buttonOr.Enabled = false;
                    this.buttonAnd.Enabled = false;
                    this.buttonCond.Enabled = false;
                }
                else
                {
                    this.buttonOr.Enabled = true;
                    this.buttonAnd.Enabled = true;
                    this.buttonCond.Enabled = true;
                }
            }
            else
            {
                this.buttonDelete.Enabled = true;
            }
            if(e.Node.Name == "Condition")
            {
                this.buttonOr.Enabled = true;
                this.buttonAnd.Enabled = true;
                this.buttonCond.Enabled = false;
            }
            else if(e.Node != this.treeViewConditions.Nodes[0])
            {
                this.buttonOr.Enabled = true;
                this.buttonAnd.Enabled = true;
                this.buttonCond.Enabled = true;
            }
            if(e.Node.Name == "Condition")
            {
                string txt = e.Node.Text;
                string[] param = {";TEXT=", ";PAGES=", ";AREA=", ";WILDCARDS", ";LAYOUT="};
                int l = txt.IndexOf(";TEXT=");
                string type = txt.Substring(5, l - 5);
                string text = PDFmdx.MdxCondition.GetParam(txt, param, 0);
                string pages = PDFmdx.MdxCondition.GetParam(txt, param, 1);
                string area = PDFmdx.MdxCondition.GetParam(txt, param, 2);
                bool wild = PDFmdx.MdxCondition.GetParam(txt, param, 3).Length > 0;
                string layout = PDFmdx.MdxCondition.GetParam(txt, param, 4);
                // The type letters map to the checkboxes as D Detection, S Split, G Slid, R
                // Delete; a letter that is absent leaves its box unchecked.
                this.checkBoxDetection.Checked = type.Contains("D");
                this.checkBoxSplit.Checked = type.Contains("S");
                this.checkBoxSlid.Checked = type.Contains("G");
                this.checkBoxDelete.Checked = type.Contains("R");
                this.textBoxText.Text = text;
                this.textBoxPages.Text = pages;
                // select the area item on the list anyway
                bool found = false;
                foreach(Object item in this.comboBoxArea.Items)
                {
                    if(item.ToString() == area)
                    {
                        this.comboBoxArea.SelectedItem = item;
                        found = true;
                        break;
                    }
                }
                // An area missing from the list shows no selection, while a layout missing from
                // the list falls back to entry 0, which ChangeCondition writes as no LAYOUT part.
                if(!found)
                {
                    this.comboBoxArea.SelectedIndex = -1;
                }
                found = false;
                foreach(Object item in this.comboBoxLayouts.Items)
                {
                    if(item.ToString() == layout)
                    {
                        this.comboBoxLayouts.SelectedItem = item;
                        found = true;
                        break;
                    }
                }
                if(!found)
                {
                    this.comboBoxLayouts.SelectedIndex = 0;
                }
                this.labelType.Enabled = this.checkBoxDetection.Enabled = this.checkBoxSplit.Enabled = this.checkBoxSlid.Enabled
                    = this.checkBoxDelete.Enabled = true;
                this.labelText.Enabled = this.textBoxText.Enabled = true;
                this.labelPages.Enabled = this.textBoxPages.Enabled = true;
                this.labelArea.Enabled = this.comboBoxArea.Enabled = true;
                this.labelLayout.Enabled = this.comboBoxLayouts.Enabled = true;
                this.checkBoxWild.Enabled = true;
                this.checkBoxWild.Checked = wild;
            }
            else
            {
                // empty fields for OR/AND/top
                this.textBoxText.Text = "";
                this.textBoxPages.Text = "";
                if(this.comboBoxArea.Items.Count > 0)
                {
                    this.comboBoxArea.SelectedIndex = 0;
                }
                this.labelType.Enabled = this.checkBoxDetection.Enabled = this.checkBoxSplit.Enabled = this.checkBoxSlid.Enabled
                    = this.checkBoxDelete.Enabled = false;
                this.checkBoxDetection.Checked = this.checkBoxSplit.Checked = this.checkBoxSlid.Checked
                    = this.checkBoxDelete.Checked = false;
                this.labelText.Enabled = this.textBoxText.Enabled = false;
                this.labelPages.Enabled = this.textBoxPages.Enabled = false;
                this.labelArea.Enabled = this.comboBoxArea.Enabled = false;
                this.labelLayout.Enabled = this.comboBoxLayouts.Enabled = false;
                this.checkBoxWild.Enabled = false;
            }
            this.allowEvent = true;
        }
        /// <summary>
        /// On a leaf, wraps it: the leaf is detached, a new OR is appended at the end of the
        /// parent's list and the leaf is moved into it, so its position among its siblings changes.
        /// On the root or a group, an empty OR child is added instead. The new OR is selected,
        /// which runs AfterSelect.
        /// </summary>
        private void buttonOr_Click(object sender, EventArgs e)
        {
            TreeNode tn = this.treeViewConditions.SelectedNode;
            if(tn != null)
            {
                if(tn.Name == "Condition")
                {
                    TreeNode parent = tn.Parent;
                    tn.Remove();
                    TreeNode or = parent.Nodes.Add("OR");
                    or.Name = "OR";
                    or.Nodes.Add(tn);
                    or.Expand();
                    this.treeViewConditions.SelectedNode = or;
                }
                else
                {
                    TreeNode or = tn.Nodes.Add("OR");
                    or.Name = "OR";
                    this.treeViewConditions.SelectedNode = or;
                }
                SetDirty();
                tn.Expand();
            }
        }
        /// <summary>
        /// Works like buttonOr_Click with an AND node, except that the originally selected node is
        /// not expanded afterwards.
        /// </summary>
        private void buttonAnd_Click(object sender, EventArgs e)
        {
            TreeNode tn = this.treeViewConditions.SelectedNode;
            if(tn != null)
            {
                if(tn.Name == "Condition")
                {
                    TreeNode parent = tn.Parent;
                    tn.Remove();
                    TreeNode and = parent.Nodes.Add("AND");
                    and.Name = "AND";
                    and.Nodes.Add(tn);
                    and.Expand();
                    this.treeViewConditions.SelectedNode = and;
                }
                else
                {
                    TreeNode and = tn.Nodes.Add("AND");
                    and.Name = "AND";
                    this.treeViewConditions.SelectedNode = and;
                }
                SetDirty();
            }
        }
        /// <summary>
        /// A leaf, or any node directly under the root, is removed together with its whole subtree.
        /// An inner group is removed, but its children are collected before the removal and then
        /// appended to its former parent, after that parent's other children.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            TreeNode tn = this.treeViewConditions.SelectedNode;
            if(tn != null)
            {
                if((tn.Name == "Condition") || (tn.Parent == this.treeViewConditions.Nodes[0]))
                {
                    tn.Remove();
                }
                else
                {
                    // hoist child conditions one level up
                    ArrayList children = new ArrayList();
                    foreach(TreeNode tn2 in tn.Nodes)
                    {
                        children.Add(tn2);
                    }
                    TreeNode parent = tn.Parent;
                    tn.Remove();
                    foreach(TreeNode tn2 in children)
                    {
                        parent.Nodes.Add(tn2);
                    }
                }
                SetDirty();
            }
        }
        /// <summary>
        /// Adds a default leaf under the selection, with type D, text "text", pages "1-$" and an
        /// empty area. It then selects the leaf, so AfterSelect loads those values into the fields.
        /// </summary>
        private void buttonCond_Click(object sender, EventArgs e)
        {
            TreeNode tn = this.treeViewConditions.SelectedNode;
            if(tn != null)
            {
                TreeNode newCond = new TreeNode();
                newCond.Name = "Condition";
                newCond.Text = "TYPE=D;TEXT=text;PAGES=1-$;AREA=";
                tn.Nodes.Add(newCond);
                this.treeViewConditions.SelectedNode = newCond;
                SetDirty();
            }
        }
        private void buttonCompact_Click(object sender, EventArgs e)
        {
            CompactTree();
            SetDirty();
        }
        /// <summary>
        /// Rebuilds the selected leaf's text from the fields in the fixed order TYPE, TEXT, PAGES,
        /// AREA, WILDCARDS, LAYOUT, which GetCondition, CheckSplit and the rename methods parse.
        /// Type letters are appended in the order D, S, G, R, so Detection plus Delete gives "DR".
        /// Layout entry 0 adds no LAYOUT part. Does nothing while allowEvent is false.
        /// </summary>
        private void ChangeCondition()
        {
            if(!this.allowEvent)
            {
                return;
            }
            TreeNode tn = this.treeViewConditions.SelectedNode;
            // The top node is never rewritten, and OR/AND nodes are excluded as well, so only a
            // selected condition takes the field values.
            if((tn != null) && (tn != this.treeViewConditions.Nodes[0]) && (tn.Name == "Condition"))
            {
                string type = "";
                if(this.checkBoxDetection.Checked) type += "D";
                if(this.checkBoxSplit.Checked) type += "S";
                if(this.checkBoxSlid.Checked) type += "G";
                if(this.checkBoxDelete.Checked) type += "R";
                string layout = "";
                if(this.comboBoxLayouts.SelectedIndex > 0)
                {
                    layout = this.comboBoxLayouts.Text;
                }
                if(layout.Length > 0)
                {
                    layout = ";LAYOUT=" + layout;
                }
                tn.Text = "TYPE=" + type + ";TEXT=" + this.textBoxText.Text + ";PAGES=" + this.textBoxPages.Text + ";AREA="
                    + (this.comboBoxArea.SelectedItem == null ? ";" : this.comboBoxArea.SelectedItem.ToString()) + (this.checkBoxWild.Checked
                    ? ";WILDCARDS" : "") + layout;
            }
        }
        /// <summary>
        /// Each field handler updates the selected leaf first and then raises Dirty.
        /// </summary>
        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }
        private void textBoxPages_TextChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }
        private void comboBoxArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }
        private void checkBoxWild_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }
        /// <summary>
        /// Refills both area lists from areas and restores each previous selection by its text.
        /// Only the condition list gets the extra "&lt;PAGE&gt;" entry. If the old condition area
        /// is gone, that list falls back to index 0, which in the sorted list is whichever entry
        /// sorts first. The split list is left unselected in the same case.
        /// </summary>
        public void SetFields(string[] areas)
        {
            string selArea = this.comboBoxArea.Text;
            string selSplitArea = this.comboBoxSplitArea.Text;
            this.comboBoxArea.Items.Clear();
            this.comboBoxArea.Items.Add("<PAGE>");
            this.comboBoxSplitArea.Items.Clear();
            foreach(string s in areas)
            {
                this.comboBoxArea.Items.Add(s);
                this.comboBoxSplitArea.Items.Add(s);
            }
            for(int n = 0; n < this.comboBoxArea.Items.Count; ++n)
            {
                if(this.comboBoxArea.Items[n].ToString() == selArea)
                {
                    this.comboBoxArea.SelectedIndex = n;
                    break;
                }
            }
            for(int n = 0; n < this.comboBoxSplitArea.Items.Count; ++n)
            {
                if(this.comboBoxSplitArea.Items[n].ToString() == selSplitArea)
                {
                    this.comboBoxSplitArea.SelectedIndex = n;
                    break;
                }
            }
            if((this.comboBoxArea.SelectedIndex < 0) && (this.comboBoxArea.Items.Count > 0))
            {
                this.comboBoxArea.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Renames an area in every leaf that uses it; unlike RenameLayout it neither raises Dirty
        /// nor touches the area lists.
        /// </summary>
        public void UpdateConditions(string oldName, string newName)
        {
            UpdateConditions(this.treeViewConditions.Nodes[0], oldName, newName);
        }
        /// <summary>
        /// Nodes whose text contains "AREA=" after position 0 are treated as leaves and edited in
        /// place, and all others are recursed into. The value runs from after "AREA=" to the next
        /// ';' or to the end, and only an exact match is replaced. Example: renaming old to new
        /// turns "TYPE=D;TEXT=t;PAGES=1;AREA=old;WILDCARDS" into "…;AREA=new;WILDCARDS", keeping
        /// the tail.
        /// </summary>
        private void UpdateConditions(TreeNode treeNode, string oldName, string newName)
        {
            foreach(TreeNode tn in treeNode.Nodes)
            {
                int l = tn.Text.IndexOf("AREA=");
                if(l > 0)
                {
                    int l2 = tn.Text.IndexOf(';', l + 1);
                    string a = "";
                    if(l2 > 0)
                    {
                        a = tn.Text.Substring(l + 5, l2 - l - 5);
                    }
                    else
                    {
                        a = tn.Text.Substring(l + 5);
                    }
                    if(a == oldName)
                    {
                        if(l2 > 0)
                        {
                            tn.Text = tn.Text.Substring(0, l + 5) + newName + tn.Text.Substring(l2);
                        }
                        else
                        {
                            tn.Text = tn.Text.Substring(0, l + 5) + newName;
                        }
                    }
                }
                else
                {
                    UpdateConditions(tn, oldName, newName);
                }
            }
        }
        /// <summary>
        /// When a layout other than entry 0 is chosen, Detection and Split exclude each other.
        /// Checking Detection clears Split under blockChecked, so Split's handler returns early,
        /// and this handler's ChangeCondition writes both changes at once.
        /// </summary>
        private void checkBoxDetection_CheckedChanged(object sender, EventArgs e)
        {
            if(this.blockChecked)
            {
                return;
            }
            if(this.checkBoxDetection.Checked && (this.comboBoxLayouts.SelectedIndex > 0))
            {
                this.blockChecked = true;
                this.checkBoxSplit.Checked = false;
                this.blockChecked = false;
            }
            ChangeCondition();
            SetDirty();
        }
        /// <summary>
        /// Mirror of the Detection handler. ShowWarnings runs after ChangeCondition, so CheckSplit
        /// sees the rewritten type letters.
        /// </summary>
        private void checkBoxSplit_CheckedChanged(object sender, EventArgs e)
        {
            if(this.blockChecked)
            {
                return;
            }
            if(this.checkBoxSplit.Checked && (this.comboBoxLayouts.SelectedIndex > 0))
            {
                this.blockChecked = true;
                this.checkBoxDetection.Checked = false;
                this.blockChecked = false;
            }
            ChangeCondition();
            SetDirty();
            ShowWarnings();
        }
        private void checkBoxSlid_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }
        /// <summary>
        /// The mode buttons are enabled only while document splitting is on. The page count
        /// additionally needs Fix and the split area list needs Area.
        /// </summary>
        private void EnableSplit()
        {
            this.radioButtonFix.Enabled = this.checkBoxSplitDocument.Checked;
            this.numericUpDownPages.Enabled = this.checkBoxSplitDocument.Checked && this.radioButtonFix.Checked;
            this.radioButtonArea.Enabled = this.checkBoxSplitDocument.Checked;
            this.comboBoxSplitArea.Enabled = this.checkBoxSplitDocument.Checked && this.radioButtonArea.Checked;
            this.radioButtonCond.Enabled = this.checkBoxSplitDocument.Checked;
        }
        private void checkBoxSplitDocument_CheckedChanged(object sender, EventArgs e)
        {
            EnableSplit();
            SetDirty();
            ShowWarnings();
        }
        public delegate void DirtyDelegate();
        public event DirtyDelegate Dirty;
        /// <summary>
        /// Raises Dirty with no arguments; when no handler is attached it does nothing.
        /// </summary>
        private void SetDirty()
        {
            if(Dirty != null)
            {
                Dirty.Invoke();
            }
        }
        /// <summary>
        /// RadioButton raises CheckedChanged both on the button being cleared and on the one being
        /// checked, so the work runs only for the checked one while the warnings refresh either
        /// way. Choosing Fix clears the split area selection, which raises that list's own handler.
        /// </summary>
        private void radioButtonFix_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButtonFix.Checked)
            {
                EnableSplit();
                this.comboBoxSplitArea.SelectedIndex = -1;
                SetDirty();
            }
            ShowWarnings();
        }
        private void numericUpDownPages_ValueChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
        /// <summary>
        /// Returns true if this node or any descendant has S among its type letters. The letters
        /// run from after "TYPE=" to the next ';': for "TYPE=DS;TEXT=…", p = 0 and l = 7, giving
        /// Substring(5, 2) = "DS". Nodes without TYPE= are only searched through their children.
        /// </summary>
        private bool CheckSplit(TreeNode node)
        {
            // check if Split option is enabled 'S'
            string txt = node.Text;
            int p = txt.IndexOf("TYPE=");
            if(p >= 0)
            {
                int l = txt.Substring(p).IndexOf(";");
                txt = txt.Substring(p + 5, l - 5);
                if(txt.Contains("S"))
                {
                    return(true);
                }
            }
            // check child nodes
            foreach(TreeNode n in node.Nodes)
            {
                if(CheckSplit(n))
                {
                    return(true);
                }
            }
            // not found
            return(false);
        }
        /// <summary>
        /// In Area mode the area picture shows while no split area is chosen. In Cond mode the
        /// conditions picture shows when no node in the whole tree has the S letter. Fix mode, or
        /// splitting turned off, hides both.
        /// </summary>
        private void ShowWarnings()
        {
            // show warnings if splitting is enabled but split area or split conditions are empty
            if(this.checkBoxSplitDocument.Checked)
            {
                if(this.radioButtonFix.Checked)
                {
                    this.pictureBoxArea.Visible = false;
                    this.pictureBoxConditions.Visible = false;
                }
                if(this.radioButtonArea.Checked)
                {
                    this.pictureBoxArea.Visible = (this.comboBoxSplitArea.SelectedIndex < 0);
                    this.pictureBoxConditions.Visible = false;
                }
                if(this.radioButtonCond.Checked)
                {
                    this.pictureBoxArea.Visible = false;
                    // check if conditions have split enabled
                    bool ok = false;
                    foreach(TreeNode n in this.treeViewConditions.Nodes)
                    {
                        if(CheckSplit(n))
                        {
                            ok = true;
                            break;
                        }
                    }
                    this.pictureBoxConditions.Visible = !ok;
                }
            }
            else
            {
                this.pictureBoxArea.Visible = false;
                this.pictureBoxConditions.Visible = false;
            }
        }
        /// <summary>
        /// Choosing Area keeps the split area selection, unlike Fix and Cond, which clear it.
        /// </summary>
        private void radioButtonArea_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButtonArea.Checked)
            {
                EnableSplit();
                SetDirty();
            }
            ShowWarnings();
        }
        private void comboBoxSplitArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty();
            ShowWarnings();
        }
        private void radioButtonCond_CheckedChanged(object sender, EventArgs e)
        {
            if(radioButtonCond.Checked)
            {
                EnableSplit();
                this.comboBoxSplitArea.SelectedIndex = -1;
                SetDirty();
            }
            ShowWarnings();
        }
        private void checkBoxDelete_CheckedChanged(object sender, EventArgs e)
        {
            ChangeCondition();
            SetDirty();
        }
        /// <summary>
        /// Hides the G and R options and moves the area label and list left, to the text field's
        /// column. Detection is then checked and disabled; its handler runs and, when a leaf is
        /// selected, ChangeCondition writes the D letter into it.
        /// </summary>
        public void HideControls()
        {
            this.checkBoxSlid.Visible = false;
            this.checkBoxDelete.Visible = false;
            this.labelArea.Location = new Point(this.labelText.Location.X, this.labelArea.Top);
            this.comboBoxArea.Location = new Point(this.textBoxText.Location.X, this.comboBoxArea.Top);
            this.checkBoxDetection.Enabled = false;
            this.checkBoxDetection.Checked = true; // required for the line items splitting running as clause detection function.
        }
        /// <summary>
        /// When the chosen entry's text does not start with '&lt;' and both Detection and Split are
        /// checked, Split is cleared under blockChecked. This keeps the exclusion the checkbox
        /// handlers apply, and the following ChangeCondition writes the result.
        /// </summary>
        private void comboBoxLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!this.comboBoxLayouts.Text.StartsWith("<"))
            {
                // uncheck Split if Detect && Split checked
                if(this.checkBoxDetection.Checked && this.checkBoxSplit.Checked)
                {
                    this.blockChecked = true;
                    this.checkBoxSplit.Checked = false;
                    this.blockChecked = false;
                }
            }
            ChangeCondition();
            SetDirty();
        }
        /// <summary>
        /// Removes every entry after the first and adds the given names, which the sorted list
        /// orders; the previous selection is not restored.
        /// </summary>
        public void SetLayouts(string[] layouts)
        {
            while(this.comboBoxLayouts.Items.Count > 1)
            {
                this.comboBoxLayouts.Items.RemoveAt(1);
            }
            foreach(string s in layouts)
            {
                this.comboBoxLayouts.Items.Add(s);
            }
        }
        /// <summary>
        /// Disposes the container that owns the tooltip, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-style setup in which most positions, texts and tooltips come from the resource
        /// file, including the root tree node and the first layout entry. All three lists are
        /// drop-down only and sorted, the page count starts at its minimum of 1, and every event
        /// handler above is attached here. Fix is checked before its handler is attached, so
        /// construction raises no Dirty for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConditionsEditor));
            this.checkBoxWild = new CheckBox();
            this.comboBoxArea = new ComboBox();
            this.labelArea = new Label();
            this.textBoxPages = new TextBox();
            this.labelPages = new Label();
            this.textBoxText = new TextBox();
            this.labelText = new Label();
            this.buttonCompact = new Button();
            this.buttonDelete = new Button();
            this.buttonCond = new Button();
            this.buttonAnd = new Button();
            this.buttonOr = new Button();
            this.treeViewConditions = new TreeView();
            this.toolTip1 = new ToolTip(this.components);
            this.pictureBoxArea = new PictureBox();
            this.pictureBoxConditions = new PictureBox();
            this.labelType = new Label();
            this.checkBoxDetection = new CheckBox();
            this.checkBoxSplit = new CheckBox();
            this.checkBoxSlid = new CheckBox();
            this.radioButtonCond = new RadioButton();
            this.radioButtonFix = new RadioButton();
            this.radioButtonArea = new RadioButton();
            this.checkBoxSplitDocument = new CheckBox();
            this.numericUpDownPages = new NumericUpDown();
            this.comboBoxSplitArea = new ComboBox();
            this.checkBoxDelete = new CheckBox();
            this.labelLayout = new Label();
            this.comboBoxLayouts = new ComboBox();
            ((ISupportInitialize)(this.pictureBoxArea)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxConditions)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownPages)).BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.checkBoxWild, "checkBoxWild");
            this.checkBoxWild.Name = "checkBoxWild";
            this.toolTip1.SetToolTip(this.checkBoxWild, resources.GetString("checkBoxWild.ToolTip"));
            this.checkBoxWild.UseVisualStyleBackColor = true;
            this.checkBoxWild.CheckedChanged += new EventHandler(this.checkBoxWild_CheckedChanged);
            resources.ApplyResources(this.comboBoxArea, "comboBoxArea");
            this.comboBoxArea.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxArea.FormattingEnabled = true;
            this.comboBoxArea.Name = "comboBoxArea";
            this.comboBoxArea.Sorted = true;
            this.toolTip1.SetToolTip(this.comboBoxArea, resources.GetString("comboBoxArea.ToolTip"));
            this.comboBoxArea.SelectedIndexChanged += new EventHandler(this.comboBoxArea_SelectedIndexChanged);
            resources.ApplyResources(this.labelArea, "labelArea");
            this.labelArea.Name = "labelArea";
            this.toolTip1.SetToolTip(this.labelArea, resources.GetString("labelArea.ToolTip"));
            resources.ApplyResources(this.textBoxPages, "textBoxPages");
            this.textBoxPages.Name = "textBoxPages";
            this.toolTip1.SetToolTip(this.textBoxPages, resources.GetString("textBoxPages.ToolTip"));
            this.textBoxPages.TextChanged += new EventHandler(this.textBoxPages_TextChanged);
            resources.ApplyResources(this.labelPages, "labelPages");
            this.labelPages.Name = "labelPages";
            this.toolTip1.SetToolTip(this.labelPages, resources.GetString("labelPages.ToolTip"));
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.Name = "textBoxText";
            this.toolTip1.SetToolTip(this.textBoxText, resources.GetString("textBoxText.ToolTip"));
            this.textBoxText.TextChanged += new EventHandler(this.textBoxText_TextChanged);
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.Name = "labelText";
            this.toolTip1.SetToolTip(this.labelText, resources.GetString("labelText.ToolTip"));
            resources.ApplyResources(this.buttonCompact, "buttonCompact");
            this.buttonCompact.Name = "buttonCompact";
            this.toolTip1.SetToolTip(this.buttonCompact, resources.GetString("buttonCompact.ToolTip"));
            this.buttonCompact.UseVisualStyleBackColor = true;
            this.buttonCompact.Click += new EventHandler(this.buttonCompact_Click);
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.toolTip1.SetToolTip(this.buttonDelete, resources.GetString("buttonDelete.ToolTip"));
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            resources.ApplyResources(this.buttonCond, "buttonCond");
            this.buttonCond.Name = "buttonCond";
            this.toolTip1.SetToolTip(this.buttonCond, resources.GetString("buttonCond.ToolTip"));
            this.buttonCond.UseVisualStyleBackColor = true;
            this.buttonCond.Click += new EventHandler(this.buttonCond_Click);
            resources.ApplyResources(this.buttonAnd, "buttonAnd");
            this.buttonAnd.Name = "buttonAnd";
            this.toolTip1.SetToolTip(this.buttonAnd, resources.GetString("buttonAnd.ToolTip"));
            this.buttonAnd.UseVisualStyleBackColor = true;
            this.buttonAnd.Click += new EventHandler(this.buttonAnd_Click);
            resources.ApplyResources(this.buttonOr, "buttonOr");
            this.buttonOr.AccessibleRole = AccessibleRole.None;
            this.buttonOr.Name = "buttonOr";
            this.toolTip1.SetToolTip(this.buttonOr, resources.GetString("buttonOr.ToolTip"));
            this.buttonOr.UseVisualStyleBackColor = true;
            this.buttonOr.Click += new EventHandler(this.buttonOr_Click);
            resources.ApplyResources(this.treeViewConditions, "treeViewConditions");
            this.treeViewConditions.HideSelection = false;
            this.treeViewConditions.Name = "treeViewConditions";
            this.treeViewConditions.Nodes.AddRange(new TreeNode[] { (TreeNode)resources.GetObject("treeViewConditions.Nodes") });
            this.toolTip1.SetToolTip(this.treeViewConditions, resources.GetString("treeViewConditions.ToolTip"));
            this.treeViewConditions.AfterSelect += new TreeViewEventHandler(this.treeViewConditions_AfterSelect);
            resources.ApplyResources(this.pictureBoxArea, "pictureBoxArea");
            this.pictureBoxArea.Name = "pictureBoxArea";
            this.pictureBoxArea.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxArea, resources.GetString("pictureBoxArea.ToolTip"));
            resources.ApplyResources(this.pictureBoxConditions, "pictureBoxConditions");
            this.pictureBoxConditions.Name = "pictureBoxConditions";
            this.pictureBoxConditions.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxConditions, resources.GetString("pictureBoxConditions.ToolTip"));
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            this.toolTip1.SetToolTip(this.labelType, resources.GetString("labelType.ToolTip"));
            resources.ApplyResources(this.checkBoxDetection, "checkBoxDetection");
            this.checkBoxDetection.Name = "checkBoxDetection";
            this.toolTip1.SetToolTip(this.checkBoxDetection, resources.GetString("checkBoxDetection.ToolTip"));
            this.checkBoxDetection.UseVisualStyleBackColor = true;
            this.checkBoxDetection.CheckedChanged += new EventHandler(this.checkBoxDetection_CheckedChanged);
            resources.ApplyResources(this.checkBoxSplit, "checkBoxSplit");
            this.checkBoxSplit.Name = "checkBoxSplit";
            this.toolTip1.SetToolTip(this.checkBoxSplit, resources.GetString("checkBoxSplit.ToolTip"));
            this.checkBoxSplit.UseVisualStyleBackColor = true;
            this.checkBoxSplit.CheckedChanged += new EventHandler(this.checkBoxSplit_CheckedChanged);
            resources.ApplyResources(this.checkBoxSlid, "checkBoxSlid");
            this.checkBoxSlid.Name = "checkBoxSlid";
            this.toolTip1.SetToolTip(this.checkBoxSlid, resources.GetString("checkBoxSlid.ToolTip"));
            this.checkBoxSlid.UseVisualStyleBackColor = true;
            this.checkBoxSlid.CheckedChanged += new EventHandler(this.checkBoxSlid_CheckedChanged);
            resources.ApplyResources(this.radioButtonCond, "radioButtonCond");
            this.radioButtonCond.Name = "radioButtonCond";
            this.toolTip1.SetToolTip(this.radioButtonCond, resources.GetString("radioButtonCond.ToolTip"));
            this.radioButtonCond.UseVisualStyleBackColor = true;
            this.radioButtonCond.CheckedChanged += new EventHandler(this.radioButtonCond_CheckedChanged);
            resources.ApplyResources(this.radioButtonFix, "radioButtonFix");
            this.radioButtonFix.Checked = true;
            this.radioButtonFix.Name = "radioButtonFix";
            this.radioButtonFix.TabStop = true;
            this.toolTip1.SetToolTip(this.radioButtonFix, resources.GetString("radioButtonFix.ToolTip"));
            this.radioButtonFix.UseVisualStyleBackColor = true;
            this.radioButtonFix.CheckedChanged += new EventHandler(this.radioButtonFix_CheckedChanged);
            resources.ApplyResources(this.radioButtonArea, "radioButtonArea");
            this.radioButtonArea.Name = "radioButtonArea";
            this.toolTip1.SetToolTip(this.radioButtonArea, resources.GetString("radioButtonArea.ToolTip"));
            this.radioButtonArea.UseVisualStyleBackColor = true;
            this.radioButtonArea.CheckedChanged += new EventHandler(this.radioButtonArea_CheckedChanged);
            resources.ApplyResources(this.checkBoxSplitDocument, "checkBoxSplitDocument");
            this.checkBoxSplitDocument.Name = "checkBoxSplitDocument";
            this.toolTip1.SetToolTip(this.checkBoxSplitDocument, resources.GetString("checkBoxSplitDocument.ToolTip"));
            this.checkBoxSplitDocument.UseVisualStyleBackColor = true;
            this.checkBoxSplitDocument.CheckedChanged += new EventHandler(this.checkBoxSplitDocument_CheckedChanged);
            resources.ApplyResources(this.numericUpDownPages, "numericUpDownPages");
            this.numericUpDownPages.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPages.Name = "numericUpDownPages";
            this.toolTip1.SetToolTip(this.numericUpDownPages, resources.GetString("numericUpDownPages.ToolTip"));
            this.numericUpDownPages.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPages.ValueChanged += new EventHandler(this.numericUpDownPages_ValueChanged);
            resources.ApplyResources(this.comboBoxSplitArea, "comboBoxSplitArea");
            this.comboBoxSplitArea.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSplitArea.FormattingEnabled = true;
            this.comboBoxSplitArea.Name = "comboBoxSplitArea";
            this.comboBoxSplitArea.Sorted = true;
            this.toolTip1.SetToolTip(this.comboBoxSplitArea, resources.GetString("comboBoxSplitArea.ToolTip"));
            this.comboBoxSplitArea.SelectedIndexChanged += new EventHandler(this.comboBoxSplitArea_SelectedIndexChanged);
            resources.ApplyResources(this.checkBoxDelete, "checkBoxDelete");
            this.checkBoxDelete.Name = "checkBoxDelete";
            this.toolTip1.SetToolTip(this.checkBoxDelete, resources.GetString("checkBoxDelete.ToolTip"));
            this.checkBoxDelete.UseVisualStyleBackColor = true;
            this.checkBoxDelete.CheckedChanged += new EventHandler(this.checkBoxDelete_CheckedChanged);
            resources.ApplyResources(this.labelLayout, "labelLayout");
            this.labelLayout.Name = "labelLayout";
            this.toolTip1.SetToolTip(this.labelLayout, resources.GetString("labelLayout.ToolTip"));
            resources.ApplyResources(this.comboBoxLayouts, "comboBoxLayouts");
            this.comboBoxLayouts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLayouts.FormattingEnabled = true;
            this.comboBoxLayouts.Items.AddRange(new object[] { resources.GetString("comboBoxLayouts.Items") });
            this.comboBoxLayouts.Name = "comboBoxLayouts";
            this.comboBoxLayouts.Sorted = true;
            this.toolTip1.SetToolTip(this.comboBoxLayouts, resources.GetString("comboBoxLayouts.ToolTip"));
            this.comboBoxLayouts.SelectedIndexChanged += new EventHandler(this.comboBoxLayouts_SelectedIndexChanged);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.pictureBoxConditions);
            base.Controls.Add(this.pictureBoxArea);
            base.Controls.Add(this.comboBoxLayouts);
            base.Controls.Add(this.labelLayout);
            base.Controls.Add(this.checkBoxDelete);
            base.Controls.Add(this.radioButtonCond);
            base.Controls.Add(this.radioButtonFix);
            base.Controls.Add(this.radioButtonArea);
            base.Controls.Add(this.checkBoxSplitDocument);
            base.Controls.Add(this.numericUpDownPages);
            base.Controls.Add(this.comboBoxSplitArea);
            base.Controls.Add(this.checkBoxSlid);
            base.Controls.Add(this.checkBoxSplit);
            base.Controls.Add(this.checkBoxDetection);
            base.Controls.Add(this.labelType);
            base.Controls.Add(this.checkBoxWild);
            base.Controls.Add(this.comboBoxArea);
            base.Controls.Add(this.labelArea);
            base.Controls.Add(this.textBoxPages);
            base.Controls.Add(this.labelPages);
            base.Controls.Add(this.textBoxText);
            base.Controls.Add(this.labelText);
            base.Controls.Add(this.buttonCompact);
            base.Controls.Add(this.buttonDelete);
            base.Controls.Add(this.buttonCond);
            base.Controls.Add(this.buttonAnd);
            base.Controls.Add(this.buttonOr);
            base.Controls.Add(this.treeViewConditions);
            base.Name = "ConditionsEditor";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            ((ISupportInitialize)(this.pictureBoxArea)).EndInit();
            ((ISupportInitialize)(this.pictureBoxConditions)).EndInit();
            ((ISupportInitialize)(this.numericUpDownPages)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
