using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Log entry, represents one log entry with FORMAT, PARAMS and TYPE
/// This level contains none related to Custom properties and serialization
/// </summary>
public class LogEntry
{
    /// <summary>
    /// CTOR - Log entry
    /// </summary>
    public LogEntry()
    {
        this.EntryType = LogEntryType.Information;
        // Local time, taken when the entry is built rather than when it is written.
        this.TimeStamp = DateTime.Now;
    }

    /// <summary>
    /// Gets the entry type INFORMATION, WARNING, ERROR
    /// </summary>
    public LogEntryType EntryType { get; internal set; }

    /// <summary>
    /// Gets or sets the message format
    /// </summary>
    public string Format { get; set; }

    /// <summary>
    /// Gets or sets the parameters for the message
    /// Null if not used (C# 'param')
    /// </summary>
    public object[] Params { get; set; }

    /// <summary>
    /// Gets the time stamp applied on entry creation
    /// </summary>
    public DateTime TimeStamp { get; internal set; }

    /// <summary>
    /// Collection of Fields built of the entry
    /// </summary>
    /// <returns></returns>
    internal string[] GetFields()
    {
        string[] ret;

        // Any failure during the scan yields an empty array, never null.
        try
        {
            // Get fields within this abstract class
            List<Field> fFields = new List<Field>();
            // Public properties of the runtime type are scanned, so marked properties declared in
            // derived classes are included.
            PropertyInfo[] fProps = this.GetType().GetProperties();
            foreach (PropertyInfo fProp in fProps)
            {
                foreach (object fObj in fProp.GetCustomAttributes(typeof(LogEntryFieldAttribute), true))
                {
                    LogEntryFieldAttribute fAtt = fObj as LogEntryFieldAttribute;
                    if (fAtt != null)
                    {
                        object fPropValue = null;
                        // A getter that throws gives an empty value, so the field still keeps its
                        // slot in the output.
                        try
                        {
                            fPropValue = fProp.GetValue(this, null); // No indexing [] parameters
                        }
                        catch { }
                        // A null value becomes "" so that every marked property contributes
                        // exactly one string.
                        string fValue = (fPropValue != null ? fPropValue.ToString() : "");
                        fFields.Add(new Field()
                        {
                            Name = fProp.Name,
                            Order = (fObj as LogEntryFieldAttribute).Order,
                            Value = fValue
                        });
                    }
                }
            }

            // Sort the TheFields by Order
            fFields.Sort(delegate(Field f1, Field f2)
            {
                // Sorts by ascending Order. List.Sort is not stable, so fields with equal Order
                // have no guaranteed relative order. For example, Orders 2, 0, 1 with values "b",
                // "x", "y" give ["x", "y", "b"].
                return f1.Order.CompareTo(f2.Order);
            });

            // Get Values after sorting
            List<string> fVals = new List<string>();
            foreach (Field f in fFields)
                fVals.Add(f.Value);
            ret = fVals.ToArray();
        }
        catch { ret = new string[] { }; }
        return ret;
    }

    /// <summary>
    /// Formatted Message, formatted with the parameters
    /// </summary>
    internal string FormattedMessage
    {
        get
        {
            // Without params, Format is returned untouched and its braces are not parsed. With
            // params, string.Format throws on a null or malformed Format.
            if (this.Params != null && this.Params.Length > 0)
                return string.Format(this.Format, this.Params);
            else
                return this.Format;
        }
    }

    private class Field
    {
        public int Order { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public Field()
        {
            Order = 0;
            Value = "";
        }
    }
}
