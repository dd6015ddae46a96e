/*
 * Keeps one integer counter per template in an XML file in the shared data folder. Each template
 * has a 'counter' element with template and value attributes, and names match case-insensitively.
 * GetCounter returns 1 for an unknown template and records that default through SetCounter. Both
 * methods do nothing when the folder is missing and swallow every error, so failed reads return 1
 * and failed writes are silent.
 */
using System;
using System.IO;
using System.Xml;

namespace PDFmdx
{
    public static class MdxCounter
    {
        private static string path = String.Format("{0}\\PDFmdx\\TemplateCounters.xml", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

        public static void SetCounter(string templateName, int value)
        {
            try
            {
                // The folder is never created here; without it nothing is saved.
                if (Directory.Exists(Path.GetDirectoryName(path)))
                {
                    XmlDocument xd = new XmlDocument();
                    if (File.Exists(path)) xd.Load(path);
                    else
                    {
                        XmlElement xrootnew = xd.CreateElement("counters");
                        xd.AppendChild(xrootnew);
                    }
                    XmlElement xroot = xd.DocumentElement;
                    foreach (XmlElement xe in xroot.ChildNodes)
                    {
                        // Only the first matching entry is updated. The file is saved at once and
                        // the method returns.
                        if (xe.Attributes["template"].Value.ToLower() == templateName.ToLower())
                        {
                            xe.Attributes["value"].Value = value.ToString();
                            xd.Save(path);
                            return;
                        }
                    }
                    XmlElement xen = xd.CreateElement("counter");
                    XmlAttribute atn = xd.CreateAttribute("template");
                    atn.Value = templateName;
                    xen.Attributes.Append(atn);
                    atn = xd.CreateAttribute("value");
                    atn.Value = value.ToString();
                    xen.Attributes.Append(atn);
                    xroot.AppendChild(xen);
                    xd.Save(path);
                }
            }
            catch { }
        }

        public static int GetCounter(string templateName)
        {
            // Stays 1 when the folder or file is missing, the template is absent, or the stored
            // value fails to parse.
            int retVal = 1;
            try
            {
                if (Directory.Exists(Path.GetDirectoryName(path)))
                {
                    XmlDocument xd = new XmlDocument();
                    if (File.Exists(path))
                    {
                        xd.Load(path);
                        XmlElement xroot = xd.DocumentElement;
                        bool found = false;
                        foreach (XmlElement xe in xroot.ChildNodes)
                        {
                            if (xe.Attributes["template"].Value.ToLower() == templateName.ToLower())
                            {
                                retVal = int.Parse(xe.Attributes["value"].Value);
                                found = true;
                                break;
                            }
                        }
                        // A missing template is written with value 1, so the next read finds it.
                        // No file is created here when none exists yet.
                        if (!found) SetCounter(templateName, retVal);
                    }
                }
            }
            catch { }
            return retVal;
        }
    }
}
