/*
 * Values are stored as given, and the readers convert them. ReadString formats with the invariant
 * culture, so a bool written with WriteBool reads back as "True". Names ignore case, and writing a
 * name again replaces its value. Each call locks the dictionary, so calls from several threads do
 * not corrupt it.
 */
using System;
using System.Collections.Generic;

namespace NETCommon.DataAccessLayer
{
    /// <summary>Named values handed between the steps of one run; a missing name reads as the default.</summary>
    public class PropertyDictionary
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void WriteString(string name, string value)
        {
            lock (values) values[name] = value;
        }

        public void WriteBool(string name, bool value)
        {
            lock (values) values[name] = value;
        }

        /// <summary>The value, or "" when none is set.</summary>
        public string ReadString(string name)
        {
            return ReadString(name, "");
        }

        public string ReadString(string name, string defaultValue)
        {
            object v;
            lock (values)
            {
                // A name explicitly set to null reads as the default, exactly like a name never
                // set.
                if (!values.TryGetValue(name, out v) || v == null)
                    return defaultValue;
            }
            return Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool ReadBool(string name, bool defaultValue)
        {
            object v;
            lock (values)
            {
                if (!values.TryGetValue(name, out v) || v == null)
                    return defaultValue;
            }
            if (v is bool)
                return (bool)v;
            bool b;
            // bool.TryParse takes only "true" or "false" in any case. For example, after
            // WriteString("x", "yes"), ReadBool("x", false) gives false.
            return bool.TryParse(Convert.ToString(v), out b) ? b : defaultValue;
        }
    }
}
