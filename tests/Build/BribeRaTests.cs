using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace renteBex.Tests.Build
{
    /// <summary>
    /// bribeRa.exe hands a captured PDF to the running client through bribera.dat and waits for bribera.rd.
    /// Under mono another process's name is the base name of its executable file (mono itself shows as
    /// "mono-sgen"), so the running client is played by a copy of /bin/sleep named renteBex.UI.
    /// </summary>
    public class BribeRaTests
    {
        static string HandOffDir
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "renteBex.NET"), Environment.UserName);
            }
        }

        static Process RunBribeRa(string arg)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(TestUtil.BinDir, "bribeRa.exe") + "\" \"" + arg + "\"");
            psi.UseShellExecute = false;
            return Process.Start(psi);
        }

        [Fact]
        public void HandsTheFileToTheRunningClientAndWaitsForItsAnswer()
        {
            string dir = TestUtil.NewTempDir();
            string fakeClient = Path.Combine(dir, "renteBex.UI");
            File.Copy("/bin/sleep", fakeClient);
            Process.Start("chmod", "+x \"" + fakeClient + "\"").WaitForExit();
            using (Process client = Process.Start(new ProcessStartInfo(fakeClient, "60") { UseShellExecute = false }))
            {
                try
                {
                    string dat = Path.Combine(HandOffDir, "bribera.dat");
                    string rd = Path.Combine(HandOffDir, "bribera.rd");
                    using (Process p = RunBribeRa("/tmp/captured.pdf"))
                    {
                        Assert.True(TestUtil.WaitFor(() => File.Exists(dat) && File.ReadAllText(dat) == "/tmp/captured.pdf", 20000));
                        Assert.False(p.HasExited); // it waits for the client's answer
                        File.WriteAllText(rd, "");
                        Assert.True(p.WaitForExit(20000));
                    }
                    Assert.False(File.Exists(dat));
                    Assert.False(File.Exists(rd));
                }
                finally { client.Kill(); }
            }
        }

        [Fact]
        public void ReturnsAtOnceWhenNoClientRuns()
        {
            string dat = Path.Combine(HandOffDir, "bribera.dat");
            if (File.Exists(dat)) File.Delete(dat);
            using (Process p = RunBribeRa("/tmp/none.pdf"))
            {
                Assert.True(p.WaitForExit(20000));
            }
            Assert.False(File.Exists(dat));
        }
    }
}
