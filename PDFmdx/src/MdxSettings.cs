/*
 * Holds the application settings (a worker thread count and a set of named folders with enabled
 * flags) and persists them to Settings.xml under the common application data folder. Load reads
 * the file and reconciles the in-memory folders with it, keeping matching instances and dropping
 * ones the file no longer lists. Save rewrites the folders element and the threads attribute while
 * keeping any other content already in the file. Folder converts itself to and from a folder
 * element. Both file operations retry up to 20 times with a 200 ms pause, so a file briefly held
 * elsewhere does not fail the call at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Threading;

namespace PDFmdx
{
    public class MdxSettings
    {
        /// <summary>
        /// Keyed by folder name. The AddFolder overloads update an existing entry in place rather
        /// than replacing it, so references returned by GetFolder stay current.
        /// </summary>
        Dictionary<string, Folder> folders = new Dictionary<string, Folder>();

        public static string GetMdxPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PDFmdx";
        }

        public class Folder
        {
            /// <summary>
            /// Mark flag that Load uses to find folders missing from the file; it is never written
            /// to XML.
            /// </summary>
            bool updated = false;
            string name = "";
            bool enabled = false;

            public Folder(string name, bool enabled)
            {
                this.name = name;
                this.enabled = enabled;
            }

            public bool Updated { get { return updated; } set { updated = value; } }
            public string Name { get { return name; } set { name = value; } }
            public bool Enabled { get { return enabled; } set { enabled = value; } }

            /// <summary>
            /// Returns null unless the element is named folder and has both name and enabled
            /// attributes. Enabled is true only for the exact value yes, so Yes or true read as
            /// disabled.
            /// </summary>
            public static Folder FromXml(XmlElement e)
            {
                Folder f = null;
                if(e != null && e.Name == "folder" && e.HasAttribute("name") && e.HasAttribute("enabled"))
                {
                    f = new Folder(e.Attributes["name"].Value, e.Attributes["enabled"].Value == "yes");
                }

                return f;
            }

            /// <summary>
            /// Appends a new folder child to r in the form FromXml reads back; r must belong to a
            /// document, since its OwnerDocument creates the nodes.
            /// </summary>
            public void ToXmlRoot(XmlElement r)
            {
                XmlElement fe = r.OwnerDocument.CreateElement("folder");
                r.AppendChild(fe);
                XmlAttribute a = r.OwnerDocument.CreateAttribute("name");
                a.Value = this.name;
                fe.Attributes.Append(a);

                a = r.OwnerDocument.CreateAttribute("enabled");
                a.Value = this.enabled ? "yes" : "no";
                fe.Attributes.Append(a);
            }

        }

        public int Threads
        {
            get { return threads; }
            set { threads = value; } 
        }

        public void ClearFolders()
        {
            folders.Clear();
        }

        /// <summary>
        /// Adding a name that already exists only changes its enabled flag.
        /// </summary>
        public void AddFolder(string name, bool enabled)
        {
            if (folders.ContainsKey(name))
            {
                folders[name].Enabled = enabled;
            }
            else
            {
                folders.Add(name, new Folder(name, enabled));
            }
        }

        public int FolderCount { get { return folders.Count; } }

        /// <summary>
        /// For a known name the stored instance keeps its identity and takes Enabled and Updated
        /// from f. Otherwise f itself is stored, so later changes to f show in the settings. Null
        /// is ignored.
        /// </summary>
        public void AddFolder(Folder f)
        {
            if (f != null)
            {
                if (folders.ContainsKey(f.Name))
                {
                    folders[f.Name].Enabled = f.Enabled;
                    folders[f.Name].Updated = f.Updated;
                }
                else
                {
                    folders.Add(f.Name, f);
                }
            }
        }

        /// <summary>
        /// Unknown names count as disabled.
        /// </summary>
        public bool IsFolderEnabled(string name)
        {
            if (folders.ContainsKey(name))
            {
                return folders[name].Enabled;
            }
            else
            {
                return false;
            }
        }

        public Folder GetFolder(string name)
        {
            if (folders.ContainsKey(name))
            {
                return folders[name];
            }
            else
            {
                return null;
            }
        }

        public string[] GetFolderNames()
        {
            List<string> names = new List<string>();
            foreach (Folder f in folders.Values)
            {
                names.Add(f.Name);
            }

            return names.ToArray();
        }

        /// <summary>
        /// This default of 5 stays until Load finds a threads attribute.
        /// </summary>
        private int threads = 5;

        internal static void Log(string s)
        {
            File.AppendAllText(@"C:\ProgramData\PDFmdx\log.txt", DateTime.Now.ToString() + " " + s + "___________\r\n");
        }

        public void Load()
        {
            string settingsFile = GetMdxPath() + "\\Settings.xml";

            if (File.Exists(settingsFile))
            {
                // Any exception in an attempt, whether from a locked file or an unparsable threads
                // value, leads to a 200 ms pause and another attempt. After 20 failures the method
                // stops, keeping whatever state the last attempt reached.
                for (int i = 0; i < 20; i++)
                {
                    try
                    {
                        foreach(Folder f in folders.Values)
                        {
                            f.Updated = false;
                        }
                        XmlDocument doc = new XmlDocument();
                        doc.Load(settingsFile);

                        if (doc.DocumentElement.HasAttribute("threads"))
                        {
                            threads = int.Parse(doc.DocumentElement.Attributes["threads"].Value);
                        }

                        XmlElement r = doc.DocumentElement["folders"];

                        // Mark phase: every known folder starts unmarked, and each folder read
                        // from the file is marked before merging. The sweep below therefore
                        // removes only entries absent from the file.
                        foreach(Folder f in folders.Values)
                        {
                            f.Updated = false;
                        }

                        if (r != null)
                        {
                            foreach (XmlElement c in r.ChildNodes)
                            {
                                Folder f = Folder.FromXml(c);
                                f.Updated = true;
                                AddFolder(f);
                            }
                        }

                        // Removals are collected first because the dictionary cannot be modified
                        // while it is being enumerated.
                        List<Folder> remove = new List<Folder>();
                        foreach(Folder f in folders.Values)
                        {
                            if(f.Updated == false)
                            {
                                remove.Add(f);
                            }
                        }

                        foreach(Folder f in remove)
                        {
                            folders.Remove(f.Name);
                        }

                    }
                    catch { Thread.Sleep(200); continue; }
                    break;
                }
            }
        }

        public void Save()
        {

            string settingsFile = GetMdxPath() + "\\Settings.xml";

            XmlDocument doc = new XmlDocument();

            // An existing file is loaded first so that content outside the folders element
            // survives the rewrite.
            if (File.Exists(settingsFile))
            {
                for (int i = 0; i < 20; i++)
                {
                    try
                    {
                        doc.Load(settingsFile);
                    }
                    catch { Thread.Sleep(200); continue; }
                    break;
                }

                XmlElement r = doc.DocumentElement["folders"];
                if(r != null)
                {
                    // RemoveAll clears the old folder children, and this element's attributes,
                    // before the current set is appended.
                    r.RemoveAll();
                }
                else
                {
                    r = doc.CreateElement("folders");
                    doc.DocumentElement.AppendChild(r);
                }

                foreach(Folder f in folders.Values)
                {
                    f.ToXmlRoot(r);
                }
            }
            else
            {
                XmlElement e = doc.CreateElement("pdfmdx");
                doc.AppendChild(e);
                XmlElement r = doc.CreateElement("folders");
                e.AppendChild(r);

                foreach (Folder f in folders.Values)
                {
                    f.ToXmlRoot(r);
                }
            }

            // The threads attribute is set on whichever root element the document now has, whether
            // created here or loaded.
            XmlAttribute a = doc.DocumentElement.Attributes["threads"];
            if (a == null)
            {
                a = doc.CreateAttribute("threads");
                doc.DocumentElement.Attributes.Append(a);
            }
            a.Value = this.threads.ToString();

            for (int i = 0; i < 20; i++)
            {
                try
                {
                    doc.Save(settingsFile);
                }
                catch { Thread.Sleep(200); continue; }
                break;
            }
        }
    }
}
