// Stand-in for CertificateExplorer (namespace and class CertificateExplorer) that lists the certificates of
// the current user's personal store for the PDFmdx editor and the Sign action. Under mono that store is
// ~/.config/.mono/certs/My.
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace CertificateExplorer
{
    public class CertificateExplorer
    {
        /// <summary>The names of the certificates with a private key (those that can sign) in My, CurrentUser.</summary>
        public static string[] GetCertificates()
        {
            var names = new List<string>();
            foreach (X509Certificate2 cert in Open())
            {
                if (cert.HasPrivateKey)
                    names.Add(NameOf(cert));
            }
            return names.ToArray();
        }

        /// <summary>The certificate of that name with a private key, or null.</summary>
        internal static X509Certificate2 FindCertificate(string name)
        {
            foreach (X509Certificate2 cert in Open())
            {
                if (cert.HasPrivateKey && NameOf(cert) == name)
                    return cert;
            }
            return null;
        }

        static X509Certificate2Collection Open()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                return new X509Certificate2Collection(store.Certificates);
            }
            finally
            {
                store.Close();
            }
        }

        static string NameOf(X509Certificate2 cert)
        {
            return cert.GetNameInfo(X509NameType.SimpleName, false);
        }
    }
}
