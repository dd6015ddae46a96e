/*
 * Parses a 1-based page range such as "3" or "2-5" and tests 0-based page indexes against it.
 */
namespace PDFmdx
{
    using System;
    
    internal class RunnerPair
    {
        private int p1 = -1;
        private int p2 = -1;

        internal bool SetPair(string text)
        {
            string[] pair = text.Split('-');
            // Text with more than one hyphen, such as "1-2-3", is rejected.
            if (pair.Length < 1 || pair.Length > 2)
                return false;
            if (int.TryParse(pair[0], out this.p1) == false)
                return false;
            if (this.p1 < 1)
                return false;
            // A single number makes a one-page range: "3" gives p1 = p2 = 3.
            if (pair.Length == 1)
                this.p2 = this.p1;
            else
            {
                if (int.TryParse(pair[1], out this.p2) == false)
                    return false;
                if (this.p2 < this.p1)
                    return false;
            }
            return true;
        }

        internal bool Check(int page)
        {
            // The argument is 0-based and the range 1-based: for "2-5", pages 1 to 4 match.
            return(page + 1 >= this.p1 && page + 1 <= this.p2);
        }
    }
}
