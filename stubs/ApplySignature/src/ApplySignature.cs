// Stand-in for the signing component "ApplySignature" (namespace and class ApplySignature with the enums
// Align and Mode) that renteBex's Sign action and the Asc.exe signing program call. It signs a PDF with an
// X.509 certificate of the current user's store through PDFsharp 6.2.4's digital signatures
// (PdfSharp.Pdf.Signatures), the CMS/PKCS#7 detached SHA-256 signature made with BouncyCastle.Cryptography.
using System;
using System.Drawing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;

namespace ApplySignature
{
    /// <summary>Where the image sits inside the signature rectangle.</summary>
    public enum Align
    {
        AlignTopLeft,
        AlignTopRight,
        AlignBottomLeft,
        AlignBottomRight
    }

    /// <summary>How the image is scaled into the signature rectangle.</summary>
    public enum Mode
    {
        FitBest,
        FitWidth,
        FitHeight,
        Stretch,
        Percentage
    }

    public class ApplySignature
    {
        /// <summary>
        /// Signs the PDF file in place.
        /// page: zero-based page index, -1 (or any negative) for the last page.
        /// rect: the signature's rectangle in points, X/Y from the page's top left corner.
        /// certificate: the name of a certificate with private key in the user's store (as CertificateExplorer lists it).
        /// invisible: true gives a signature without appearance on the page.
        /// image / align / mode / perc: the picture drawn into the visible rectangle (none when the path is empty).
        /// </summary>
        public void Sign(string file, int page, RectangleF rect, string certificate, bool invisible, string image,
            Align align, Mode mode, int perc, string info, string location, string reason)
        {
            var cert = CertificateExplorer.CertificateExplorer.FindCertificate(certificate);
            if (cert == null)
                throw new Exception("Certificate not found: " + certificate);

            var signer = new CmsSigner(cert);

            byte[] input = File.ReadAllBytes(file);
            using (var document = PdfReader.Open(new MemoryStream(input), PdfDocumentOpenMode.Modify))
            {
                int pageIndex = page < 0 ? document.PageCount - 1 : page;
                if (pageIndex < 0 || pageIndex >= document.PageCount)
                    throw new ArgumentOutOfRangeException("page", "The document has no page " + (pageIndex + 1) + ".");

                XRect pdfRect = new XRect(0, 0, 0, 0);
                SignatureAppearance appearance = null;
                if (!invisible)
                {
                    // The signature rectangle is in PDF user space (origin at the bottom left): turn the
                    // top-left based rectangle over.
                    PdfPage pdfPage = document.Pages[pageIndex];
                    double pageHeight = pdfPage.Height.Point;
                    pdfRect = new XRect(rect.X, pageHeight - rect.Y - rect.Height, rect.Width, rect.Height);
                    appearance = new SignatureAppearance(image, align, mode, perc, signer.CertificateName, info, location, reason);
                }

                var options = new DigitalSignatureOptions
                {
                    ContactInfo = info ?? "",
                    Location = location ?? "",
                    Reason = reason ?? "",
                    AppName = "renteBex",
                    Rectangle = pdfRect,
                    PageIndex = pageIndex,
                    AppearanceHandler = appearance
                };
                DigitalSignatureHandler.ForDocument(document, signer, options);

                var output = new MemoryStream();
                document.Save(output, false);
                File.WriteAllBytes(file, output.ToArray());
            }
        }
    }
}
