// Part of the stand-in for the signing component ApplySignature: the signer PDFsharp's DigitalSignatureHandler
// calls. It makes a CMS/PKCS#7 detached signature (SHA-256) over the bytes PDFsharp hands it, with
// BouncyCastle.Cryptography (mono's SignedCms is incomplete).
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using PdfSharp.Pdf.Signatures;

namespace ApplySignature
{
    internal class CmsSigner : IDigitalSigner
    {
        readonly X509Certificate2 certificate;
        readonly AsymmetricKeyParameter privateKey;
        readonly Org.BouncyCastle.X509.X509Certificate bcCertificate;

        public CmsSigner(X509Certificate2 certificate)
        {
            this.certificate = certificate;
            privateKey = DotNetUtilities.GetKeyPair(certificate.PrivateKey).Private;
            bcCertificate = DotNetUtilities.FromX509Certificate(certificate);
        }

        public string CertificateName
        {
            get { return certificate.GetNameInfo(X509NameType.SimpleName, false); }
        }

        public Task<int> GetSignatureSizeAsync()
        {
            // The size of a signature over some bytes, with room for the length fields to grow.
            return Task.FromResult(Sign(new byte[] { 0 }).Length + 64);
        }

        public Task<byte[]> GetSignatureAsync(Stream stream)
        {
            // PDFsharp hands over its RangedStream positioned at the end of the written file, and it does not
            // Seek (which Stream.CopyTo may try): set its Position and read in a loop.
            stream.Position = 0;
            var data = new MemoryStream();
            var buffer = new byte[81920];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                data.Write(buffer, 0, read);
            return Task.FromResult(Sign(data.ToArray()));
        }

        byte[] Sign(byte[] data)
        {
            var generator = new CmsSignedDataGenerator();
            generator.AddSigner(privateKey, bcCertificate, CmsSignedGenerator.DigestSha256);
            generator.AddCertificates(CollectionUtilities.CreateStore(new List<Org.BouncyCastle.X509.X509Certificate> { bcCertificate }));
            return generator.Generate(new CmsProcessableByteArray(data), false).GetEncoded();
        }
    }
}
