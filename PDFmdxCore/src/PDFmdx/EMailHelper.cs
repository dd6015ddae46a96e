/*
 * Finds e-mail addresses in free text. A case-insensitive regular expression picks candidate
 * substrings, and each one is kept only if System.Net.Mail.MailAddress accepts it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net.Mail;

namespace PDFmdx
{
    public class EMailHelper
    {
        static string strRegex = @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?";
        static Regex rex = new Regex(strRegex, RegexOptions.IgnoreCase);
        
        /// <summary>
        /// Returns false for anything the MailAddress constructor rejects, null and empty input
        /// included, instead of throwing.
        /// </summary>
        public static bool ValidateAddress(string address)
        {
            try
            {
                MailAddress x = new MailAddress(address);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static string[] ExtractAddresses(string text)
        {
            List<string> lst = new List<string>();
            // Matches run left to right without overlap, and duplicates are kept.
            for (Match m = rex.Match(text); m.Success; m = m.NextMatch())
                if (ValidateAddress(m.Value)) lst.Add(m.Value);
            return lst.ToArray();
        }
    }
}
