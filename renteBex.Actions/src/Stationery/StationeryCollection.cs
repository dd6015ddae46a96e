/*
 * Holds stationery forms and rebuilds the list from the PDF files in Folder. ReadFiles adds a form
 * for each base PDF, and one for each group of _01, _02 or _03 variant files that has no base PDF,
 * seeding new forms from StationeryDefaults. Forms already in the collection keep their settings.
 * It then drops forms that have no files left and lets the others correct their Subtype. Lookups
 * compare FormName case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using PdfNET;

namespace renteBex.Actions.Stationery
{
    public class StationeryCollection : XmlDataObjectsEx<Stationery>
    {
        protected override string ElementName
        {
            get { return "stationery"; }
        }

        protected override string CollectionName
        {
            get { return "stationeries"; }
        }

        public override Stationery CreateElement()
        {
            return new Stationery();
        }

        public string Folder { get; set; }

        public StationeryCollection(string folder)
        {
            this.Folder = folder;
        }

        public void ReadFiles(string newFolder, StationeryDefaults defaults)
        {
            this.Folder = newFolder;
            this.ReadFiles(defaults);
        }

        /// <summary>
        /// Tests a file name without its extension. The match is case-sensitive, and any name
        /// ending in _01, _02 or _03 qualifies, such as Letter_02.
        /// </summary>
        public bool IsSubtype(string fileName)
        {
            return fileName.EndsWith("_01") || fileName.EndsWith("_02") || fileName.EndsWith("_03");
        }

        /// <summary>
        /// Empty or unparseable text falls back to Center instead of throwing.
        /// </summary>
        private static HAlign HAlignFromStr (string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str)) return HAlign.Center;
                return (HAlign)Enum.Parse(typeof(HAlign), str, true);
            }
            catch
            {
                return HAlign.Center;
            }
        }

        private static VAlign VAlignFromStr(string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str)) return VAlign.Center;
                return (VAlign)Enum.Parse(typeof(VAlign), str, true);
            }
            catch
            {
                return VAlign.Center;
            }
        }

        public void ReadFiles(StationeryDefaults defaults)
        {
            List<string> knownBaseNames = new List<string>();

            // Example: with Letter_02.pdf and Letter_03.pdf but no Letter.pdf, the first variant
            // seen creates one form, Letter, whose FilePath is the absent Letter.pdf. The second
            // variant is skipped through knownBaseNames.
            foreach (string fileName in Directory.GetFiles(this.Folder, "*.pdf"))
            {
                string justFileName = Path.GetFileNameWithoutExtension(fileName);
                string baseName = justFileName;
                string filePath = fileName;
                if (this.IsSubtype(justFileName))
                {
                    // Cuts at the last underscore, so My_Form_02 gives the base name My_Form.
                    int pos = justFileName.LastIndexOf('_');
                    string formName = justFileName.Substring(0, pos);
                    if (knownBaseNames.Contains(formName.ToLower())) continue;

                    string baseFilePath = Path.Combine(this.Folder, formName + ".pdf");
                    // When the base PDF exists the variant adds nothing, because the base file
                    // creates the form itself.
                    if (FileName.SafeFileExists(baseFilePath)) continue;

                    baseName = formName;
                    filePath = baseFilePath;
                    knownBaseNames.Add(formName.ToLower());
                }

                // A form already present under this name is left untouched, so settings loaded
                // earlier survive a rescan.
                Stationery f = this.FindByName(baseName);
                if (f == null)
                {
                    f = new Stationery();
                    f.FormName = baseName;
                    f.FilePath = filePath;
                    // All four second-page flags take the single default value.
                    f.UseSecondPage = defaults.UseSecondPage;
                    f.UseSecondPageBw = defaults.UseSecondPage;
                    f.UseSecondPageColor = defaults.UseSecondPage;
                    f.UseSecondPageLogo = defaults.UseSecondPage;
                    f.Overlay = defaults.Overlay;
                    f.HAlign = StationeryCollection.HAlignFromStr(defaults.HorzAlign);
                    f.VAlign = StationeryCollection.VAlignFromStr(defaults.VertAlign);
                    f.OffsetX = defaults.HorzOffset;
                    f.OffsetY = defaults.VertOffset;
                    f.ForcePageMargins = defaults.UsePageMargins;
                    f.PrinterMargins.Left = defaults.LeftMargin;
                    f.PrinterMargins.Top = defaults.TopMargin;
                    f.PrinterMargins.Bottom = defaults.BottomMargin;
                    f.PrinterMargins.Right = defaults.RightMargin;
                    f.PrinterMargins.Enabled = defaults.UsePageMargins;
                    this.Add(f);
                }
            }

            // Ajustar as formas (para aquelas que tem apenas subformas) e elimina
            // aquelas que não tem a forma base nem nenhuma subforma
            for (int x = this.Count-1; x >= 0; x--)
            {
                if (this[x].SubtypesOnly || this[x].FileExists)
                {
                    this[x].AdjustSubtype();
                    // A subtypes-only form for which no subtype could be chosen is removed, as is
                    // any form whose base file and variants are all gone.
                    if (this[x].SubtypesOnly && string.IsNullOrEmpty(this[x].Subtype))
                    {
                        this.RemoveAt(x);
                    }
                }
                else
                {
                    this.RemoveAt(x);
                }
            }
        }

        public Stationery FindByName(string name)
        {
            foreach (Stationery stationery in this)
            {
                if (stationery.FormName.ToLower() == name.ToLower())
                {
                    return stationery;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches exactly as FindByName does; only FormName is compared.
        /// </summary>
        public Stationery FindByIdOrName(string idOrName)
        {
            foreach (Stationery stationery in this)
            {
                if (stationery.FormName.ToLower() == idOrName.ToLower())
                {
                    return stationery;
                }
            }
            return null;
        }
    }
}
