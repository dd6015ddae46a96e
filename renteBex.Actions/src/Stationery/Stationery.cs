/*
 * Describes a stationery form: a PDF placed on output pages, with settings for placement, opacity,
 * page selection and printer margins, all saved to and loaded from XML. A form may have variant
 * files next to its base file with the suffixes _01, _02 and _03, which the Has and Path members
 * map to logo, colour and black-and-white. The stored Subtype selects a variant only when that
 * variant's file exists. StationerySubtype pairs a subtype name with its localized label.
 * PrinterMargins holds the margin settings, which are written as a nested element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using PdfNET;
using renteBex.Core;

namespace renteBex.Actions.Stationery
{
    /// <summary>
    /// Pairs a subtype name with the label shown to users. Names other than the three resource
    /// subtype names get an empty label.
    /// </summary>
    public class StationerySubtype
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public StationerySubtype(string name)
        {
            if (name == Properties.Resources.strColor)
            {
                DisplayName = Properties.Resources.strColorLabel;
            }
            else if (name == Properties.Resources.strBw)
            {
                DisplayName = Properties.Resources.strBwLabel;
            }
            else if (name == Properties.Resources.strLogo)
            {
                DisplayName = Properties.Resources.strLogoLabel;
            }
            else
            {
                DisplayName = "";
            }
            this.Name = name;
        }

        /// <summary>
        /// Falls back to Name when no label is known, so an unrecognised subtype still shows its
        /// raw name.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.DisplayName)) return this.DisplayName;
            return this.Name;
        }

        /// <summary>
        /// Same mapping as the constructor, but static; unknown names give an empty string.
        /// </summary>
        public static string Name2DisplayName(string name)
        {
            if (name == Properties.Resources.strColor) return Properties.Resources.strColorLabel;
            if (name == Properties.Resources.strBw) return Properties.Resources.strBwLabel;
            if (name == Properties.Resources.strLogo) return Properties.Resources.strLogoLabel;
            return "";
        }

        #region Subtypes

        /// <summary>
        /// The shared instances use the literal names color, bw and logo, so their labels are set
        /// only when the resource names equal these literals.
        /// </summary>
        private static StationerySubtype color = new StationerySubtype("color");
        public static StationerySubtype Color
        {
            get { return color; }
        }

        private static StationerySubtype bw = new StationerySubtype("bw");
        public static StationerySubtype Bw
        {
            get { return bw; }
        }

        private static StationerySubtype logo = new StationerySubtype("logo");
        public static StationerySubtype Logo
        {
            get { return logo; }
        }
        #endregion
    }



    /// <summary>
    /// Four margin values plus an on/off switch, saved under a printer-margins element when an
    /// element is written.
    /// </summary>
    public class PrinterMargins : XmlDataObject
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public bool Enabled { get; set; }

        public PrinterMargins()
        {
            Left = Top = Right = Bottom = 0;
            Enabled = false;
        }

        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW rw = new ElementRW(el);

            Left = rw.GetFloat("left");
            Top = rw.GetFloat("top");
            Right = rw.GetFloat("right");
            Bottom = rw.GetFloat("bottom");
            Enabled = rw.GetBool("enabled");
        }

        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            using (ElementRW rw = new ElementRW(writer, writeElement ? "printer-margins" : ""))
            {
                rw.WriteFloat("left", Left);
                rw.WriteFloat("top", Top);
                rw.WriteFloat("right", Right);
                rw.WriteFloat("bottom", Bottom);
                rw.WriteBool("enabled", Enabled);
            }
        }


    }

    /// <summary>
    /// One stationery form. FilePath is the base PDF, and FormName is the key that
    /// StationeryCollection lookups compare.
    /// </summary>
    public class Stationery : XmlDataObject
    {
        public string FilePath { get; set; }
        public string AlternateFilePath { get; set; }
        public string FormName { get; set; }
        public int Opacity { get; set; }
        public bool FirstPageOnly { get; set; }
        public HAlign HAlign { get; set; }
        public VAlign VAlign { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        /// <summary>
        /// Holds a subtype name or is empty. It changes which file is used only when the matching
        /// variant file exists; see IsColor, IsBw and IsLogoOnly.
        /// </summary>
        public string Subtype { get; set; }

        public bool UseSecondPage { get; set; }

        public bool Overlay { get; set; }

        public bool ForcePageMargins { get; set; }

        public bool SkipDifferentOrientation { get; set; }
        public string SkipPageRange { get; set; }

        public bool UseSecondPageColor { get; set; }
        public bool UseSecondPageBw { get; set; }
        public bool UseSecondPageLogo { get; set; }
        public bool UseLastPage { get; set; }
        /// <summary>
        /// Defaults to 1, both in the constructor and when the key is missing from the XML.
        /// </summary>
        public int UseLastNPages { get; set; }

        /// <summary>
        /// New forms start with the custom resource name, so a default-constructed form is custom
        /// until FormName changes.
        /// </summary>
        public bool IsCustom
        {
            get { return FormName.ToLower() == Properties.Resources.strCustom.ToLower(); }
        }

        /// <summary>
        /// The action list for this form, saved inside the form's XML and reset when that XML has
        /// none.
        /// </summary>
        private ActionCollection actions;

        /// <summary>
        /// Inserts an underscore and the code before the last dot of FilePath, so Invoice.pdf with
        /// 02 gives Invoice_02.pdf. A path with no dot gives an empty string.
        /// </summary>
        private string MakeTypePath(string type)
        {
            int pos = this.FilePath.LastIndexOf('.');
            if (pos < 0) return "";

            string filePath = this.FilePath.Insert(pos, "_" + type);
            return filePath;
        }

        public bool HasColor
        {
            get
            {
                // Custom forms never report variants, whatever files exist.
                if (this.IsCustom) return false;
                string filePath = this.MakeTypePath("02");
                return FileName.SafeFileExists(filePath);
            }
        }

        public bool HasBW
        {
            get
            {
                if (this.IsCustom) return false;
                string filePath = this.MakeTypePath("03");
                return FileName.SafeFileExists(filePath);
            }
        }

        public bool HasLogoOnly
        {
            get
            {
                if (this.IsCustom) return false;
                string filePath = this.MakeTypePath("01");
                return FileName.SafeFileExists(filePath);
            }
        }

        public bool FileExists
        {
            get
            {
                return FileName.SafeFileExists(this.FilePath);
            }
        }

        /// <summary>
        /// True when the base file is missing but at least one variant exists. The collection keeps
        /// such forms and picks a variant as their Subtype.
        /// </summary>
        public bool SubtypesOnly
        {
            get
            {
                return !this.FileExists && (this.HasColor || this.HasBW || this.HasLogoOnly);
            }
        }

        public string NormalPath
        {
            get
            {
                return this.FilePath;
            }
        }

        public string ColorPath
        {
            get
            {
                return MakeTypePath("02");
            }
        }

        public string BWPath
        {
            get
            {
                return MakeTypePath("03");
            }
        }

        public string LogoOnlyPath
        {
            get
            {
                return MakeTypePath("01");
            }
        }

        /// <summary>
        /// Picks the variant file for the current Subtype. It falls back to the base file when the
        /// form is custom, when the subtype is empty or unknown, or when the variant file is
        /// missing.
        /// </summary>
        public string GetFilePath()
        {
            if (IsCustom) return NormalPath;
            else if (IsColor()) return ColorPath;
            else if (IsBw()) return BWPath;
            else if (IsLogoOnly()) return LogoOnlyPath;
            else return NormalPath;
        }

        public bool HasAltFilePath()
        {
            return !string.IsNullOrEmpty(AlternateFilePath) && FileName.SafeFileExists(AlternateFilePath);
        }

        /// <summary>
        /// Assigned only in the constructor, so it is never null. ReadFromXml fills it in place.
        /// </summary>
        public PrinterMargins PrinterMargins { get; private set; }

        /// <summary>
        /// Returns the names color, bw and logo, in that order, for each variant file that exists.
        /// </summary>
        [Obsolete]
        public string[] GetSubtypes()
        {
            List<string> listOfSubtypes = null;
            if (listOfSubtypes == null)
            {
                listOfSubtypes = new List<string>();
                if (HasColor) listOfSubtypes.Add("color");
                if (HasBW) listOfSubtypes.Add("bw");
                if (HasLogoOnly) listOfSubtypes.Add("logo");
            }
            return listOfSubtypes.ToArray();
        }

        /// <summary>
        /// Lists the existing variants as StationerySubtype objects, logo first, then colour, then
        /// black-and-white, using the resource names.
        /// </summary>
        public StationerySubtype[] GetSubtypesEx()
        {
            List<StationerySubtype> list = new List<StationerySubtype>();
            if (HasLogoOnly) list.Add(new StationerySubtype(Properties.Resources.strLogo));
            if (HasColor) list.Add(new StationerySubtype(Properties.Resources.strColor));
            if (HasBW) list.Add(new StationerySubtype(Properties.Resources.strBw));
            return list.ToArray();
        }

        /// <summary>
        /// Always false for custom forms, because the Has checks are false for them.
        /// </summary>
        public bool HasSubtypes()
        {
            return GetSubtypes().Length > 0;
        }

        /// <summary>
        /// Builds a path in the same folder as FilePath; for typeForm Letter it gives Letter.pdf in
        /// that folder.
        /// </summary>
        public string GetPath(string typeForm)
        {
            return Path.Combine(Path.GetDirectoryName(this.FilePath), typeForm + ".pdf");
        }


        /// <summary>
        /// Picks which second-page flag applies: one flag per variant, with UseSecondPage for the
        /// base file and for any unknown name. Unlike the parameterless overload, it does not check
        /// that the variant file exists.
        /// </summary>
        public bool GetUse2ndPage(string subtype)
        {
            if (subtype == Properties.Resources.strColor) return this.UseSecondPageColor;
            if (subtype == Properties.Resources.strBw) return this.UseSecondPageBw;
            if (subtype == Properties.Resources.strLogo) return this.UseSecondPageLogo;
            return this.UseSecondPage;
        }

        /// <summary>
        /// Uses the flag of the variant actually in use, so a subtype whose file is missing falls
        /// back to UseSecondPage.
        /// </summary>
        public bool GetUse2ndPage()
        {
            if (IsColor()) return this.UseSecondPageColor;
            if (IsBw()) return this.UseSecondPageBw;
            if (IsLogoOnly()) return this.UseSecondPageLogo;
            return this.UseSecondPage;
        }

        /// <summary>
        /// Makes the same choice from the stored Subtype alone, without touching the file system.
        /// </summary>
        public bool GetUse2ndPageNoCheck()
        {
            if (this.Subtype == Properties.Resources.strColor) return UseSecondPageColor;
            if (this.Subtype == Properties.Resources.strBw) return UseSecondPageBw;
            if (this.Subtype == Properties.Resources.strLogo) return UseSecondPageLogo;
            return this.UseSecondPage;
        }

        /// <summary>
        /// Writes the same flag that GetUse2ndPage reads for the same subtype name, so the two stay
        /// paired.
        /// </summary>
        public void SetUse2ndPage(bool use, string subtype)
        {
            if (subtype == Properties.Resources.strColor)
            {
                UseSecondPageColor = use;
                return;
            }
            if (subtype == Properties.Resources.strBw)
            {
                UseSecondPageBw = use;
                return;
            }
            if (subtype == Properties.Resources.strLogo)
            {
                UseSecondPageLogo = use;
                return;
            }
            UseSecondPage = use;
        }

        /// <summary>
        /// Defaults are centred alignment, Opacity 100, the custom form name, a last-page count of
        /// 1, no offsets or margins, and an empty action list.
        /// </summary>
        public Stationery()
        {
            this.FilePath = "";
            this.FirstPageOnly = false;
            this.Opacity = 100;
            this.VAlign = VAlign.Center;
            this.HAlign = HAlign.Center;
            this.OffsetX = this.OffsetY = 0;
            this.FormName = Properties.Resources.strCustom;
            this.Subtype = "";
            this.PrinterMargins = new PrinterMargins();

            this.UseSecondPage = false;
            this.UseLastPage = false;
            this.UseLastNPages = 1;
            this.Overlay = false;

            this.SkipDifferentOrientation = false;
            this.SkipPageRange = "";

            this.UseSecondPageColor = this.UseSecondPageBw = this.UseSecondPageLogo = false;

            this.ForcePageMargins = false;
            this.AlternateFilePath = "";

            actions = new ActionCollection(false);
        }

        /// <summary>
        /// Names the form after the file name without its extension, so Letter.pdf gives FormName
        /// Letter and the form is no longer custom.
        /// </summary>
        public Stationery(string filePath)
            : this()
        {
            this.FilePath = filePath;
            this.FormName = Path.GetFileNameWithoutExtension(filePath);
        }

        public override string ToString()
        {
            return this.FormName;
        }

        /// <summary>
        /// Appends the subtype label after a dash, matching the literals color, bw and logo
        /// regardless of case. An unrecognised subtype still adds the dash with an empty label, as
        /// in "Letter - ".
        /// </summary>
        public string DisplayName
        {
            get
            {
                string r = this.FormName;
                if (!string.IsNullOrEmpty(this.Subtype))
                {
                    string st = "";
                    if (this.Subtype.ToLower() == "color")
                        st = Properties.Resources.strColorLabel;
                    else if (this.Subtype.ToLower() == "bw")
                        st = Properties.Resources.strBwLabel;
                    else if (this.Subtype.ToLower() == "logo")
                        st = Properties.Resources.strLogoLabel;

                    r += " - " + st;
                }
                return r;
            }
        }


        #region IConfigData Members

        /// <summary>
        /// Overwrites the settings from the element. A missing opacity reads as 100 and a missing
        /// name as Custom. An halign or valign text that is not an enum name makes Enum.Parse
        /// throw.
        /// </summary>
        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW rw = new ElementRW(el);

            this.FilePath = rw.GetString("filepath");
            this.AlternateFilePath = rw.GetString("alt-filepath");
            this.Opacity = rw.GetInt32("opacity", 100);
            this.FirstPageOnly = rw.GetBool("firstpageonly");
            this.OffsetX = rw.GetFloat("offsetx");
            this.OffsetY = rw.GetFloat("offsety");
            this.HAlign = (HAlign)Enum.Parse(typeof(HAlign), rw.GetString("halign", "center"), true);
            this.VAlign = (VAlign)Enum.Parse(typeof(VAlign), rw.GetString("valign", "center"), true);
            this.FormName = rw.GetString("name", "Custom");
            this.Subtype = rw.GetString("sub-type", "");
            // Margins are read only when the nested element exists; otherwise the current values
            // stay.
            if (el["printer-margins"] != null) this.PrinterMargins.ReadFromXml(el["printer-margins"]);
            this.UseSecondPage = rw.GetBool("usesecondpage", false);
            this.Overlay = rw.GetBool("overlay", false);
            this.UseLastPage = rw.GetBool("uselastpage", false);
            this.UseLastNPages = rw.GetInt32("uselastNpage", 1);
            this.UseSecondPageColor = rw.GetBool("use2ndColor", false);
            this.UseSecondPageBw = rw.GetBool("use2ndBw", false);
            this.UseSecondPageLogo = rw.GetBool("use2ndLogo", false);

            this.ForcePageMargins = rw.GetBool("force-margins", false);

            this.SkipDifferentOrientation = rw.GetBool("skip-different-orientation", false);
            this.SkipPageRange = rw.GetString("skip-page-range", "");

            // With no actions element, the action list is reset instead of keeping entries from an
            // earlier read.
            if (el["actions"] != null)
            {
                this.actions.ReadFromXml(el["actions"], true);
            }
            else
            {
                this.actions.ResetActions();
            }
        }

        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            using (ElementRW rw = new ElementRW(writer, writeElement ? "stationery" : ""))
            {
                rw.WriteString("filepath", this.FilePath);
                rw.WriteString("alt-filepath", this.AlternateFilePath);
                rw.WriteInt32("opacity", this.Opacity);
                rw.WriteBool("firstpageonly", this.FirstPageOnly);
                rw.WriteFloat("offsetx", OffsetX);
                rw.WriteFloat("offsety", OffsetY);
                // Alignments are written in lowercase, which ReadFromXml accepts because its parse
                // ignores case.
                rw.WriteString("halign", HAlign.ToString().ToLower());
                rw.WriteString("valign", VAlign.ToString().ToLower());
                rw.WriteString("name", FormName);
                rw.WriteString("sub-type", Subtype);
                // Written as a nested printer-margins element, matching the child lookup in
                // ReadFromXml.
                this.PrinterMargins.WriteToXml(writer, true);
                rw.WriteBool("usesecondpage", UseSecondPage);
                rw.WriteBool("uselastpage", UseLastPage);
                rw.WriteInt32("uselastNpage", UseLastNPages);
                rw.WriteBool("overlay", Overlay);
                rw.WriteBool("use2ndColor", UseSecondPageColor);
                rw.WriteBool("use2ndBw", UseSecondPageBw);
                rw.WriteBool("use2ndLogo", UseSecondPageLogo);

                rw.WriteBool("force-margins", this.ForcePageMargins);

                rw.WriteBool("skip-different-orientation", this.SkipDifferentOrientation);
                rw.WriteString("skip-page-range", this.SkipPageRange);

                this.actions.WriteToXml(writer, "actions");
            }
        }

        #endregion


        /// <summary>
        /// Get the size of the stationery in its <b>original</b> orientation.
        /// </summary>
        public System.Drawing.SizeF GetStationerySize(string filePath)
        {
            try
            {
                using (PdfDocument doc = PdfDocument.Open(filePath, true))
                {
                    // Measures page 1 with rotation not applied. Any error, such as a missing or
                    // invalid file, gives an empty size instead of an exception.
                    return doc.GetPageSizeMM(1, false);
                }
            }
            catch
            {
                return System.Drawing.Size.Empty;
            }
        }


        /// <summary>
        /// Get the size of the stationery in its <b>original</b> orientation.
        /// </summary>
        public System.Drawing.SizeF GetStationerySize(string filePath, out bool rotated)
        {
            // rotated becomes true only when page 1's size differs with and without rotation, for
            // example 210 by 297 unrotated against 297 by 210 rotated.
            rotated = false;
            try
            {
                using (PdfDocument doc = PdfDocument.Open(filePath, true))
                {
                    System.Drawing.SizeF unrotated = doc.GetPageSizeMM(1, false);
                    System.Drawing.SizeF sizeRot = doc.GetPageSizeMM(1, true);
                    if (unrotated.Width != sizeRot.Width || unrotated.Height != sizeRot.Height)
                    {
                        rotated = true;
                    }
                    return unrotated;
                }
            }
            catch
            {
                return System.Drawing.Size.Empty;
            }
        }


        /// <summary>
        /// Measures the variant file in use for the current Subtype.
        /// </summary>
        public System.Drawing.SizeF GetStationerySize()
        {
            return GetStationerySize(GetPathForStationery());
        }

        /// <summary>
        /// Same choice as GetFilePath without the custom check. Since the Has checks are false for
        /// custom forms, both end at FilePath.
        /// </summary>
        public string GetPathForStationery()
        {
            if (IsBw()) return BWPath;
            if (IsColor()) return ColorPath;
            if (IsLogoOnly()) return LogoOnlyPath;
            return FilePath;
        }

        /// <summary>
        /// A subtype counts only if its file exists, so a stale Subtype silently falls back to the
        /// base file.
        /// </summary>
        public bool IsBw()
        {
            return this.Subtype == Properties.Resources.strBw && this.HasBW;
        }

        public bool IsColor()
        {
            return this.Subtype == Properties.Resources.strColor && this.HasColor;
        }

        public bool IsLogoOnly()
        {
            return this.Subtype == Properties.Resources.strLogo && this.HasLogoOnly;
        }

        /// <summary>
        /// First clears a subtype whose variant file is missing. Then, if the form has no base file
        /// and no subtype, it picks the first existing variant in the order color, bw, logo.
        /// </summary>
        public void AdjustSubtype()
        {
            if (this.Subtype == Properties.Resources.strColor && !this.HasColor) this.Subtype = "";
            else if (this.Subtype == Properties.Resources.strBw && !this.HasBW) this.Subtype = "";
            else if (this.Subtype == Properties.Resources.strLogo && !this.HasLogoOnly) this.Subtype = "";

            // Ajustar a subtipo caso a form tenha somente subformas
            if (this.SubtypesOnly && string.IsNullOrEmpty(this.Subtype))
            {
                if (this.HasColor) this.Subtype = "color";
                else if (this.HasBW) this.Subtype = "bw";
                else if (this.HasLogoOnly) this.Subtype = "logo";
            }
        }

        /// <summary>
        /// True only for a known subtype name whose variant file exists.
        /// </summary>
        public bool HasSubtype(string st)
        {
            if (st == Properties.Resources.strColor && this.HasColor) return true;
            if (st == Properties.Resources.strBw && this.HasBW) return true;
            if (st == Properties.Resources.strLogo && this.HasLogoOnly) return true;
            return false;
        }

        /// <summary>
        /// Measures the variant named by the argument when its file exists, otherwise the base
        /// file. The stored Subtype is ignored.
        /// </summary>
        public System.Drawing.SizeF GetPageSize(string subtype)
        {
            string path = "";
            if (subtype == Properties.Resources.strColor && this.HasColor) path = this.ColorPath;
            else if (subtype == Properties.Resources.strBw && this.HasBW) path = this.BWPath;
            else if (subtype == Properties.Resources.strLogo && this.HasLogoOnly) path = this.LogoOnlyPath;
            else path = this.NormalPath;

            return this.GetStationerySize(path);
        }

        public System.Drawing.SizeF GetPageSize(string subtype, out bool rotated)
        {
            string path = "";
            if (subtype == Properties.Resources.strColor && this.HasColor) path = this.ColorPath;
            else if (subtype == Properties.Resources.strBw && this.HasBW) path = this.BWPath;
            else if (subtype == Properties.Resources.strLogo && this.HasLogoOnly) path = this.LogoOnlyPath;
            else path = this.NormalPath;

            return this.GetStationerySize(path, out rotated);
        }

        /// <summary>
        /// Returns the live collection, so changes made through it are saved by WriteToXml.
        /// </summary>
        public ActionCollection GetActions()
        {
            return this.actions;
        }
    }
}
