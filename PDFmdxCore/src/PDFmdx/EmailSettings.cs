/*
 * Holds one set of e-mail options for the PDFmdx program and moves them between memory and two XML
 * layouts. SaveTemplate and LoadTemplate keep a standalone named template as an .etx XML file in
 * the shared data folder, with the HTML body beside it in an .ebx file. SaveXml and LoadXml write
 * the same fields into an element of a caller's document, with the HTML body Base64-encoded
 * inline. The two layouts spell booleans differently ("true"/"false" versus "yes"/"no"), so each
 * loader reads correctly only what its own writer produced. SendSMPTMessage sends a message built
 * entirely from its arguments.
 */
using System;
using System.Net.Mail;
using System.Net;
using System.Xml;
using System.Collections.Generic;                                  

namespace PDFmdx
{
    /// <summary>
    /// Every field is exposed through a plain get/set property with no validation, so callers may
    /// store null strings or arrays. Name must be set before SaveTemplate or LoadTemplate, which
    /// read name.Length, and before the path methods, which build file names from it.
    /// </summary>
    public class EmailSettings
    {
        /// <summary>
        /// Shared by all instances and computed once from the machine-wide application data folder,
        /// for example C:\ProgramData\PDFmdx on a typical Windows install; file names are joined to
        /// it with a literal backslash.
        /// </summary>
        private static string baseFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\PDFmdx";
        private string name;
        /// <summary>
        /// Written only by SaveXml, as send-email. The template layout has no slot for it, so
        /// LoadTemplate leaves it at its current value.
        /// </summary>
        private bool enableEmail = false;                          
        private bool customFrom = false;
        private string from = "";
        /// <summary>
        /// Null and an empty array both serialize to an empty recipient element. LoadXml always
        /// stores an array, possibly empty, so a save and load round trip turns null into an empty
        /// array.
        /// </summary>
        private string[] to = null;
        private string[] cc = null;
        private string[] bcc = null;
        private string subject = "";
        /// <summary>
        /// The two bodies are persisted differently. The template writes textBody into its "body"
        /// attribute and htmlBody into the .ebx file, while SaveXml writes only htmlBody,
        /// Base64-encoded, into "body" and never writes textBody.
        /// </summary>
        private string htmlBody = "";
        private string textBody = "";
        private string[] attachments = null;
        /// <summary>
        /// Defaults to true, unlike the other flags. Clear restores it, so LoadXml leaves it true
        /// when the page-mode attribute is absent.
        /// </summary>
        private bool pageMode = true;
        private string field = "";
        private bool key = false;
        private string keyCol = "";
        private string emailCol = "";
        private string emailPath = "";
        private bool emailExtraction = false;
        /// <summary>
        /// Default page selection, restored by Clear. This class stores and reloads it verbatim and
        /// never parses it.
        /// </summary>
        private string pagesList = "1-$";
        /// <summary>
        /// Unlike the recipient arrays, null here means the exclude-list element is omitted
        /// entirely on save. Both loaders leave the field unchanged when that element is absent.
        /// </summary>
        private string[] excludeList = null;
        /// <summary>
        /// Written with ToString and read back with int.Parse, so a non-integer "ocr" attribute
        /// makes either loader throw FormatException.
        /// </summary>
        private int ocrSettings = 0;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public bool EnableEmail
        {
            get
            {
                return enableEmail;
            }
            set
            {
                enableEmail = value;
            }
        }
        public bool CustomFrom
        {
            get
            {
                return customFrom;
            }
            set
            {
                customFrom = value;
            }
        }
        public string From
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
            }
        }
        public string[] To
        {
            get
            {
                return to;
            }
            set
            {
                to = value;
            }
        }
        public string[] Cc
        {
            get
            {
                return cc;
            }
            set
            {
                cc = value;
            }
        }
        public string[] Bcc
        {
            get
            {
                return bcc;
            }
            set
            {
                bcc = value;
            }
        }
        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }
        public string HtmlBody
        {
            get
            {
                return htmlBody;
            }
            set
            {
                htmlBody = value;
            }
        }
        public string TextBody
        {
            get
            {
                return textBody;
            }
            set
            {
                textBody = value;
            }
        }
        public static string BaseFolder
        {
            get
            {
                return baseFolder;
            }
        }
        public string[] Attachments
        {
            get
            {
                return attachments;
            }
            set
            {
                attachments = value;
            }
        }
        public bool PageMode
        {
            get
            {
                return pageMode;
            }
            set
            {
                pageMode = value;
            }
        }
        public string Field
        {
            get
            {
                return field;
            }
            set
            {
                field = value;
            }
        }
        public bool Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }
        public string KeyCol
        {
            get
            {
                return keyCol;
            }
            set
            {
                keyCol = value;
            }
        }
        public string EmailCol
        {
            get
            {
                return emailCol;
            }
            set
            {
                emailCol = value;
            }
        }
        public string EmailPath
        {
            get
            {
                return emailPath;
            }
            set
            {
                emailPath = value;
            }
        }
        public bool EmailExtraction
        {
            get
            {
                return emailExtraction;
            }
            set
            {
                emailExtraction = value;
            }
        }
        public string PagesList
        {
            get
            {
                return pagesList;
            }
            set
            {
                pagesList = value;
            }
        }
        public string[] ExcludeList
        {
            get
            {
                return excludeList;
            }
            set
            {
                excludeList = value;
            }
        }
        public int OcrSettings
        {
            get
            {
                return ocrSettings;
            }
            set
            {
                ocrSettings = value;
            }
        }
        /// <summary>
        /// Reads the companion .ebx file for the current name. A missing file yields an empty
        /// string rather than an error, so a template saved with no HTML body loads with htmlBody
        /// empty. Called only from LoadTemplate.
        /// </summary>
        private string LoadHtmlBody()
        {
            string result = "";
            string hp = baseFolder + "\\" + name + ".ebx";
            if (System.IO.File.Exists(hp))
            {
                result = System.IO.File.ReadAllText(hp);
            }
            return result;
        }
        /// <summary>
        /// Resets every field except name to the same values as the field initializers, so one
        /// instance can be reused for another template without carrying data over. LoadXml relies
        /// on this to drop values its element does not mention.
        /// </summary>
        public void Clear()
        {
            enableEmail = false;
            customFrom = false;
            from = "";
            to = null;
            cc = null;
            bcc = null;
            subject = "";
            htmlBody = "";
            textBody = "";
            attachments = null;
            pageMode = true;
            field = "";
            key = false;
            keyCol = "";
            emailCol = "";
            emailPath = "";
            emailExtraction = false;
            pagesList = "1-$";
            excludeList = null;
            ocrSettings = 0;
        }
        /// <summary>
        /// Creates or overwrites the .ebx file. File.WriteAllText does not create directories, so
        /// the base folder must already exist.
        /// </summary>
        private void SaveHtmlBody()
        {
            string hp = baseFolder + "\\" + name + ".ebx";
            System.IO.File.WriteAllText(hp, htmlBody);
        }
        /// <summary>
        /// Builds a fresh XmlDocument whose root, email-template, carries scalar settings as
        /// attributes and lists as child elements. It saves the document to the .etx file and then
        /// syncs the .ebx HTML file. For example, a single To entry produces one to-address child
        /// under the to element, whose address attribute holds that entry.
        /// </summary>
        public void SaveTemplate()
        {
            XmlDocument xd = new XmlDocument();
            XmlElement xe = xd.CreateElement("email-template");
            XmlAttribute xa = xd.CreateAttribute("custom-from");
            xa.Value = customFrom ? "true" : "false";
            xe.Attributes.Append(xa);
            XmlAttribute xa1 = xd.CreateAttribute("from");
            xa1.Value = from;
            xe.Attributes.Append(xa1);
            // The to element is always appended. With a null or empty array it simply has no
            // children; cc and bcc follow the same pattern.
            XmlElement xe2 = xd.CreateElement("to");
            if (to != null)
            {
                foreach (string sto in to)
                {
                    XmlElement xe3 = xd.CreateElement("to-address");
                    XmlAttribute xa2 = xd.CreateAttribute("address");
                    xa2.Value = sto;
                    xe3.Attributes.Append(xa2);
                    xe2.AppendChild(xe3);
                }
            }
            xe.AppendChild(xe2);
            XmlElement xe4 = xd.CreateElement("cc");
            if (cc != null)
            {
                foreach (string scc in cc)
                {
                    XmlElement xe3 = xd.CreateElement("cc-address");
                    XmlAttribute xa2 = xd.CreateAttribute("address");
                    xa2.Value = scc;
                    xe3.Attributes.Append(xa2);
                    xe4.AppendChild(xe3);
                }
            }
            xe.AppendChild(xe4);
            XmlElement xe5 = xd.CreateElement("bcc");
            if (bcc != null)
            {
                foreach (string sbcc in bcc)
                {
                    XmlElement xe3 = xd.CreateElement("bcc-address");
                    XmlAttribute xa2 = xd.CreateAttribute("address");
                    xa2.Value = sbcc;
                    xe3.Attributes.Append(xa2);
                    xe5.AppendChild(xe3);
                }
            }
            xe.AppendChild(xe5);
            XmlAttribute xa3 = xd.CreateAttribute("subject");
            xa3.Value = subject;
            xe.Attributes.Append(xa3);
            XmlAttribute xa4 = xd.CreateAttribute("body");
            // In the template, "body" holds the plain-text body verbatim; the HTML body goes to
            // the .ebx file after the XML is saved.
            xa4.Value = textBody;
            xe.Attributes.Append(xa4);
            XmlElement xe6 = xd.CreateElement("attachments");
            if (attachments != null)
            {
                foreach (string att in attachments)
                {
                    XmlElement xe7 = xd.CreateElement("attachment");
                    XmlAttribute xa2 = xd.CreateAttribute("path");
                    xa2.Value = att;
                    xe7.Attributes.Append(xa2);
                    xe6.AppendChild(xe7);
                }
            }
            xe.AppendChild(xe6);
            XmlAttribute xa5 = xd.CreateAttribute("extract-addresses");
            xa5.Value = emailExtraction ? "true" : "false";
            xe.Attributes.Append(xa5);
            XmlAttribute xa6 = xd.CreateAttribute("page-mode");
            xa6.Value = pageMode ? "true" : "false";
            xe.Attributes.Append(xa6);
            XmlAttribute xa7 = xd.CreateAttribute("key");
            xa7.Value = key ? "true" : "false";
            xe.Attributes.Append(xa7);
            XmlAttribute xa8 = xd.CreateAttribute("field");
            xa8.Value = field;
            xe.Attributes.Append(xa8);
            XmlAttribute xa9 = xd.CreateAttribute("key-column");
            xa9.Value = keyCol;
            xe.Attributes.Append(xa9);
            XmlAttribute xa10 = xd.CreateAttribute("email-column");
            xa10.Value = emailCol;
            xe.Attributes.Append(xa10);
            XmlAttribute xa11 = xd.CreateAttribute("email-path");
            xa11.Value = emailPath;
            xe.Attributes.Append(xa11);
            XmlAttribute xa12 = xd.CreateAttribute("ocr");
            xa12.Value = ocrSettings.ToString();
            xe.Attributes.Append(xa12);
            XmlAttribute xa13 = xd.CreateAttribute("pages-list");
            xa13.Value = pagesList;
            xe.Attributes.Append(xa13);
            // Written only when the array is non-null, so a null list leaves the element out,
            // while an empty array writes an empty exclude-list element.
            if (excludeList != null)
            {
                XmlElement xe8 = xd.CreateElement("exclude-list");
                foreach (string sex in excludeList)
                {
                    XmlElement xe9 = xd.CreateElement("exclude-element");
                    XmlAttribute xa14 = xd.CreateAttribute("address");
                    xa14.Value = sex;
                    xe9.Attributes.Append(xa14);
                    xe8.AppendChild(xe9);
                }
                xe.AppendChild(xe8);
            }
            // The root is attached last, after all of its attributes and children are built, and
            // becomes the document's single root element.
            xd.AppendChild(xe);
            string fp = "";
            // An empty name saves to error.erx instead of an .etx file, and LoadTemplate uses the
            // same fallback, so such a template is read back from that same file. GetTemplatePath
            // and GetHtmlPath do not apply this fallback.
            if (name.Length > 0)
            {
                fp = name + ".etx";
            }
            else
            {
                fp = "error.erx";
            }
            // XmlDocument.Save overwrites any existing file at this path.
            xd.Save(baseFolder + "\\" + fp);
            // An empty HTML body writes no .ebx and removes any .ebx left under this name.
            if (htmlBody.Length > 0)
            {
                SaveHtmlBody();
            }
            else
            {
                System.IO.File.Delete(GetHtmlPath());
            }
        }
        /// <summary>
        /// Built from name alone. With an empty name it points at ".etx" with no base name, not at
        /// the error.erx file that SaveTemplate and LoadTemplate use.
        /// </summary>
        public string GetTemplatePath()
        {
            return baseFolder + "\\" + name + ".etx";
        }
        /// <summary>
        /// The same .ebx path that LoadHtmlBody and SaveHtmlBody build inline.
        /// </summary>
        public string GetHtmlPath()
        {
            return baseFolder + "\\" + name + ".ebx";
        }
        /// <summary>
        /// Converts the text to UTF-8 and then to Base64, so an HTML body with markup or line
        /// breaks fits in one attribute value. For example, "Hi" becomes "SGk=".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
        /// <summary>
        /// Returns the input unchanged when it is not valid Base64, because the empty catch
        /// swallows the decoding exception. For example, "SGk=" decodes to "Hi", while "&lt;p&gt;"
        /// comes back as "&lt;p&gt;". Text that happens to be valid Base64 is always decoded.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            string result = base64EncodedData;
            try
            {
                var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
                result = System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
            }
            catch
            {
            }
            return result;
        }                    
        /// <summary>
        /// Appends the settings to an element the caller owns, using that element's OwnerDocument,
        /// so the caller decides where the element sits and when the document is saved. Booleans
        /// are written as "yes"/"no", and send-email is included. Calling this twice on one element
        /// replaces the same-named attributes but appends a second set of to, cc, bcc and
        /// attachments children.
        /// </summary>
        public void SaveXml(XmlElement xe)
        {          
            XmlAttribute xa = xe.OwnerDocument.CreateAttribute("send-email");
            xa.Value = enableEmail ? "yes" : "no";
            xe.Attributes.Append(xa);
            XmlAttribute xa0 = xe.OwnerDocument.CreateAttribute("custom-from");
            xa0.Value = customFrom ? "yes" : "no";
            xe.Attributes.Append(xa0);
            XmlAttribute xa1 = xe.OwnerDocument.CreateAttribute("from");
            xa1.Value = from;
            xe.Attributes.Append(xa1);
            XmlElement xe2 = xe.OwnerDocument.CreateElement("to");
            if (to != null)
            {
                foreach (string sto in to)
                {
                    XmlElement xe3 = xe.OwnerDocument.CreateElement("to-address");
                    XmlAttribute xa2 = xe.OwnerDocument.CreateAttribute("address");
                    xa2.Value = sto;
                    xe3.Attributes.Append(xa2);
                    xe2.AppendChild(xe3);
                }
            }
            xe.AppendChild(xe2);
            XmlElement xe4 = xe.OwnerDocument.CreateElement("cc");
            if (cc != null)
            {
                foreach (string scc in cc)
                {
                    XmlElement xe3 = xe.OwnerDocument.CreateElement("cc-address");
                    XmlAttribute xa2 = xe.OwnerDocument.CreateAttribute("address");
                    xa2.Value = scc;
                    xe3.Attributes.Append(xa2);
                    xe4.AppendChild(xe3);
                }
            }
            xe.AppendChild(xe4);
            XmlElement xe5 = xe.OwnerDocument.CreateElement("bcc");
            if (bcc != null)
            {
                foreach (string sbcc in bcc)
                {
                    XmlElement xe3 = xe.OwnerDocument.CreateElement("bcc-address");
                    XmlAttribute xa2 = xe.OwnerDocument.CreateAttribute("address");
                    xa2.Value = sbcc;
                    xe3.Attributes.Append(xa2);
                    xe5.AppendChild(xe3);
                }
            }
            xe.AppendChild(xe5);
            XmlAttribute xa3 = xe.OwnerDocument.CreateAttribute("subject");
            xa3.Value = subject;
            xe.Attributes.Append(xa3);
            XmlAttribute xa4 = xe.OwnerDocument.CreateAttribute("body");
            // Reversed by LoadXml through Base64Decode.
            xa4.Value = Base64Encode(htmlBody);
            xe.Attributes.Append(xa4);
            XmlElement xe6 = xe.OwnerDocument.CreateElement("attachments");
            if (attachments != null)
            {
                foreach (string att in attachments)
                {
                    XmlElement xe7 = xe.OwnerDocument.CreateElement("attachment");
                    XmlAttribute xa2 = xe.OwnerDocument.CreateAttribute("path");
                    xa2.Value = att;
                    xe7.Attributes.Append(xa2);
                    xe6.AppendChild(xe7);
                }
            }
            xe.AppendChild(xe6);
            XmlAttribute xa5 = xe.OwnerDocument.CreateAttribute("extract-addresses");
            xa5.Value = emailExtraction ? "yes" : "no";
            xe.Attributes.Append(xa5);
            XmlAttribute xa6 = xe.OwnerDocument.CreateAttribute("page-mode");
            xa6.Value = pageMode ? "yes" : "no";
            xe.Attributes.Append(xa6);
            XmlAttribute xa7 = xe.OwnerDocument.CreateAttribute("key");
            xa7.Value = key ? "yes" : "no";
            xe.Attributes.Append(xa7);
            XmlAttribute xa8 = xe.OwnerDocument.CreateAttribute("field");
            xa8.Value = field;
            xe.Attributes.Append(xa8);
            XmlAttribute xa9 = xe.OwnerDocument.CreateAttribute("key-column");
            xa9.Value = keyCol;
            xe.Attributes.Append(xa9);
            XmlAttribute xa10 = xe.OwnerDocument.CreateAttribute("email-column");
            xa10.Value = emailCol;
            xe.Attributes.Append(xa10);
            XmlAttribute xa11 = xe.OwnerDocument.CreateAttribute("email-path");
            xa11.Value = emailPath;
            xe.Attributes.Append(xa11);
            XmlAttribute xa12 = xe.OwnerDocument.CreateAttribute("ocr");
            xa12.Value = ocrSettings.ToString();
            xe.Attributes.Append(xa12);
            XmlAttribute xa13 = xe.OwnerDocument.CreateAttribute("pages-list");
            xa13.Value = pagesList;
            xe.Attributes.Append(xa13);
            if (excludeList != null)
            {
                XmlElement xe8 = xe.OwnerDocument.CreateElement("exclude-list");
                foreach (string sex in excludeList)
                {
                    XmlElement xe9 = xe.OwnerDocument.CreateElement("exclude-element");
                    XmlAttribute xa14 = xe.OwnerDocument.CreateAttribute("address");
                    xa14.Value = sex;
                    xe9.Attributes.Append(xa14);
                    xe8.AppendChild(xe9);
                }
                xe.AppendChild(xe8);
            }
        }
        /// <summary>
        /// Reads the layout SaveXml writes. Clear runs first, so any attribute or child missing
        /// from the element leaves that field at its default rather than at a previous value. A
        /// boolean is true only for the exact text "yes"; "true", "Yes" or any other value reads as
        /// false.
        /// </summary>
        public void LoadXml(XmlElement xe)
        {          
            Clear();
            XmlAttribute xa = xe.Attributes["send-email"];
            if (xa != null)
            {
                enableEmail = xa.Value == "yes";
            }
            XmlAttribute xa0 = xe.Attributes["custom-from"];
            if (xa0 != null)
            {
                customFrom = xa0.Value == "yes";
            }
            XmlAttribute xa1 = xe.Attributes["from"];
            if (xa1 != null)
            {
                from = xa1.Value;
            }
            // One list is reused for to, cc and bcc. ToArray copies the contents before Clear
            // empties the list, so each array keeps its own addresses.
            List<string> sl = new List<string>();
            XmlElement xe1 = xe["to"];
            if (xe1 != null)
            {
                // Any child with an address attribute is taken, whatever its element name.
                // Children without that attribute are skipped.
                foreach (XmlNode xn in xe1.ChildNodes)
                {
                    XmlAttribute xa2 = xn.Attributes["address"];
                    if (xa2 != null)
                    {
                        sl.Add(xa2.Value);
                    }
                }
            }
            to = sl.ToArray();
            sl.Clear();
            XmlElement xe2 = xe["cc"];
            if (xe2 != null)
            {
                foreach (XmlNode xn in xe2.ChildNodes)
                {
                    XmlAttribute xa2 = xn.Attributes["address"];
                    if (xa2 != null)
                    {
                        sl.Add(xa2.Value);
                    }
                }
            }
            cc = sl.ToArray();
            sl.Clear();
            XmlElement xe3 = xe["bcc"];
            if (xe3 != null)
            {
                foreach (XmlNode xn in xe3.ChildNodes)
                {
                    XmlAttribute xa2 = xn.Attributes["address"];
                    if (xa2 != null)
                    {
                        sl.Add(xa2.Value);
                    }
                }
            }
            bcc = sl.ToArray();
            XmlAttribute xa3 = xe.Attributes["subject"];
            if (xa3 != null)
            {
                subject = xa3.Value;
            }
            // textBody is never read here, so it is always empty once LoadXml returns, because
            // Clear emptied it.
            XmlAttribute xa4 = xe.Attributes["body"];
            if (xa4 != null)
            {
                htmlBody = Base64Decode(xa4.Value);
            }
            List<string> l = new List<string>();
            XmlElement xe4 = xe["attachments"];
            if (xe4 != null)
            {
                foreach (XmlNode xn in xe4.ChildNodes)
                {
                    XmlAttribute xa2 = xn.Attributes["path"];
                    if (xa2 != null)
                    {
                        l.Add(xa2.Value);
                    }
                }
            }
            // Attachment paths are stored as given; whether the files exist is checked only when
            // sending.
            attachments = l.ToArray();
            XmlAttribute xa12 = xe.Attributes["ocr"];
            if (xa12 != null)
            {
                ocrSettings = int.Parse(xa12.Value);
            }
            XmlAttribute xa5 = xe.Attributes["extract-addresses"];
            if (xa5 != null)
            {
                emailExtraction = xa5.Value == "yes";
            }
            XmlAttribute xa6 = xe.Attributes["page-mode"];
            if (xa6 != null)
            {
                pageMode = xa6.Value == "yes";
            }
            XmlAttribute xa7 = xe.Attributes["key"];
            if (xa7 != null)
            {
                key = xa7.Value == "yes";
            }
            XmlAttribute xa8 = xe.Attributes["field"];
            if (xa8 != null)
            {
                field = xa8.Value;
            }
            XmlAttribute xa9 = xe.Attributes["key-column"];
            if (xa9 != null)
            {
                keyCol = xa9.Value;
            }
            XmlAttribute xa10 = xe.Attributes["email-column"];
            if (xa10 != null)
            {
                emailCol = xa10.Value;
            }
            XmlAttribute xa11 = xe.Attributes["email-path"];
            if (xa11 != null)
            {
                emailPath = xa11.Value;
            }
            XmlAttribute xa13 = xe.Attributes["pages-list"];
            if (xa13 != null)
            {
                pagesList = xa13.Value;
            }
            XmlElement xe5 = xe["exclude-list"];
            if (xe5 != null)
            {
                List<string> l2 = new List<string>();
                foreach (XmlNode xn in xe5.ChildNodes)
                {
                    l2.Add(xn.Attributes["address"].Value);
                }
                excludeList = l2.ToArray();
            }                    
        }
        /// <summary>
        /// Reads the file SaveTemplate writes, using the same empty-name fallback, and does nothing
        /// when that file is missing. It does not call Clear, so any setting absent from the file
        /// keeps its current value, and enableEmail is never touched. A boolean matches only the
        /// exact text "true".
        /// </summary>
        public void LoadTemplate()
        {
            string fp = "";
            if (name.Length > 0)
            {
                fp = name + ".etx";
            }
            else
            {
                fp = "error.erx";
            }
            string p = baseFolder + "\\" + fp;
            if (System.IO.File.Exists(p))
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(p);
                // A file whose root is not email-template leaves the current custom-from, sender
                // and recipient lists in place.
                if (xd.DocumentElement.Name == "email-template")
                {
                    XmlAttribute xa0 = xd.DocumentElement.Attributes["custom-from"];
                    if (xa0 != null)
                    {
                        customFrom = xa0.Value == "true";
                    }
                    XmlAttribute xa1 = xd.DocumentElement.Attributes["from"];
                    if (xa1 != null)
                    {
                        from = xa1.Value;
                    }
                    List<string> sl = new List<string>();
                    XmlElement xe1 = xd.DocumentElement["to"];
                    if (xe1 != null)
                    {
                        foreach (XmlNode xn in xe1.ChildNodes)
                        {
                            XmlAttribute xa2 = xn.Attributes["address"];
                            if (xa2 != null)
                            {
                                sl.Add(xa2.Value);
                            }
                        }
                    }
                    to = sl.ToArray();
                    sl.Clear();
                    XmlElement xe2 = xd.DocumentElement["cc"];
                    if (xe2 != null)
                    {
                        foreach (XmlNode xn in xe2.ChildNodes)
                        {
                            XmlAttribute xa2 = xn.Attributes["address"];
                            if (xa2 != null)
                            {
                                sl.Add(xa2.Value);
                            }
                        }
                    }
                    cc = sl.ToArray();
                    sl.Clear();
                    XmlElement xe3 = xd.DocumentElement["bcc"];
                    if (xe3 != null)
                    {
                        foreach (XmlNode xn in xe3.ChildNodes)
                        {
                            XmlAttribute xa2 = xn.Attributes["address"];
                            if (xa2 != null)
                            {
                                sl.Add(xa2.Value);
                            }
                        }
                    }
                    bcc = sl.ToArray();
                }
                XmlAttribute xa3 = xd.DocumentElement.Attributes["subject"];
                if (xa3 != null)
                {
                    subject = xa3.Value;
                }
                XmlAttribute xa4 = xd.DocumentElement.Attributes["body"];
                if (xa4 != null)
                {
                    textBody = xa4.Value;
                }
                // Runs on every load after the XML is read, so the HTML body always comes from the
                // .ebx file, or is set empty when none exists.
                htmlBody = LoadHtmlBody();
                List<string> l = new List<string>();
                XmlElement xe4 = xd.DocumentElement["attachments"];
                if (xe4 != null)
                {
                    foreach (XmlNode xn in xe4.ChildNodes)
                    {
                        XmlAttribute xa2 = xn.Attributes["path"];
                        if (xa2 != null)
                        {
                            l.Add(xa2.Value);
                        }
                    }
                }
                attachments = l.ToArray();
                XmlAttribute xa12 = xd.DocumentElement.Attributes["ocr"];
                if (xa12 != null)
                {
                    ocrSettings = int.Parse(xa12.Value);
                }
                XmlAttribute xa5 = xd.DocumentElement.Attributes["extract-addresses"];
                if (xa5 != null)
                {
                    emailExtraction = xa5.Value == "true";
                }
                XmlAttribute xa6 = xd.DocumentElement.Attributes["page-mode"];
                if (xa6 != null)
                {
                    pageMode = xa6.Value == "true";
                }
                XmlAttribute xa7 = xd.DocumentElement.Attributes["key"];
                if (xa7 != null)
                {
                    key = xa7.Value == "true";
                }
                XmlAttribute xa8 = xd.DocumentElement.Attributes["field"];
                if (xa8 != null)
                {
                    field = xa8.Value;
                }
                XmlAttribute xa9 = xd.DocumentElement.Attributes["key-column"];
                if (xa9 != null)
                {
                    keyCol = xa9.Value;
                }
                XmlAttribute xa10 = xd.DocumentElement.Attributes["email-column"];
                if (xa10 != null)
                {
                    emailCol = xa10.Value;
                }
                XmlAttribute xa11 = xd.DocumentElement.Attributes["email-path"];
                if (xa11 != null)
                {
                    emailPath = xa11.Value;
                }
                XmlAttribute xa13 = xd.DocumentElement.Attributes["pages-list"];
                if (xa13 != null)
                {
                    pagesList = xa13.Value;
                }
                XmlElement xe5 = xd.DocumentElement["exclude-list"];
                if (xe5 != null)
                {
                    List<string> l2 = new List<string>();
                    foreach (XmlNode xn in xe5.ChildNodes)
                    {
                        l2.Add(xn.Attributes["address"].Value);
                    }
                    excludeList = l2.ToArray();
                }
            }
        }
        /// <summary>
        /// Sends one message using the SMTP settings and content passed in. Its to, cc, bcc,
        /// subject, htmlBody, textBody and attachments parameters hide the fields of the same
        /// names, so the instance's own settings are used only if the caller passes them. Returns
        /// true once Send completes; exceptions from SmtpClient or MailMessage propagate to the
        /// caller instead of yielding false.
        /// </summary>
        public bool SendSMPTMessage(string smtpServer, string smtpAddress, string smtpUser, string smtpPassword, int smtpPort, bool ssl, string[] to, string[] cc, string[] bcc, string subject, string htmlBody, string textBody, string[] attachments)
        {
            bool r = false;
            SmtpClient smtpClient = new SmtpClient(smtpServer, smtpPort);
            smtpClient.EnableSsl = ssl;                  
            if (smtpClient != null)
            {                                
                // Credentials are rebuilt from the user and password arguments on every call.
                smtpClient.Credentials = new NetworkCredential(smtpUser, smtpPassword);
                // The recipients are joined with commas into one string, which MailMessage splits
                // back into separate addresses; two entries x and y become "x,y". The using block
                // disposes the message after sending, which also releases the attachment file
                // handles.
                using (MailMessage mail = new MailMessage(smtpAddress, string.Join(",", to)))
                {
                    if (cc != null)
                    {
                        foreach (string s in cc)
                        {
                            mail.CC.Add(s);
                        }
                    }
                    if (bcc != null)
                    {
                        foreach (string s in bcc)
                        {
                            mail.Bcc.Add(s);
                        }
                    }                                
                    mail.Subject = subject;
                    // With a non-empty HTML body, the message carries a UTF-8 text/html alternate
                    // view alongside the plain-text Body, so a mail client can show either one.
                    // With an empty HTML body, only the plain text is sent.
                    if (htmlBody.Length > 0)
                    {
                        mail.AlternateViews.Add(System.Net.Mail.AlternateView.CreateAlternateViewFromString(htmlBody, System.Text.Encoding.UTF8, "text/html"));
                    }                    
                    mail.Body = textBody;
                    if (attachments != null)
                    {
                        foreach (string file in attachments)
                        {
                            // Paths that do not exist are skipped without error, and the message
                            // is still sent without them.
                            if (System.IO.File.Exists(file))
                            {
                                mail.Attachments.Add(new Attachment(file));
                            }
                        }
                    }                    
                    // Sends synchronously: it returns after the server accepts the message, or it
                    // throws.
                    smtpClient.Send(mail);
                    r = true;
                }
            }
            return r;
        }
    }
}
