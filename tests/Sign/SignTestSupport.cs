using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace renteBex.Tests.Sign
{
    /// <summary>
    /// A self-signed certificate with its private key in the current user's personal store for the time of a
    /// test (under mono ~/.config/.mono/certs/My, the key in ~/.config/.mono/keypairs), removed on Dispose.
    /// </summary>
    sealed class TestCertificate : IDisposable
    {
        /// <summary>
        /// The tests that add to the user's store (one store object shared by the whole process under mono)
        /// run one after the other.
        /// </summary>
        public const string StoreCollection = "renteBex.Sign.CertificateStore";

        public string Name { get; private set; }
        public Org.BouncyCastle.X509.X509Certificate BcCertificate { get; private set; }
        readonly X509Certificate2 certificate;
        readonly CspParameters keyContainer;

        public TestCertificate()
        {
            Name = "renteBex Test Signer " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair keys;
            do
                keys = keyGenerator.GenerateKeyPair();
            while (!MonoCanUse((RsaPrivateCrtKeyParameters)keys.Private));

            var generator = new X509V3CertificateGenerator();
            var subject = new X509Name("CN=" + Name);
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(subject);
            generator.SetSubjectDN(subject);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddDays(30));
            generator.SetPublicKey(keys.Public);
            BcCertificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private));
            certificate = new X509Certificate2(BcCertificate.GetEncoded());

            // mono's X509Store.Add keeps only the certificate; its store finds a private key in the key pair
            // container named after the hex of the certificate's hash (SHA-256 over the to-be-signed part for
            // an SHA256withRSA certificate), so put the key there, before the certificate, so that no listing of
            // the store sees the certificate without its key.
            keyContainer = new CspParameters();
            keyContainer.KeyContainerName = BitConverter.ToString(SHA256.Create().ComputeHash(BcCertificate.GetTbsCertificate())).Replace("-", "");
            using (var rsa = new RSACryptoServiceProvider(keyContainer))
            {
                rsa.ImportParameters(DotNetUtilities.ToRSAParameters((RsaPrivateCrtKeyParameters)keys.Private));
                rsa.PersistKeyInCsp = true;
            }

            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            store.Close();
        }

        /// <summary>
        /// Whether mono can hand this key on: its btls certificates take a private key through a DER encoding
        /// that keeps the leading zero byte of a number shorter than its field (D as long as the modulus, the
        /// others half of it), which BoringSSL refuses, so the store then shows the certificate without key.
        /// </summary>
        static bool MonoCanUse(RsaPrivateCrtKeyParameters k)
        {
            int n = k.Modulus.ToByteArrayUnsigned().Length, half = (n + 1) / 2;
            return k.Exponent.ToByteArrayUnsigned().Length == n
                && k.P.ToByteArrayUnsigned().Length == half && k.Q.ToByteArrayUnsigned().Length == half
                && k.DP.ToByteArrayUnsigned().Length == half && k.DQ.ToByteArrayUnsigned().Length == half
                && k.QInv.ToByteArrayUnsigned().Length == half;
        }

        public void Dispose()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(certificate);
            store.Close();
            using (var rsa = new RSACryptoServiceProvider(keyContainer))
            {
                rsa.PersistKeyInCsp = false;
                rsa.Clear();
            }
        }
    }

    static class SignTestSupport
    {
        /// <summary>
        /// SignAction.Run first appends a line to @"C:\log.txt" when it can; under mono that path lands in a folder
        /// "C:" of the current directory, made here so the line is written.
        /// </summary>
        public static void AllowActionLog()
        {
            Directory.CreateDirectory(Path.GetFullPath("C:"));
        }

        /// <summary>A PDF of the given number of A4 pages, each with a drawn rectangle.</summary>
        public static string MakePdf(string dir, int pages)
        {
            string path = Path.Combine(dir, "in.pdf");
            using (var document = new PdfDocument())
            {
                for (int i = 0; i < pages; i++)
                {
                    PdfPage page = document.AddPage();
                    page.Width = XUnit.FromPoint(595);   // A4 whatever the thread's culture (PDFsharp's default follows it)
                    page.Height = XUnit.FromPoint(842);
                    using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        gfx.DrawRectangle(XBrushes.SteelBlue, 50 + 20 * i, 50, 200, 100);
                }
                document.Save(path);
            }
            return path;
        }

        public static string MakeImage(string dir)
        {
            string path = Path.Combine(dir, "sig.png");
            using (var bmp = new Bitmap(40, 20))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.DarkRed);
                bmp.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// Reads the file's one signature back: the CMS over the /ByteRange must verify with the certificate
        /// it carries, that certificate must be the expected one, and the ranges must cover the whole file
        /// except the /Contents value.
        /// </summary>
        public static void AssertSignatureVerifies(string path, Org.BouncyCastle.X509.X509Certificate expected)
        {
            byte[] pdf = File.ReadAllBytes(path);
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(pdf);
            Match range = Regex.Match(text, @"/ByteRange\s*\[\s*(\d+)\s+(\d+)\s+(\d+)\s+(\d+)\s*\]");
            Xunit.Assert.True(range.Success, "no /ByteRange");
            long[] r = new long[4];
            for (int i = 0; i < 4; i++) r[i] = long.Parse(range.Groups[i + 1].Value);
            Xunit.Assert.Equal(0, r[0]);
            Xunit.Assert.Equal(pdf.Length, r[2] + r[3]);

            var data = new byte[r[1] + r[3]];
            Array.Copy(pdf, r[0], data, 0, r[1]);
            Array.Copy(pdf, r[2], data, r[1], r[3]);

            string hex = text.Substring((int)r[1], (int)(r[2] - r[1])).Trim('<', '>');
            // Zeros pad the reserved space after the CMS: read just the one object at its start.
            var contents = new Org.BouncyCastle.Asn1.Asn1InputStream(Org.BouncyCastle.Utilities.Encoders.Hex.Decode(hex)).ReadObject();

            var cms = new CmsSignedData(new CmsProcessableByteArray(data), Org.BouncyCastle.Asn1.Cms.ContentInfo.GetInstance(contents));
            int count = 0;
            foreach (SignerInformation signer in cms.GetSignerInfos().GetSigners())
            {
                foreach (Org.BouncyCastle.X509.X509Certificate cert in cms.GetCertificates().EnumerateMatches(signer.SignerID))
                {
                    Xunit.Assert.Equal(expected, cert);
                    Xunit.Assert.True(signer.Verify(cert), "signature does not verify");
                    count++;
                }
            }
            Xunit.Assert.Equal(1, count);
        }

        /// <summary>The /Rect of the signature widget and the index of the page that holds it.</summary>
        public static void ReadSignatureWidget(string path, out double[] rect, out int pageIndex)
        {
            rect = null;
            pageIndex = -1;
            using (PdfDocument document = PdfSharp.Pdf.IO.PdfReader.Open(path, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
            {
                for (int p = 0; p < document.PageCount; p++)
                {
                    PdfArray annots = document.Pages[p].Elements.GetArray("/Annots");
                    if (annots == null) continue;
                    foreach (PdfItem item in annots)
                    {
                        var annot = (item as PdfSharp.Pdf.Advanced.PdfReference)?.Value as PdfDictionary ?? item as PdfDictionary;
                        if (annot == null || annot.Elements.GetName("/FT") != "/Sig") continue;
                        PdfArray a = annot.Elements.GetArray("/Rect");
                        rect = new double[4];
                        for (int i = 0; i < 4; i++) rect[i] = a.Elements.GetReal(i);
                        pageIndex = p;
                    }
                }
            }
        }
    }
}
