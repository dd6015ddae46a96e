// Part of the mail host stand-ins (Outlook, Redemption, Domino; the native MAPI32 stand-in writes
// the same layout in C): there is no mail host on these machines, so a message handed to one is
// written as an .eml file into the folder that the environment variable RENTEBEX_MAIL_DROP names.
// With that variable unset the host counts as not installed. Compiled into each stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace MailHostStandIn
{
    /// <summary>One MIME part: Children (multipart/mixed), or Text (8bit) or Data (base64).</summary>
    internal sealed class MailPart
    {
        public string ContentType = "text/plain; charset=utf-8";
        public string Disposition;
        public string ContentId;
        public string Text;
        public byte[] Data;
        public List<MailPart> Children;

        public static MailPart Body(string text, bool html)
        {
            return new MailPart { ContentType = (html ? "text/html" : "text/plain") + "; charset=utf-8", Text = text ?? "" };
        }

        /// <summary>An attached file under the given name (its own name when none).</summary>
        public static MailPart File(string path, string name)
        {
            return Attached(string.IsNullOrEmpty(name) ? Path.GetFileName(path) : name, System.IO.File.ReadAllBytes(path));
        }

        public static MailPart Attached(string name, byte[] data)
        {
            return new MailPart
            {
                ContentType = "application/octet-stream; name=\"" + MailDrop.EncodeWord(name) + "\"",
                Disposition = "attachment; filename=\"" + MailDrop.EncodeWord(name) + "\"",
                Data = data
            };
        }

        /// <summary>The body, followed by the attachments when there are any.</summary>
        public static MailPart Mixed(MailPart body, List<MailPart> attachments)
        {
            if (attachments == null || attachments.Count == 0)
                return body;
            MailPart mixed = new MailPart { Children = new List<MailPart> { body } };
            mixed.Children.AddRange(attachments);
            return mixed;
        }
    }

    internal static class MailDrop
    {
        public const string Variable = "RENTEBEX_MAIL_DROP";

        /// <summary>Throws as COM does for a class that is not registered when no drop folder is set.</summary>
        public static void RequireHost(string host)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(Variable)))
                throw new COMException(host + " is not available here: the environment variable " + Variable
                    + " names no mail drop folder.", unchecked((int)0x80040154));
        }

        /// <summary>Address lists as the hosts take them ("a;b", "a,b"), split into single addresses.</summary>
        public static List<string> Split(string addresses)
        {
            List<string> list = new List<string>();
            if (addresses != null)
                foreach (string a in addresses.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    if (a.Trim().Length > 0)
                        list.Add(a.Trim());
            return list;
        }

        /// <summary>Writes the message; returns the path of the new .eml file.</summary>
        public static string Write(string host, string action, string from, IList<string> to, IList<string> cc,
            IList<string> bcc, string subject, MailPart body)
        {
            RequireHost(host);
            string folder = Environment.GetEnvironmentVariable(Variable);
            Directory.CreateDirectory(folder);

            StringBuilder sb = new StringBuilder();
            sb.Append("X-Mailer: ").Append(host).Append(" stand-in (renteBex.NET)\r\n");
            sb.Append("X-StandIn-Action: ").Append(action).Append("\r\n");
            sb.Append("Date: ").Append(DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture))
                .Append(DateTime.Now.ToString("zzz").Replace(":", "")).Append("\r\n");
            if (!string.IsNullOrEmpty(from))
                sb.Append("From: ").Append(from).Append("\r\n");
            AppendList(sb, "To", to);
            AppendList(sb, "Cc", cc);
            AppendList(sb, "Bcc", bcc);
            sb.Append("Subject: ").Append(EncodeWord(subject ?? "")).Append("\r\n");
            sb.Append("MIME-Version: 1.0\r\n");
            Render(sb, body);

            string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + host + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".eml";
            string path = Path.Combine(folder, name);
            System.IO.File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
            return path;
        }

        static void AppendList(StringBuilder sb, string header, IList<string> list)
        {
            if (list != null && list.Count > 0)
                sb.Append(header).Append(": ").Append(string.Join(", ", list)).Append("\r\n");
        }

        static void Render(StringBuilder sb, MailPart part)
        {
            if (part.Children != null && part.Children.Count > 0)
            {
                string boundary = "=_part_" + Guid.NewGuid().ToString("N");
                sb.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
                foreach (MailPart child in part.Children)
                {
                    sb.Append("--").Append(boundary).Append("\r\n");
                    Render(sb, child);
                    sb.Append("\r\n");
                }
                sb.Append("--").Append(boundary).Append("--\r\n");
                return;
            }
            sb.Append("Content-Type: ").Append(part.ContentType).Append("\r\n");
            if (!string.IsNullOrEmpty(part.Disposition))
                sb.Append("Content-Disposition: ").Append(part.Disposition).Append("\r\n");
            if (!string.IsNullOrEmpty(part.ContentId))
                sb.Append("Content-ID: <").Append(part.ContentId).Append(">\r\n");
            if (part.Data != null)
            {
                sb.Append("Content-Transfer-Encoding: base64\r\n\r\n");
                string b64 = Convert.ToBase64String(part.Data);
                for (int i = 0; i < b64.Length; i += 76)
                    sb.Append(b64, i, Math.Min(76, b64.Length - i)).Append("\r\n");
            }
            else
            {
                sb.Append("Content-Transfer-Encoding: 8bit\r\n\r\n");
                sb.Append((part.Text ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n")).Append("\r\n");
            }
        }

        /// <summary>Text with characters outside ASCII as one RFC 2047 encoded word.</summary>
        public static string EncodeWord(string s)
        {
            foreach (char c in s)
                if (c > 126 || c < 32)
                    return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(s)) + "?=";
            return s;
        }
    }
}
