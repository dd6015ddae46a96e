/*
 * Tests EmailAction end to end. Each test builds an action from an EmailDefinition element, reads
 * and initialises it, runs it on a PDF and checks what arrived. SMTP sends go to an SmtpSink on a
 * local port. The MAPI, Outlook and Notes engines are pointed through the mail drop variable at a
 * temporary directory, where each send leaves one .eml file that Mime parses. Further tests cover
 * refusal in batch mode, the settings' XML round trip and the warning shown for an invalid
 * address.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using renteBex.Actions;
using renteBex.Actions.Email;
using Xunit;

namespace renteBex.Tests.Email
{
    /// <summary>The tests set the process-wide RENTEBEX_MAIL_DROP, so they never run side by side.</summary>
    [CollectionDefinition(Name)]
    public class EmailCollection
    {
        /// <summary>
        /// MivoVikTests joins the same collection by this name, so its tests are serialised with
        /// these as well.
        /// </summary>
        public const string Name = "renteBex.Actions.Email";
    }

    [Collection(EmailCollection.Name)]
    public class EmailActionTests
    {
        /// <summary>
        /// Worked through the tests: for report-42.pdf, %FILENAME% becomes report-42, giving the
        /// subject Invoice report-42.
        /// </summary>
        const string Subject = "Invoice %FILENAME%";
        const string Body = "Dear %RECIP_ADDR1%,\r\nplease find %FILENAME%.%FILEEXT% attached.";

        /// <summary>
        /// Every test attaches a file named report-42.pdf, and the expected subjects, bodies and
        /// attachment names depend on that name. bytes keeps what was written so attachments can be
        /// compared byte for byte.
        /// </summary>
        static string Pdf(string dir, out byte[] bytes)
        {
            string path = Path.Combine(dir, "report-42.pdf");
            bytes = EmailDefinition.WritePdf(path);
            return path;
        }

        /// <summary>
        /// Reads the settings first, then calls Init. The batch test calls Init without ReadFromXml
        /// and passes the definition through the ActionContext instead.
        /// </summary>
        static EmailAction Load(XmlElement definition)
        {
            EmailAction action = new EmailAction();
            action.ReadFromXml(definition);
            action.Init();
            return action;
        }

        [Fact]
        public void Smtp_SendsDocumentToSink_WithVariablesSolved()
        {
            string dir = TestUtil.NewTempDir();
            byte[] pdf;
            string file = Pdf(dir, out pdf);
            using (SmtpSink sink = new SmtpSink())
            {
                Sta.Run(() =>
                {
                    // Arguments in order are engine, silent flag, To, Cc, Bcc, subject, body,
                    // attachment name, SMTP port and signature. bob is only in Bcc, so he must
                    // reach the envelope but no visible header.
                    EmailAction action = Load(EmailDefinition.Action(0, true, "anna@example.com", "carl@example.com", "bob@example.com",
                        Subject, Body, "%ORIGNAME%_copy", sink.Port, "\r\n-- \r\nfile %FILE%"));
                    action.Run(file, new ActionContext());
                });

                // Polls for up to 5000 ms until exactly one message is in Received, reading the
                // count under the list's lock.
                Assert.True(TestUtil.WaitFor(() => { lock (sink.Received) return sink.Received.Count == 1; }, 5000));
                SmtpSink.Mail mail = sink.Received[0];
                Assert.Equal("sender@example.com", mail.From);
                // The envelope holds all three addresses, Bcc included. Sorting makes the check
                // independent of the order they were sent in.
                Assert.Equal(new[] { "anna@example.com", "bob@example.com", "carl@example.com" }, mail.Recipients.OrderBy(a => a).ToArray());

                Mime m = Mime.Parse(mail.Data);
                Assert.Equal("Invoice report-42", m.Header("Subject"));
                Assert.Contains("anna@example.com", m.Header("To"));
                Assert.Contains("carl@example.com", m.Header("Cc"));
                Assert.DoesNotContain("bob@example.com", m.Header("To") + m.Header("Cc"));
                // The signature follows the body, with %FILE% resolved to the full path of the
                // attached file, unlike %FILENAME%. Trailing line ends are trimmed before
                // comparing.
                Assert.Equal("Dear anna@example.com,\r\nplease find report-42.pdf attached.\r\n-- \r\nfile " + file, m.BodyText.TrimEnd('\r', '\n'));
                // the display name has no .pdf, so the file's extension is added
                Mime att = m.Attachment("report-42_copy.pdf");
                // On failure, the assertion message shows the whole parsed mail.
                Assert.True(att != null, m.ToString());
                Assert.Equal(pdf, att.Content);
            }
        }

        /// <summary>Sends through engine (1 MAPI, 2 Outlook, 3 Notes) to its stand-in; returns the .eml it wrote.</summary>
        static Mime SendThroughHost(int engine, out byte[] pdf, out string dropDir, int notesSendingOption = 0)
        {
            string dir = TestUtil.NewTempDir();
            string drop = Path.Combine(dir, "drop");
            // Each call gets its own drop directory, so the single .eml found afterwards belongs
            // to this send.
            Directory.CreateDirectory(drop);
            string file = Pdf(dir, out pdf);
            // The previous value is kept so that the finally block can put it back even when the
            // send throws, leaving the process-wide variable as it was.
            string old = Environment.GetEnvironmentVariable(EmailDefinition.MailDropVariable);
            Environment.SetEnvironmentVariable(EmailDefinition.MailDropVariable, drop);
            try
            {
                Sta.Run(() =>
                {
                    // Here the attachment name already ends in .pdf, and the expected result is
                    // still report-42_copy.pdf, so no second extension is added.
                    EmailAction action = Load(EmailDefinition.Action(engine, true, "anna@example.com;dora@example.com", "carl@example.com",
                        "bob@example.com", Subject, Body, "%ORIGNAME%_copy.pdf", notesSendingOption: notesSendingOption));
                    action.Run(file, new ActionContext());
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable(EmailDefinition.MailDropVariable, old);
            }
            dropDir = drop;
            // Exactly one .eml must exist; Assert.Single fails on none or several.
            string[] emls = Directory.GetFiles(drop, "*.eml");
            Assert.Single(emls);
            return Mime.Parse(File.ReadAllText(emls[0]));
        }

        static void AssertMessage(Mime m, byte[] pdf, string to)
        {
            // Every host engine records the action it took, and only Send is accepted.
            Assert.Equal("Send", m.Header("X-StandIn-Action"));
            Assert.Equal(to, m.Header("To"));
            Assert.Equal("carl@example.com", m.Header("Cc"));
            // The written .eml keeps Bcc as a header, so it can be checked directly.
            Assert.Equal("bob@example.com", m.Header("Bcc"));
            Assert.Equal("Invoice report-42", m.Header("Subject"));
            // These sends set no signature, so the body ends after the template.
            Assert.Equal("Dear anna@example.com,\r\nplease find report-42.pdf attached.", m.BodyText.TrimEnd('\r', '\n'));
            Mime att = m.Attachment("report-42_copy.pdf");
            Assert.True(att != null, m.ToString());
            Assert.Equal(pdf, att.Content);
        }

        [Fact]
        public void Mapi_ReachesSimpleMapiStandIn()
        {
            byte[] pdf;
            string drop;
            Mime m = SendThroughHost(1, out pdf, out drop);
            // X-Mailer names the engine that wrote the message, showing the requested engine was
            // used.
            Assert.Contains("MAPI", m.Header("X-Mailer"));
            AssertMessage(m, pdf, "anna@example.com, dora@example.com");
        }

        [Fact]
        public void Outlook_SilentSendGoesThroughSafeMailItem()
        {
            byte[] pdf;
            string drop;
            Mime m = SendThroughHost(2, out pdf, out drop);
            Assert.Contains("Outlook", m.Header("X-Mailer"));
            AssertMessage(m, pdf, "anna@example.com, dora@example.com");
        }

        [Fact]
        public void Notes_SendsMemoThroughDomino()
        {
            byte[] pdf;
            string drop;
            Mime m = SendThroughHost(3, out pdf, out drop);
            Assert.Contains("Notes", m.Header("X-Mailer"));
            AssertMessage(m, pdf, "anna@example.com, dora@example.com");
            // "Send and save" sends too
            AssertMessage(SendThroughHost(3, out pdf, out drop, 1), pdf, "anna@example.com, dora@example.com");
        }

        [Fact]
        public void Batch_RefusesEngineOtherThanSmtp()
        {
            string dir = TestUtil.NewTempDir();
            string drop = Path.Combine(dir, "drop");
            Directory.CreateDirectory(drop);
            byte[] pdf;
            string file = Pdf(dir, out pdf);
            string old = Environment.GetEnvironmentVariable(EmailDefinition.MailDropVariable);
            Environment.SetEnvironmentVariable(EmailDefinition.MailDropVariable, drop);
            Exception error = null;
            try
            {
                Sta.Run(() =>
                {
                    // There is no ReadFromXml here: the definition, which selects engine 1 (MAPI),
                    // reaches the action only through context.ActionDefinition.
                    EmailAction action = new EmailAction();
                    action.Init();
                    ActionContext context = new ActionContext();
                    context.IsBatch = true;
                    context.ActionDefinition = EmailDefinition.Action(1, true, "anna@example.com", "", "", Subject, Body, "").OuterXml;
                    // The exception is captured inside the callback and asserted after the
                    // variable has been restored.
                    error = Record.Exception(() => action.Run(file, context));
                    // EngineType is MAPI afterwards, which shows the definition was read from the
                    // context before the send was refused.
                    Assert.Equal(EmailEngineType.MAPI, action.EngineType);
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable(EmailDefinition.MailDropVariable, old);
            }
            Assert.NotNull(error);
            Assert.Contains("batch", error.Message);
            // An empty drop directory shows the MAPI engine wrote nothing.
            Assert.Empty(Directory.GetFiles(drop));
        }

        static string Write(EmailAction action)
        {
            StringBuilder sb = new StringBuilder();
            // Without the XML declaration, the string is a bare element that LoadXml accepts and
            // that can be compared as text across two writes.
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                action.WriteToXml(w, true);
            return sb.ToString();
        }

        [Fact]
        public void Settings_RoundTripThroughXml()
        {
            Sta.Run(() =>
            {
                // Engine 3 (Notes) with port 2525, a signature and Notes sending option 2.
                EmailAction first = Load(EmailDefinition.Action(3, true, "anna@example.com;dora@example.com", "carl@example.com", "bob@example.com",
                    Subject, Body, "%ORIGNAME%_copy.pdf", 2525, "-- \r\nregards", 2));
                // The SMTP password is set after loading, so it is written from the property
                // rather than from the definition.
                first.SmtpPassword = "s3cret";
                string xml = Write(first);
                // the passwords are not written in clear; the Notes one was read in clear from an older definition
                Assert.DoesNotContain("s3cret", xml);
                Assert.DoesNotContain("<password>pw</password>", xml);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                EmailAction second = Load(doc.DocumentElement);
                // Reading the written XML and writing it again must give the same text, so any
                // field dropped or changed on either side fails here.
                Assert.Equal(xml, Write(second));

                Assert.Equal(EmailEngineType.Notes, second.EngineType);
                Assert.True(second.Silent);
                Assert.Equal(2525, second.SmtpPort);
                // The password comes back in clear after the round trip, even though the XML never
                // held it in clear.
                Assert.Equal("s3cret", second.SmtpPassword);
                // No sender is set in this test; it comes from the definition EmailDefinition
                // builds.
                Assert.Equal("sender@example.com", second.SmtpSender);
                // RelevantInfo joins To, Cc and Bcc with semicolons, in that order.
                Assert.Equal("anna@example.com;dora@example.com;carl@example.com;bob@example.com", second.RelevantInfo);
                XmlElement root = doc.DocumentElement;
                Assert.Equal(Subject, root["subject"].InnerText);
                // XML keeps line ends as \n
                Assert.Equal(Body.Replace("\r\n", "\n"), root["body"]["template"].InnerText);
                Assert.Equal("true", root["signature"]["enabled"].InnerText);
                Assert.Equal("mail/user.nsf", root["notes"]["database"].InnerText);
                Assert.Equal("2", root["notes"]["sendingoption"].InnerText);
                // There is one child per address: anna, dora, carl and bob make four.
                Assert.Equal(4, root["recipients"].ChildNodes.Count);
            });
        }

        [Fact]
        public void NotifySave_RejectsInvalidAddress()
        {
            // Starts as true, so a false result can only come from NotifySave.
            bool saved = true;
            string shown = null;
            Sta.Run(() =>
            {
                EmailAction action = Load(EmailDefinition.Action(0, true, "anna@example.com;not an address", "", "", Subject, Body, ""));
                // the warning box is modal: a timer in its loop reads and closes it
                Timer timer = new Timer { Interval = 100 };
                // A Windows Forms timer ticks on this thread, inside the message box's own loop,
                // which is what lets the modal call below be ended.
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied to an array first, because closing one changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            shown = f.GetType().Name;
                            f.Close();
                        }
                };
                timer.Start();
                // Blocks until the timer closes the warning box.
                saved = action.NotifySave();
                timer.Stop();
            });
            Assert.False(saved);
            // shown proves a warning was displayed, not just that saving was refused.
            Assert.NotNull(shown);
        }
    }
}
