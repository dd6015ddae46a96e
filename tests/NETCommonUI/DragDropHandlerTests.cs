/*
 * Checks that DragDropHandler turns on dropping for its control and raises Drop with only those
 * dropped paths that are files with an allowed extension.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NETCommon.UI.Utils;
using Xunit;

namespace renteBex.Tests.NETCommonUI
{
    public class DragDropHandlerTests
    {
        /// <summary>
        /// Calls the protected OnDragDrop with a file-drop DataObject, so a drop is simulated
        /// without a mouse or a drag loop.
        /// </summary>
        private class DropPanel : Panel
        {
            public void DropFiles(string[] files)
            {
                DataObject data = new DataObject(DataFormats.FileDrop, files);
                OnDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            }
        }

        [Fact]
        public void DropPassesOnlyFilesWithListedExtension()
        {
            string dir = TestUtil.NewTempDir();
            // The upper-case extension is still accepted, while the directory named c.pdf is left
            // out because it is not a file.
            string pdf = Path.Combine(dir, "a.PDF");
            string txt = Path.Combine(dir, "b.txt");
            string sub = Path.Combine(dir, "c.pdf");
            File.WriteAllText(pdf, "x");
            File.WriteAllText(txt, "x");
            Directory.CreateDirectory(sub);

            FormsThread.Run(delegate()
            {
                DropPanel panel = new DropPanel();
                DragDropHandler handler = new DragDropHandler(panel, new string[] { "pdf" });
                string[] got = null;
                int drops = 0;
                handler.Drop += delegate(object s, DragDropHandlerEventArgs e) { got = e.Files; drops++; };

                // The handler switches AllowDrop on for the panel it was given.
                Assert.True(panel.AllowDrop);
                panel.DropFiles(new string[] { pdf, txt, sub });
                Assert.Equal(new string[] { pdf }, got);

                // A drop with nothing acceptable raises no event.
                panel.DropFiles(new string[] { txt });
                Assert.Equal(1, drops);
            });
        }
    }
}
