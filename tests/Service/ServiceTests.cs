/*
 * Runs the service as a separate mono-service process and checks it only from outside: files
 * moving between watched, archive and error folders, counters read over remoting, process exit and
 * lines in the shared log. Each test builds a ServiceRun in a using block, so the process ends and
 * the previous config file comes back even when an assertion fails. Configure must come before
 * Start, because the service reads its config as it starts.
 */
using System;
using System.IO;
using System.Linq;
using PdfSharp.Pdf.IO;
using renteBex.Tests.Core;
using Xunit;

namespace renteBex.Tests.Service
{
    /// <summary>
    /// The service renteBex.SvcHost.exe as mono-service runs it, in its own process, driven only through its config
    /// file, its watched folders, its remoting status server and SIGTERM.
    /// </summary>
    public class ServiceTests
    {
        [Fact]
        public void DroppedPdfsAreProcessedArchivedAndCountedThroughRemoting()
        {
            using (ServiceRun svc = new ServiceRun())
            {
                // The script appends its first argument to ran.txt, then sleeps 1 s, so later
                // files wait in the queue while one is handled.
                string script = Path.Combine(svc.Root, "run.sh");
                string ran = Path.Combine(svc.Root, "ran.txt");
                File.WriteAllText(script, "echo \"$1\" >> \"" + ran + "\"\nsleep 1\n");
                // Two watched folders: Invoices runs the script and then encrypts each file;
                // Broken has a Security action with neither password. The command line is escaped
                // because it contains quotes.
                svc.Configure(
                    svc.Folder("Invoices",
                        "<action><type>run</type><enabled>true</enabled><file>/bin/sh</file><shellexec>false</shellexec>" +
                        "<commandline>" + ServiceRun.X("\"" + script + "\" \"%FILENAME%\"") + "</commandline>" +
                        "<wait>true</wait><interactive>false</interactive><timeout>20</timeout></action>" +
                        "<action><type>security</type><enabled>true</enabled><user-password>svc-pw</user-password>" +
                        "<owner-password>svc-owner</owner-password></action>") +
                    // Neither password: the Security action fails, the file goes to the error folder.
                    svc.Folder("Broken", "<action><type>security</type><enabled>true</enabled></action>"));
                svc.Start();

                string[] names = { "inv1", "inv2", "inv3" };
                foreach (string n in names)
                    Drop(svc, "Invoices", n);

                // While the first file's Run action waits, the others are counted in the queue.
                Assert.True(TestUtil.WaitFor(() => ServiceRun.Status().GetTotalFilesInQueue() >= 1, 20000));
                Drop(svc, "Broken", "bad");

                // The archive and error copies land in subfolders named after each watched folder.
                string archive = Path.Combine(svc.Root, "Archive", "Invoices");
                string error = Path.Combine(svc.Root, "Error", "Broken");
                // Waits up to 60 s for all three archived invoices and for the error log written
                // for the broken file.
                Assert.True(TestUtil.WaitFor(() => names.All(n => File.Exists(Path.Combine(archive, n + ".pdf")))
                    && File.Exists(Path.Combine(error, "bad.log")), 60000));
                Assert.True(TestUtil.WaitFor(() => ServiceRun.Status().GetTotalFilesInQueue() == 0, 10000));
                // Only the Broken file fails, so the error counter must be exactly 1.
                Assert.Equal(1, ServiceRun.Status().GetErrorsCount());

                // After processing, both watched folders must be empty.
                Assert.Empty(Directory.GetFiles(Path.Combine(svc.Root, "Invoices")));
                Assert.Empty(Directory.GetFiles(Path.Combine(svc.Root, "Broken")));
                // Sorted because the order of runs is not fixed; each line equals a name such as
                // "inv1", so %FILENAME% gives the base name without ".pdf".
                Assert.Equal(names, File.ReadAllLines(ran).OrderBy(s => s).ToArray());
                foreach (string n in names)
                {
                    string pdf = Path.Combine(archive, n + ".pdf");
                    // Opening without a password must fail and opening with the user password must
                    // succeed, which shows the Security action encrypted each archived file.
                    Assert.ThrowsAny<Exception>(() => PdfReader.Open(pdf, PdfDocumentOpenMode.Import).Dispose());
                    using (var doc = PdfReader.Open(pdf, "svc-pw", PdfDocumentOpenMode.Import))
                        Assert.Equal(1, doc.PageCount);
                }
                // The broken file itself is moved to the error folder beside its log.
                Assert.True(File.Exists(Path.Combine(error, "bad.pdf")));

                // The service writes the log the server console's "View log" opens.
                string pid = ";" + svc.Process.Id + ";";
                // Semicolons around the pid match the log's pid field exactly, so pid 12 does not
                // match a line from pid 123.
                string logFile = Log.FormatLogPath("renteBex.NET");
                Assert.True(TestUtil.WaitFor(() => ReadShared(logFile).Any(l => l.Contains(pid) && l.Contains("Error")), 5000));
                Assert.Contains(ReadShared(logFile), l => l.Contains(pid) && l.Contains("ProcessFile") && l.Contains("inv2.pdf"));
            }
        }

