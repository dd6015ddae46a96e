using System.Diagnostics;
using System.IO;
using renteBex.Client.Notify;
using Xunit;

namespace renteBex.Tests.Build
{
    /// <summary>
    /// Under mono named events are seen inside one process only, and an engine started by other tests in this
    /// process waits on the same names; so the waiter and the notification run in a fresh process (mono's C# shell,
    /// from mono-complete, with renteBex.Client.Notify.dll).
    /// </summary>
    public class NotifyTests
    {
        [Theory]
        [InlineData("renteBexNET_NotifyRefreshStationery", "NotifyStationeryRefresh")]
        [InlineData("renteBexNET_NotifySuspendCapture", "NotifySuspendCapture")]
        [InlineData("renteBexNET_NotifyResumeCapture", "NotifyResumeCapture")]
        public void EachNotificationSetsItsNamedEvent(string name, string method)
        {
            string script = Path.Combine(TestUtil.NewTempDir(), "notify.csx");
            File.WriteAllText(script,
                "var ev = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset, \"" + name + "\");\n" +
                "new renteBex.Client.Notify.Notifications()." + method + "();\n" +
                "System.Console.WriteLine(ev.WaitOne(2000) ? \"SET\" : \"NOT SET\");\n");
            ProcessStartInfo psi = new ProcessStartInfo("csharp",
                "-r:\"" + typeof(Notifications).Assembly.Location + "\" \"" + script + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                Assert.Equal("SET", p.StandardOutput.ReadLine());
                p.WaitForExit(20000);
            }
        }
    }
}
