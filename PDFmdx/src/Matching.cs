/*
 * Read-only result records: a MatchingResult names a template and a layout and carries
 * MatchingValue entries, each pairing a field name with its raw and processed value. Both
 * constructors are internal, so only code in this assembly creates them.
 */
namespace PDFmdx
{
    public class MatchingValue
    { 
        public string FieldName { get; private set; }
        public string Value { get; private set; }
        public string ProcessedValue { get; private set; }

        internal MatchingValue(string fieldName, string value, string processedValue)
        {
            this.FieldName = fieldName;
            this.Value = value;
            this.ProcessedValue = processedValue;
        }


    }

    public class MatchingResult
    {
        public string TemplateName { get; private set; }
        public string LayoutName { get; private set; }
        public MatchingValue[] MatchingValues { get; private set; }

        internal MatchingResult(string templateName, string layoutName, MatchingValue[] matchingValues)
        {
            this.TemplateName = templateName;
            this.LayoutName = layoutName;
            this.MatchingValues = matchingValues;
        }
    }
}
