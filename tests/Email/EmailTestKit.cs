using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace renteBex.Tests.Email
{
    /// <summary>Runs a test body on its own STA thread, as the action's Windows Forms parts expect.</summary>
    static class Sta
    {
        /// <summary>
        /// Blocks until the body has ended. An exception thrown on another thread would not reach
        /// the caller, so it is caught there and rethrown here, with the original kept as the inner
        /// exception.
        /// </summary>
        public static void Run(Action body)
        {
            // Written by the worker thread and read only after Join, which makes the write visible
            // to this thread.
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
            });
            // The apartment state must be set before Start; setting it on a running thread throws.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                throw new Exception("STA body failed: " + error, error);
        }
    }

    /// <summary>
    /// A minimal SMTP server on 127.0.0.1 (a free port): accepts every command and keeps what it was
    /// sent (envelope and message text).
    /// </summary>
    sealed class SmtpSink : IDisposable
    {
        public sealed class Mail
        {
            public string From;
            public List<string> Recipients = new List<string>();
            public string Data;
        }

        readonly TcpListener listener;
        readonly Thread thread;
        public readonly List<Mail> Received = new List<Mail>();

        public SmtpSink()
        {
            // Port 0 lets the system choose a free port; the Port property reads the one actually
            // bound.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A background thread, so a still-blocked accept loop does not keep the test process
            // alive.
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Serves one connection at a time: a greeting, then one reply per command line until QUIT
        /// or end of stream. The loop ends only when Dispose stops the listener and AcceptTcpClient
        /// throws, which the catches below absorb.
        /// </summary>
        void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream ns = client.GetStream())
                    {
                        StreamReader r = new StreamReader(ns, new UTF8Encoding(false));
                        // Replies use CRLF as SMTP requires, and AutoFlush sends each one at once,
                        // since the client waits for a reply before its next command.
                        StreamWriter w = new StreamWriter(ns, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                        w.WriteLine("220 localhost sink");
                        // Created up front so a RCPT before any MAIL FROM has a target; each MAIL
                        // FROM then starts a fresh message.
                        Mail mail = new Mail();
                        string line;
                        while ((line = r.ReadLine()) != null)
                        {
                            // The upper-case copy is only for matching commands; addresses are cut
                            // from the original line so their case is kept.
                            string cmd = line.ToUpperInvariant();
                            if (cmd.StartsWith("MAIL FROM:"))
                            {
                                // 10 is the length of "MAIL FROM:".
                                mail = new Mail { From = Strip(line.Substring(10)) };
                                w.WriteLine("250 OK");
                            }
                            else if (cmd.StartsWith("RCPT TO:"))
                            {
                                // 8 is the length of "RCPT TO:".
                                mail.Recipients.Add(Strip(line.Substring(8)));
                                w.WriteLine("250 OK");
                            }
                            else if (cmd == "DATA")
                            {
                                w.WriteLine("354 go ahead");
                                StringBuilder data = new StringBuilder();
                                // Reads up to the lone "." line; a line starting with ".." loses
                                // one dot ("..x" becomes ".x"). Each line is stored with CRLF. If
                                // the stream ends first, the partial message is still stored.
                                while ((line = r.ReadLine()) != null && line != ".")
                                    data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                                mail.Data = data.ToString();
                                // Locked because the test thread reads Received while this thread
                                // adds to it.
                                lock (Received)
                                    Received.Add(mail);
                                w.WriteLine("250 queued");
                            }
                            else if (cmd == "QUIT")
                            {
                                w.WriteLine("221 bye");
                                // Ends this connection only; the using blocks close it and the
                                // outer loop accepts the next client.
                                break;
                            }
                            else if (cmd.StartsWith("EHLO") || cmd.StartsWith("HELO"))
                                w.WriteLine("250 localhost");
                            else
                                w.WriteLine("250 OK");
                        }
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        static string Strip(string s)
        {
            s = s.Trim();
            int sp = s.IndexOf(' ');
            if (sp > 0) s = s.Substring(0, sp);
            return s.Trim('<', '>');
        }

        public void Dispose()
        {
            // Stopping the listener makes the pending accept throw, which ends Serve.
            listener.Stop();
        }
    }

    /// <summary>A parsed MIME message or part (enough for what the tests read).</summary>
    sealed class Mime
    {
        /// <summary>
        /// Header names compare case-insensitively; a repeated header keeps only its last value.
        /// </summary>
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<Mime> Parts = new List<Mime>();
        /// <summary>
        /// Stays empty for a multipart container; only leaves carry content.
        /// </summary>
        public byte[] Content = new byte[0];

        public static Mime Parse(string raw)
        {
            Mime m = new Mime();
            // From here all offsets count bare LF line ends.
            raw = raw.Replace("\r\n", "\n");
            int split = raw.IndexOf("\n\n", StringComparison.Ordinal);
            string head = split < 0 ? raw : raw.Substring(0, split);
            // The +2 skips both LFs of the blank line. Without a blank line everything is header
            // and the body is empty.
            string body = split < 0 ? "" : raw.Substring(split + 2);
            string last = null;
            foreach (string line in head.Split('\n'))
            {
                // Folded continuation lines are joined to the previous header with one space;
                // lines without a colon after the first character are skipped.
                if ((line.StartsWith(" ") || line.StartsWith("\t")) && last != null)
                    m.Headers[last] += " " + line.Trim();
                else if (line.IndexOf(':') > 0)
                {
                    last = line.Substring(0, line.IndexOf(':')).Trim();
                    m.Headers[last] = line.Substring(line.IndexOf(':') + 1).Trim();
                }
            }
            string type = m.Header("Content-Type");
            Match b = Regex.Match(type, "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
            if (type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && b.Success)
            {
                // Splitting on "--boundary" leaves the preamble in chunk 0, which is skipped; a
                // chunk starting with "--" follows the closing "--boundary--" and ends the loop.
                string[] chunks = body.Split(new string[] { "--" + b.Groups[1].Value }, StringSplitOptions.None);
                for (int i = 1; i < chunks.Length; i++)
                {
                    if (chunks[i].StartsWith("--"))
                        break;
                    m.Parts.Add(Parse(chunks[i].TrimStart('\n').TrimEnd('\n')));
                }
                return m;
            }
            // Header gives "" when missing, so this is never null; anything but base64 or
            // quoted-printable is kept as UTF-8 text with CRLF line ends restored.
            string cte = m.Header("Content-Transfer-Encoding").ToLowerInvariant();
            if (cte == "base64")
                m.Content = Convert.FromBase64String(Regex.Replace(body, "\\s", ""));
            else if (cte == "quoted-printable")
                m.Content = QuotedPrintable(body);
            else
                m.Content = Encoding.UTF8.GetBytes(body.Replace("\n", "\r\n"));
            return m;
        }

        /// <summary>
        /// Soft line breaks "=\n" are removed first, then each "=XX" becomes one byte, for example
        /// "caf=C3=A9" gives 63 61 66 C3 A9. Other characters are cast straight to bytes, and an
        /// "=" among the last two characters is written as is.
        /// </summary>
        static byte[] QuotedPrintable(string s)
        {
            MemoryStream ms = new MemoryStream();
            s = s.Replace("=\n", "").Replace("\n", "\r\n");
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '=' && i + 2 < s.Length)
                {
                    ms.WriteByte(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    ms.WriteByte((byte)s[i]);
            }
            return ms.ToArray();
        }

        public string Header(string name)
        {
            string v;
            return Headers.TryGetValue(name, out v) ? Decode(v) : "";
        }

        /// <summary>RFC 2047 encoded words (B and Q) decoded.</summary>
        static string Decode(string v)
        {
            // Turns "=?utf-8?B?w6k=?=" into "é". Whitespace after an encoded word is consumed, so
            // adjacent encoded words join without a gap; in Q words "_" becomes a space before
            // decoding.
            return Regex.Replace(v, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=\s*", m =>
            {
                Encoding enc = Encoding.GetEncoding(m.Groups[1].Value);
                if (m.Groups[2].Value.ToUpperInvariant() == "B")
                    return enc.GetString(Convert.FromBase64String(m.Groups[3].Value));
                return enc.GetString(QuotedPrintable(m.Groups[3].Value.Replace('_', ' ')));
            });
        }

        /// <summary>
        /// Depth-first in part order; a multipart yields its leaves, never itself.
        /// </summary>
        public IEnumerable<Mime> Leaves()
        {
            if (Parts.Count == 0)
                yield return this;
            foreach (Mime p in Parts)
                foreach (Mime l in p.Leaves())
                    yield return l;
        }

        /// <summary>The file name the part is attached under, or null.</summary>
        public string FileName
        {
            get
            {
                // Content-Disposition comes first in the searched text, so its filename= wins over
                // Content-Type's name=.
                Match f = Regex.Match(Header("Content-Disposition") + ";" + Header("Content-Type"), "(?:file)?name=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
                return f.Success ? f.Groups[1].Value : null;
            }
        }

        /// <summary>The first text part without a file name, as text.</summary>
        public string BodyText
        {
            get
            {
                // The content is decoded as UTF-8 whatever charset the part declares, and a
                // leading BOM is dropped.
                foreach (Mime l in Leaves())
                    if (l.FileName == null && (l.Header("Content-Type") == "" || l.Header("Content-Type").StartsWith("text/", StringComparison.OrdinalIgnoreCase)))
                        return Encoding.UTF8.GetString(l.Content).TrimStart('\uFEFF');
                return null;
            }
        }

        public Mime Attachment(string fileName)
        {
            // Compares names exactly and case-sensitively; returns null when no leaf matches.
            foreach (Mime l in Leaves())
                if (l.FileName == fileName)
                    return l;
            return null;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var h in Headers) sb.Append(h.Key).Append(": ").Append(h.Value).Append('\n');
            foreach (Mime l in Leaves()) sb.Append("[part ").Append(l.FileName).Append(' ').Append(l.Header("Content-Type")).Append(' ').Append(l.Content.Length).Append(" bytes]\n");
            return sb.ToString();
        }
    }

    /// <summary>Action definitions and documents for the tests.</summary>
    static class EmailDefinition
    {
        public const string MailDropVariable = "RENTEBEX_MAIL_DROP";

        /// <summary>An e-mail action element as the action writes it (engine 0 SMTP, 1 MAPI, 2 Outlook, 3 Notes).</summary>
        public static XmlElement Action(int engine, bool silent, string to, string cc, string bcc, string subject, string body,
            string attName, int smtpPort = 25, string signature = null, int notesSendingOption = 0)
        {
            StringBuilder x = new StringBuilder();
            x.Append("<action><type>email</type><enabled>true</enabled>");
            x.Append("<subject>").Append(Esc(subject)).Append("</subject><attname>").Append(Esc(attName)).Append("</attname>");
            x.Append("<displayname>E-mail</displayname><engine>").Append(engine).Append("</engine><silent>").Append(silent ? "true" : "false").Append("</silent>");
            x.Append("<req-read-recip>false</req-read-recip><read-recip></read-recip><recipients>");
            foreach (var r in new[] { Tuple.Create(to, 0), Tuple.Create(cc, 1), Tuple.Create(bcc, 2) })
                if (!string.IsNullOrEmpty(r.Item1))
                    foreach (string a in r.Item1.Split(';'))
                        x.Append("<recipient><address>").Append(Esc(a)).Append("</address><type>").Append(r.Item2).Append("</type></recipient>");
            x.Append("</recipients><body><format>text</format><encoding>UTF8</encoding><template>").Append(Esc(body)).Append("</template></body>");
            // The signature is enabled only when one is passed.
            x.Append("<signature><enabled>").Append(signature != null ? "true" : "false").Append("</enabled><format>text</format><encoding>UTF8</encoding><template>")
                .Append(Esc(signature ?? "")).Append("</template></signature>");
            x.Append("<smtp><server>127.0.0.1</server><port>").Append(smtpPort).Append("</port><user></user><password></password><sender>sender@example.com</sender></smtp>");
            x.Append("<notes><server>mail01/Example</server><database>mail/user.nsf</database><password>pw</password><from></from><sendingoption>")
                .Append(notesSendingOption).Append("</sendingoption></notes></action>");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(x.ToString());
            return doc.DocumentElement;
        }

        static string Esc(string s)
        {
            // Null becomes empty; XML special characters are replaced by entities.
            return System.Security.SecurityElement.Escape(s ?? "");
        }

        /// <summary>A one-page PDF at path.</summary>
        public static byte[] WritePdf(string path)
        {
            using (var doc = new PdfSharp.Pdf.PdfDocument())
            {
                doc.AddPage();
                doc.Save(path);
            }
            // The bytes are read back so a test can compare them with an attachment's decoded
            // Content.
            return File.ReadAllBytes(path);
        }
    }
}
