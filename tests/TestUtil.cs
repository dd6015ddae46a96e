using System;
using System.IO;
using System.Threading;

namespace renteBex.Tests
{
    /// <summary>Small helpers shared by the tests: a temporary folder and a wait for a condition.</summary>
    static class TestUtil
    {
        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rbtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                if (condition()) return true;
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>The repository's bin folder, where every project builds to.</summary>
        public static string BinDir
        {
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..")); }
        }
    }
}
