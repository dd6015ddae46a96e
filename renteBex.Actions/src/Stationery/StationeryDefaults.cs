/*
 * Default settings applied to the forms that StationeryCollection.ReadFiles creates for newly
 * found PDF files. The alignment texts are parsed into enum values there, and the other values are
 * copied across directly.
 */
namespace renteBex.Actions.Stationery
{
    public class StationeryDefaults
    {
        public bool UseSecondPage { get; set; }
        public bool Overlay { get; set; }

        public bool UsePageMargins { get; set; }

        public string HorzAlign { get; set; }
        public string VertAlign { get; set; }
        public int HorzOffset { get; set; }
        public int VertOffset { get; set; }

        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int TopMargin { get; set; }
        public int BottomMargin { get; set; }

        /// <summary>
        /// Second-page use starts on. The alignment texts start null, which ReadFiles maps to
        /// Center, and the offsets and margins start at zero.
        /// </summary>
        public StationeryDefaults()
        {
            UseSecondPage = true;
            Overlay = false;
            this.UsePageMargins = false;
        }
    }
}
