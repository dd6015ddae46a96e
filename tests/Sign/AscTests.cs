/*
 * Runs Asc.exe as a separate mono process with KEY=value arguments and checks that it signs only
 * when the ID argument equals what the Pack method, loaded from Asc.exe itself, returns over the
 * other arguments. A signed file ends with exit code 0 and a refused one with 1. The collection
 * keeps these tests from running alongside others that add certificates to the user's store.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

namespace renteBex.Tests.Sign
{
    /// <summary>Asc.exe, started as PDFmdx starts it: KEY=value arguments and an ID made by 025's Cs.Pack.</summary>
    [Collection(TestCertificate.StoreCollection)]
    public class AscTests
    {
        static string AscPath
        {
            get
            {
                // A copy next to the test assembly wins; the bin folder is the fallback and is not
                // checked for the file.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Asc.exe");
                return File.Exists(path) ? path : Path.Combine(TestUtil.BinDir, "Asc.exe");
            }
        }

        static List<string> Arguments(string pdf, string certificate)
        {
            // INFO, LOCATION and REASON are base64 over UTF-8, so the umlauts in the reason travel
            // as plain ASCII on the command line.
            Func<string, string> b64 = s => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
            return new List<string>
            {
                "FILE=" + pdf, "PAGE=1", "CERTIFICATE=" + certificate, "IMAGE=",
                "X=10", "Y=10", "WIDTH=50", "HEIGHT=20",
                "INFO=" + b64("info"), "LOCATION=" + b64("Porto"), "REASON=" + b64("Änderung geprüft"),
                "ALIGN=tl", "MODE=best", "PERC=100", "VISIBLE=yes"
            };
        }

        /// <summary>The ID as PDFmdx makes it: Cs.Pack over the arguments (the Cs that Asc.exe is built with).</summary>
        static string Pack(List<string> values)
        {
            MethodInfo pack = Assembly.LoadFrom(AscPath).GetType("PDFmdx.Cs").GetMethod("Pack");
            return (string)pack.Invoke(null, new object[] { values.ToArray() });
        }

        static int RunAsc(List<string> values)
        {
            var info = new ProcessStartInfo("mono");
            // Each argument is quoted so that the certificate name, which has spaces, stays one
            // argument.
            var sb = new StringBuilder("\"" + AscPath + "\"");
            foreach (string s in values)
                sb.Append(" \"" + s + "\"");
            info.Arguments = sb.ToString();
            info.UseShellExecute = false;
            using (Process p = Process.Start(info))
            {
                Assert.True(p.WaitForExit(60000), "Asc.exe did not end");
                return p.ExitCode;
            }
        }

        [Fact]
        public void SignsWithACorrectId()
        {
            using (var cert = new TestCertificate())
            {
                string pdf = SignTestSupport.MakePdf(TestUtil.NewTempDir(), 1);
                List<string> values = Arguments(pdf, cert.Name);
                // The ID is packed over the other values before it is added, so it does not cover
                // itself.
                values.Add("ID=" + Pack(values));

                Assert.Equal(0, RunAsc(values));

                SignTestSupport.AssertSignatureVerifies(pdf, cert.BcCertificate);
                // Latin-1 maps each byte to one char, so raw PDF tokens can be searched as text.
                string text = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdf));
                Assert.Contains("/Location(Porto)", text);
            }
        }

        [Fact]
        public void RefusesAWrongId()
        {
            using (var cert = new TestCertificate())
            {
                string pdf = SignTestSupport.MakePdf(TestUtil.NewTempDir(), 1);
                byte[] before = File.ReadAllBytes(pdf);
                List<string> values = Arguments(pdf, cert.Name);
                string id = Pack(values);
                // The right indices with a sum one off.
                int sum = Convert.ToInt32(id.Substring(14), 16);
                values.Add("ID=" + id.Substring(0, 14) + ((sum + 1) & 0xFF).ToString("X2"));

                Assert.Equal(1, RunAsc(values));

                // A refused ID must leave the PDF exactly as it was.
                Assert.Equal(before, File.ReadAllBytes(pdf));
            }
        }
    }
}
