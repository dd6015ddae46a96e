/*
 * Edits one of the two e-mail body strings in a shared ConfigParams object inside an HtmlEmailBody
 * editor, with the constructor flag choosing which string. When the editor raises a save event,
 * SaveBody writes the text back into ConfigParams. When it raises a close event, the handler sets
 * DialogResult, which closes the modal form and runs FormClosing, where AskSave prompts if edits
 * are unsaved. The editor's Load handler clears the dirty flag and applies isMaximized, and every
 * Resize writes the current window state back into isMaximized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace MivoVik
{
    /// <summary>
    /// Dialog that edits either the HTML or the plain-text body held in ConfigParams. Changes are
    /// written back only by SaveBody.
    /// </summary>
    class EMailBodyEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used as the caption of the save prompt in AskSave, so it stays empty unless the caller
        /// sets it before showing the form.
        /// </summary>
        public String appTitle = "";
        public String appVersion = "";
        /// <summary>
        /// SaveBody writes straight into this caller-owned object, so the caller sees saved text
        /// without any return value.
        /// </summary>
        private ConfigParams emailParams;
        /// <summary>
        /// SaveBody reads this flag to pick the target field, so changing it after construction
        /// would save into a different field than the one that was loaded.
        /// </summary>
        public bool bForHtml;
        /// <summary>
        /// htmlBody_Load reads this once, and BodyEdit_Resize rewrites it on every resize.
        /// </summary>
        public bool isMaximized;
        #region Designer Generated Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPerc;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTime;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWS;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUser;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAttName;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAttCount;
        /// <summary>
        /// The IsDirty and IsSaved flags of this editor control whether SaveBody writes anything
        /// and whether AskSave prompts.
        /// </summary>
        private HtmlEmailBody htmlBody;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EMailBodyEdit));
            this.contextMenuStripPerc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemDate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWS = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttCount = new System.Windows.Forms.ToolStripMenuItem();
            this.htmlBody = new HtmlEmailBody();
            this.contextMenuStripPerc.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripPerc
            // 
            this.contextMenuStripPerc.AccessibleDescription = null;
            this.contextMenuStripPerc.AccessibleName = null;
            resources.ApplyResources(this.contextMenuStripPerc, "contextMenuStripPerc");
            this.contextMenuStripPerc.BackgroundImage = null;
            this.contextMenuStripPerc.Font = null;
            this.contextMenuStripPerc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDate,
            this.toolStripMenuItemTime,
            this.toolStripMenuItemWS,
            this.toolStripMenuItemUser,
            this.toolStripMenuItemAttName,
            this.toolStripMenuItemAttCount});
            this.contextMenuStripPerc.Name = "contextMenuStripPerc";
            // 
            // toolStripMenuItemDate
            // 
            this.toolStripMenuItemDate.AccessibleDescription = null;
            this.toolStripMenuItemDate.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemDate, "toolStripMenuItemDate");
            this.toolStripMenuItemDate.BackgroundImage = null;
            this.toolStripMenuItemDate.Name = "toolStripMenuItemDate";
            this.toolStripMenuItemDate.ShortcutKeyDisplayString = null;
            // 
            // toolStripMenuItemTime
            // 
            this.toolStripMenuItemTime.AccessibleDescription = null;
            this.toolStripMenuItemTime.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemTime, "toolStripMenuItemTime");
            this.toolStripMenuItemTime.BackgroundImage = null;
            this.toolStripMenuItemTime.Name = "toolStripMenuItemTime";
            this.toolStripMenuItemTime.ShortcutKeyDisplayString = null;
            // 
            // toolStripMenuItemWS
            // 
            this.toolStripMenuItemWS.AccessibleDescription = null;
            this.toolStripMenuItemWS.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemWS, "toolStripMenuItemWS");
            this.toolStripMenuItemWS.BackgroundImage = null;
            this.toolStripMenuItemWS.Name = "toolStripMenuItemWS";
            this.toolStripMenuItemWS.ShortcutKeyDisplayString = null;
            // 
            // toolStripMenuItemUser
            // 
            this.toolStripMenuItemUser.AccessibleDescription = null;
            this.toolStripMenuItemUser.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemUser, "toolStripMenuItemUser");
            this.toolStripMenuItemUser.BackgroundImage = null;
            this.toolStripMenuItemUser.Name = "toolStripMenuItemUser";
            this.toolStripMenuItemUser.ShortcutKeyDisplayString = null;
            // 
            // toolStripMenuItemAttName
            // 
            this.toolStripMenuItemAttName.AccessibleDescription = null;
            this.toolStripMenuItemAttName.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemAttName, "toolStripMenuItemAttName");
            this.toolStripMenuItemAttName.BackgroundImage = null;
            this.toolStripMenuItemAttName.Name = "toolStripMenuItemAttName";
            this.toolStripMenuItemAttName.ShortcutKeyDisplayString = null;
            // 
            // toolStripMenuItemAttCount
            // 
            this.toolStripMenuItemAttCount.AccessibleDescription = null;
            this.toolStripMenuItemAttCount.AccessibleName = null;
            resources.ApplyResources(this.toolStripMenuItemAttCount, "toolStripMenuItemAttCount");
            this.toolStripMenuItemAttCount.BackgroundImage = null;
            this.toolStripMenuItemAttCount.Name = "toolStripMenuItemAttCount";
            this.toolStripMenuItemAttCount.ShortcutKeyDisplayString = null;
            
            // 
            // htmlBody
            // 
            this.htmlBody.AccessibleDescription = null;
            this.htmlBody.AccessibleName = null;
            resources.ApplyResources(this.htmlBody, "htmlBody");
            this.htmlBody.BackgroundImage = null;
            this.htmlBody.Font = null;
            this.htmlBody.IsDirty = true;
            this.htmlBody.Name = "htmlBody";
            this.htmlBody.PathImages = "C:\\Users\\jdoe\\AppData\\Local\\Temp\\";
            this.htmlBody.ShowClose = true;
            this.htmlBody.ShowSave = true;
            this.htmlBody.ShowTemplates = true;
            this.htmlBody.Load += new System.EventHandler(this.htmlBody_Load);
            this.htmlBody.HtmlBodyEvent += new HtmlEmailBody.HtmlBodyEventHandler(this.htmlBody_HtmlBodyEvent);
            this.htmlBody.Enter += new System.EventHandler(this.htmlBody_Enter);
            //
            // BodyEdit
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.htmlBody);
            this.Font = null;
 
            this.MinimizeBox = false;
            this.Name = "BodyEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.BodyEdit_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BodyEdit_Paint);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BodyEdit_FormClosing);
            this.Resize += new System.EventHandler(this.BodyEdit_Resize);
            this.contextMenuStripPerc.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    #region Constructor
        /// <summary>
        /// bForHtml picks both the editor format and which ConfigParams field is loaded and later
        /// saved.
        /// </summary>
        public EMailBodyEdit(ConfigParams emailParams , Boolean bForHtml)
        {
            // InitializeComponent creates htmlBody, so it has to run before the lines below set
            // its format and text.
            this.InitializeComponent();
            this.emailParams = emailParams;
            htmlBody.BodyFormat = (bForHtml ? HtmlEmailBody.bodyTextFormat.html : HtmlEmailBody.bodyTextFormat.plain);
            // The source field is chosen the same way SaveBody chooses the target. For example,
            // false loads bodyText, and a later save writes back to bodyText.
            htmlBody.BodyText = (bForHtml ? emailParams.bodyHtml : emailParams.bodyText);
            this.bForHtml = bForHtml;
            // Only plain mode replaces the title; HTML mode keeps the title applied from
            // resources.
            if (bForHtml == false)
                this.Text = "E-Mail Body Plain Text Editor";
        }
    #endregion Constructor
        #region Painting
        /// <summary>
        /// this is the back ground painting method
        /// it paints the background in a designated color
        /// </summary>
        private void BodyEdit_Paint(object sender, PaintEventArgs e)
        {
            // LinearGradientBrush throws for an empty rectangle, which happens when the window is
            // minimized.
            if (this.ClientRectangle.Width > 0 && this.ClientRectangle.Height > 0)
            {
                // ForwardDiagonal runs the blend from white at the top-left corner to BackColor at
                // the bottom-right.
                LinearGradientBrush b = new LinearGradientBrush(ClientRectangle, Color.White, BackColor,
                    LinearGradientMode.ForwardDiagonal);

                e.Graphics.FillRectangle(b, ClientRectangle);
            }
        }
        #endregion Painting
        #region Event Handlers

        private void BodyEdit_Load(object sender, EventArgs e)
        {
            
            BringToFront();
        }

        /// <summary>
        /// Does nothing unless the editor reports unsaved changes. After writing, it marks the
        /// editor saved.
        /// </summary>
        private void SaveBody()
        {
            // With no edits, a save event leaves ConfigParams untouched.
            if (htmlBody.IsDirty == false)
                return;
            if ( bForHtml )
                emailParams.bodyHtml = htmlBody.BodyText;
            else
                emailParams.bodyText = htmlBody.BodyText;
            htmlBody.IsSaved = true;
        }

        /// <summary>
        /// Returns Cancel only when the user cancels. Saving or discarding both return Yes, so the
        /// caller goes on closing.
        /// </summary>
        private DialogResult AskSave()
        {
            if (htmlBody.IsDirty)
            {
                // Yes is the default button, so pressing Enter saves.
                DialogResult res = MessageBox.Show(ResourceEMailCtrl.ModifiedTemplate, appTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (res == System.Windows.Forms.DialogResult.Cancel)
                    return DialogResult.Cancel;
                if (res == System.Windows.Forms.DialogResult.Yes)
                {
                    SaveBody();
                    htmlBody.IsSaved = true;
                    return System.Windows.Forms.DialogResult.Yes;
                }
                else if (res == System.Windows.Forms.DialogResult.No)
                {
                    // Marks the editor saved even though nothing is written, so the discarded
                    // edits are not asked about again.
                    htmlBody.IsSaved = true;
                    return DialogResult.Yes;
                }
                else
                    return DialogResult.Yes;

            }
            // When nothing is dirty, the form closes without any prompt.
            return DialogResult.Yes;
        }
 

        /// <summary>
        /// Runs for every close, including the one triggered by the editor's close event via
        /// DialogResult.
        /// </summary>
        private void BodyEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only Cancel keeps the form open; any other answer lets the close continue with the
            // DialogResult already set.
            if (AskSave() == DialogResult.Cancel)
                e.Cancel = true;
        }

        /// <summary>
        /// Only the save and close event types are handled, and any other type is ignored.
        /// </summary>
        private void htmlBody_HtmlBodyEvent(System.Object sender, HtmlBodyEventArgs args)
        {
            // A save writes the text but leaves the form open and DialogResult unchanged.
            if (args.Type == HtmlBodyEventArgs.EventType.save)
            {
                SaveBody();
            }
            // Setting DialogResult on a modal form closes it, which raises FormClosing and the
            // save prompt.
            if (args.Type == HtmlBodyEventArgs.EventType.close)
                DialogResult = DialogResult.OK;
        }

        private void htmlBody_Load(object sender, EventArgs e)
        {
            // Clears the dirty flag set in InitializeComponent, so loading the initial text does
            // not count as an edit.
            this.htmlBody.IsDirty = false;
            // Applies the maximized state a caller set on isMaximized before showing the form.
            if (this.isMaximized )
                this.WindowState = FormWindowState.Maximized;
            else
                this.WindowState = FormWindowState.Normal;
        }

 
        #endregion Event Handlers


        private void htmlBody_Enter(object sender, EventArgs e)
        {
           
        }

        private void BodyEdit_Resize(object sender, EventArgs e)
        {
            // Records the current state on every resize so the caller can reuse it the next time
            // the dialog opens.
            string sState = this.WindowState.ToString();
            // "Minimized" and "Normal" both lack "Maxim", so minimizing a maximized dialog sets
            // the flag to false.
            if (sState.Contains("Maxim"))
                isMaximized = true;
            else
                isMaximized = false;
        }
    }
}
