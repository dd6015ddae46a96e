// Stand-in for Asc.exe, the signing program PDFmdx (025) starts beside it with "KEY=value" arguments and a
// checksum "ID=" made by 025's Cs.Pack. It refuses arguments whose ID does not check as Cs.Check does, and
// signs the file through ApplySignature otherwise. Exit code: 0 signed, 1 refused, 2 signing failed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using PDFmdx;

namespace Asc
{
    static class Program
    {
        static int Main(string[] args)
        {
            bool valid;
            try
            {
                valid = args.Length > 0 && Cs.Check(args);
            }
            catch
            {
                valid = false;
            }
            if (!valid)
            {
                Console.Error.WriteLine("Invalid ID.");
                return 1;
            }

            try
            {
                var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string a in args)
                {
                    int i = a.IndexOf('=');
                    if (i > 0)
                        values[a.Substring(0, i)] = a.Substring(i + 1);
                }

                // Same units as the Sign action: page 1 first, 0 last, n the page; the rectangle in mm.
                float mmToPoint = 72 / 25.4f;
                int page = Int(values, "PAGE", 1);
                var rect = new RectangleF(Int(values, "X", 0) * mmToPoint, Int(values, "Y", 0) * mmToPoint,
                    Int(values, "WIDTH", 0) * mmToPoint, Int(values, "HEIGHT", 0) * mmToPoint);

                ApplySignature.Align align = ApplySignature.Align.AlignTopLeft;
                switch (Get(values, "ALIGN"))
                {
                    case "tr": align = ApplySignature.Align.AlignTopRight; break;
                    case "bl": align = ApplySignature.Align.AlignBottomLeft; break;
                    case "br": align = ApplySignature.Align.AlignBottomRight; break;
                }
                ApplySignature.Mode mode = ApplySignature.Mode.FitBest;
                switch (Get(values, "MODE"))
                {
                    case "width": mode = ApplySignature.Mode.FitWidth; break;
                    case "height": mode = ApplySignature.Mode.FitHeight; break;
                    case "stretch": mode = ApplySignature.Mode.Stretch; break;
                    case "perc": mode = ApplySignature.Mode.Percentage; break;
                }

                new ApplySignature.ApplySignature().Sign(Get(values, "FILE"), page - 1, rect, Get(values, "CERTIFICATE"),
                    Get(values, "VISIBLE") != "yes", Get(values, "IMAGE"), align, mode, Int(values, "PERC", 100),
                    Text(values, "INFO"), Text(values, "LOCATION"), Text(values, "REASON"));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 2;
            }
        }

        static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }

        static int Int(Dictionary<string, string> values, string key, int defaultValue)
        {
            int value;
            return int.TryParse(Get(values, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>INFO, LOCATION and REASON come Base64 encoded UTF-8.</summary>
        static string Text(Dictionary<string, string> values, string key)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(Get(values, key)));
        }
    }
}
