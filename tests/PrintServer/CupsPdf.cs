using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace renteBex.Tests.PrintServer
{
    /// <summary>
    /// The CUPS PDF printer "PDF" (.ci/run adds it before any test runs): cups-pdf writes each job as
    /// "*-job_N.pdf" into ~/PDF, and a test waits for a job newer than those completed before it.
    /// </summary>
    static class CupsPdf
    {
        public const string Printer = "PDF";

        public static string Run(string file, string args)
        {
            ProcessStartInfo si = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(si))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, file + " " + args + " failed");
                return output;
            }
        }

        /// <summary>The ids of the printer's completed jobs (lpstat lines like "PDF-12   root   6144   date").</summary>
        public static int[] CompletedJobs()
        {
            return Run("lpstat", "-W completed -o " + Printer).Split('\n')
                .Select(line => line.Split(' ')[0])
                .Where(job => job.StartsWith(Printer + "-"))
                .Select(job => int.Parse(job.Substring(Printer.Length + 1))).ToArray();
        }

        public static int LastCompletedJob()
        {
            return CompletedJobs().DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// Waits for a job completed after <paramref name="lastJob"/> whose cups-pdf output was written since
        /// <paramref name="since"/> (old output files reuse job numbers).
        /// </summary>
        public static bool WaitForPrinted(int lastJob, DateTime since)
        {
            string pdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF");
            return TestUtil.WaitFor(() => CompletedJobs().Any(job => job > lastJob && Directory.Exists(pdfDir) &&
                Directory.GetFiles(pdfDir).Any(f => f.EndsWith("-job_" + job + ".pdf") && File.GetLastWriteTime(f) >= since)), 60000);
        }
    }
}
