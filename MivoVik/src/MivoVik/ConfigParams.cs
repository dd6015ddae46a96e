/*
 * Holds one email job's settings (engine, recipients, message text, SMTP and lotus connection
 * values, and attachment paths) as public fields that callers read and write directly, and
 * round-trips them through an XML string. GetXml writes four child elements under an EMail root.
 * LoadXml hands each child, by name, to a section loader that resets that section's fields and
 * then reads its attributes, falling back to defaults on missing or unparsable values. Passwords
 * pass through a Crypting instance on both save and load. GetAdressesFromFiles scans PDF
 * attachments for text between the delimiter pairs held in delims and appends the addresses it
 * finds to to, cc and bcc, so attachments and delims must be filled before it runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
//
using System.Xml;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

using PdfLL;
using MSEmailInterface;

namespace MivoVik
{
    /// <summary>
    /// ClearValues and SetDefaultsProfileValues both reset the fields, but they differ in detail.
    /// Only SetDefaultsProfileValues picks the engine from CanSendRedemption and resets
    /// bAllowSelectProfile and lotusSendingOption. Only ClearValues resets the two dialog flags,
    /// images and zipped.
    /// </summary>
    class ConfigParams
    {
        /// <summary>
        /// Selects how GetAdressesFromFiles treats the To addresses it found in one PDF. useFirst
        /// keeps only the first one, useAllTo keeps them all, and useAllToCc keeps the first in To
        /// and moves the rest to CC. It is stored in XML as its integer position and cast straight
        /// back, so reordering the members changes what saved configurations load as.
        /// </summary>
        public enum EmailUseAdresses
        {
            useFirst,
            useAllTo,
            useAllToCc
        }
        //
        //###################################################
        //html editor
        public bool bUseOriginalEMailDlg = true;
        /// <summary>
        /// Both flags start as true, and LoadXmlEmailSettings also sets them to true when the
        /// attribute is missing or not an integer. They are saved as use-original-dialog and
        /// launch-interactive, as 1 or 0.
        /// </summary>
        public bool bInteractive = true;
        //###################################################
        //message
        //engine
        public MSEmailInterface.EmailEngine emailEngine;
        /// <summary>
        /// GetXml and LoadXmlMessage both force this to false whenever emailEngine is SMTP_simple,
        /// so that engine always saves and loads a plain body.
        /// </summary>
        public bool isHtmlBody;                      //mail body as html/plain
        //###################################################
        //recipients
        public bool searchEmail;
        /// <summary>
        /// These are semicolon-separated address lists. GetAdressesFromFiles appends to them, with
        /// each found address followed by ';', and GetAllAddresses splits them back on ';'.
        /// </summary>
        public string to = "";
        public string cc = "";
        public string bcc = "";
        public string subject = "";
        public string bodyText = "";
        public string bodyHtml = "";
        /// <summary>
        /// Emptied by ClearValues and RemoveImages, but never written to or read from the XML.
        /// </summary>
        public List<ImageInfo> images = new List<ImageInfo>();
        //smtp specific
        public string smtpServer = "";
        /// <summary>
        /// Kept as text. HasValidSmtp only checks that its trimmed length is at least 2, so "25"
        /// passes and "8" does not.
        /// </summary>
        public string smtpPort = "25";
        public string smtpAddress = "";
        /// <summary>
        /// GetXml writes this through crypt.Crypt and LoadXmlEmailSettings reads it back through
        /// crypt.Decrypt. An empty value is stored and loaded as empty, without calling either
        /// method.
        /// </summary>
        public string smtpPassword = "";
        public string smtpUser = "";
        public bool smtpSsl;
        public string smtpTest = "";
        //

        public string[] delims = new string[6];
        public EmailUseAdresses useAdresses;
        public bool searchOnlyFirstPage;
        public bool ignoreFirst;
        /// <summary>
        /// Used only when ignoreFirst is true and the value is above 0. That many leading To
        /// addresses of each PDF are dropped before useAdresses is applied; for example, 2 with
        /// found "a;b;c;" leaves "c;".
        /// </summary>
        public int ignoreFirstNum;
        //Lotus Specific
        public string lotusServerName = "";
        public string lotusDatabaseFile = "";
        public string lotusPassword = "";
        /// <summary>
        /// Neither written to nor read from XML; only SetDefaultsProfileValues resets it.
        /// </summary>
        public bool bAllowSelectProfile;
        /// <summary>
        /// Saved as lotus-sending-option. On load it keeps its previous value when the attribute is
        /// absent, and becomes 0 when the attribute is present but not an integer.
        /// </summary>
        public int lotusSendingOption;
        //###################################################
        //attachments
        public List<string> attachments = new List<string>();
        /// <summary>
        /// Matched to attachments by index. GetValidAttachments and GetAttName use it only when
        /// both lists have the same count. GetXml does not write it, but LoadXmlAttachments fills
        /// it from a DisplayNames element.
        /// </summary>
        public List<string> attDisplayNames = new List<string>();
        public bool zip;
        /// <summary>
        /// Reset only by ClearValues and not stored in the XML, unlike zip, which is saved as the
        /// zip attribute.
        /// </summary>
        public bool zipped;

        /// <summary>
        /// Shared by GetXml and LoadXmlEmailSettings to turn the SMTP and lotus passwords into
        /// Base64 text and back.
        /// </summary>
        private Crypting crypt = new Crypting();
        //
        char[] splitChars = new char[] { ';' };
        //
        private Regex emailValidator = new Regex("^(([^<>()[\\]\\\\.,;:\\s@\\\"]+(\\.[^<>()[\\]\\\\.,;:\\s@\\\"]+)*)|(\\\".+\\\"))@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\])|(([a-zA-Z\\-0-9]+\\.)+[a-zA-Z]{2,}))$");
        //
        public void ClearValues()
        {
            // Returns the fields to their start values and empties the lists in place, so other
            // holders of the same list references see them empty. Any exception is swallowed, so a
            // failure partway through leaves the later fields unchanged.
            try
            {
                bUseOriginalEMailDlg = true;
                bInteractive = true;

                // Always outlook here, unlike SetDefaultsProfileValues, which falls back to
                // SMTP_simple when no RDOSessionClass can be created.
                emailEngine = MSEmailInterface.EmailEngine.outlook;
                isHtmlBody = false;
                //
                searchEmail = false;
                to = "";
                cc = "";
                bcc = "";
                subject = "";
                bodyText = "";
                bodyHtml = "";
                while (images.Count > 0) images.RemoveAt(0);
                //
                smtpServer = "";
                smtpPort = "25";
                smtpAddress = "";
                smtpPassword = "";
                smtpUser = "";
                smtpSsl = false;
                smtpTest = "";
                //
                delims[0] = "";
                delims[1] = "";
                delims[2] = "";
                delims[3] = "";
                delims[4] = "";
                delims[5] = "";
                delims[0] = "";
                useAdresses = EmailUseAdresses.useFirst;
                searchOnlyFirstPage = false;
                ignoreFirst = false;
                ignoreFirstNum = 0;
                lotusServerName = "";
                lotusDatabaseFile = "";
                lotusPassword = "";
                //attachments
                while (attachments.Count > 0) attachments.RemoveAt(0);
                zip = false;
                if (attDisplayNames != null)
                    while (attDisplayNames.Count > 0) attDisplayNames.RemoveAt(0);
                //
                zipped = false;
                //
            }
            catch { }
        }
        //
        public bool CanSendRedemption()
        {
            // Returns true only when EMail.useRedemption is set and constructing an
            // RDOSessionClass succeeds. The new object is only a probe and is not kept, and any
            // exception from the constructor yields false.
            if (EMail.useRedemption == false) return false;

            bool retVal = false;

            try
            {
                Redemption.RDOSessionClass sessn = new Redemption.RDOSessionClass();
                retVal = true;
            }
            catch { }
            return retVal;
        }
        //
        public List<string> GetAllAddresses()
        {
            string[] _to = to.Trim().Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
            string[] _cc = cc.Trim().Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
            string[] _bcc = bcc.Trim().Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
            List<string> retVal = new List<string>();
            //
            foreach (string s in _to)
                if (emailValidator.IsMatch(s))
                    retVal.Add(s);

            foreach (string s in _cc)
                if (emailValidator.IsMatch(s))
                    retVal.Add(s);

            foreach (string s in _bcc)
                if (emailValidator.IsMatch(s))
                    retVal.Add(s);

            return retVal;
        }
        /// <summary>
        /// Reads from the cfg argument, not from this instance, and returns only the paths that
        /// exist on disk at call time. For each file it keeps, the matching display name is added
        /// to displayNames, but only when displayNames is not null and both cfg lists have equal
        /// counts, which keeps the two results index-aligned. Example: attachments a, b, c with b
        /// missing returns a, c and adds names 0 and 2.
        /// </summary>
        public List<string> GetValidAttachments(ConfigParams cfg, ref List<string> displayNames)
        {
            List<string> retVal = new List<string>();
            for (int i = 0; i < cfg.attachments.Count; i++)
            {
                string s = cfg.attachments[i];
                if (System.IO.File.Exists(s))
                {
                    retVal.Add(s);
                    if ((displayNames != null) && (cfg.attachments.Count == cfg.attDisplayNames.Count))
                    {
                        displayNames.Add(cfg.attDisplayNames[i]);
                    }
                }
            }
            return retVal;
        }
        public void SetDefaultsProfileValues()
        {
            // Prefers outlook when CanSendRedemption succeeds and otherwise falls back to
            // SMTP_simple. Unlike ClearValues, it leaves bUseOriginalEMailDlg, bInteractive,
            // images and zipped untouched.
            emailEngine = CanSendRedemption() == true ? MSEmailInterface.EmailEngine.outlook : MSEmailInterface.EmailEngine.SMTP_simple;
            isHtmlBody = false;
            //
            to = "";
            cc = "";
            bcc = "";

            subject = "";
            smtpServer = "";
            smtpPort = "25";
            smtpAddress = "";
            smtpPassword = "";
            smtpUser = "";
            smtpTest = "";
            smtpSsl = false;
            zip = false;
            //files
            bodyText = "";
            bodyHtml = "";
            // RemoveAttachments empties attachments and attDisplayNames together, so the two stay
            // index-aligned.
            RemoveAttachments();
            //
            searchEmail = false;
            for (int i = 0; i < 6; i++) delims[i] = "";
            useAdresses = EmailUseAdresses.useFirst;
            searchOnlyFirstPage = false;
            ignoreFirst = false;
            ignoreFirstNum = 0;
            bAllowSelectProfile = false;
            lotusServerName = "";
            lotusDatabaseFile = "";
            lotusPassword = "";
            lotusSendingOption = 0;
        }
        //
        private bool AreValidEMails(string emails)
        {
            string[] strVal = emails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            //
            bool retVal;
            foreach (string s in strVal)
            {
                retVal = false;
                try
                {
                    retVal = emailValidator.IsMatch(s);
                }
                catch { }
                if (retVal == false)
                {
                    return false;
                }
            }
            return true;
        }
        //
        public bool HasValidSmtp()
        {
            // Only the SMTP engine qualifies; SMTP_simple and outlook return false here. After
            // that it requires a trimmed server of at least 2 characters, a smtpAddress that
            // AreValidEMails accepts, and a trimmed port of at least 2 characters. User, password
            // and ssl are not checked.
            if (emailEngine != MSEmailInterface.EmailEngine.SMTP) return false;
            if (smtpServer.Trim().Length < 2) return false;
            //else
            bool res = AreValidEMails(smtpAddress.Trim());
            if (res == false) return false;
            //
            if (smtpPort.Trim().Length < 2) return false;
            //
            return true;
        }
        public string GetAttName()
        {
            // Joins one name per attachment with ';'. It uses the display names when
            // attDisplayNames matches attachments in count, and otherwise each path's file name
            // without extension; for example, x\a.pdf and x\b.doc give "a;b". Returns "" for a
            // null or empty list, and unlike GetValidAttachments it does not check that the files
            // exist.
            if (attachments == null) return "";
            if (attachments.Count == 0) return "";
            //
            string retVal = "";
            //
            bool hasDisplayName = false;
            if ((attDisplayNames!= null) && (attDisplayNames.Count == attachments.Count))
            {
                hasDisplayName = true;
            }
            //
            for (int i = 0; i < attachments.Count; i++)
            {                
                string s = "";
                if (hasDisplayName == true)
                {
                    s = attDisplayNames[i];
                }
                else
                {
                    s = System.IO.Path.GetFileNameWithoutExtension(attachments[i]);
                }

                if (retVal.Length == 0)
                {
                    retVal = s;
                }
                else
                {
                    retVal = retVal + ";" + s;
                }
            }
            //
            return retVal;

        }
        //
        public void AddAttachments(string folder, string[] files)
        {
            // Appends folder + "\" + name for each non-null, non-empty name, without checking that
            // the file exists. attDisplayNames is not extended, so afterwards the two lists can
            // differ in count, and GetAttName and GetValidAttachments then ignore the display
            // names.
            if (files == null) return;
            //
            folder.TrimEnd(new char[] { '\\' });
            //
            foreach (string s in files)
            {
                if (s != null)
                    if (s.Length > 0)
                    {
                        string tempStr = folder + "\\" + s;
                        attachments.Add(tempStr);
                    }
            }
        }
        //
        internal string SimplifyText(ExtractedContent ec)
        {
            StringBuilder retVal = new StringBuilder();

            string str = ec.RawText.ToString();
            char[] charsToTrim = { '\t', ' ' };
            List<string> items = new List<string>(str.Split(charsToTrim, StringSplitOptions.RemoveEmptyEntries));
            items.ForEach(x => retVal.Append(x + " "));
            return retVal.ToString().Trim();
        }
        //
        internal string GetAddresses(string source, string preambul, string postambul)
        {
            if (preambul.Length == 0 || postambul.Length == 0) return "";
            //
            string tempStr;
            //
            string retVal = "";
            //
            int index = 0;
            //
            do
            {
                index = source.IndexOf(preambul, index);
                if (index < 0) break;
                //
                int index2 = -1;
                //
                if (postambul.Length != 0)
                {
                    index2 = source.IndexOf(postambul, index + preambul.Length + 1);
                    if (index2 < 0) break;
                }
                else
                {
                    index2 = source.Length;
                }
                //
                string[] values = source.Substring(index + preambul.Length, index2 - index - preambul.Length).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                //
                foreach (string v in values)
                {
                    tempStr = v.Trim();
                    string[] tryParse = emailValidator.Split(tempStr);
                    bool t = false;
                    try
                    {
                        t = emailValidator.IsMatch(tempStr);
                    }
                    catch { }
                    if (t == true)
                    {
                        retVal = retVal + tempStr + ";";
                    }
                }

                // Resumes after the postambul. The loop ends when fewer characters remain than
                // both delimiters together need, or when either IndexOf finds nothing. In the
                // example above, index becomes 15, which is not below 16 - 3 - 3, so the loop
                // stops.
                index = index2 + postambul.Length;
            }
            while (index < (source.Length - preambul.Length - postambul.Length));
            //
            return retVal;
        }
        //
        public int GetAdressesFromFiles()
        {
            // Returns 0 without doing anything unless searchEmail is set, and otherwise returns 1
            // whatever was found. Each attachment whose extension is .pdf in any case is scanned
            // on its own, and its results are appended to to, cc and bcc, so calling this again
            // appends the same addresses again.
            if (searchEmail == false) return 0;

            string mailsTo;
            string mailsCC;
            string mailsBCC;
            //
            foreach (string pdfFile in attachments)
            {
                string file_extention = System.IO.Path.GetExtension(pdfFile).ToLower();
                if (file_extention == ".pdf")
                {
                    mailsTo = "";
                    mailsCC = "";
                    mailsBCC = "";
                    //                    
                    if (delims != null)
                    {
                        // Any failure while opening or reading the PDF is swallowed. Addresses
                        // gathered from earlier pages of that file are still processed below.
                        try
                        {
                            using (PdfReader pr = new PdfReader(pdfFile))
                            {
                                if (pr != null)
                                {
                                    PdfPage[] pages = pr.GetPages();
                                    if (pages != null)
                                    {
                                        int ii = 0;
                                        foreach (PdfPage page in pages)
                                        {
                                            // With searchOnlyFirstPage set, the loop stops before
                                            // the second page; ii counts every page, including
                                            // pages without Contents.
                                            if (searchOnlyFirstPage == true)
                                                if (ii > 0) break;

                                            string simpleText = "";
                                            if (page.Contents != null)
                                            {
                                                ExtractedContent content = page.Contents.ExtractText(PdfLL.DecodeOptions.Default);
                                                // The text is normalised once per page, and each
                                                // delimiter pair is applied only if both of its
                                                // parts are non-empty: delims[0] and [1] for To, [2]
                                                // and [3] for CC, [4] and [5] for BCC.
                                                simpleText = SimplifyText(content);
                                                //
                                                if ((delims[0].Length > 0) && (delims[1].Length > 0))
                                                    mailsTo = mailsTo + GetAddresses(simpleText, delims[0], delims[1]);
                                                //
                                                if ((delims[2].Length > 0) && (delims[3].Length > 0))
                                                    mailsCC = mailsCC + GetAddresses(simpleText, delims[2], delims[3]);
                                                //
                                                if ((delims[4].Length > 0) && (delims[5].Length > 0))
                                                    mailsBCC = mailsBCC + GetAddresses(simpleText, delims[4], delims[5]);
                                            }
                                            ii++; 
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                        //
                        if (ignoreFirst == true && ignoreFirstNum > 0)
                        {
                            // Drops this file's first ignoreFirstNum To addresses; if the file
                            // found that many or fewer, mailsTo becomes empty. Example:
                            // ignoreFirstNum 1 with "a;b;c;" gives "b;c;". CC and BCC are not
                            // affected.
                            string[] toMails = mailsTo.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                            mailsTo = "";
                            if (ignoreFirstNum < toMails.Length)
                            {
                                for (int i = ignoreFirstNum; i < toMails.Length; i++)
                                {
                                    mailsTo = mailsTo + toMails[i] + ";";
                                }
                            }
                        }

                        // Runs after ignoreFirst, so useFirst keeps the first address that
                        // survived the skipping; useAllTo leaves the list as it is.
                        if (useAdresses == EmailUseAdresses.useFirst)
                        {
                            //only first email (if any) is considered
                            if (mailsTo.Length > 0)
                            {
                                string[] toMails = mailsTo.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                                mailsTo = toMails[0] + ";";
                            }
                        }

                        // useAllToCc keeps the first To address and appends the rest after this
                        // file's own CC results. Example: To "a;b;c;" gives To "a;" and adds
                        // "b;c;" to CC.
                        if (useAdresses == EmailUseAdresses.useAllToCc)
                        {
                            //the first email (if any) is copied to To
                            //all others are copid to cc
                            if (mailsTo.Length > 0)
                            {
                                string[] toMails = mailsTo.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
                                mailsTo = toMails[0] + ";";

                                for (int i = 1; i < toMails.Length; i++)
                                {
                                    mailsCC = mailsCC + toMails[i] + ";";
                                }
                            }
                        }
                    }
                    //
                    if ((mailsTo.Length > 0) && (mailsTo.ToLower() != ";")) to = to + mailsTo;
                    // Each found list already ends in ';', but nothing is inserted between the
                    // existing field text and the new addresses. The lists are appended only when
                    // they are non-empty and not just ";".
                    if ((mailsCC.Length > 0) && (mailsCC.ToLower() != ";")) cc = cc + mailsCC;
                    if ((mailsBCC.Length > 0) && (mailsBCC.ToLower() != ";")) bcc = bcc + mailsBCC;
                }
            }
            return 1;
        }
        //
        public void RemoveAttachments()
        {
            // Empties both lists in place, so references held elsewhere see the change.
            if (attachments != null)
                while (attachments.Count > 0) attachments.RemoveAt(0);

            if (attDisplayNames != null)
                while (attDisplayNames.Count > 0) attDisplayNames.RemoveAt(0);
        }
        //
        public void RemoveImages()
        {
            // Empties images in place when it is not null.
            if (images != null) while (images.Count > 0) images.RemoveAt(0);
        }
        //
        // CONFIG (xml)
        //
        private void AppendAttribute(System.Xml.XmlDocument xmlDoc, System.Xml.XmlElement elem,
        string name, string value)
        {
            // Adds name=value to elem. A null document or element is ignored, and so is any
            // exception while creating or appending the attribute, for example a name that is not
            // a valid XML name. The attribute is then simply missing, which the loaders treat as
            // their default.
            if (xmlDoc == null) return;
            if (elem == null) return;

            try
            {
                System.Xml.XmlAttribute attr = xmlDoc.CreateAttribute(name);
                attr.Value = value;
                elem.Attributes.Append(attr);
            }
            catch { }
        }
        //
        public string GetXml()
        {
            // Builds an EMail root with Recipients, EMailSettings, Message and Attachments
            // children, in that order, and returns the root's OuterXml. Enums are written as their
            // integer values and booleans as 1 or 0.
            XmlDocument xmlDoc = new XmlDocument();
            if (xmlDoc == null) return "";
            //
            xmlDoc.LoadXml(@"<EMail> </EMail>");
            XmlElement rootNode = null;
            try
            {
                rootNode = xmlDoc.DocumentElement;
            }
            catch { }
            if (rootNode == null) return "";
            //
            XmlElement elmEngine = xmlDoc.CreateElement("EMailSettings");
            if (elmEngine == null) return xmlDoc.DocumentElement.OuterXml;
            //
            AppendAttribute(xmlDoc, elmEngine, "engine", ((int)emailEngine).ToString());
            AppendAttribute(xmlDoc, elmEngine, "smtp-server", smtpServer);
            AppendAttribute(xmlDoc, elmEngine, "smtp-port", smtpPort);
            AppendAttribute(xmlDoc, elmEngine, "smtp-address", smtpAddress);
            AppendAttribute(xmlDoc, elmEngine, "smtp-user", smtpUser);
            AppendAttribute(xmlDoc, elmEngine, "smtp-test", smtpTest);
            // A non-empty password is written as Base64 from crypt.Crypt. An empty one is written
            // as an empty attribute, which the loader leaves empty without decrypting.
            if (smtpPassword != null)
                AppendAttribute(xmlDoc, elmEngine, "smtp-password", smtpPassword.Length > 0 ? crypt.Crypt(smtpPassword) : "");
            AppendAttribute(xmlDoc, elmEngine, "smtp-ssl", (smtpSsl == true ? 1 : 0).ToString());
            AppendAttribute(xmlDoc, elmEngine, "use-original-dialog", (bUseOriginalEMailDlg == true ? 1 : 0).ToString());
            AppendAttribute(xmlDoc, elmEngine, "launch-interactive", (bInteractive == true ? 1 : 0).ToString());
            AppendAttribute(xmlDoc, elmEngine, "lotus-server", lotusServerName);
            AppendAttribute(xmlDoc, elmEngine, "lotus-database-file", lotusDatabaseFile);
            if (lotusPassword != null)
                AppendAttribute(xmlDoc, elmEngine, "lotus-password", lotusPassword.Length > 0 ? crypt.Crypt(lotusPassword) : "");
            AppendAttribute(xmlDoc, elmEngine, "lotus-sending-option", lotusSendingOption.ToString());
            //
            XmlElement elmMessage = xmlDoc.CreateElement("Message");
            //
            if (emailEngine == MSEmailInterface.EmailEngine.SMTP_simple) isHtmlBody = false;
            // For SMTP_simple the line above sets isHtmlBody to false on the instance itself, so
            // calling GetXml also changes the object.
            AppendAttribute(xmlDoc, elmMessage, "body", isHtmlBody == true ? "html" : "plain");
            // Only bodyText is stored; bodyHtml and images are not part of the XML.
            AppendAttribute(xmlDoc, elmMessage, "bodyText", bodyText);
            AppendAttribute(xmlDoc, elmMessage, "subject", subject);
            //
            XmlElement elmRecipients = xmlDoc.CreateElement("Recipients");
            AppendAttribute(xmlDoc, elmRecipients, "to", to);
            AppendAttribute(xmlDoc, elmRecipients, "cc", cc);
            AppendAttribute(xmlDoc, elmRecipients, "bcc", bcc);
            AppendAttribute(xmlDoc, elmRecipients, "search-emails", (searchEmail == true ? 1 : 0).ToString());

            // delims is stored in pairs: 0 and 1 for To, 2 and 3 for CC, 4 and 5 for BCC.
            AppendAttribute(xmlDoc, elmRecipients, "preambul-to", delims[0]);
            AppendAttribute(xmlDoc, elmRecipients, "postambul-to", delims[1]);
            AppendAttribute(xmlDoc, elmRecipients, "preambul-cc", delims[2]);
            AppendAttribute(xmlDoc, elmRecipients, "postambul-cc", delims[3]);
            AppendAttribute(xmlDoc, elmRecipients, "preambul-bcc", delims[4]);
            AppendAttribute(xmlDoc, elmRecipients, "postambul-bcc", delims[5]);
            AppendAttribute(xmlDoc, elmRecipients, "use-adresses", ((int)useAdresses).ToString());
            AppendAttribute(xmlDoc, elmRecipients, "search-only-first-page", (searchOnlyFirstPage == true ? 1 : 0).ToString());
            AppendAttribute(xmlDoc, elmRecipients, "ignore-first", (ignoreFirst == true ? 1 : 0).ToString());
            AppendAttribute(xmlDoc, elmRecipients, "ignore-first-num", ignoreFirstNum.ToString());
            //
            XmlElement elmAttachments = xmlDoc.CreateElement("Attachments");
            AppendAttribute(xmlDoc, elmAttachments, "zip", (zip == true ? 1 : 0).ToString());
            if (attachments != null)
            {
                XmlElement AttFilesElm = xmlDoc.CreateElement("Files");
                // Attributes are numbered Att_1, Att_2, and so on, counting only non-empty paths,
                // so skipped entries leave no gap. attDisplayNames is not written.
                int i = 1;
                foreach (string attach in attachments)
                {
                    if (attach.Length != 0)
                    {
                        AppendAttribute(xmlDoc, AttFilesElm, "Att_" + i.ToString(), attach);
                        i++;
                    }
                }
                elmAttachments.AppendChild(AttFilesElm);
            }
            //
            rootNode.AppendChild(elmRecipients);
            rootNode.AppendChild(elmEngine);
            rootNode.AppendChild(elmMessage);
            rootNode.AppendChild(elmAttachments);
            //
            return xmlDoc.DocumentElement.OuterXml;
        }
        //
        private void LoadXmlEmailSettings(XmlElement elem)
        {
            // A missing or non-integer engine attribute falls back to 0 when CanSendRedemption
            // succeeds and to 2 otherwise. Any parsed integer is cast to EmailEngine as it is,
            // since C# enum casts accept any int.
            int res = 0;
            string s = "";
            if (elem.Attributes["engine"] != null)
            {
                s = elem.Attributes["engine"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = CanSendRedemption() == true ? 0 : 2;
                }
            }
            else
            {
                res = CanSendRedemption() == true ? 0 : 2;
            }
            emailEngine = (MSEmailInterface.EmailEngine)res;

            // The SMTP fields are reset before reading, so attributes missing from the element
            // load as the defaults (port "25"), not as the previous values.
            smtpServer = "";
            smtpPort = "25";
            smtpAddress = "";
            if (elem.Attributes["smtp-server"] != null)
            {
                smtpServer = elem.Attributes["smtp-server"].Value;
            }

            if (elem.Attributes["smtp-port"] != null)
            {
                smtpPort = elem.Attributes["smtp-port"].Value;
            }

            if (elem.Attributes["smtp-address"] != null)
            {
                smtpAddress = elem.Attributes["smtp-address"].Value;
            }

            smtpUser = "";
            if (elem.Attributes["smtp-user"] != null)
            {
                smtpUser = elem.Attributes["smtp-user"].Value;
            }

            smtpTest = "";
            if (elem.Attributes["smtp-test"] != null)
            {
                smtpTest = elem.Attributes["smtp-test"].Value;
            }

            // The value is the Base64 text from Crypting.Crypt. Decrypt throws on text that is not
            // valid Base64 or that fails to decrypt, and nothing in this class catches that, so
            // the exception leaves LoadXml partway through.
            smtpPassword = "";
            if (elem.Attributes["smtp-password"] != null)
            {
                s = elem.Attributes["smtp-password"].Value;
                if (s != "")
                {
                    smtpPassword = crypt.Decrypt(s);
                }
            }

            smtpSsl = false;
            res = 0;
            if (elem.Attributes["smtp-ssl"] != null)
            {
                s = elem.Attributes["smtp-ssl"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 0;
                }
            }
            // Any non-zero integer means true; a missing or non-integer value means false.
            smtpSsl = res == 0 ? false : true;


            // The two dialog flags default to 1 (true) when their attribute is absent or
            // unparsable, matching the field initialisers.
            res = 1;
            if (elem.Attributes["use-original-dialog"] != null)
            {
                s = elem.Attributes["use-original-dialog"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 1;
                }
            }
            bUseOriginalEMailDlg = res == 0 ? false : true;

            res = 1;
            if (elem.Attributes["launch-interactive"] != null)
            {
                s = elem.Attributes["launch-interactive"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 1;
                }
            }
            bInteractive = res == 0 ? false : true;
            //
            lotusServerName = "";
            if (elem.Attributes["lotus-server"] != null)
            {
                lotusServerName = elem.Attributes["lotus-server"].Value;
            }
            lotusDatabaseFile = "";
            if (elem.Attributes["lotus-database-file"] != null)
            {
                lotusDatabaseFile = elem.Attributes["lotus-database-file"].Value;
            }
            // Decrypted only when the attribute is present and non-empty; otherwise the password
            // stays empty.
            s = "";
            lotusPassword = "";
            if (elem.Attributes["lotus-password"] != null)
            {
                s = elem.Attributes["lotus-password"].Value;
            }
            if (s != "")
            {
                lotusPassword = crypt.Decrypt(s);
            }
            // lotusSendingOption is assigned only inside the if, so an absent attribute keeps the
            // value it had before the load.
            res = 0;
            if (elem.Attributes["lotus-sending-option"] != null)
            {
                s = elem.Attributes["lotus-sending-option"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 0;
                }
                lotusSendingOption = res;
            }
        }
        //
        private void LoadXmlMessage(XmlElement elem)
        {
            // isHtmlBody becomes true only when body equals "html" in any case; otherwise it keeps
            // its earlier value, except that SMTP_simple forces it to false. The engine check
            // reads emailEngine as already loaded, so it reflects the file's engine only when
            // EMailSettings comes before Message, as GetXml writes them.
            string s = "";
            if (emailEngine == MSEmailInterface.EmailEngine.SMTP_simple) isHtmlBody = false;
            if (elem.Attributes["body"] != null)
            {
                s = elem.Attributes["body"].Value;
            }
            if (s.ToLower() == "html")
            {
                isHtmlBody = true;
            }
            if (emailEngine == MSEmailInterface.EmailEngine.SMTP_simple) isHtmlBody = false;

            bodyText = "";
            if (elem.Attributes["bodyText"] != null)
            {
                bodyText = elem.Attributes["bodyText"].Value;
            }
            //
            subject = "";
            if (elem.Attributes["subject"] != null)
            {
                subject = elem.Attributes["subject"].Value;
            }

        }

        private void LoadXmlRecipients(XmlElement elem)
        {
            // Resets to, cc, bcc and all six delims before reading, so missing attributes load as
            // empty. use-adresses is cast to EmailUseAdresses as parsed. ignore-first-num is taken
            // as parsed, even if negative, but GetAdressesFromFiles uses it only when it is
            // greater than 0.
            int res = 0;
            string s = "";
            //
            to = "";
            cc = "";
            bcc = "";
            //
            if (elem.Attributes["to"] != null)
            {
                to = elem.Attributes["to"].Value;
            }

            if (elem.Attributes["cc"] != null)
            {
                cc = elem.Attributes["cc"].Value;
            }

            if (elem.Attributes["bcc"] != null)
            {
                bcc = elem.Attributes["bcc"].Value;
            }
            res = 0;
            if (elem.Attributes["search-emails"] != null)
            {
                s = elem.Attributes["search-emails"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 0;
                }
            }
            searchEmail = res == 0 ? false : true;
            //
            delims[0] = "";
            delims[1] = "";
            delims[2] = "";
            delims[5] = "";
            delims[3] = "";
            delims[4] = "";
            //
            if (elem.Attributes["preambul-to"] != null)
            {
                delims[0] = elem.Attributes["preambul-to"].Value;
            }
            if (elem.Attributes["postambul-to"] != null)
            {
                delims[1] = elem.Attributes["postambul-to"].Value;
            }
            if (elem.Attributes["preambul-cc"] != null)
            {
                delims[2] = elem.Attributes["preambul-cc"].Value;
            }
            if (elem.Attributes["postambul-cc"] != null)
            {
                delims[3] = elem.Attributes["postambul-cc"].Value;
            }
            if (elem.Attributes["preambul-bcc"] != null)
            {
                delims[4] = elem.Attributes["preambul-bcc"].Value;
            }
            if (elem.Attributes["postambul-bcc"] != null)
            {
                delims[5] = elem.Attributes["postambul-bcc"].Value;
            }
            res = 0;
            if (elem.Attributes["use-adresses"] != null)
            {
                s = elem.Attributes["use-adresses"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 0;
                }
            }
            useAdresses = (EmailUseAdresses)res;

            res = 0;
            if (elem.Attributes["search-only-first-page"] != null)
            {
                s = elem.Attributes["search-only-first-page"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 0;
                }
            }
            searchOnlyFirstPage = res == 0 ? false : true;

            res = 0;
            if (elem.Attributes["ignore-first"] != null)
            {
                s = elem.Attributes["ignore-first"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 0;
                }
            }
            ignoreFirst = res == 0 ? false : true;
            //
            res = 0;
            if (elem.Attributes["ignore-first-num"] != null)
            {
                s = elem.Attributes["ignore-first-num"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 0;
                }
            }
            ignoreFirstNum = res;

        }
        private void LoadXmlAttachments(XmlElement elem)
        {
            // zip is read as 1 or 0 like the other flags. attachments is emptied, then every
            // attribute of a Files child is added in attribute order, so Att_1, Att_2 and so on
            // load in the order GetXml wrote them. DisplayName_ attributes of a DisplayNames child
            // are appended to attDisplayNames.
            int res = 0;
            String s;
            if (elem.Attributes["zip"] != null)
            {
                s = elem.Attributes["zip"].Value;
                bool ok = int.TryParse(s, out res);
                if (ok == false)
                {
                    res = 0;
                }
            }
            zip = res == 0 ? false : true;

            while (attachments.Count > 0) attachments.RemoveAt(0);
            foreach (XmlElement xmlElm in elem.ChildNodes)
            {
                if (xmlElm.Name == "Files")
                {
                    string name;
                    foreach (XmlAttribute att in xmlElm.Attributes)
                    {
                        name = att.Name;
                        name = name.ToUpper();
                        // Contains rather than StartsWith, so any attribute whose upper-cased name
                        // holds ATT_ anywhere counts as an attachment path.
                        if (name.Contains(("ATT_").ToUpper()) == true)
                        {
                            attachments.Add(att.Value);
                        }
                    }
                }
                if (xmlElm.Name == "DisplayNames")
                {
                    string name;
                    foreach (XmlAttribute att in xmlElm.Attributes)
                    {
                        name = att.Name;
                        name = name.ToUpper();
                        if (name.Contains(("DisplayName_").ToUpper()) == true)
                        {
                            attDisplayNames.Add(att.Value);
                        }
                    }
                }
            }
        }
        //
        public void LoadXml(string xmlContent)
        {
            // Returns at once for empty input. Otherwise it hands each child of the root to its
            // section loader by exact element name and ignores unknown elements. A section that is
            // absent leaves its fields as they were, so calling ClearValues or
            // SetDefaultsProfileValues first is what gives a clean load.
            if (xmlContent.Length == 0) return;
            //
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.LoadXml(xmlContent);
            }
            catch { }
            //
            XmlElement rootNode = xmlDoc.DocumentElement;
            //
            foreach (XmlElement xmlElm in rootNode.ChildNodes)
            {
                if (xmlElm.Name == "EMailSettings")
                {
                    LoadXmlEmailSettings(xmlElm);
                }
                //
                if (xmlElm.Name == "Message")
                {
                    LoadXmlMessage(xmlElm);
                }
                //
                if (xmlElm.Name == "Recipients")
                {
                    LoadXmlRecipients(xmlElm);
                }
                //
                if (xmlElm.Name == "Attachments")
                {
                    LoadXmlAttachments(xmlElm);
                }
            }
        }
    }
}
