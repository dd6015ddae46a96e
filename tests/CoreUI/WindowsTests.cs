/*
 * Opens the engine's windows on the forms thread through FormsThread.Run: the folder editor, the
 * settings window, the action list editor and the PDF viewer. The tests fill controls found by
 * name with Dialogs.Find and press buttons with PerformClick. For the modal boxes a click opens, a
 * Dialogs instance answers with Yes, No or OK and keeps their texts, so the number of boxes can be
 * checked. The class shares CoreFixture's collection because the forms read and change
 * Application.Current's folders and config. Assertions after Run check what the forms wrote back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using renteBex.Core;
using renteBex.Core.UI;
using renteBex.Tests.Core;
using renteBex.Tests.NETCommonUI;
using renteBex.UI;
using Xunit;
using Application = renteBex.Core.Application;

namespace renteBex.Tests.CoreUI
{
    /// <summary>
    /// The watched-folder editor, the settings window, the action list editor and the PDF viewer, driven
    /// through their controls as a user would.
    /// </summary>
    [Collection(CoreFixture.Name)]
    public class WindowsTests
    {
        /// <summary>
        /// Gives the watched, archive and error paths that make a new folder a duplicate.
        /// </summary>
        readonly CoreFixture fx;

        public WindowsTests(CoreFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public void FolderFormShowsBothFileTypesAndWritesTheEditsBack()
        {
            string root = TestUtil.NewTempDir();
            // A folder element that is never added to the engine's list.
            renteBexFolder folder = Application.Current.Folders.CreateElement();
            folder.Name = "Orders";
            folder.FolderPath = Directory.CreateDirectory(Path.Combine(root, "In")).FullName;
            folder.ArchiveFolder = Directory.CreateDirectory(Path.Combine(root, "Done")).FullName;
            folder.ErrorFolder = Directory.CreateDirectory(Path.Combine(root, "Failed")).FullName;
            // Both file types selected show up as index 2 of the combo box's three entries.
            folder.ProcessPdfFiles = folder.ProcessXmlFiles = true;
            folder.ProcessedAction = AfterFileProcessed.MoveToFolder;
            // the Security action changes the document after Metadata: OK asks first
            folder.Actions.Add(Application.Current.ActionManager.CreateInstanceOf("metadata"));
            folder.Actions.Add(Application.Current.ActionManager.CreateInstanceOf("security"));
            // Count before editing; the edit must not add the folder to the list.
            int folders = Application.Current.Folders.Count;

            FormsThread.Run(delegate
            {
                using (FolderForm form = new FolderForm(folder))
                {
                    form.Show();
                    System.Windows.Forms.Application.DoEvents();
                    ComboBox fileTypes = Dialogs.Find<ComboBox>(form, "cmbFileTypes");
                    Assert.Equal(2, fileTypes.SelectedIndex);
                    Assert.Equal(3, fileTypes.Items.Count);

                    // The padding spaces must be trimmed: after OK, the archive folder equals the
                    // error path exactly.
                    Dialogs.Find<TextBox>(form, "txtArchiveFolder").Text = "  " + folder.ErrorFolder + "  ";
                    // Index 0 is written back as AfterFileProcessed.Delete.
                    Dialogs.Find<ComboBox>(form, "cmbProcessAction").SelectedIndex = 0;
                    // Index 0 of the file types turns XML off and keeps PDF on.
                    fileTypes.SelectedIndex = 0;
                    // No keeps the dialog open and the folder as it was
                    using (Dialogs boxes = new Dialogs(box => Dialogs.Click(box, "No")))
                    {
                        // With Security after Metadata, OK raises exactly one question box.
                        Dialogs.Find<Button>(form, "btnOk").PerformClick();
                        Assert.Single(boxes.Texts);
                    }
                    // After No, the form has no result and none of the edits has reached the
                    // folder yet.
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    Assert.Equal(Path.Combine(root, "Done"), folder.ArchiveFolder);
                    Assert.Equal(AfterFileProcessed.MoveToFolder, folder.ProcessedAction);

                    // Yes lets OK close the form with DialogResult.OK.
                    using (Dialogs boxes = new Dialogs(box => Dialogs.Click(box, "Yes")))
                        Dialogs.Find<Button>(form, "btnOk").PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
            });

            // Read after Run returns: the trimmed path, Delete and PDF only were written back.
            Assert.Equal(Path.Combine(root, "Failed"), folder.ArchiveFolder);
            Assert.Equal(AfterFileProcessed.Delete, folder.ProcessedAction);
            Assert.True(folder.ProcessPdfFiles);
            Assert.False(folder.ProcessXmlFiles);
            // An edited folder that was not in the list is not added to it.
            Assert.Equal(folders, Application.Current.Folders.Count);
        }

        [Fact]
        public void NewFolderOnAWatchedPathIsRefused()
        {
            int folders = Application.Current.Folders.Count;
            FormsThread.Run(delegate
            {
                // Null opens the form for a new folder.
                using (FolderForm form = new FolderForm(null))
                {
                    form.Show();
                    System.Windows.Forms.Application.DoEvents();
                    // This path is already watched by the fixture's Invoices folder.
                    Dialogs.Find<TextBox>(form, "txtFolderPath").Text = fx.InFolder;
                    Dialogs.Find<TextBox>(form, "txtArchiveFolder").Text = fx.ArchiveFolder;
                    Dialogs.Find<TextBox>(form, "txtErrorFolder").Text = fx.ErrorFolder;

                    // The refusal is one box that is answered with OK.
                    using (Dialogs boxes = new Dialogs(box => Dialogs.Click(box, "OK")))
                    {
                        Dialogs.Find<Button>(form, "btnOk").PerformClick();
                        Assert.Single(boxes.Texts);
                    }
                    // The form stays open, and no folder is added.
                    Assert.Equal(DialogResult.None, form.DialogResult);
                }
            });
            Assert.Equal(folders, Application.Current.Folders.Count);
        }

        [Fact]
        public void SettingsNeedAnExistingStationeryFolderAndFallBackToPort25()
        {
            // The config is the shared singleton, so its old values are kept and restored in
            // finally.
            renteBexConfig config = Application.Current.Config;
            string server = config.SmtpServer;
            int port = config.SmtpPort;
            string log = config.LogFolder;
            string newLog = TestUtil.NewTempDir();
            try
            {
                FormsThread.Run(delegate
                {
                    using (GeneralSettingsForm form = new GeneralSettingsForm(true))
                    {
                        form.Show();
                        System.Windows.Forms.Application.DoEvents();
                        TextBox stat = Dialogs.Find<TextBox>(form, "txtStationeryFolder");
                        Assert.Equal(config.StationeryFolder, stat.Text);
                        Dialogs.Find<TextBox>(form, "txtSMTPServer").Text = "127.0.0.1";
                        // A non-numeric port is expected to become 25 after OK.
                        Dialogs.Find<TextBox>(form, "txtSMTPPort").Text = "abc";

                        // A missing stationery folder raises one box and saves nothing, so the
                        // SMTP server stays as it was.
                        stat.Text = Path.Combine(fx.Root, "NoSuchFolder");
                        using (Dialogs boxes = new Dialogs(box => Dialogs.Click(box, "OK")))
                        {
                            Dialogs.Find<Button>(form, "btnOK").PerformClick();
                            Assert.Single(boxes.Texts);
                        }
                        Assert.Equal(server, config.SmtpServer);

                        // With an existing folder, the same OK now succeeds and writes the form's
                        // values.
                        stat.Text = fx.StationeryFolder;
                        Dialogs.Find<TextBox>(form, "txtLogFolder").Text = newLog;
                        Dialogs.Find<Button>(form, "btnOK").PerformClick();
                        Assert.Equal(DialogResult.OK, form.DialogResult);
                    }
                });
                Assert.Equal("127.0.0.1", config.SmtpServer);
                Assert.Equal(25, config.SmtpPort);
                Assert.Equal(newLog, config.LogFolder);
                // The stationery list still holds the fixture's two entries.
                Assert.Equal(2, Application.Current.Stationeries.Count);
            }
            finally
            {
                config.SmtpServer = server;
                config.SmtpPort = port;
                config.LogFolder = log;
            }
        }

        [Fact]
        public void ActionListEditorLeavesOnlyTheAllowedEditsOn()
        {
            FormsThread.Run(delegate
            {
                // A fresh collection, so the reorder touches no shared action list.
                ActionCollection actions = new ActionCollection();
                actions.Add(Application.Current.ActionManager.CreateInstanceOf("security"));
                actions.Add(Application.Current.ActionManager.CreateInstanceOf("run"));
                // With these flags, add, remove and import are off and only reordering is on.
                using (ActionListEditorFrm frm = new ActionListEditorFrm(actions, false, true, false))
                {
                    frm.Show();
                    System.Windows.Forms.Application.DoEvents();
                    Assert.False(Dialogs.Find<Button>(frm, "btnAdd").Enabled);
                    Assert.False(Dialogs.Find<Button>(frm, "btnRemove").Enabled);
                    Assert.False(Dialogs.Find<Button>(frm, "btnImport").Enabled);
                    Assert.True(Dialogs.Find<Button>(frm, "btnMoveDown").Enabled);

                    // Reordering edits the list itself.
                    Dialogs.Find<Button>(frm, "btnMoveDown").PerformClick();
                    // The selected Security action moves below Run in the collection itself.
                    Assert.Equal(new[] { "Run", "Security" }, actions.Select(a => a.Name).ToArray());
                    // Remove stays off after the move.
                    Assert.False(Dialogs.Find<Button>(frm, "btnRemove").Enabled);
                }
            });
        }

        [Fact]
        public void ViewerPagesThroughTheDocumentWithinItsBounds()
        {
            // Three pages, so paging can reach both bounds.
            string pdf = TestPdf.Write(Path.Combine(TestUtil.NewTempDir(), "three.pdf"), "One", "Two", "Three");
            string notPdf = Path.Combine(TestUtil.NewTempDir(), "broken.pdf");
            File.WriteAllText(notPdf, "not a pdf");
            FormsThread.Run(delegate
            {
                PdfViewerControl viewer = new PdfViewerControl();
                viewer.Size = new System.Drawing.Size(600, 450);
                // FormsThread.Show hosts the control in a form that is disposed after the checks.
                using (Form form = FormsThread.Show(viewer))
                {
                    viewer.OpenDocument(pdf);
                    // The first status item carries the page text.
                    ToolStripStatusLabel status = (ToolStripStatusLabel)((StatusStrip)Dialogs.Find<StatusStrip>(viewer, "mainStatusBar")).Items[0];
                    Assert.Equal(pdf, viewer.GetCurrentPdf());
                    Assert.Equal("Page 1 of 3", status.Text);

                    viewer.GotoLastPage();
                    Assert.Equal("Page 3 of 3", status.Text);
                    // Going past the last page throws instead of staying on page 3.
                    Assert.Throws<ArgumentOutOfRangeException>(() => viewer.GotoNextPage());
                    viewer.GotoPrevPage();
                    Assert.Equal("Page 2 of 3", status.Text);

                    // A file that does not open leaves the viewer with no document.
                    Assert.ThrowsAny<Exception>(() => viewer.OpenDocument(notPdf));
                    // After the failed open, the current file and the status text are both empty.
                    Assert.Equal("", viewer.GetCurrentPdf());
                    Assert.Equal("", status.Text);
                }
            });
        }
    }
}
