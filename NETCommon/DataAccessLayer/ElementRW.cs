/*
 * Text is parsed trimmed and with the invariant culture, and anything that does not parse falls
 * back to the caller's default. The Write methods format through XmlConvert, so each value they
 * write reads back through the matching getter. An instance made on an XmlWriter has no element,
 * so its getters return defaults. The Write methods need that constructor, since the one on an
 * XmlElement leaves writer unset.
 */
using System;
using System.Globalization;
using System.Xml;

namespace NETCommon.DataAccessLayer
{
    /// <summary>
    /// Reads or writes the fields of one element, each field a child element holding its value as
    /// text. Built on an XmlElement it reads (a missing field gives the default); built on an
    /// XmlWriter it writes, inside a new element of the given name (closed on Dispose) or, with an
    /// empty name, inside the element the writer is already in.
    /// </summary>
    public class ElementRW : IDisposable
    {
        readonly XmlElement element;
        readonly XmlWriter writer;
        /// <summary>
        /// Set only when the constructor opened an element. Dispose uses it so that it closes that
        /// element once and never the writer's enclosing element.
        /// </summary>
        bool elementOpen;

        public ElementRW(XmlElement element)
        {
            this.element = element;
        }

        public ElementRW(XmlWriter writer, string elementName)
        {
            this.writer = writer;
            if (!string.IsNullOrEmpty(elementName))
            {
                writer.WriteStartElement(elementName);
                elementOpen = true;
            }
        }

        public void Dispose()
        {
            if (elementOpen)
            {
                // Cleared before the end tag is written, so a second Dispose does nothing instead
                // of closing the parent element.
                elementOpen = false;
                writer.WriteEndElement();
            }
        }

        #region Read

        string GetText(string name)
        {
            if (element == null)
                return null;
            // The XmlElement indexer returns the first child element with that name, so later
            // duplicates are ignored. A missing child gives null, which every getter turns into
            // its default.
            XmlElement child = element[name];
            return child == null ? null : child.InnerText;
        }

        public string GetString(string name)
        {
            return GetString(name, "");
        }

        public string GetString(string name, string defaultValue)
        {
            string s = GetText(name);
            return s ?? defaultValue;
        }

        public bool GetBool(string name)
        {
            return GetBool(name, false);
        }

        public bool GetBool(string name, bool defaultValue)
        {
            string s = GetText(name);
            if (s == null)
                return defaultValue;
            // Case and surrounding whitespace are ignored. For example, " Yes " gives true,
            // "false" (as XmlConvert writes it) gives false, and "on" gives defaultValue.
            switch (s.Trim().ToLowerInvariant())
            {
                case "true": case "1": case "yes": return true;
                case "false": case "0": case "no": return false;
                default: return defaultValue;
            }
        }

        public int GetInt32(string name)
        {
            return GetInt32(name, 0);
        }

        public int GetInt32(string name, int defaultValue)
        {
            int v;
            string s = GetText(name);
            // NumberStyles.Integer allows a sign and whitespace but no group separators. So "-12"
            // gives -12, while "1,234" fails and returns defaultValue.
            if (s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                return v;
            return defaultValue;
        }

        public float GetFloat(string name)
        {
            return GetFloat(name, 0f);
        }

        public float GetFloat(string name, float defaultValue)
        {
            float v;
            string s = GetText(name);
            // The invariant culture makes "1.5" read as 1.5 on any machine, and "1e3" as 1000. A
            // comma decimal such as "1,5" fails and returns defaultValue.
            if (s != null && float.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                return v;
            return defaultValue;
        }

        /// <summary>The stored date and time (round-trip format); DateTime.MinValue when missing or malformed.</summary>
        public DateTime GetDateTime(string name)
        {
            DateTime defaultValue = DateTime.MinValue;
            string s = GetText(name);
            if (string.IsNullOrEmpty(s))
                return defaultValue;
            try
            {
                // RoundtripKind keeps the kind as written: a value ending in "Z" reads back as
                // Utc, and one without an offset reads back as Unspecified. Any parse error is
                // caught and returns MinValue.
                return XmlConvert.ToDateTime(s.Trim(), XmlDateTimeSerializationMode.RoundtripKind);
            }
            catch
            {
                return defaultValue;
            }
        }

        #endregion

        #region Write

        public void WriteString(string name, string value)
        {
            // A null value is written as an empty element. GetString then returns "" for it, not
            // its default, because the child exists with empty text.
            writer.WriteElementString(name, value ?? "");
        }

        public void WriteBool(string name, bool value)
        {
            writer.WriteElementString(name, XmlConvert.ToString(value));
        }

        public void WriteInt32(string name, int value)
        {
            writer.WriteElementString(name, XmlConvert.ToString(value));
        }

        public void WriteFloat(string name, float value)
        {
            writer.WriteElementString(name, XmlConvert.ToString(value));
        }

        public void WriteDateTime(string name, DateTime value)
        {
            // Uses the same RoundtripKind mode as GetDateTime, so the DateTimeKind survives the
            // round trip.
            writer.WriteElementString(name, XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
        }

        #endregion
    }
}
