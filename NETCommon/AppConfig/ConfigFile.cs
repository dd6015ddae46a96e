using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace AppConfig
{
    /// <summary>
    /// A settings file made of named sections of typed properties. A derived class declares its
    /// sections and properties in InitConfig (called once, from the constructor). The file is
    ///   &lt;configuration application="..."&gt;&lt;section&gt;&lt;property&gt;value&lt;/property&gt;...
    /// A missing file, section or property gives the declared defaults.
    /// </summary>
    public class ConfigFile
    {
        readonly List<ConfigSection> sections = new List<ConfigSection>();
        XmlDocument document;

        public ConfigFile()
        {
            NewDocument();
            InitConfig();
        }

        /// <summary>Written into the file's root element.</summary>
        protected virtual string ApplicationName
        {
            get { return ""; }
        }

        /// <summary>Declares the sections and their properties.</summary>
        protected virtual void InitConfig()
        {
        }

        /// <summary>
        /// Adds a section. With keepXmlElement its XmlElement is the section's element in the
        /// file, whose content the caller may read after Load and replace before Save (the
        /// properties are written into it on Save); without it XmlElement is null.
        /// </summary>
        public ConfigSection AddSection(string name, bool keepXmlElement, string description)
        {
            ConfigSection section = new ConfigSection(name, keepXmlElement, description);
            sections.Add(section);
            section.Attach(document.DocumentElement);
            return section;
        }

        void NewDocument()
        {
            document = new XmlDocument();
            document.AppendChild(document.CreateElement("configuration"));
        }

        /// <summary>Reads the file; every value not in it gets its default.</summary>
        public virtual void Load(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                if (File.Exists(filePath))
                    doc.Load(filePath);
            }
            catch (XmlException)
            {
                doc = new XmlDocument();
            }
            if (doc.DocumentElement == null)
                doc.AppendChild(doc.CreateElement("configuration"));
            document = doc;
            foreach (ConfigSection section in sections)
            {
                section.Attach(document.DocumentElement);
                section.ReadProperties();
            }
        }

        /// <summary>Writes every section (its properties and any content put into its XmlElement).</summary>
        public virtual void Save(string filePath)
        {
            XmlElement root = document.DocumentElement;
            if (!string.IsNullOrEmpty(ApplicationName))
                root.SetAttribute("application", ApplicationName);
            foreach (ConfigSection section in sections)
                section.WriteProperties(root);

            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
            {
                document.Save(writer);
            }
        }
    }

    /// <summary>A named group of properties in a ConfigFile.</summary>
    public class ConfigSection
    {
        readonly List<ConfigProperty> properties = new List<ConfigProperty>();
        readonly Dictionary<string, ConfigProperty> byName = new Dictionary<string, ConfigProperty>(StringComparer.OrdinalIgnoreCase);

        public string Name { get; private set; }
        public string Description { get; private set; }
        public bool KeepXmlElement { get; private set; }

        /// <summary>The section's element in the file (only for sections added with keepXmlElement).</summary>
        public XmlElement XmlElement { get; private set; }

        XmlElement element;

        internal ConfigSection(string name, bool keepXmlElement, string description)
        {
            Name = name;
            KeepXmlElement = keepXmlElement;
            Description = description;
        }

        /// <summary>Finds (or makes) this section's element under the file's root.</summary>
        internal void Attach(XmlElement root)
        {
            element = root[Name];
            if (element == null)
            {
                element = root.OwnerDocument.CreateElement(Name);
                root.AppendChild(element);
            }
            XmlElement = KeepXmlElement ? element : null;
        }

        public ConfigProperty AddProperty(string name, Type type, object defaultValue)
        {
            ConfigProperty p = new ConfigProperty(name, type, defaultValue);
            properties.Add(p);
            byName[name] = p;
            return p;
        }

        public ConfigProperty this[string name]
        {
            get
            {
                ConfigProperty p;
                if (!byName.TryGetValue(name, out p))
                    throw new ArgumentException("No property '" + name + "' in section '" + Name + "'.");
                return p;
            }
        }

        internal void ReadProperties()
        {
            foreach (ConfigProperty p in properties)
            {
                XmlElement pe = element[p.Name];
                p.Text = pe == null ? null : pe.InnerText;
            }
        }

        internal void WriteProperties(XmlElement root)
        {
            // the caller may have replaced the element's content: take it from the root again
            if (element.ParentNode != root)
                Attach(root);
            foreach (ConfigProperty p in properties)
            {
                XmlElement pe = element[p.Name];
                if (pe == null)
                {
                    pe = element.OwnerDocument.CreateElement(p.Name);
                    element.AppendChild(pe);
                }
                pe.InnerText = p.StringValue;
            }
        }
    }

    /// <summary>
    /// One setting: kept as invariant text, read through the accessor of its type. A value that
    /// does not parse gives the default.
    /// </summary>
    public class ConfigProperty
    {
        public string Name { get; private set; }
        public Type Type { get; private set; }
        public object DefaultValue { get; private set; }

        /// <summary>The stored text; null means "not set", i.e. the default.</summary>
        internal string Text { get; set; }

        internal ConfigProperty(string name, Type type, object defaultValue)
        {
            Name = name;
            Type = type;
            DefaultValue = defaultValue;
        }

        static string ToText(object value)
        {
            if (value == null)
                return "";
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public string StringValue
        {
            get { return Text ?? ToText(DefaultValue); }
            set { Text = value ?? ""; }
        }

        public bool BoolValue
        {
            get
            {
                if (Text != null)
                {
                    switch (Text.Trim().ToLowerInvariant())
                    {
                        case "true": case "1": case "yes": return true;
                        case "false": case "0": case "no": return false;
                    }
                }
                return DefaultValue is bool ? (bool)DefaultValue : false;
            }
            set { Text = ToText(value); }
        }

        public int IntValue
        {
            get
            {
                int v;
                if (Text != null && int.TryParse(Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                    return v;
                return DefaultValue is int ? (int)DefaultValue : 0;
            }
            set { Text = ToText(value); }
        }

        /// <summary>Stored as "x,y,width,height"; empty or malformed text gives Rectangle.Empty.</summary>
        public Rectangle RectValue
        {
            get
            {
                string[] parts = StringValue.Split(',');
                int[] n = new int[4];
                if (parts.Length != 4)
                    return Rectangle.Empty;
                for (int i = 0; i < 4; i++)
                {
                    if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n[i]))
                        return Rectangle.Empty;
                }
                return new Rectangle(n[0], n[1], n[2], n[3]);
            }
            set
            {
                Text = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", value.X, value.Y, value.Width, value.Height);
            }
        }
    }
}
