/*
 * GetMatchingTemplates ignores both arguments and always returns an empty array.
 */
using System.Collections.Generic;
using System.Linq;

namespace RalveLia
{
    class MdxValidator
    {
        public static string[] GetMatchingTemplates(string templatesFolder, string[] templates)
        {
            List<string> res = new List<string>();
            return res.ToArray();
        }
    }
}
