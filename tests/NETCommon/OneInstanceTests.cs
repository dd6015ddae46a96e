using System;
using System.Diagnostics;
using System.IO;
using NETCommon.App;
using Xunit;

namespace renteBex.Tests.NETCommon
{
    public class OneInstanceTests
    {
        /// <summary>
        /// A second process (mono's C# shell, from mono-complete, running the same NETCommon.dll)
        /// takes the instance first; this process must then be told another one runs, and may take
        /// it once that process has ended.
        /// </summary>
        [Fact]
        public void SecondProcessFindsTheFirst_AndTheInstanceEndsWithItsProcess()
        {
            string name = "rbtest_" + Guid.NewGuid().ToString("N");
            string script = Path.Combine(TestUtil.NewTempDir(), "hold.csx");
            File.WriteAllText(script,
                "bool other = NETCommon.App.OneInstance.ActivateAnotherInstance(\"" + name + "\", System.IntPtr.Zero, false);\n" +
                "System.Console.WriteLine(other ? \"OTHER\" : \"HELD\");\n" +
                "System.Console.ReadLine();\n");
            ProcessStartInfo psi = new ProcessStartInfo("csharp",
                "-r:\"" + typeof(OneInstance).Assembly.Location + "\" \"" + script + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            using (Process holder = Process.Start(psi))
            {
                try
                {
                    Assert.Equal("HELD", holder.StandardOutput.ReadLine());
                    Assert.True(OneInstance.ActivateAnotherInstance(name, IntPtr.Zero, false));
                }
                finally
                {
                    holder.StandardInput.WriteLine();
                    if (!holder.WaitForExit(20000))
                        holder.Kill();
                }
            }
            Assert.False(OneInstance.ActivateAnotherInstance(name, IntPtr.Zero, false));
        }
    }
}
