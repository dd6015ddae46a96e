using System;
using System.Collections.Generic;
using System.Text;
using NETCommon.Shell;

namespace NETCommon.Variables
{
    /// <summary>
    /// Replaces %NAME% placeholders with the values set through the indexer (names ignore case).
    /// A placeholder with no value set is left as it is, so e.g. %TEMP% survives for a later
    /// environment expansion.
    /// </summary>
    public class VariableSolver
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// With systemVariables the solver knows DATE (yyyy-MM-dd), TIME (HH-mm-ss), WSNAME
        /// (computer name) and NTUSER / USERNAME (user name), taken when solving.
        /// </summary>
        public VariableSolver(bool systemVariables)
        {
            SystemVariables = systemVariables;
        }

        public bool SystemVariables { get; private set; }

        public string this[string name]
        {
            get
            {
                string v;
                return values.TryGetValue(name, out v) ? v : null;
            }
            set { values[name] = value ?? ""; }
        }

        bool TryGetValue(string name, DateTime now, out string value)
        {
            if (values.TryGetValue(name, out value))
                return true;
            if (SystemVariables)
            {
                switch (name.ToUpperInvariant())
                {
                    case "DATE": value = now.ToString("yyyy-MM-dd"); return true;
                    case "TIME": value = now.ToString("HH-mm-ss"); return true;
                    case "WSNAME": value = Environment.MachineName; return true;
                    case "NTUSER":
                    case "USERNAME": value = Environment.UserName; return true;
                }
            }
            value = null;
            return false;
        }

        /// <summary>The text with every known %NAME% replaced by its value.</summary>
        public string Solve(string text)
        {
            return Solve(text, false, "", true);
        }

        /// <summary>
        /// Like Solve(text), with characters not allowed in file names (fileName) or paths replaced
        /// in the values put in.
        /// </summary>
        public string Solve(string text, string replacement, bool fileName)
        {
            return Solve(text, true, replacement, fileName);
        }

        /// <summary>
        /// Replaces %NAME% placeholders. With replaceNotAllowed, each value put in has the
        /// characters that are not allowed in a file name (fileName) or in a path (!fileName)
        /// replaced with replacement; the text around the placeholders is kept as written.
        /// </summary>
        public string Solve(string text, bool replaceNotAllowed, string replacement, bool fileName)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? "";
            DateTime now = DateTime.Now;
            StringBuilder sb = new StringBuilder(text.Length);
            int pos = 0;
            while (pos < text.Length)
            {
                int start = text.IndexOf('%', pos);
                if (start < 0)
                    break;
                int end = text.IndexOf('%', start + 1);
                if (end < 0)
                    break;
                string name = text.Substring(start + 1, end - start - 1);
                string value;
                if (name.Length > 0 && TryGetValue(name, now, out value))
                {
                    sb.Append(text, pos, start - pos);
                    if (replaceNotAllowed)
                        value = FileName.ReplaceNotAllowed(value, replacement ?? "", fileName);
                    sb.Append(value);
                    pos = end + 1;
                }
                else
                {
                    // not a known name: keep the first '%' and look again from the second one
                    sb.Append(text, pos, end - pos);
                    pos = end;
                }
            }
            sb.Append(text, pos, text.Length - pos);
            return sb.ToString();
        }
    }
}
