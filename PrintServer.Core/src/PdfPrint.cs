/*
 * Prints a PDF file to a named printer using the GdPicture10 library and reports success or an
 * error message. PrintDocument copies the file to a temporary path and prints the copy on a
 * separate STA thread. It polls that thread and aborts it if it runs too long, then deletes the
 * copy. Licensing is registered once per process before the first print, and GetDefaultPrinterName
 * asks the Windows spooler for the default printer.
 */
using System.Text;
using System.IO;
using System.Threading;
using System.Drawing.Printing;
using NETCommon.Shell;
using System.Runtime.InteropServices;

namespace PrintServer.Core
{
    public class PdfPrint
    {
        public static bool PrintDocument(string filePath, string printerName, out string outError)
        {
            // Safe to call on every print; it returns at once after the first successful license
            // setup.
            InitLicense();

            string error = "";
            outError = "";

            bool bresult = false;

            try
            {
                string tempPath = Path.GetTempPath();

                // Printing works on a copy in the temp folder, so the source file stays free for
                // App to move or delete afterwards.
                tempPath = Path.Combine(tempPath, Path.GetFileName(filePath));
                string docuName = Path.GetFileName(filePath);

                tempPath = FileName.GetUniquePath(tempPath);

                File.Copy(filePath, tempPath, true);

                try
                {

                // Runs the print on its own thread; error and bresult are shared with the waiting
                // thread through the closure.
                ThreadStart ts = () =>
                {
                    try
                    {
                        using (GdPicture10.GdPicturePDF pdf = new GdPicture10.GdPicturePDF())
                        {
                            if (!pdf.PrintSetActivePrinter(printerName))
                            {
                                error = "Failed to set the active printer";
                                bresult = false;
                                return;
                            }

                            pdf.PrintSetDocumentName(docuName);
                            pdf.PrintSetShowPrintingProgress(false);

                            if (pdf.LoadFromFile(tempPath, false) != GdPicture10.GdPictureStatus.OK)
                            {
                                error = "Failed to load PDF document";
                                bresult = false;
                                return;
                            }

                            try
                            {
                                if (pdf.IsEncrypted())
                                {
                                    error = "The PDF document is encrypted";
                                    bresult = false;
                                    return;
                                }

                                // Selects every page, from 1 to the document's page count.
                                pdf.PrintSetFromToPage(1, pdf.GetPageCount());

                                try
                                {
                                    if (pdf.PrintFit() != GdPicture10.GdPictureStatus.OK)
                                    {
                                        error = "Failed to print PDF document";
                                        bresult = false;
                                        return;
                                    }

                                    bresult = true;
                                }
                                catch (ThreadAbortException)
                                {
                                    // After this handler, the runtime raises ThreadAbortException
                                    // again, and the outer catch then sets bresult to false.
                                    pdf.CloseDocument();
                                    pdf.Dispose();
                                    return;
                                }
                            }
                            finally
                            {
                                pdf.CloseDocument();
                            }
                        }
                    }
                    catch
                    {
                        bresult = false;
                    }
                };

                Thread t = new Thread(ts);
                // The print thread is set to STA before Start, as SetApartmentState requires.
                t.SetApartmentState(ApartmentState.STA);
                t.Start();


                Thread.Sleep(100);

                // The counter drops once per 100 ms poll, so 600 counts allow about 60 seconds
                // after the first short wait before the thread is aborted.
                int seconds = 60 * 10;
                while (t.IsAlive)
                {
                    Thread.Sleep(100);
                    if (seconds-- <= 0)
                    {
                        bresult = false;
                        error = "Timeout";
                        try
                        {
                            t.Abort();
                            break;
                        }
                        catch
                        {
                            break;
                        }
                    }
                }

                // Outside a timeout, error holds whatever the print thread set, or empty text on
                // success or on an exception inside the thread.
                outError = error;

                return bresult;

                }

                finally
                {
                    // The temp copy is removed on success, failure and timeout alike.
                    FileName.SafeDeleteFile(tempPath);
                }

            }
            catch
            {
                // Failures before the thread starts, such as the copy failing, return false with
                // an empty error message.
                outError = "";
                return false;
            }
        }

        #region License management

        /// <summary>
        /// Non-null once set up; guarded by the synchronized InitLicense so concurrent first calls
        /// create only one instance.
        /// </summary>
        private static GdPicture10.LicenseManager lm = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static void InitLicense()
        {
            try
            {
                // If the constructor threw on an earlier call, lm is still null and setup is
                // retried here.
                if (lm != null)
                    return;

                lm = new GdPicture10.LicenseManager();
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-1");
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-2");
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-3");
            }
            catch
            {
            }
        }

        #endregion

        #region Get default printer

        /// <summary>
        /// Win32 GetDefaultPrinter: returns nonzero on success and sets size to the character count
        /// including the terminating null.
        /// </summary>
        [DllImport("Winspool.drv", EntryPoint = "GetDefaultPrinter")]
        private static extern int GetDefaultPrinter(StringBuilder buf, ref int size);

        public static string GetDefaultPrinterName()
        {
            try
            {
                int size = 256;
                StringBuilder buf = new StringBuilder(size);
                if (GetDefaultPrinter(buf, ref size) != 0)
                {
                    // The null terminator is trimmed; a name "HP1" gives size 4 and Substring(0,
                    // 3). A name longer than the 256-character buffer makes the call fail, and the
                    // method returns empty text.
                    return buf.ToString().Substring(0, size - 1);
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }           
        }

        #endregion
    }
}
