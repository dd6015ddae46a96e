// Stand-in for GdPicture.NET 10 (GdPicture10.GdPictureImaging): images are kept by int id in one
// table for the process (a page rendered through GdPicturePDF can be released through any
// GdPictureImaging); OCR is handed on to Debian's tesseract-ocr (the tesseract command).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace GdPicture10
{
    public class GdPictureImaging : IDisposable
    {
        private static readonly Dictionary<int, Bitmap> images = new Dictionary<int, Bitmap>();
        private static int lastId;

        private Rectangle roi = Rectangle.Empty;
        private GdPictureStatus stat = GdPictureStatus.OK;

        /// <summary>Adds an image to the table and answers its id (from 1 on).</summary>
        internal static int AddImage(Bitmap bmp)
        {
            lock (images)
            {
                int id = ++lastId;
                images[id] = bmp;
                return id;
            }
        }

        internal static Bitmap GetImage(int id)
        {
            lock (images)
            {
                Bitmap bmp;
                return images.TryGetValue(id, out bmp) ? bmp : null;
            }
        }

        public GdPictureStatus GetStat()
        {
            return stat;
        }

        public GdPictureStatus ReleaseGdPictureImage(int imageId)
        {
            Bitmap bmp;
            lock (images)
            {
                if (!images.TryGetValue(imageId, out bmp))
                    return stat = GdPictureStatus.InvalidParameter;
                images.Remove(imageId);
            }
            bmp.Dispose();
            return stat = GdPictureStatus.OK;
        }

        /// <summary>Sets the region (pixels) that the following image operations work on.</summary>
        public void SetROI(int left, int top, int width, int height)
        {
            roi = new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// Recognises the text in the region of interest of the image (the whole image when no
        /// region is set) with tesseract. lang: tesseract language id(s), e.g. "eng" or "deu+eng";
        /// dictPath: a folder of .traineddata files, used when it holds the language's file (else
        /// the system's tessdata); charWhiteList: characters to restrict recognition to ("" = all).
        /// Answers "" on failure (GetStat tells why).
        /// </summary>
        public string OCRTesseractDoOCR(int imageId, string lang, string dictPath, string charWhiteList)
        {
            Bitmap bmp = GetImage(imageId);
            if (bmp == null)
            {
                stat = GdPictureStatus.InvalidParameter;
                return "";
            }
            if (string.IsNullOrEmpty(lang))
                lang = "eng";
            string tmp = Path.Combine(Path.GetTempPath(), "gdpocr_" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                lock (bmp)
                {
                    Rectangle r = roi.IsEmpty ? new Rectangle(0, 0, bmp.Width, bmp.Height)
                        : Rectangle.Intersect(roi, new Rectangle(0, 0, bmp.Width, bmp.Height));
                    if (r.Width <= 0 || r.Height <= 0)
                    {
                        stat = GdPictureStatus.InvalidParameter;
                        return "";
                    }
                    using (Bitmap part = new Bitmap(r.Width, r.Height, PixelFormat.Format24bppRgb))
                    {
                        part.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
                        using (Graphics g = Graphics.FromImage(part))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(bmp, new Rectangle(0, 0, r.Width, r.Height), r, GraphicsUnit.Pixel);
                        }
                        part.Save(tmp, ImageFormat.Png);
                    }
                }

                StringBuilder args = new StringBuilder();
                args.Append('"').Append(tmp).Append("\" stdout -l ").Append(lang);
                if (!string.IsNullOrEmpty(dictPath))
                {
                    string dir = dictPath.Replace('\\', Path.DirectorySeparatorChar);
                    if (File.Exists(Path.Combine(dir, lang.Split('+')[0] + ".traineddata")))
                        args.Append(" --tessdata-dir \"").Append(dir).Append('"');
                }
                if (!string.IsNullOrEmpty(charWhiteList))
                    args.Append(" -c \"tessedit_char_whitelist=").Append(charWhiteList.Replace("\"", "\\\"")).Append('"');

                ProcessStartInfo psi = new ProcessStartInfo("tesseract", args.ToString());
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                psi.CreateNoWindow = true;
                psi.StandardOutputEncoding = Encoding.UTF8;
                using (Process p = Process.Start(psi))
                {
                    p.ErrorDataReceived += (s, e) => { };
                    p.BeginErrorReadLine();
                    string text = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                    {
                        stat = GdPictureStatus.OCRError;
                        return "";
                    }
                    stat = GdPictureStatus.OK;
                    return text.Replace("\f", "").TrimEnd();
                }
            }
            catch (Exception)
            {
                stat = GdPictureStatus.OCRError;
                return "";
            }
            finally
            {
                try { File.Delete(tmp); } catch { }
            }
        }

        public void Dispose()
        {
        }
    }
}
