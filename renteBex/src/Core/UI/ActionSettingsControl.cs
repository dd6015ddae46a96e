/*
 * Edits an ordered list of actions shown as a checkable tree, with a panel showing the selected
 * action's own settings control. Assigning Actions rebuilds the tree, and the collection is handed
 * the same tree view. The add, remove, move and import handlers change only the collection, then
 * select tree nodes by index, so the tree's order is expected to match the collection's.
 * EnableActionButtons must run after every change to selection or count, because the up and down
 * handlers depend on it to rule out out-of-range moves. In exclusive mode at most one action stays
 * checked and enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using renteBex.Actions;

using renteBex.Core.Properties; 

namespace renteBex.Core.UI
{
    public partial class ActionSettingsControl : UserControl
    {
        /// <summary>
        /// When true, checking one action unchecks and disables the others in the same level.
        /// </summary>
        bool exclusiveAct;
        /// <summary>
        /// Backing collection; starts empty at runtime and is replaced by the Actions setter.
        /// </summary>
        ActionCollection actions;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public ActionCollection Actions
        {
            get { return actions; }
            set
            {
                if (value == null) throw new ArgumentNullException();

                // Publishes the current variable names in AppDomain data before any node is built.
                System.AppDomain.CurrentDomain.SetData("ExtrVar.Names", Application.Current.GetVariableNames());

                this.treeActions.Nodes.Clear();

                this.actions = value;
                this.actions.TreeView = this.treeActions;

                foreach (IAction act in this.actions)
                {
                    this.treeActions.Nodes.Add(new ActionNode(act));
                }

                if (this.treeActions.Nodes.Count > 0)
                    this.treeActions.SelectedNode = this.treeActions.Nodes[0];
                this.EnableActionButtons();

                // Keeps only the first checked node. For checked states [no, yes, yes], the second
                // stays checked and the third is unchecked and disabled. If no node was checked,
                // the first is checked, which raises AfterCheck and enables its action.
                if (exclusiveAct)
                {
                    bool bSelected = false;
                    foreach (ActionNode node in this.treeActions.Nodes)
                    {
                        if (node.Checked && !bSelected)
                            bSelected = true;
                        else
                        {
                            node.Checked = false;
                            node.Action.Enabled = false;
                        }
                    }
                    if (this.treeActions.Nodes.Count > 0 && !bSelected)
                    {
                        ActionNode nd = this.treeActions.Nodes[0] as ActionNode;
                        nd.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// These flags are applied by EnableActionButtons, which overrides any direct change to the
        /// buttons' Enabled state.
        /// </summary>
        private bool allowAddRemove = true;
        private bool allowChangeOrder = true;
        private bool allowImport = true;
                
        

        public ActionSettingsControl()
            : base()
        {
            InitializeComponent();
            this.LoadDefaultActions = true;
            this.treeActions.LabelEdit = true;
            try
            {
                if (!this.DesignMode)
                {
                    // Exceptions while building the default collection are swallowed, leaving
                    // actions possibly null.
                    this.actions = new ActionCollection(true);
                    this.actions.TreeView = treeActions;

                    this.EnableActionButtons();
                }
            }
            catch
            {
            }
              
            this.IgnoreStationeryAction = false;
            treeActions.FullRowSelect = true; 
        }

        /// <summary>
        /// Passed on to the add dialog each time it opens.
        /// </summary>
        public bool IgnoreStationeryAction { get; set; }
        /// <summary>
        /// When true, OnLoad replaces any assigned actions with the defaults.
        /// </summary>
        public bool LoadDefaultActions { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!this.DesignMode && this.LoadDefaultActions)
            {
                this.ResetActions();
            }
        }

        private void ResetActions()
        {
            // Indexes the first node, so the reset must leave at least one action in the tree.
            this.Actions.ResetActions();
            this.treeActions.SelectedNode = this.treeActions.Nodes[0];
            this.EnableActionButtons();
        }

        private void ProcessSelection(ActionNode selectedNode)
        {
            IAction act = selectedNode.Action;

            if (act != null)
            {
                // The case-insensitive "autoprint" action has its settings control's public
                // RefreshPrinters method called through reflection, so the printer list is current
                // each time it is shown.
                if (act.Name.ToLower() == "autoprint")
                    act.FullUI.GetType().InvokeMember("RefreshPrinters", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null, act.FullUI, null);
            }

            // Title is the display name, or the name if it is empty, followed by the description
            // in parentheses. Name "Print" with description "to PDF" gives "Print(to PDF)".
            string title = act.Name;
            if (!string.IsNullOrEmpty(act.DisplayName))
            {
                title = act.DisplayName;
            }

            Control ctl = act.FullUI;
            if (!string.IsNullOrEmpty(act.Description))
            {
                title = title + "(" + act.Description + ")";
            }

            this.hdrTitle.Text = title;

            // The panel holds at most one settings control; the previous one is removed before the
            // new one is docked.
            if (this.panelContainer.Controls.Count > 0)
            {
                this.panelContainer.Controls.RemoveAt(0);
            }

            if (ctl != null)
            {                
                ctl.Dock = DockStyle.Fill;
                this.panelContainer.Controls.Add(ctl);
            }
        }

        private void treeActions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ActionNode node = e.Node as ActionNode;

            if (node != null)
            {
                ProcessSelection(node);
            }
            else
            {
                // A node that is not an ActionNode clears both the panel and the title.
                if (this.panelContainer.Controls.Count > 0)
                {
                    this.panelContainer.Controls.RemoveAt(0);
                }
                this.hdrTitle.Text = "";
            }
            this.EnableActionButtons();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddActionForm frm = new AddActionForm();


            frm.IgnoreStationeryAction = IgnoreStationeryAction;

            // The dialog is told to leave out variable actions if an "ExtractVars" action
            // (case-insensitive) is already present.
            foreach (renteBex.Core.UI.ActionNode node in this.treeActions.Nodes)
            {
                if (node.Action.Name.ToLower() == "ExtractVars".ToLower())
                {
                    frm.IgnoreVars = true;
                    break;
                }
            }

            if (frm.ShowDialog() == DialogResult.OK)
            {
                IAction act = Application.Current.ActionManager.CreateInstanceOf(frm.SelectedActionName);
                
                // Client features are disabled before the new action joins the collection.
                act.DisableClientFeatures();

                this.Actions.Add(act);
                // Selects the last node, where the added action is expected to appear.
                this.treeActions.SelectedNode = this.treeActions.Nodes[this.treeActions.Nodes.Count - 1];
                this.EnableActionButtons();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            ActionNode nd = this.treeActions.SelectedNode as ActionNode;

            if (nd == null) return;

            // The "ExtractVars" action can never be removed; a message is shown instead.
            if (nd.Action.Name.ToLower() == "ExtractVars".ToLower())
            {
                NETCommon.UI.Utils.AppMessageBox.DisplayMessage(Resources.strCannotDeleteAction);
                return;
            }

            if (NETCommon.UI.Utils.AppMessageBox.AskYesNo(Resources.strAskRemoveAction) != DialogResult.Yes) return;

            this.Actions.Remove(nd.Action);

            // With no actions left, no AfterSelect may clear the panel, so it is cleared here.
            if (this.Actions.Count == 0)
            {
                if (this.panelContainer.Controls.Count > 0)
                {
                    this.panelContainer.Controls.RemoveAt(0);
                }
                this.hdrTitle.Text = "";
            }

            this.EnableActionButtons();
        }

        /// <summary>
        /// Recomputes every button from the selection and node count. With three nodes, selecting
        /// index 0 enables down only and index 2 enables up only; no selection disables remove, up
        /// and down.
        /// </summary>
        private void EnableActionButtons()
        {
            int cnt = this.treeActions.Nodes.Count;
            bool b = cnt > 0;

            ActionNode nd = this.treeActions.SelectedNode as ActionNode;

            bool bSel = (nd == null) ? false : b;

            this.btnAdd.Enabled = this.allowAddRemove;
            this.btnRemove.Enabled = bSel && this.allowAddRemove;
            this.btnMoveUp.Enabled = bSel && nd.Index > 0 && allowChangeOrder;
            this.btnMoveDown.Enabled = bSel && nd.Index < this.treeActions.Nodes.Count - 1 && allowChangeOrder;

            this.btnImport.Enabled = allowImport;
        }

        /// <summary>
        /// Runs only while EnableActionButtons allows it, which guarantees a selected node at index
        /// 1 or more.
        /// </summary>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            ActionNode nd = this.treeActions.SelectedNode as ActionNode;

            // For index 2 the action is removed, inserted at 1, and node 1 is selected.
            int previndex = nd.Index;
            this.Actions.RemoveAt(previndex);
            
            this.Actions.Insert(previndex - 1, nd.Action);
            
            this.treeActions.SelectedNode = this.treeActions.Nodes[previndex - 1];
            this.EnableActionButtons();
        }

        /// <summary>
        /// Runs only while EnableActionButtons allows it, which guarantees a selected node that is
        /// not last.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            ActionNode nd = this.treeActions.SelectedNode as ActionNode;

            int previndex = nd.Index;
            // Inserts the copy before removing the original, so the target is index + 2. For
            // [A,B,C] with B at 1: inserting at 3 gives [A,B,C,B], node 3 is selected, and
            // removing index 1 leaves [A,C,B].
            this.Actions.Insert(previndex + 2, nd.Action);
            
            this.treeActions.SelectedNode = this.treeActions.Nodes[previndex + 2];
            this.Actions.RemoveAt(previndex);

            this.EnableActionButtons();
        }

        /// <summary>
        /// Set while AfterCheck is running, because changing Checked inside the handler raises
        /// AfterCheck again.
        /// </summary>
        bool isChecking = false;
        private void treeActions_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (this.isChecking) return;

            this.isChecking = true;

            try
            {
                ActionNode sel = e.Node as ActionNode;
                // The check box state is copied straight to the action's Enabled flag.
                sel.Action.Enabled = sel.Checked;

                if (exclusiveAct && sel.Checked)
                {
                    TreeNodeCollection nodes;
                    // Only siblings at the selected node's level are affected: root nodes or the
                    // parent's children.
                    if (e.Node.Parent == null) nodes = this.treeActions.Nodes; else nodes = e.Node.Parent.Nodes;
                    foreach (ActionNode node in nodes)
                    {
                        if (node != sel)
                        {
                            node.Checked = false;
                            node.Action.Enabled = false;
                        }
                        else
                        {
                            node.Checked = true;
                            node.Action.Enabled = true;
                        }
                    }
                }
            }
            finally
            {
                this.isChecking = false;
            }
        }

        private void treeActions_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Brush brush = SystemBrushes.WindowText;
            // Only a state of exactly Selected uses the highlight brush; combined state flags keep
            // the default text brush.
            switch (e.State)
            {
                case TreeNodeStates.Selected:
                    brush = SystemBrushes.HighlightText;
                    break;
            }
            // An unfocused tree draws its selected node in normal text color.
            if (!this.treeActions.Focused && e.State == TreeNodeStates.Selected) brush = SystemBrushes.WindowText;

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;

            // Text is indented 5 pixels and centered vertically in the node bounds.
            Rectangle rect = new Rectangle(e.Bounds.Left + 5, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);

            e.Graphics.DrawString(e.Node.Text, treeActions.Font, brush, rect, sf);
        }

        /// <summary>
        /// Stores the flags and sets the buttons directly, so remove stays enabled without a
        /// selection until EnableActionButtons next runs.
        /// </summary>
        public void DisableEditing(bool allowAddRemove, bool allowChangeOrder, bool allowImport)
        {
            this.allowAddRemove = allowAddRemove;
            this.allowChangeOrder = allowChangeOrder;
            this.allowImport = allowImport;

            this.btnAdd.Enabled = allowAddRemove;
            this.btnRemove.Enabled = allowAddRemove;
            this.btnImport.Enabled = allowImport;
            this.btnMoveDown.Enabled = allowChangeOrder;
            this.btnMoveUp.Enabled = allowChangeOrder;

            Size sz = this.treeActions.Size;
            // Works out to the client height: a tree 200 high in a control 300 high becomes 300
            // high.
            sz.Height = sz.Height + (this.ClientRectangle.Height - sz.Height);
            this.treeActions.Size = sz;
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            string fname = NETCommon.UI.Utils.FileFolderSelection.GetOpenFileName("XML |*.xml");

            if (String.IsNullOrEmpty(fname)) return;

            // Answering Yes replaces the current actions; any other answer passes false to
            // LoadFromFile.
            bool bClear = NETCommon.UI.Utils.AppMessageBox.AskYesNo(Resources.strAskReplaceActions) == DialogResult.Yes;
            this.Actions.LoadFromFile(fname, bClear);

        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string fname = NETCommon.UI.Utils.FileFolderSelection.GetSaveFileName("XML |*.xml");

            // A cancelled dialog returns an empty name, and nothing is saved.
            if (String.IsNullOrEmpty(fname)) return;

            this.Actions.SaveToFile(fname);
        }


        private void treeActions_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A cancelled edit or an empty or null label leaves the display name unchanged.
            if (e.CancelEdit) return;
            if (String.IsNullOrEmpty(e.Label)) return;

            ActionNode nd = e.Node as ActionNode;
            if (nd == null) return;


            nd.Action.DisplayName = e.Label;
        }

        private void treeActions_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 starts renaming the selected node, as double-clicking a node does.
            if (e.KeyCode == Keys.F2 && this.treeActions.SelectedNode != null)
            {
                this.treeActions.SelectedNode.BeginEdit();
            }
        }

        private void treeActions_DoubleClick(object sender, EventArgs e)
        {
            
        }

        private void treeActions_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null) e.Node.BeginEdit();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public bool ExclusiveAct
        {
            get { return exclusiveAct; }
            // Setting this does not reapply exclusivity to current nodes; it takes effect on the
            // next Actions assignment or check.
            set { exclusiveAct = value; }
        }

        /// <summary>
        /// Asks each action that implements IAction2 to confirm saving, stopping at the first
        /// refusal. Other actions are skipped, and an empty collection returns true.
        /// </summary>
        public bool NotifySave()
        {
            foreach (IAction act in this.actions)
            {
                IAction2 act2 = act as IAction2;
                if (act2 != null)
                {
                    if (!act2.NotifySave())
                        return false;
                }
            }
            return true;
        }
    }
}
