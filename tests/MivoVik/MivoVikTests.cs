using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using MivoVik;
using MSEmailInterface;
using renteBex.Tests.Core;
using renteBex.Tests.Email;
using Xunit;

namespace renteBex.Tests.MivoVik
{
    /// <summary>
    /// MivoVik's EMail as its host uses it: settings XML through the settings control, SendEMail to
    /// an SMTP sink on 127.0.0.1 or to the mail host stand-ins (which read the process-wide
    /// RENTEBEX_MAIL_DROP, hence the Email collection).
    /// </summary>
    [Collection(EmailCollection.Name)]
    public class MivoVikTests
    {
        /// <summary>The default settings XML of EMail with the given attributes set ("Element/attribute").</summary>
        static string Settings(Dictionary<string, string> values, params string[] files)
        {
            // The default XML comes from a throwaway EMail, so every test starts from the same
            // complete settings and changes only what it names.
            string xml = null;
            Sta.Run(() =>
            {
                using (EMail mail = new EMail())
                    xml = mail.DefaultXmlContent;
            });
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (KeyValuePair<string, string> v in values)
            {
                // Only the first two parts are used: Recipients/to sets attribute to on the
                // Recipients element. If the element is missing, the cast yields null and
                // SetAttribute throws.
                string[] p = v.Key.Split('/');
                ((XmlElement)doc.DocumentElement.SelectSingleNode(p[0])).SetAttribute(p[1], v.Value);
            }
            // Files are numbered from one, so two paths become Att_1 and Att_2 on
            // Attachments/Files.
            XmlElement list = (XmlElement)doc.DocumentElement.SelectSingleNode("Attachments/Files");
            for (int i = 0; i < files.Length; i++)
                list.SetAttribute("Att_" + (i + 1), files[i]);
            return doc.DocumentElement.OuterXml;
        }

        static Dictionary<string, string> Smtp(int port, string to, string subject, string body)
        {
            // Uses the SMTP engine against the local sink, with a fixed sender and
            // launch-interactive set to 0, plus the given To, subject and plain body.
            return new Dictionary<string, string>
            {
                { "EMailSettings/engine", ((int)EmailEngine.SMTP).ToString() },
                { "EMailSettings/smtp-server", "127.0.0.1" },
                { "EMailSettings/smtp-port", port.ToString() },
                { "EMailSettings/smtp-address", "sender@example.com" },
                { "EMailSettings/launch-interactive", "0" },
                { "Recipients/to", to },
                { "Message/subject", subject },
                { "Message/bodyText", body },
            };
        }

        static SmtpSink.Mail Received(SmtpSink sink)
        {
            // Waits up to 5000 ms for exactly one mail, reading the count under the list's lock.
            Assert.True(TestUtil.WaitFor(() => { lock (sink.Received) return sink.Received.Count == 1; }, 5000));
            return sink.Received[0];
        }

        static T Find<T>(Control root, string name) where T : Control
        {
            // Controls.Find with true searches all nested controls. Single throws unless exactly
            // one control matches, and the cast throws if that control is of another type.
            return (T)root.Controls.Find(name, true).Single();
        }

