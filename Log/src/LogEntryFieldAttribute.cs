using System;

/// <summary>
/// Attribute to define a PROPERTY in the log entry that is going to be part of the message FIELDS
/// Fields will appear in the order defined here
/// This attribute must be defined within LogEntry derived classes 
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class LogEntryFieldAttribute : System.Attribute
{
    /// <summary>
    /// Sort key used by GetFields, in ascending order. Negative values are allowed. The
    /// parameterless constructor gives 0.
    /// </summary>
    public int Order { get; set; }

    public LogEntryFieldAttribute()
    {
        this.Order = 0;
    }

    public LogEntryFieldAttribute(int order)
    {
        this.Order = order;
    }
}
