using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using renteBex.Core;
using Xunit;

namespace renteBex.Tests.Core
{
    /// <summary>
    /// The printer port's async capture: bribeRa.exe writes the captured file's path into bribera.dat
    /// (CommonApplicationData/renteBex.NET/user), the port's polling thread raises EndDocPort with it.
    /// </summary>
    public class PortTests
    {
        [Fact]
        public void PortRaisesEndDocPortForTheFileBribeRaHandsOver()
        {
            // The server never creates the driver's ports (Init is the client's); the polling needs none.
            renteBexPort port = new renteBexPort(null);
            string handOff = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "renteBex.NET"), Environment.UserName);
            Directory.CreateDirectory(handOff);
            string dat = Path.Combine(handOff, "bribera.dat");
            string pdf = TestPdf.Write(Path.Combine(TestUtil.NewTempDir(), "captured.pdf"), "captured");

            List<string> got = new List<string>();
            EventHandler<renteBexPortEventArgs> handler = (s, e) => { lock (got) got.Add(e.FilePath); };
            port.EndDocPort += handler;
            try
            {
                port.ConfigurePortMonitoring(enmCaptureMode.async);
                File.WriteAllText(dat, pdf);

                Assert.True(TestUtil.WaitFor(() => { lock (got) return got.Count > 0; }, 10000));
                Assert.Equal(pdf, got[0]);
                Assert.False(File.Exists(dat));
            }
            finally
            {
                port.EndDocPort -= handler;
                StopPolling(port);
            }
        }

        /// <summary>
        /// The polling thread has no stop of its own; it is ended here so it takes no hand-off of another test.
        /// </summary>
        static void StopPolling(renteBexPort port)
        {
            FieldInfo f = typeof(renteBexPort).GetField("thHandler", BindingFlags.Instance | BindingFlags.NonPublic);
            Thread t = (Thread)f.GetValue(port);
            if (t != null)
            {
                t.Abort();
                t.Join(5000);
                f.SetValue(port, null);
            }
        }

    }
}