        [Fact]
        public void StopEndsTheProcessing()
        {
            using (ServiceRun svc = new ServiceRun())
            {
                svc.Configure(svc.Folder("Invoices",
                    "<action><type>security</type><enabled>true</enabled><user-password>svc-pw</user-password></action>"));
                svc.Start();
                string archive = Path.Combine(svc.Root, "Archive", "Invoices");
                Drop(svc, "Invoices", "before");
                // The service must be seen working before the stop, so the later check shows the
                // stop's effect.
                Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(archive, "before.pdf")), 30000));

                svc.Stop();
                Assert.True(svc.Process.WaitForExit(20000), "the service did not end on SIGTERM");
                // Once the process has ended, the remoting endpoint no longer answers.
                Assert.False(ServiceRun.Answers());

                string after = Drop(svc, "Invoices", "after");
                // The 4 s wait gives a still-running service time to react; the file must stay
                // where it was dropped.
                System.Threading.Thread.Sleep(4000);
                Assert.True(File.Exists(after));
                Assert.False(File.Exists(Path.Combine(archive, "after.pdf")));
            }
        }

        [Fact]
        public void StartThatCannotReadTheConfigurationFailsAndIsLogged()
        {
            using (ServiceRun svc = new ServiceRun())
            {
                // A folder with no actions; the failure comes from the stationery setting alone.
                svc.Configure(svc.Folder("Invoices", ""));
                // the stationery folder named in the config is a file
                string stationeries = Path.Combine(svc.Root, "Stationeries");
                // The stationery folder is replaced by a file of the same name.
                Directory.Delete(stationeries);
                File.WriteAllText(stationeries, "");

                // Start throws because the process exits before remoting answers; the log must
                // then hold the service's start error.
                Assert.Throws<InvalidOperationException>(() => svc.Start());
                Assert.True(svc.Process.HasExited);
                string pid = ";" + svc.Process.Id + ";";
                Assert.True(TestUtil.WaitFor(() => ReadShared(Log.FormatLogPath("renteBex.NET")).Any(l => l.Contains(pid) && l.Contains("Error;Service start")), 5000));
            }
        }

        /// <summary>Writes a one-page PDF beside the folder and moves it in, so the service never sees half a file.</summary>
        static string Drop(ServiceRun svc, string folder, string name)
        {
            // The temp name ends in .tmp and lies outside the watched folder, so only the final
            // move makes the file visible.
            string tmp = TestPdf.Write(Path.Combine(svc.Root, name + ".tmp"), name);
            string path = Path.Combine(svc.Root, folder, name + ".pdf");
            File.Move(tmp, path);
            return path;
        }

        static string[] ReadShared(string path)
        {
            // FileShare.ReadWrite lets the read succeed while the service keeps the log open for
            // writing. Splitting on '\n' leaves any '\r', which the Contains checks ignore.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader r = new StreamReader(fs))
                return r.ReadToEnd().Split('\n');
        }
    }
}
