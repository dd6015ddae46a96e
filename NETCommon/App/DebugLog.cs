namespace NETCommon.App
{
    /// <summary>Debug output settings of the program.</summary>
    public static class DebugLog
    {
        /// <summary>The name the program's debug output goes under.</summary>
        public static string Name { get; set; }
    }
}