        [Fact]
        public void Smtp_SettingsFromControl_ZipsAttachmentsAndSolvesPlaceholders()
        {
            string dir = TestUtil.NewTempDir();
            string pdf = TestPdf.Write(Path.Combine(dir, "invoice.pdf"), "Invoice 4711");
            string txt = Path.Combine(dir, "notes.txt");
            File.WriteAllText(txt, "see the invoice");
            string zipPath = Path.Combine(dir, "bundle.zip");
            using (SmtpSink sink = new SmtpSink())
            {
                // %ATTNAME%, %ATTCOUNT% and %DATE% are solved after zipping. %USERNAME% and
                // %WSNAME% are expected to equal Environment.UserName and Environment.MachineName.
                Dictionary<string, string> v = Smtp(sink.Port, "anna@example.com", "Files %ATTNAME% (%ATTCOUNT%) of %DATE%", "Hello from %USERNAME% at %WSNAME%");
                v["Recipients/cc"] = "carl@example.com";
                // Setting zip to 1, together with the zipPath argument below, replaces both
                // attachments with one archive.
                v["Attachments/zip"] = "1";
                string settings = Settings(v);
                Sta.Run(() =>
                {
                    // the host's part: the settings go through the control, its XML is what is sent
                    using (EMail mail = new EMail())
                    {
                        // Setting XML and reading it back passes the settings through the control,
                        // so what is sent is what the control writes, not the raw test XML.
                        mail.XML = settings;
                        string xml = mail.XML;
                        // Arguments used here are the settings XML, an empty HTML body, the two
                        // files, null, the archive path and false.
                        mail.SendEMail(xml, "", new[] { pdf, txt }, null, zipPath, false);
                    }
                });

                SmtpSink.Mail m = Received(sink);
                Assert.Equal("sender@example.com", m.From);
                Assert.Equal(new[] { "anna@example.com", "carl@example.com" }, m.Recipients.OrderBy(a => a).ToArray());
                Mime mime = Mime.Parse(m.Data);
                // after zipping the one attachment is the archive
                Assert.Equal("Files bundle (1) of " + DateTime.Now.ToString("yyyy/MM/dd"), mime.Header("Subject"));
                Assert.Equal("Hello from " + Environment.UserName + " at " + Environment.MachineName, mime.BodyText.TrimEnd('\r', '\n'));
                Mime att = mime.Attachment("bundle.zip");
                Assert.True(att != null, mime.ToString());
                // The archive must hold both files under their bare names, and the PDF entry must
                // match the original bytes.
                using (ZipArchive zip = new ZipArchive(new MemoryStream(att.Content)))
                {
                    Assert.Equal(new[] { "invoice.pdf", "notes.txt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n).ToArray());
                    MemoryStream inner = new MemoryStream();
                    using (Stream s = zip.GetEntry("invoice.pdf").Open())
                        s.CopyTo(inner);
                    Assert.Equal(File.ReadAllBytes(pdf), inner.ToArray());
                }
            }
        }

        [Fact]
        public void Smtp_SettingsWithoutTheSslAttribute_SendWithoutSsl()
        {
            using (SmtpSink sink = new SmtpSink())
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Settings(Smtp(sink.Port, "anna@example.com", "Old settings", "Hello")));
                ((XmlElement)doc.DocumentElement.SelectSingleNode("EMailSettings")).RemoveAttribute("smtp-ssl");
                Sta.Run(() =>
                {
                    using (EMail mail = new EMail())
                        mail.SendEMail(doc.DocumentElement.OuterXml, "", null, null, "", false);
                });

                Assert.Equal("Old settings", Mime.Parse(Received(sink).Data).Header("Subject"));
            }
        }

        [Fact]
        public void Smtp_HtmlBody_SendsItsLocalImagesInlineAndTheHtmlAsTheLastAlternative()
        {
            // The spaces in the directory name and in company logo.gif make the escaped file URIs
            // differ from the plain paths.
            string dir = Path.Combine(TestUtil.NewTempDir(), "mail images");
            Directory.CreateDirectory(dir);
            string logo = Path.Combine(dir, "company logo.gif"), sign = Path.Combine(dir, "sign.gif");
            // The two files differ only in their fourth byte, 1 and 2, which is how the sent
            // images are told apart below.
            File.WriteAllBytes(logo, new byte[] { 71, 73, 70, 1 });
            File.WriteAllBytes(sign, new byte[] { 71, 73, 70, 2 });
            // the editor's local images: file URIs whose escaped form is longer than the path
            string html = "<html><body><img src=\"" + new Uri(logo).AbsoluteUri + "\"><img src=\"" + new Uri(sign).AbsoluteUri + "\"></body></html>";
            using (SmtpSink sink = new SmtpSink())
            {
                Dictionary<string, string> v = Smtp(sink.Port, "anna@example.com", "Html", "Hello");
                // With body set to html, the HTML passed to SendEMail below is expected to become
                // the HTML alternative.
                v["Message/body"] = "html";
                string settings = Settings(v);
                Sta.Run(() =>
                {
                    using (EMail mail = new EMail())
                        mail.SendEMail(settings, html, null, null, "", false);
                });

                Mime mime = Mime.Parse(Received(sink).Data);
                // The alternative part may be the root itself or one of its direct parts, so both
                // are tried; First throws if neither is.
                Mime alternative = mime.Header("Content-Type").StartsWith("multipart/alternative") ? mime : mime.Parts.First(p => p.Header("Content-Type").StartsWith("multipart/alternative"));
                // Plain text comes first and HTML last, as the test name requires.
                Assert.StartsWith("text/plain", alternative.Parts[0].Header("Content-Type"));
                Assert.Contains("text/html", alternative.Parts.Last().ToString());
                // Both images are sent as image/gif leaves, logo before sign, identified by their
                // fourth bytes.
                Assert.Equal(new[] { 1, 2 }, mime.Leaves().Where(l => l.Header("Content-Type").StartsWith("image/gif")).Select(l => (int)l.Content[3]).ToArray());
                string sent = Encoding.UTF8.GetString(mime.Leaves().Single(l => l.Header("Content-Type").StartsWith("text/html")).Content);
                // Splitting on the cid marker yields one more piece than there are matches, so
                // three pieces mean both img sources were rewritten to content IDs.
                Assert.Equal(2, sent.Split(new[] { "src=\"cid:" }, StringSplitOptions.None).Length - 1);
            }
        }

