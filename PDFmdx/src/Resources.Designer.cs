namespace PDFmdx
{
    /// <summary>
    /// The runner's texts (messages and error texts), from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PDFmdx.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Looks up "The anchors could not be found".</summary>
        internal static string anchorage
        {
            get { return ResourceManager.GetString("anchorage", resourceCulture); }
        }

        /// <summary>Looks up "contains an area placeholder that was not replaced".</summary>
        internal static string areaRep
        {
            get { return ResourceManager.GetString("areaRep", resourceCulture); }
        }

        /// <summary>Looks up "The PDF file cannot be read".</summary>
        internal static string cannotRead
        {
            get { return ResourceManager.GetString("cannotRead", resourceCulture); }
        }

        /// <summary>Looks up "Condition error".</summary>
        internal static string condErr
        {
            get { return ResourceManager.GetString("condErr", resourceCulture); }
        }

        /// <summary>Looks up "The condition does not match".</summary>
        internal static string condMatch
        {
            get { return ResourceManager.GetString("condMatch", resourceCulture); }
        }

        /// <summary>Looks up "The file could not be copied to the output folder".</summary>
        internal static string copy
        {
            get { return ResourceManager.GetString("copy", resourceCulture); }
        }

        /// <summary>Looks up "The data folder could not be created".</summary>
        internal static string data
        {
            get { return ResourceManager.GetString("data", resourceCulture); }
        }

        /// <summary>Looks up "E-mail address".</summary>
        internal static string emailAddr
        {
            get { return ResourceManager.GetString("emailAddr", resourceCulture); }
        }

        /// <summary>Looks up "The text of the PDF file could not be extracted".</summary>
        internal static string extraction
        {
            get { return ResourceManager.GetString("extraction", resourceCulture); }
        }

        /// <summary>Looks up "The input file could not be deleted".</summary>
        internal static string input
        {
            get { return ResourceManager.GetString("input", resourceCulture); }
        }

        /// <summary>Looks up "No valid license".</summary>
        internal static string lic
        {
            get { return ResourceManager.GetString("lic", resourceCulture); }
        }

        /// <summary>Looks up "The conditions of the template do not match".</summary>
        internal static string noMatch
        {
            get { return ResourceManager.GetString("noMatch", resourceCulture); }
        }

        /// <summary>Looks up "The page range is not valid".</summary>
        internal static string outOfRange
        {
            get { return ResourceManager.GetString("outOfRange", resourceCulture); }
        }

        /// <summary>Looks up "The output folder could not be created".</summary>
        internal static string output
        {
            get { return ResourceManager.GetString("output", resourceCulture); }
        }

        /// <summary>Looks up "Stationery".</summary>
        internal static string overlay
        {
            get { return ResourceManager.GetString("overlay", resourceCulture); }
        }

        /// <summary>Looks up "The page size does not match the template".</summary>
        internal static string pageSize
        {
            get { return ResourceManager.GetString("pageSize", resourceCulture); }
        }

        /// <summary>Looks up "Signing".</summary>
        internal static string sign
        {
            get { return ResourceManager.GetString("sign", resourceCulture); }
        }

        /// <summary>Looks up "the syntax is not valid".</summary>
        internal static string syntax
        {
            get { return ResourceManager.GetString("syntax", resourceCulture); }
        }

        /// <summary>Looks up "No matching template found".</summary>
        internal static string temp
        {
            get { return ResourceManager.GetString("temp", resourceCulture); }
        }

        /// <summary>Looks up "No e-mail recipient".</summary>
        internal static string to
        {
            get { return ResourceManager.GetString("to", resourceCulture); }
        }

        /// <summary>Looks up "Index file".</summary>
        internal static string txt
        {
            get { return ResourceManager.GetString("txt", resourceCulture); }
        }

        /// <summary>Looks up "XML file".</summary>
        internal static string xml
        {
            get { return ResourceManager.GetString("xml", resourceCulture); }
        }
    }
}
