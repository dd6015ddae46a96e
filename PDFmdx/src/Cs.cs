/*
 * Pack joins all arguments and returns 16 hex digits: seven random character positions, two digits
 * each, then a one-byte sum of the characters at those positions. Check takes the code from an ID=
 * argument and joins the other arguments. It then recomputes that sum and compares it with the
 * last two digits.
 */
using System;

namespace PDFmdx
{
    public class Cs
    {
        public static string Pack(string[] args)
        {
            string id = "";
            string text = "";
            foreach(string a in args)
            {
                id += a;
            }
            Random rnd = new Random((int)DateTime.Now.Ticks);
            byte rad = 0;
            int rand = 0;
            for(int i = 0; i < 7; i++)
            {
                rand += rnd.Next();
                // Taking the position modulo the text length and then 256 keeps it inside the text
                // and below 256, so it fits two hex digits.
                rand %= id.Length;
                rand %= 256;
                // Byte addition wraps modulo 256; for example, 'A' (65) at step 2 adds 67.
                rad += (byte)(id[rand] + (byte)i);
                text += ((byte)rand).ToString("X").PadLeft(2, '0');
            }
            text += rad.ToString("X").PadLeft(2, '0');
            return text;
        }
        
        public static bool Check(string[] args)
        {
            string ID = "";
            string text = "";
            foreach(string a in args)
            {
                if(a.Substring(0, 3) == "ID=")
                {
                    ID = a.Substring(3);
                }
                else
                {
                    // Arguments are joined in the order given, so they must match Pack's order to
                    // rebuild the same text.
                    text += a;
                }
            }
            byte rad = 0;
            int rand = 0;
            for(int i = 0; i < 7; i++)
            {
                rand = int.Parse(ID.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber);
                rad += (byte)(text[rand] + (byte)i);
            }
            return ID.Substring(14) == rad.ToString("X").PadLeft(2, '0');
        }
    }
}
