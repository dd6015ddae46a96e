// Stand-in for the COM interop assembly Interop.renteBexPort (the renteBex PDF virtual printer driver's
// port settings): the settings pages the callers read and write, kept per printer by SettingsPage.
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;

namespace Interop.renteBexPort
{
    /// <summary>What the port does when a document is finished: raise its events and/or run a program.</summary>
    public class ActionPage : SettingsPage
    {
        public bool actionEnabled;
        public bool fireEvents;
        public actionTypes actionType;
        public string processPath = "";
        public string commandLine = "";
        /// <summary>The print job waits for the event handlers / the started program.</summary>
        public bool wait;

        public ActionPage(string printerName) : base(printerName, "Action") { }

        protected override void Read(RegistryKey key)
        {
            actionEnabled = GetBool(key, "ActionEnabled", actionEnabled);
            fireEvents = GetBool(key, "FireEvents", fireEvents);
            actionType = (actionTypes)GetInt(key, "ActionType", (int)actionType);
            processPath = GetString(key, "ProcessPath", processPath);
            commandLine = GetString(key, "CommandLine", commandLine);
            wait = GetBool(key, "Wait", wait);
        }

        protected override void Write(RegistryKey key)
        {
            Set(key, "ActionEnabled", actionEnabled);
            Set(key, "FireEvents", fireEvents);
            Set(key, "ActionType", (int)actionType);
            Set(key, "ProcessPath", processPath);
            Set(key, "CommandLine", commandLine);
            Set(key, "Wait", wait);
        }
    }

    /// <summary>Where and under which name the port saves a finished document.</summary>
    public class DestinationPage : SettingsPage
    {
        public savingMode savingMode;
        public string fileType = "pdf";
        public savingIfFileExists fileExists;
        public string destinationFolder = "";
        public string fileName = "";

        public DestinationPage(string printerName) : base(printerName, "Destination") { }

        protected override void Read(RegistryKey key)
        {
            savingMode = (savingMode)GetInt(key, "SavingMode", (int)savingMode);
            fileType = GetString(key, "FileType", fileType);
            fileExists = (savingIfFileExists)GetInt(key, "FileExists", (int)fileExists);
            destinationFolder = GetString(key, "DestinationFolder", destinationFolder);
            fileName = GetString(key, "FileName", fileName);
        }

        protected override void Write(RegistryKey key)
        {
            Set(key, "SavingMode", (int)savingMode);
            Set(key, "FileType", fileType);
            Set(key, "FileExists", (int)fileExists);
            Set(key, "DestinationFolder", destinationFolder);
            Set(key, "FileName", fileName);
        }
    }

    /// <summary>Paper of the printer: the application's paper or one of the driver's named custom papers.</summary>
    public class LayoutPage : SettingsPage
    {
        class Paper
        {
            public string Name;
            public double Width;
            public double Height;
            public string Unit;
        }

        List<Paper> papers = new List<Paper>();

        public int useApplicationPaperSettings = 1;
        public string paperSizeName = "";
        public layoutOrientation paperOrientation;

        public LayoutPage(string printerName) : base(printerName, "Layout") { }

        /// <summary>Index of the custom paper with that name (ignoring case), or -1.</summary>
        public short GetPaperSizeIndex(string name)
        {
            for (int i = 0; i < papers.Count; i++)
                if (string.Equals(papers[i].Name, name, StringComparison.OrdinalIgnoreCase))
                    return (short)i;
            return -1;
        }

        public void DeletePaperSize(short index)
        {
            papers.RemoveAt(index);
        }

        public void AppendPaperSize(string name, double width, double height, string unit)
        {
            papers.Add(new Paper() { Name = name, Width = width, Height = height, Unit = unit });
        }

        protected override void Read(RegistryKey key)
        {
            useApplicationPaperSettings = GetInt(key, "UseApplicationPaperSettings", useApplicationPaperSettings);
            paperSizeName = GetString(key, "PaperSizeName", paperSizeName);
            paperOrientation = (layoutOrientation)GetInt(key, "PaperOrientation", (int)paperOrientation);
            papers.Clear();
            // one paper per line: name \t width \t height \t unit
            foreach (string line in GetString(key, "Papers", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = line.Split('\t');
                if (p.Length == 4)
                    papers.Add(new Paper()
                    {
                        Name = p[0],
                        Width = double.Parse(p[1], CultureInfo.InvariantCulture),
                        Height = double.Parse(p[2], CultureInfo.InvariantCulture),
                        Unit = p[3]
                    });
            }
        }

        protected override void Write(RegistryKey key)
        {
            Set(key, "UseApplicationPaperSettings", useApplicationPaperSettings);
            Set(key, "PaperSizeName", paperSizeName);
            Set(key, "PaperOrientation", (int)paperOrientation);
            string s = "";
            foreach (Paper p in papers)
                s += string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t{3}\n", p.Name, p.Width, p.Height, p.Unit);
            Set(key, "Papers", s);
        }
    }

    /// <summary>Settings of the driver's PDF writer.</summary>
    public class PDFPage : SettingsPage
    {
        public pdfAutoRotate autoRotate;

        public PDFPage(string printerName) : base(printerName, "PDF") { }

        protected override void Read(RegistryKey key)
        {
            autoRotate = (pdfAutoRotate)GetInt(key, "AutoRotate", (int)autoRotate);
        }

        protected override void Write(RegistryKey key)
        {
            Set(key, "AutoRotate", (int)autoRotate);
        }
    }
}
