/*
 * Runs the print server from a console: it initialises the app, starts processing and lists each
 * watched folder. It then blocks until Ctrl+C or the end of standard input sets the stop event,
 * stops processing and returns 0.
 */
using System;
using System.Threading;
using PrintServer.Core;

namespace PrintServer
{
    /// <summary>
    /// The print server's console start: sets the hot folders going until told to stop
    /// (Ctrl+C or end of standard input).
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            ManualResetEvent stop = new ManualResetEvent(false);

            // Cancelling the Ctrl+C keeps the process alive, so the shutdown steps after WaitOne
            // still run.
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };

            App.Init();
            App.StartProcessing();

            foreach (Folder f in App.Settings.Folders)
                Console.WriteLine("Watching {0} ({1}) -> printer '{2}'", f.Name, f.Path, f.PrintPrinterName);
            Console.WriteLine("Print server started. Press Ctrl+C or close standard input (Ctrl+D) to stop.");

            Thread input = new Thread(() =>
            {
                try
                {
                    while (Console.In.ReadLine() != null) { }
                }
                catch { }
                stop.Set();
            });
            // As a background thread, a ReadLine that is still blocked does not keep the process
            // alive once Main returns.
            input.IsBackground = true;
            input.Start();

            stop.WaitOne();

            App.StopProcessing();
            App.Done(true);
            Console.WriteLine("Print server stopped.");
            return 0;
        }
    }
}
