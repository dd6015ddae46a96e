/*
 * Carries the file paths of a drop-zone event; the parameterless constructor supplies an empty
 * array rather than null.
 */
using System;
using System.Net.Sockets;


using renteBex.Actions;

using PdfNET;



namespace renteBex.Core
{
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
