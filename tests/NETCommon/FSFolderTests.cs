/*
 * Tests FSFolder watching a temporary folder with a queue on disk. Extension filters are expected
 * to match case-insensitively, also in subfolders, and a file is queued once while it lies there,
 * but again after being deleted and recreated. With subfolders off, files already present when
 * tracking starts are queued from the top folder only.
 */
using System.IO;
using NETCommon.FS;
using Xunit;

namespace renteBex.Tests.NETCommon
{
    public class FSFolderTests
    {
        // Set up as renteBexFolder.Start does.
        static FSFolder Start(string dir, bool subfolders, string filter)
        {
            FSFolder fs = new FSFolder();
            fs.MaxFilesToRead = 1000;
            fs.TrackingType = TrackingType.QueueOnDisk;
            fs.FolderPath = dir;
            fs.Subfolders = subfolders;
            fs.Filter = filter;
            fs.Queue = new FSFileQueue();
            // Started only after every setting and the queue are in place.
            fs.StartTracking();
            return fs;
        }

        [Fact]
        public void DroppedFilesMatchingTheFilterAreQueuedOnce()
        {
            string dir = TestUtil.NewTempDir();
            // The filter is a semicolon-separated list of extensions.
            FSFolder fs = Start(dir, true, "pdf;");
            try
            {
                Assert.Null(fs.Queue.Dequeue());
                Directory.CreateDirectory(Path.Combine(dir, "sub"));
                // Upper-case extension in a subfolder, expected to match "pdf"; b.txt is expected
                // to be ignored.
                string pdf = Path.Combine(dir, "sub", "a.PDF");
                File.WriteAllText(Path.Combine(dir, "b.txt"), "x");
                File.WriteAllText(pdf, "x");

                // Polls for up to 5000 ms, since tracking runs on its own schedule.
                Assert.True(TestUtil.WaitFor(() => fs.Queue.SafeCount == 1, 5000));
                Assert.Equal(pdf, fs.Queue.Dequeue().FilePath);
                // still lying there while it is processed: not queued again
                System.Threading.Thread.Sleep(1200);
                Assert.Equal(0, fs.Queue.SafeCount);

                // once processed (deleted), the same name dropped again is a new job
                File.Delete(pdf);
                // Leaves time for the deletion to be seen before the same name appears again.
                System.Threading.Thread.Sleep(1200);
                File.WriteAllText(pdf, "y");
                Assert.True(TestUtil.WaitFor(() => fs.Queue.SafeCount == 1, 5000));
            }
            finally
            {
                fs.StopTracking();
            }
        }

        [Fact]
        public void WithoutSubfoldersOnlyTheTopFolderIsRead()
        {
            string dir = TestUtil.NewTempDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "deep.pdf"), "x");
            File.WriteAllText(Path.Combine(dir, "top.xml"), "x");
            FSFolder fs = Start(dir, false, "pdf;xml;");
            try
            {
                // These files existed before StartTracking, so they are expected in the queue at
                // once, without waiting.
                Assert.Equal(Path.Combine(dir, "top.xml"), fs.Queue.Dequeue().FilePath);
                Assert.Null(fs.Queue.Dequeue());
            }
            finally
            {
                fs.StopTracking();
            }
        }
    }
}
