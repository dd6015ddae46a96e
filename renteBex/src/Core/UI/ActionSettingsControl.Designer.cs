namespace renteBex.Core.UI
{
    partial class ActionSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionSettingsControl));
            this.treeActions = new System.Windows.Forms.TreeView();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.hdrTitle = new NETCommon.UI.Controls.GroupHeaderControl();
            this.groupHeaderControl1 = new NETCommon.UI.Controls.GroupHeaderControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnImport = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.panelCommands = new System.Windows.Forms.Panel();
            this.panelCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeActions
            // 
            this.treeActions.AccessibleDescription = null;
            this.treeActions.AccessibleName = null;
            resources.ApplyResources(this.treeActions, "treeActions");
            this.treeActions.BackgroundImage = null;
            this.treeActions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeActions.CheckBoxes = true;
            this.treeActions.Font = null;
            this.treeActions.FullRowSelect = true;
            this.treeActions.HideSelection = false;
            this.treeActions.Name = "treeActions";
            this.treeActions.ShowLines = false;
            this.treeActions.ShowPlusMinus = false;
            this.treeActions.ShowRootLines = false;
            this.toolTip1.SetToolTip(this.treeActions, resources.GetString("treeActions.ToolTip"));
            this.treeActions.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeActions_NodeMouseDoubleClick);
            this.treeActions.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeActions_AfterCheck);
            this.treeActions.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeActions_DrawNode);
            this.treeActions.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeActions_AfterLabelEdit);
            this.treeActions.DoubleClick += new System.EventHandler(this.treeActions_DoubleClick);
            this.treeActions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeActions_AfterSelect);
            this.treeActions.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeActions_KeyUp);
            // 
            // panelContainer
            // 
            this.panelContainer.AccessibleDescription = null;
            this.panelContainer.AccessibleName = null;
            resources.ApplyResources(this.panelContainer, "panelContainer");
            this.panelContainer.BackgroundImage = null;
            this.panelContainer.Font = null;
            this.panelContainer.Name = "panelContainer";
            this.toolTip1.SetToolTip(this.panelContainer, resources.GetString("panelContainer.ToolTip"));
            // 
            // hdrTitle
            // 
            this.hdrTitle.AccessibleDescription = null;
            this.hdrTitle.AccessibleName = null;
            resources.ApplyResources(this.hdrTitle, "hdrTitle");
            this.hdrTitle.BackgroundImage = null;
            this.hdrTitle.Name = "hdrTitle";
            this.toolTip1.SetToolTip(this.hdrTitle, resources.GetString("hdrTitle.ToolTip"));
            // 
            // groupHeaderControl1
            // 
            this.groupHeaderControl1.AccessibleDescription = null;
            this.groupHeaderControl1.AccessibleName = null;
            resources.ApplyResources(this.groupHeaderControl1, "groupHeaderControl1");
            this.groupHeaderControl1.BackgroundImage = null;
            this.groupHeaderControl1.Name = "groupHeaderControl1";
            this.toolTip1.SetToolTip(this.groupHeaderControl1, resources.GetString("groupHeaderControl1.ToolTip"));
            // 
            // btnImport
            // 
            this.btnImport.AccessibleDescription = null;
            this.btnImport.AccessibleName = null;
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.BackgroundImage = null;
            this.btnImport.Font = null;
            this.btnImport.Image = global::renteBex.Core.Properties.Resources.document_into;
            this.btnImport.Name = "btnImport";
            this.toolTip1.SetToolTip(this.btnImport, resources.GetString("btnImport.ToolTip"));
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleDescription = null;
            this.btnAdd.AccessibleName = null;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.BackgroundImage = null;
            this.btnAdd.Font = null;
            this.btnAdd.Image = global::renteBex.Core.Properties.Resources.add2;
            this.btnAdd.Name = "btnAdd";
            this.toolTip1.SetToolTip(this.btnAdd, resources.GetString("btnAdd.ToolTip"));
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.AccessibleDescription = null;
            this.btnMoveDown.AccessibleName = null;
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.BackgroundImage = null;
            this.btnMoveDown.Font = null;
            this.btnMoveDown.Image = global::renteBex.Core.Properties.Resources.arrow_down_blue;
            this.btnMoveDown.Name = "btnMoveDown";
            this.toolTip1.SetToolTip(this.btnMoveDown, resources.GetString("btnMoveDown.ToolTip"));
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.AccessibleDescription = null;
            this.btnRemove.AccessibleName = null;
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.BackgroundImage = null;
            this.btnRemove.Font = null;
            this.btnRemove.Image = global::renteBex.Core.Properties.Resources.delete2;
            this.btnRemove.Name = "btnRemove";
            this.toolTip1.SetToolTip(this.btnRemove, resources.GetString("btnRemove.ToolTip"));
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.AccessibleDescription = null;
            this.btnMoveUp.AccessibleName = null;
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.BackgroundImage = null;
            this.btnMoveUp.Font = null;
            this.btnMoveUp.Image = global::renteBex.Core.Properties.Resources.arrow_up_blue;
            this.btnMoveUp.Name = "btnMoveUp";
            this.toolTip1.SetToolTip(this.btnMoveUp, resources.GetString("btnMoveUp.ToolTip"));
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnExport
            // 
            this.btnExport.AccessibleDescription = null;
            this.btnExport.AccessibleName = null;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.BackgroundImage = null;
            this.btnExport.Font = null;
            this.btnExport.Image = global::renteBex.Core.Properties.Resources.document_out;
            this.btnExport.Name = "btnExport";
            this.toolTip1.SetToolTip(this.btnExport, resources.GetString("btnExport.ToolTip"));
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // panelCommands
            // 
            this.panelCommands.AccessibleDescription = null;
            this.panelCommands.AccessibleName = null;
            resources.ApplyResources(this.panelCommands, "panelCommands");
            this.panelCommands.BackgroundImage = null;
            this.panelCommands.Controls.Add(this.btnExport);
            this.panelCommands.Controls.Add(this.btnImport);
            this.panelCommands.Controls.Add(this.btnAdd);
            this.panelCommands.Controls.Add(this.btnMoveDown);
            this.panelCommands.Controls.Add(this.btnRemove);
            this.panelCommands.Controls.Add(this.btnMoveUp);
            this.panelCommands.Font = null;
            this.panelCommands.Name = "panelCommands";
            this.toolTip1.SetToolTip(this.panelCommands, resources.GetString("panelCommands.ToolTip"));
            // 
            // ActionSettingsControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.panelCommands);
            this.Controls.Add(this.groupHeaderControl1);
            this.Controls.Add(this.hdrTitle);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.treeActions);
            this.Name = "ActionSettingsControl";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.panelCommands.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView treeActions;
        private System.Windows.Forms.Panel panelContainer;
        private NETCommon.UI.Controls.GroupHeaderControl hdrTitle;
        private System.Windows.Forms.Button btnAdd;
        private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Panel panelCommands;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
    }
}
