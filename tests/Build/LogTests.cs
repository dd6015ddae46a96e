/*
 * Checks that Log writes entries to the file named by LogFilePath and that switching off
 * LogWarnings drops only the warning entries. The test waits for the file to hold the last entry,
 * reads it with shared access and restores LogWarnings in the finally block, so later tests still
 * log warnings.
 */
using System;
using System.IO;
using Xunit;

namespace renteBex.Tests.Build
{
    public class LogTests
    {
        [Fact]
        public void EntriesReachTheFileAndSwitchedOffLevelsWriteNothing()
        {
            string file = Path.Combine(TestUtil.NewTempDir(), "log.txt");
            Log.LogFilePath = file;
            Log.Init<LogEntry>("renteBexTests");
            Log.LogWarnings = false;
            try
            {
                Log.Information("info {0}", 1);
                Log.Warning("warn {0}", 2);
                Log.Error("error {0}", 3);
                // The file may not exist or be complete yet, so this polls until it exists and
                // holds the error entry before the other checks read it.
                Assert.True(TestUtil.WaitFor(() => File.Exists(file) && ReadShared(file).Contains("error 3")));
                string text = ReadShared(file);
                Assert.Contains("info 1", text);
                // The leading ";Error;" checks that the level name is written into the entry,
                // separated by semicolons.
                Assert.Contains(";Error;error 3", text);
                Assert.DoesNotContain("warn 2", text);
            }
            finally { Log.LogWarnings = true; }
        }

        static string ReadShared(string path)
        {
            // ReadWrite | Delete sharing lets the file be opened even if the logger still holds it
            // open for writing.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var r = new StreamReader(fs)) return r.ReadToEnd();
        }
    }
}
