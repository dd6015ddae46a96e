using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace NETCommon.App
{
    /// <summary>
    /// Lets one program run once per user: the first instance holds a listening socket on
    /// 127.0.0.1, on a port derived from the instance name and the user name (a named mutex is
    /// process-local under mono). A later instance finds the port taken, connects, asks the first
    /// one to come to the front, and is told to quit. The socket goes with the process.
    /// </summary>
    public static class OneInstance
    {
        static TcpListener listener;
        static IntPtr mainWindow;

        static int PortFor(string name)
        {
            // FNV-1a over name and user: stable across processes and runs
            uint h = 2166136261;
            foreach (char c in name + "|" + Environment.UserName)
            {
                h ^= c;
                h *= 16777619;
            }
            return 49152 + (int)(h % 16000);
        }

        /// <summary>
        /// True when another instance named name runs (it has been asked to activate its window;
        /// this one should end). Otherwise this process becomes that instance and false is
        /// returned; window is the handle to bring to the front when a later instance starts
        /// (IntPtr.Zero: none), and with restore a minimized window is restored first.
        /// </summary>
        public static bool ActivateAnotherInstance(string name, IntPtr window, bool restore)
        {
            int port = PortFor(name);
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.ExclusiveAddressUse = true;
            try
            {
                l.Start();
            }
            catch (SocketException)
            {
                return SignalOther(port);
            }
            listener = l;
            mainWindow = window;
            Thread t = new Thread(() => Listen(l, restore));
            t.IsBackground = true;
            t.Name = "OneInstance " + name;
            t.Start();
            return false;
        }

        /// <summary>Tells the instance holding the port to activate; false when nothing answers there.</summary>
        static bool SignalOther(int port)
        {
            try
            {
                using (TcpClient c = new TcpClient())
                {
                    c.Connect(IPAddress.Loopback, port);
                    byte[] msg = Encoding.ASCII.GetBytes("ACTIVATE\n");
                    c.GetStream().Write(msg, 0, msg.Length);
                }
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        static void Listen(TcpListener l, bool restore)
        {
            while (true)
            {
                try
                {
                    using (TcpClient c = l.AcceptTcpClient())
                    {
                        c.ReceiveTimeout = 2000;
                        byte[] buf = new byte[16];
                        int n = c.GetStream().Read(buf, 0, buf.Length);
                        if (n > 0 && Encoding.ASCII.GetString(buf, 0, n).StartsWith("ACTIVATE"))
                            Activate(restore);
                    }
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch
                {
                }
            }
        }

        static void Activate(bool restore)
        {
            if (mainWindow == IntPtr.Zero)
                return;
            Form f = Control.FromHandle(mainWindow) as Form;
            if (f == null || f.IsDisposed)
                return;
            f.BeginInvoke((MethodInvoker)delegate
            {
                if (restore && f.WindowState == FormWindowState.Minimized)
                    f.WindowState = FormWindowState.Normal;
                f.Activate();
            });
        }
    }
}
