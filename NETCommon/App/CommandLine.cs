using System;
using System.Collections.Generic;
using System.Globalization;

namespace NETCommon.App
{
    /// <summary>
    /// The program's options: "/name", "-name" or "--name", with a value after '=' or ':'
    /// ("/configfile=C:\x.xml", "-configreadonly:1"). Names ignore case; arguments that are no
    /// option are skipped.
    /// </summary>
    public class CommandLine
    {
        readonly Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public CommandLine(string[] args)
        {
            if (args == null)
                return;
            foreach (string arg in args)
            {
                if (string.IsNullOrEmpty(arg))
                    continue;
                string a = arg.Trim();
                if (a.StartsWith("--"))
                    a = a.Substring(2);
                else if (a.StartsWith("/") || a.StartsWith("-"))
                    a = a.Substring(1);
                else
                    continue;
                int sep = a.IndexOfAny(new char[] { '=', ':' });
                string name = sep < 0 ? a : a.Substring(0, sep);
                string value = sep < 0 ? "" : a.Substring(sep + 1).Trim('"');
                if (name.Length > 0)
                    options[name] = value;
            }
        }

        public bool IsOptionExists(string name)
        {
            return options.ContainsKey(name);
        }

        /// <summary>The option's value, or defaultValue when the option is not given.</summary>
        public string GetString(string name, string defaultValue)
        {
            string v;
            return options.TryGetValue(name, out v) ? v : defaultValue;
        }

        /// <summary>The option's value as a number, or defaultValue when it is missing or no number.</summary>
        public int GetInt32(string name, int defaultValue)
        {
            string v;
            int i;
            if (options.TryGetValue(name, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                return i;
            return defaultValue;
        }
    }
}