        [Fact]
        public void Smtp_RecipientsHarvestedFromAttachedPdf_FirstPageOnly_OthersToCc()
        {
            string dir = TestUtil.NewTempDir();
            // Two strings make two pages. The TO on the second page (zed) must be ignored, because
            // only the first page is searched.
            string pdf = TestPdf.Write(Path.Combine(dir, "letter.pdf"),
                "Please mail to TO[anna@example.com; bert@example.com] and BCC[dora@example.com] thanks",
                "TO[zed@example.com]");
            using (SmtpSink sink = new SmtpSink())
            {
                // To is left empty, so every address must come from the PDF.
                Dictionary<string, string> v = Smtp(sink.Port, "", "Letter", "See the letter");
                v["Recipients/search-emails"] = "1";
                v["Recipients/preambul-to"] = "TO[";
                v["Recipients/postambul-to"] = "]";
                v["Recipients/preambul-bcc"] = "BCC[";
                v["Recipients/postambul-bcc"] = "]";
                v["Recipients/use-adresses"] = ((int)2).ToString(); // the first To, the others Cc
                v["Recipients/search-only-first-page"] = "1";
                // The PDF enters the settings as Att_1 rather than as a SendEMail argument, so
                // both harvesting and attaching read it from there.
                string settings = Settings(v, pdf);
                Sta.Run(() =>
                {
                    using (EMail mail = new EMail())
                        mail.SendEMail(settings, "", null, null, "", false);
                });

                SmtpSink.Mail m = Received(sink);
                // In the envelope, anna and bert come from TO[...] split at the semicolon, and
                // dora comes from BCC[...]; zed is absent.
                Assert.Equal(new[] { "anna@example.com", "bert@example.com", "dora@example.com" }, m.Recipients.OrderBy(a => a).ToArray());
                Mime mime = Mime.Parse(m.Data);
                // With use-adresses 2, the first harvested To address stays in To and bert moves
                // to Cc.
                Assert.Equal("anna@example.com", mime.Header("To"));
                Assert.Equal("bert@example.com", mime.Header("Cc"));
                // The empty expected Bcc header means dora is delivered without being named in any
                // visible header.
                Assert.Equal("", mime.Header("Bcc"));
                Assert.True(mime.Attachment("letter.pdf") != null, mime.ToString());
            }
        }

