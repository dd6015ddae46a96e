using System;
using System.Windows.Forms;

namespace renteBex.Core.UI
{
    /// <summary>
    /// Edits an action list in place (the client's actions, a batch's actions) through an
    /// ActionSettingsControl; what the user may change comes from the config or the batch settings.
    /// </summary>
    public partial class ActionListEditorFrm : Form
    {
        private readonly ActionCollection actions;

        public ActionListEditorFrm(ActionCollection actions, bool allowAddRemove, bool allowChangeOrder, bool allowImport)
        {
            InitializeComponent();
            this.actions = actions;

            // The list is shown as it is, never replaced by the default actions.
            this.actionSettingsControl1.LoadDefaultActions = false;
            this.actionSettingsControl1.ExclusiveAct = Application.Current.Config.ExclusiveAct;
            this.actionSettingsControl1.Actions = actions;
            this.actionSettingsControl1.DisableEditing(allowAddRemove, allowChangeOrder, allowImport);
        }

        public bool IgnoreStationeryAction
        {
            get { return this.actionSettingsControl1.IgnoreStationeryAction; }
            set { this.actionSettingsControl1.IgnoreStationeryAction = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // An action may refuse the save (e.g. incomplete settings): the editor stays open.
            if (!this.actionSettingsControl1.NotifySave())
                return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The list outlives the editor: it stops feeding the closed editor's tree.
            this.actions.TreeView = null;
            base.OnFormClosed(e);
        }
    }
}
