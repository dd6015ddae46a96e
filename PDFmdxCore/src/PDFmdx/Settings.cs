/*
 * Reads and writes single string settings as attributes on the root element of Settings.xml in the
 * shared data folder. The int overloads convert through strings. A read retries the load up to ten
 * times, one second apart. It returns the default when the file is missing, the attribute is
 * absent, or every try fails.
 */
using System;
using System.Threading;
using System.Xml;
using System.IO;

namespace PDFmdx
{
    public static class Settings
    {
        public static int GetValue(string key, int def)
        {
            int retVal = def;
            // TryParse sets retVal to 0 when it fails, so a stored non-numeric value yields 0, not
            // def. For example, 'abc' with def 5 returns 0.
            int.TryParse(GetValue(key, def.ToString()), out retVal);
            return retVal;
        }

        public static string GetValue(string key, string def)
        {
            string retVal = def;
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            path = String.Format("{0}\\{1}", path, "PDFmdx\\Settings.xml");
            if (File.Exists(path))
            {
                XmlDocument xdoc = new XmlDocument();
                // A locked or unreadable file can hold up the call for about ten seconds before
                // the default is returned.
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        xdoc.Load(path);
                        if (xdoc.DocumentElement.HasAttribute(key))
                            retVal = xdoc.DocumentElement.Attributes[key].Value;
                        break;
                    }
                    catch { Thread.Sleep(1000); }
                }
            }
            return retVal;
        }

        public static void SetValue(string key, int val)
        {
            SetValue(key, val.ToString());
        }

        public static void SetValue(string key, string val)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            path = String.Format("{0}\\{1}", path, "PDFmdx\\Settings.xml");
            XmlDocument xdoc = new XmlDocument();
            if (File.Exists(path))
            {
                // If all ten loads fail, xdoc stays empty and DocumentElement is null. The write
                // below then throws, the error is swallowed, and the value is not saved.
                for (int i = 0; i < 10; i++)
                {
                    try { xdoc.Load(path); }
                    catch { Thread.Sleep(1000); continue; }
                    break;
                }
            }
            else
            {
                // A missing file starts as an empty 'PDFmdx' root. If the folder does not exist,
                // Save throws and the error is swallowed.
                XmlElement xroot = xdoc.CreateElement("PDFmdx");
                xdoc.AppendChild(xroot);
            }
            try
            {
                XmlAttribute att = xdoc.DocumentElement.Attributes[key];
                if (att == null)
                {
                    att = xdoc.CreateAttribute(key);
                    xdoc.DocumentElement.Attributes.Append(att);
                }
                att.Value = val;
                xdoc.Save(path);
            }
            catch { }
        }
    }
}