        [Fact]
        public void SettingsXml_RoundTripThroughControl_PasswordsStoredProtected()
        {
            // Port 587 and the server are only written into the settings; this test sends nothing.
            Dictionary<string, string> v = Smtp(587, "anna@example.com;bob@example.com", "Report %DATE%", "Hello");
            v["EMailSettings/smtp-server"] = "smtp.example.com";
            v["EMailSettings/smtp-user"] = "anna";
            v["EMailSettings/smtp-ssl"] = "1";
            v["EMailSettings/lotus-server"] = "mail01/Example";
            v["EMailSettings/lotus-database-file"] = "mail/anna.nsf";
            v["Recipients/bcc"] = "audit@example.com";
            v["Attachments/zip"] = "1";
            string settings = Settings(v);
            Sta.Run(() =>
            {
                string xml1;
                using (EMail mail = new EMail())
                {
                    mail.XML = settings;
                    // Passwords go in through the control's text boxes, found by name, and then
                    // appear in the XML the control writes.
                    Find<TextBox>(mail.SettingsControl, "textBoxPsw").Text = "s3cret pw";
                    Find<TextBox>(mail.SettingsControl, "txtLotusPassword").Text = "notes pw";
                    xml1 = mail.XML;
                    Assert.Equal(EmailEngine.SMTP, mail.GetEmailEngine(xml1));
                }
                // Neither password appears in clear, yet both attributes must be filled, so both
                // are stored in a protected form.
                Assert.DoesNotContain("s3cret", xml1);
                Assert.DoesNotContain("notes pw", xml1);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml1);
                XmlElement s = (XmlElement)doc.DocumentElement.SelectSingleNode("EMailSettings");
                Assert.NotEqual("", s.GetAttribute("smtp-password"));
                Assert.NotEqual("", s.GetAttribute("lotus-password"));
                Assert.Equal("smtp.example.com", s.GetAttribute("smtp-server"));
                Assert.Equal("587", s.GetAttribute("smtp-port"));
                Assert.Equal("1", s.GetAttribute("smtp-ssl"));
                Assert.Equal("anna@example.com;bob@example.com", ((XmlElement)doc.DocumentElement.SelectSingleNode("Recipients")).GetAttribute("to"));

                // A fresh EMail loaded from that XML must show both passwords in clear and write
                // identical XML again, so the protection is repeatable.
                using (EMail mail = new EMail())
                {
                    mail.XML = xml1;
                    Assert.Equal("s3cret pw", Find<TextBox>(mail.SettingsControl, "textBoxPsw").Text);
                    Assert.Equal("notes pw", Find<TextBox>(mail.SettingsControl, "txtLotusPassword").Text);
                    Assert.Equal(xml1, mail.XML);
                }
            });
        }

        /// <summary>
        /// Cases: an address without @ gives ToAddrInvalid, an empty server gives
        /// SmtpServerInvalid, and two valid addresses joined by a semicolon give isOK.
        /// </summary>
        [Theory]
        [InlineData("anna.example.com", "127.0.0.1", MSEMailError.ToAddrInvalid)]
        [InlineData("anna@example.com", "", MSEMailError.SmtpServerInvalid)]
        [InlineData("anna@example.com;bob@example.com", "127.0.0.1", MSEMailError.isOK)]
        public void GetEMailError_BadAddressOrMissingServer(string to, string server, MSEMailError expected)
        {
            Dictionary<string, string> v = Smtp(25, to, "Subject", "Body");
            v["EMailSettings/smtp-server"] = server;
            string settings = Settings(v);
            // The error is assigned inside the callback and asserted after it; GetEMailError
            // overwrites the isOK start value.
            MSEMailError error = MSEMailError.isOK;
            Sta.Run(() =>
            {
                using (EMail mail = new EMail())
                    error = mail.GetEMailError(settings);
            });
            Assert.Equal(expected, error);
        }

