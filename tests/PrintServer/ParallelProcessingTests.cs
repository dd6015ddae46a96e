/*
 * Checks ParallelProcessing's state rules. A second Start and a Stop before any Start both throw
 * ProcessingFrameworkException, and Stop(0) throws while leaving processing running. Every test
 * builds its instance through NewProcessing, with one monitored temporary folder and a processing
 * function that does nothing.
 */
using System;
using System.IO;
using ProcessingFramework;
using Xunit;

namespace renteBex.Tests.PrintServer
{
    /// <summary>ParallelProcessing's start/stop rules.</summary>
    public class ParallelProcessingTests
    {
        private static ParallelProcessing NewProcessing()
        {
            ParallelProcessing p = new ParallelProcessing();
            p.MonitoredFolders = new FolderMonitor[] { new FolderMonitor() { RootFolder = TestUtil.NewTempDir() } };
            // The function does nothing, so only the start and stop bookkeeping is exercised.
            p.ProcessingFunction = (m, f) => { };
            return p;
        }

        [Fact]
        public void StartTwiceIsRefused()
        {
            ParallelProcessing p = NewProcessing();
            p.Start();
            try
            {
                ProcessingFrameworkException e = Assert.Throws<ProcessingFrameworkException>(() => p.Start());
                Assert.Equal("Parallel processing is already started", e.Message);
            }
            finally
            {
                // Stopped in finally so the instance does not keep running after a failed assert.
                p.Stop(5);
            }
        }

        [Fact]
        public void StopWithoutStartIsRefused()
        {
            ParallelProcessing p = NewProcessing();
            ProcessingFrameworkException e = Assert.Throws<ProcessingFrameworkException>(() => p.Stop(5));
            Assert.Equal("Parallel processing is not started", e.Message);
        }

        [Fact]
        public void StopWithTooSmallTimeoutIsRefusedAndKeepsRunning()
        {
            ParallelProcessing p = NewProcessing();
            p.Start();
            ProcessingFrameworkException e = Assert.Throws<ProcessingFrameworkException>(() => p.Stop(0));
            Assert.Equal("Timeout is too small", e.Message);
            // still started: a proper stop succeeds, after which a new start is allowed again
            p.Stop(5);
            p.Start();
            p.Stop(5);
        }
    }
}
