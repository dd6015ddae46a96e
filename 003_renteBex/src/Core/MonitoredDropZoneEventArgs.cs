using System;
using NETCommon.Microsoft.WindowsMedia;
using NETCommon.FileSystem;
using System.Net.Sockets;
using NETCommon.IO.Network;
using NETCommon.CLR;


using renteBex.Actions;
using renteBex.Reflection;
using Log;

using PdfNET;
using NETCommon.LangClass;

using NETCommon.Data;
using NETCommon.IO;


namespace renteBex.Core
{
    /// <summary>
    /// Carries the file paths of a drop-zone event; the parameterless form gives an empty array,
    /// never null.
    /// </summary>
    public class MonitoredDropZoneEventArgs : EventArgs
    {
        public string[] Files { get; private set; }

        public MonitoredDropZoneEventArgs()
        {
            this.Files = new string[0];
        }

        public MonitoredDropZoneEventArgs(string[] files)
        {
            this.Files = files;
        }
    }
}
