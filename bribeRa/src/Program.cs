/*
 * Passes one command-line argument to a running renteBex.UI process through files in a per-user
 * folder under common application data. It writes the argument to bribera.dat, waits for a
 * bribera.rd file, then deletes both. Errors are swallowed throughout, and each wait ends once no
 * renteBex.UI process is found.
 */
using System;
using System.IO;
using System.Threading;

namespace bribeRa {
	static class Program {
		/// <summary>
		/// Returns false on any failure, which also ends the waiting loops in Main; the Process
		/// objects are disposed because only their count matters.
		/// </summary>
		static private bool IsRenteBexRunning () {
			try {
				System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("renteBex.UI");
				bool isRunning = (processes.Length > 0);
				try {
					foreach (System.Diagnostics.Process p in processes) {
						try {
							p.Dispose();
						} catch {}
					}
				} catch {}

				return isRunning;
			} catch {
				return false;
			}
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main (string[] args) {
			try {
				// Any other argument count makes the program exit without touching files.
				if (args != null && args.Length == 1) {
					if (IsRenteBexRunning()) {
						string sTempDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
						sTempDir = System.IO.Path.Combine(sTempDir, "renteBex.NET");
						sTempDir = System.IO.Path.Combine(sTempDir, System.Environment.UserName);
						try {
							System.IO.Directory.CreateDirectory(sTempDir);
						} catch {};

						string sHandlerArg = args[0];
						string sFilenameP = System.IO.Path.Combine(sTempDir, "bribera.dat");
						string sFilenameE = System.IO.Path.ChangeExtension(sFilenameP, "rd");

						try {
							// Removing a leftover acknowledgement stops the wait below from ending
							// at once.
							System.IO.File.Delete(sFilenameE);
						} catch {};

						try {
							System.IO.File.WriteAllText(sFilenameP, sHandlerArg);
						} catch {};

						// Poll every 10 ms for the acknowledgement file; the wait ends when it
						// appears or when no renteBex.UI process remains, so the helper never
						// waits on a closed application.
						do {
							try {
								if (System.IO.File.Exists(sFilenameE)) {
									break;
								}
							} catch {};

							try {
								System.Threading.Thread.Sleep(10);
							} catch {};
						} while (IsRenteBexRunning());

						// Each delete is retried every 10 ms until it succeeds or the application
						// exits.
						do {
							try {
								System.IO.File.Delete(sFilenameP);
								break;
							} catch {};

							try {
								System.Threading.Thread.Sleep(10);
							} catch {};
						} while (IsRenteBexRunning());

						do {
							try {
								System.IO.File.Delete(sFilenameE);
								break;
							} catch {};

							try {
								System.Threading.Thread.Sleep(10);
							} catch {};
						} while (IsRenteBexRunning());
					};
				};
			} catch {};
		}
	}
}
