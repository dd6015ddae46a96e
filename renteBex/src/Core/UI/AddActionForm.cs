using System;
using System.Windows.Forms;
using renteBex.Actions;

namespace renteBex.Core.UI
{
    /// <summary>
    /// Lets the user pick one of the loaded action plug-ins; SelectedActionName holds its name once
    /// the dialog closes with OK. The stationery action and (while the list already has one) the
    /// ExtractVars action can be left out of the choice.
    /// </summary>
    public partial class AddActionForm : Form
    {
        public AddActionForm()
        {
            InitializeComponent();
            this.SelectedActionName = "";
            this.IgnoreStationeryAction = false;
            this.IgnoreVars = false;
        }

        public bool IgnoreStationeryAction { get; set; }

        public bool IgnoreVars { get; set; }

        public string SelectedActionName { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FillActions();
        }

        /// <summary>
        /// One row per plug-in the ActionManager loaded, in load order, without the left-out ones.
        /// </summary>
        internal void FillActions()
        {
            this.listActions.Items.Clear();
            foreach (IAction action in Application.Current.ActionManager.Actions)
            {
                if (this.IgnoreStationeryAction && action.Name.ToLower() == "stationery")
                    continue;
                if (this.IgnoreVars && action.Name.ToLower() == "ExtractVars".ToLower())
                    continue;
                ListViewItem item = new ListViewItem(string.IsNullOrEmpty(action.DisplayName) ? action.Name : action.DisplayName);
                item.SubItems.Add(action.Description);
                item.Tag = action.Name;
                this.listActions.Items.Add(item);
            }
            if (this.listActions.Items.Count > 0)
                this.listActions.Items[0].Selected = true;
            EnableOk();
        }

        private void EnableOk()
        {
            this.btnOk.Enabled = this.listActions.SelectedItems.Count > 0;
        }

        private void listActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableOk();
        }

        private void listActions_DoubleClick(object sender, EventArgs e)
        {
            if (this.listActions.SelectedItems.Count > 0)
                btnOk_Click(sender, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.listActions.SelectedItems.Count == 0)
                return;
            this.SelectedActionName = (string)this.listActions.SelectedItems[0].Tag;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
