/*
 * Maps an engine name, compared in lower case, to a new IEmailEngine. "outlook" and "mapi" engines
 * also get the parent window handle, "lotus" or "notes" gives a Lotus engine, and any other name
 * returns null. The one-argument overload passes IntPtr.Zero as the handle.
 */
using System;

namespace EmailEngines
{
    public static class EmailEngineFactory 
    {
        /// <summary>
        /// يعيد نسخة 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="hwndParent"></param>
        public static IEmailEngine GetInstance (string name, IntPtr hwndParent)
        {
            IEmailEngine sf = null;
            // A null name throws here, because ToLower is called on it.
            if (name.ToLower() == "outlook")
            {
                sf = new OutlookEngine();
                sf.HwndParent = hwndParent;
            }
            else if (name.ToLower() == "mapi")
            {
                sf = new MAPI.MAPIEngine();
                sf.HwndParent = hwndParent;
            }
            else if (name.ToLower() == "lotus" || name.ToLower () == "notes")
            {
                sf = new LotusEngine();
            }
            return sf;
        }
        /// <summary>
        /// يعيد نسخة 
        /// </summary>
        /// <param name="name"></param>
        public static IEmailEngine GetInstance (string name)
        {
            return GetInstance (name, IntPtr.Zero);
        }
    }
}
