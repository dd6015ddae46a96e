/*
 * Builds a table from glyph names to Unicode values out of the embedded glyph list text the first
 * time the class is used, and NameToUnicode answers lookups from it. Lines starting with '#' are
 * skipped. Every other line must split on ';' into a name and a value part. The first
 * space-separated token of the value part is read as hex, so name;0041 0301 maps name to 65.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using PdfLL.Properties;
using System.IO;
using System.Globalization;

#endregion

namespace PdfLL {
    internal static class AdobeGlyphlist {
        static Dictionary<string, int>glyphlist;
        
        static AdobeGlyphlist() {
            glyphlist = new Dictionary<string, int>();
            using (StringReader reader = new StringReader(Resources.glyphlist)) {
                string line = "";
                while ((line = reader.ReadLine()) != null) {
                    if(!line.StartsWith("#")){
                        string[] parts = line.Split(new char[]{';'}, System.StringSplitOptions.RemoveEmptyEntries);
                        // A line that does not split into exactly two parts throws, and so does an
                        // empty line; this runs in the static constructor, so the type cannot be
                        // used afterward.
                        if (parts.Length == 2) {
                            try {
                                string[] decl = parts[1].Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                                // A token that is not valid hex is skipped by the empty catch, and
                                // a repeated name keeps its last value.
                                glyphlist[parts[0]] = int.Parse(decl[0], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
                            } catch {
                            }
                        } else
                            throw new InvalidOperationException("Invalid glyphlist");
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 for a name not in the table.
        /// </summary>
        public static int NameToUnicode(string name) {
            if (glyphlist.ContainsKey(name))
                return glyphlist[name];
            return -1;
        }
    }
}
