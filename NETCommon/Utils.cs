using System;
using System.Text;
using System.Text.RegularExpressions;

namespace NETCommon
{
    public static class Utils
    {
        /// <summary>The exception's message followed by those of its inner exceptions, one a line.</summary>
        public static string GetExceptionMessage(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                    sb.AppendLine();
                sb.Append(e.Message);
            }
            return sb.ToString();
        }

        static readonly Regex email = new Regex(@"^[^@\s<>()\[\],;:""]+@[^@\s<>()\[\],;:""]+\.[^@\s<>()\[\],;:""]+$");

        /// <summary>True for one plain address of the form name@domain.tld.</summary>
        public static bool ValidateEmail(string address)
        {
            return !string.IsNullOrEmpty(address) && email.IsMatch(address.Trim());
        }

        public static double Mm2Inch(double mm)
        {
            return mm / 25.4;
        }
    }
}
