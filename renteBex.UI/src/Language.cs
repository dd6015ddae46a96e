/*
 * Wraps a culture that may be null and gives the text to show for it.
 */
using System.Globalization;

namespace renteBex.UI
{
    internal class Language
    {
        public CultureInfo Culture { get; private set; }

        public Language(CultureInfo ci)
        {
            Culture = ci;
        }

        public override string ToString()
        {
            // A null culture shows the strOSDefault resource string, because reading DisplayName
            // on null would throw.
            if (Culture == null)
            {
                return renteBex.UI.Properties.Resources.strOSDefault;
            }

            return Culture.DisplayName;
        }
    }
}