        /// <summary>Sends the settings through the stand-in mail hosts; returns the one .eml they wrote.</summary>
        static Mime SendToDrop(Dictionary<string, string> v, string[] attachments, bool useRedemption, bool useOLMapi)
        {
            // Each call gets a fresh drop directory, so the one .eml found belongs to this send.
            string drop = Path.Combine(TestUtil.NewTempDir(), "drop");
            Directory.CreateDirectory(drop);
            string settings = Settings(v);
            // The variable is process-wide: it is saved, pointed at the drop and restored in
            // finally, even if the send throws.
            string old = Environment.GetEnvironmentVariable(EmailDefinition.MailDropVariable);
            Environment.SetEnvironmentVariable(EmailDefinition.MailDropVariable, drop);
            try
            {
                Sta.Run(() =>
                {
                    using (EMail mail = new EMail())
                    {
                        // Redemption is switched on only when asked for and switched off again
                        // before the EMail is disposed.
                        mail.UseRedemption(useRedemption);
                        // The last argument is the useOLMapi flag, and every caller passes false.
                        mail.SendEMail(settings, "", attachments, null, "", useOLMapi);
                        mail.UseRedemption(false);
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable(EmailDefinition.MailDropVariable, old);
            }
            string[] emls = Directory.GetFiles(drop, "*.eml");
            Assert.Single(emls);
            return Mime.Parse(File.ReadAllText(emls[0]));
        }

        /// <summary>
        /// Settings shared by the host engines: no SMTP keys, a Lotus server and database, two To
        /// addresses, one Cc and %ATTNAME% in the subject.
        /// </summary>
        static Dictionary<string, string> Host(EmailEngine engine)
        {
            return new Dictionary<string, string>
            {
                { "EMailSettings/engine", ((int)engine).ToString() },
                { "EMailSettings/launch-interactive", "0" },
                { "EMailSettings/lotus-server", "mail01/Example" },
                { "EMailSettings/lotus-database-file", "mail/anna.nsf" },
                { "Recipients/to", "anna@example.com;dora@example.com" },
                { "Recipients/cc", "carl@example.com" },
                { "Message/subject", "Invoice %ATTNAME%" },
                { "Message/bodyText", "Dear Anna" },
            };
        }

        [Fact]
        public void LotusNotes_PlainText_SendsMemoThroughDomino()
        {
            string dir = TestUtil.NewTempDir();
            string pdf = TestPdf.Write(Path.Combine(dir, "inv-7.pdf"), "Invoice 7");
            Mime m = SendToDrop(Host(EmailEngine.LotusNotes), new[] { pdf }, false, false);
            // X-Mailer shows which engine wrote the .eml.
            Assert.Contains("Notes", m.Header("X-Mailer"));
            Assert.Equal("Send", m.Header("X-StandIn-Action"));
            Assert.Equal("anna@example.com, dora@example.com", m.Header("To"));
            Assert.Equal("carl@example.com", m.Header("Cc"));
            // For inv-7.pdf, %ATTNAME% solves to inv-7.
            Assert.Equal("Invoice inv-7", m.Header("Subject"));
            Assert.Equal("Dear Anna", m.BodyText.TrimEnd('\r', '\n'));
            Mime att = m.Attachment("inv-7.pdf");
            Assert.True(att != null, m.ToString());
            Assert.Equal(File.ReadAllBytes(pdf), att.Content);
        }

        [Fact]
        public void Mapi_SendsThroughSimpleMapiStandIn()
        {
            string dir = TestUtil.NewTempDir();
            string pdf = TestPdf.Write(Path.Combine(dir, "inv-8.pdf"), "Invoice 8");
            Dictionary<string, string> v = Host(EmailEngine.MAPI);
            v["Recipients/bcc"] = "bob@example.com";
            Mime m = SendToDrop(v, new[] { pdf }, false, false);
            Assert.Contains("MAPI", m.Header("X-Mailer"));
            Assert.Equal("Send", m.Header("X-StandIn-Action"));
            Assert.Equal("anna@example.com, dora@example.com", m.Header("To"));
            Assert.Equal("carl@example.com", m.Header("Cc"));
            // The MAPI message keeps Bcc as a header in the written .eml.
            Assert.Equal("bob@example.com", m.Header("Bcc"));
            Assert.Equal("Invoice inv-8", m.Header("Subject"));
            Mime att = m.Attachment("inv-8.pdf");
            Assert.True(att != null, m.ToString());
            Assert.Equal(File.ReadAllBytes(pdf), att.Content);
            // without a profile to log on to, the send fails and says why
            string settings = Settings(Host(EmailEngine.MAPI));
            Exception e = Record.Exception(() => Sta.Run(() =>
            {
                using (EMail mail = new EMail())
                    mail.SendEMail(settings, "", null, null, "", false);
            }));
            // The failure surfaces from Sta.Run with the engine's error as its inner exception,
            // and e is printed if the check fails.
            Assert.True(e != null && e.InnerException.Message == "Login failure", "" + e);
        }

        [Fact]
        public void Outlook_SendsThroughRedemptionOutbox()
        {
            string dir = TestUtil.NewTempDir();
            string pdf = TestPdf.Write(Path.Combine(dir, "inv-9.pdf"), "Invoice 9");
            // Passing true for useRedemption sends through Redemption, which the X-Mailer check
            // confirms.
            Mime m = SendToDrop(Host(EmailEngine.Outlook), new[] { pdf }, true, false);
            Assert.Contains("Redemption", m.Header("X-Mailer"));
            Assert.Equal("Send", m.Header("X-StandIn-Action"));
            Assert.Equal("anna@example.com, dora@example.com", m.Header("To"));
            Assert.Equal("carl@example.com", m.Header("Cc"));
            Assert.Equal("Invoice inv-9", m.Header("Subject"));
            Mime att = m.Attachment("inv-9.pdf");
            Assert.True(att != null, m.ToString());
            Assert.Equal(File.ReadAllBytes(pdf), att.Content);
        }
    }
}
