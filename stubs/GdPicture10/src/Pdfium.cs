// Stand-in for GdPicture.NET 10: the page rendering of GdPicturePDF, handed on to PDFium's native
// library (NuGet bblanchon.PDFium.Linux; mono finds it through GdPicture10.dll.config).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace GdPicture10
{
    internal static class Pdfium
    {
        private const string Lib = "pdfium";

        // PDFium is not thread-safe: every call goes through this lock.
        internal static readonly object Sync = new object();

        private const int FPDFBitmap_BGR = 2;
        private const int FPDFBitmap_BGRA = 4;
        private const int FPDF_ANNOT = 0x01;
        private const int FPDF_PRINTING = 0x800;

        [DllImport(Lib)] private static extern void FPDF_InitLibrary();
        [DllImport(Lib)] private static extern IntPtr FPDF_LoadMemDocument(IntPtr data, int size, string password);
        [DllImport(Lib)] private static extern void FPDF_CloseDocument(IntPtr document);
        [DllImport(Lib)] private static extern uint FPDF_GetLastError();
        [DllImport(Lib)] private static extern IntPtr FPDF_LoadPage(IntPtr document, int pageIndex);
        [DllImport(Lib)] private static extern void FPDF_ClosePage(IntPtr page);
        [DllImport(Lib)] private static extern float FPDF_GetPageWidthF(IntPtr page);
        [DllImport(Lib)] private static extern float FPDF_GetPageHeightF(IntPtr page);
        [DllImport(Lib)] private static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);
        [DllImport(Lib)] private static extern void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);
        [DllImport(Lib)] private static extern void FPDFBitmap_Destroy(IntPtr bitmap);
        [DllImport(Lib)] private static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);

        private static bool initialized;

        /// <summary>
        /// A PDFium document over a copy of the PDF bytes in unmanaged memory (PDFium reads them
        /// as long as the document is open).
        /// </summary>
        internal sealed class Document : IDisposable
        {
            private IntPtr buffer;
            private IntPtr handle;

            internal Document(byte[] data)
            {
                lock (Sync)
                {
                    if (!initialized)
                    {
                        FPDF_InitLibrary();
                        initialized = true;
                    }
                    buffer = Marshal.AllocHGlobal(data.Length);
                    Marshal.Copy(data, 0, buffer, data.Length);
                    // No password is passed. A PDF that needs one fails here with an exception,
                    // which DisplayFromGdPicturePDF turns into GenericError, and no password
                    // dialog is shown, whatever the viewer's PdfShowDialogForPassword holds.
                    handle = FPDF_LoadMemDocument(buffer, data.Length, null);
                    if (handle == IntPtr.Zero)
                    {
                        uint err = FPDF_GetLastError();
                        Marshal.FreeHGlobal(buffer);
                        buffer = IntPtr.Zero;
                        throw new InvalidOperationException("PDFium could not open the document (error " + err + ").");
                    }
                }
            }

            /// <summary>
            /// Renders one page (0-based) as displayed (its /Rotate applied) at the given
            /// resolution on white.
            /// </summary>
            internal Bitmap RenderPage(int pageIndex, float dpiX, float dpiY, bool annotations, bool printing, PixelFormat format)
            {
                lock (Sync)
                {
                    IntPtr page = FPDF_LoadPage(handle, pageIndex);
                    if (page == IntPtr.Zero)
                        throw new InvalidOperationException("PDFium could not load page " + (pageIndex + 1) + ".");
                    try
                    {
                        int w = Math.Max(1, (int)Math.Round(FPDF_GetPageWidthF(page) * dpiX / 72.0));
                        int h = Math.Max(1, (int)Math.Round(FPDF_GetPageHeightF(page) * dpiY / 72.0));
                        bool bgr = format == PixelFormat.Format24bppRgb;
                        Bitmap bmp = new Bitmap(w, h, bgr ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb);
                        BitmapData bd = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, bmp.PixelFormat);
                        try
                        {
                            IntPtr fb = FPDFBitmap_CreateEx(w, h, bgr ? FPDFBitmap_BGR : FPDFBitmap_BGRA, bd.Scan0, bd.Stride);
                            try
                            {
                                FPDFBitmap_FillRect(fb, 0, 0, w, h, 0xFFFFFFFF);
                                FPDF_RenderPageBitmap(fb, page, 0, 0, w, h, 0,
                                    (annotations ? FPDF_ANNOT : 0) | (printing ? FPDF_PRINTING : 0));
                            }
                            finally
                            {
                                FPDFBitmap_Destroy(fb);
                            }
                        }
                        finally
                        {
                            bmp.UnlockBits(bd);
                        }
                        if (bmp.PixelFormat != format && format != PixelFormat.Format32bppRgb)
                        {
                            Bitmap conv = bmp.Clone(new Rectangle(0, 0, w, h), format);
                            bmp.Dispose();
                            bmp = conv;
                        }
                        bmp.SetResolution(dpiX, dpiY);
                        return bmp;
                    }
                    finally
                    {
                        FPDF_ClosePage(page);
                    }
                }
            }

            public void Dispose()
            {
                lock (Sync)
                {
                    if (handle != IntPtr.Zero)
                    {
                        FPDF_CloseDocument(handle);
                        handle = IntPtr.Zero;
                    }
                    if (buffer != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(buffer);
                        buffer = IntPtr.Zero;
                    }
                }
            }
        }
    }
}
