using System;
using System.Web;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PDFmdx
{
    /// <summary>
    /// All settings of one template and layout pair. The per-field format dictionaries below are
    /// keyed by an integer field number.
    /// </summary>
    public class RunnerTemplate
    {
        /// <summary>
        /// Defaults to German OCR when the current thread culture begins with "de", otherwise
        /// English. It is fixed when the object is created, so a later culture change does not
        /// affect it.
        /// </summary>
        private string ocrLanguage = Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2) == "de" ? "deu" : "English";
        /// <summary>
        /// OCR language used for pdf input (OCR needed)
        /// </summary>
        public string OcrLanguage
        {
            get
            {
                return this.ocrLanguage;
            }
            set
            {
                this.ocrLanguage = value;
            }
        }
        /// <summary>
        /// Maps the OCR language name to its id, ignoring case. An unknown name falls back to
        /// "eng".
        /// </summary>
        public string GetLangId()
        {
            Language[] languages = Languages.GetLanguages();
            foreach (Language item in languages)
            {
                if (item.Name.ToLower() == ocrLanguage.ToLower() || item.Id.ToLower() == ocrLanguage.ToLower())
                    return item.Id;
            }
            return "eng";
        }
        
        /// <summary>
        /// Template name
        /// </summary>
        private string templateName = "";

        /// <summary>
        /// Layout name
        /// </summary>
        private string layoutName = "";

        /// <summary>
        /// Skip complete group if empty area found
        /// </summary>
        private bool skipGroup = false;

        /// <summary>
        /// OCR resolution
        /// </summary>
        private int ocrResolution = 300;

        /// <summary>
        /// Alternative layouts for field anchorage
        /// </summary>
        private Anchorage anchorage = new Anchorage();

        /// <summary>
        /// Folder for IDX write with datafile
        /// </summary>
        private string dataFolder = "";

        /// <summary>
        /// Write and read xml data
        /// </summary>
        private bool outputXml = false;

        /// <summary>
        /// Output links to dataOutput
        /// </summary>
        private string outputLink = "XLS";

        /// <summary>
        /// IDX file generation syntax
        /// </summary>
        private string idxSyntax = "";

        /// <summary>
        /// IDX output file extension
        /// </summary>
        private string idxExt = "csv";

        /// <summary>
        /// IDX output separator
        /// </summary>
        private string idxSep = ";";

        /// <summary>
        /// IDX output delimiter
        /// </summary>
        /// 
        private string idxDelim = "\"";

        /// <summary>
        /// IDX output header informations
        /// </summary>
        private bool idxHeader = true;

        /// <summary>
        /// CSV output includes file name
        /// </summary>
        private string csvName = "";

        /// <summary>
        /// Write all data in a single CSV, don't create a csv for each input pdf
        /// </summary>
        private bool singleCsv = false;

        /// <summary>
        /// split option
        /// Split input document
        /// </summary>
        private bool splitDocument = false;

        /// <summary>
        /// split option
        /// Split pages
        /// </summary>
        private bool splitPages = false;

        /// <summary>
        /// split option
        /// Split when area changes
        /// </summary>
        private bool splitOnChange = false;

        /// <summary>
        /// split option
        /// Split when condition is found
        /// </summary>
        private bool splitOnCondition = false;

        /// <summary>
        /// split option
        /// Split at specified pagecount
        /// </summary>
        private int splitCount = 1;

        /// <summary>
        /// split option
        /// Split on change in area
        /// </summary>
        private string splitArea = "";

        /// <summary>
        /// Decimal separator (fr-FR; it-IT; Aruba, Belgium, Brazil, Burundi, Chile, Colombia, Costa Rica, Croatia, East Timor, Ecuador, El Salvador, Finland, France, French, French Guiana, French Polynesia, Guadeloupe, Haiti, Italy, Luxembourg, Madagascar, Martinique, Mauritius, Mayotte, Monaco, Montenegro,
        /// Mozambique, New Caledonia, Nicaragua, Pacific(New Caledonia), Panama, Paraguay, Peru, Portugal, Reunion(La Réunion), Rwanda, Senegal, Serbia, Seychelles, Spain, Surinam, Uruguay, Venezuela) </summary>
        private string decimalSeparator = ".";

        /// <summary>
        /// Thousands separator
        /// </summary>
        private string thousandsSeparator = "";

        /// <summary>
        /// Folder for merge results
        /// </summary>
        private string outputFolder = "";

        /// <summary>
        /// Group result files into zip file
        /// </summary>
        private PDFmdx.MergeSettings mergeResults = new PDFmdx.MergeSettings();

        /// <summary>
        /// File name mask
        /// </summary>
        private string fileName = "%FILENAME%";

        /// <summary>
        /// Adjust x by layout
        /// </summary>
        private PDFmdx.TemplatePosition horzPosition = PDFmdx.TemplatePosition.center;

        /// <summary>
        /// Adjust y by layout
        /// </summary>
        private PDFmdx.TemplatePosition vertPosition = PDFmdx.TemplatePosition.center;

        /// <summary>
        /// Tolerance
        /// </summary>
        private float tolerance = 1.0f;

        /// <summary>
        /// Stop on error
        /// </summary>
        private bool stopOnError = false;

        /// <summary>
        /// Execute only on this min height and less.
        /// </summary>
        private float minHeight = 0.0f;

        /// <summary>
        /// Template conditions
        /// </summary>
        private MdxCondition conditions = new MdxCondition("", "", "", "", "", false, "");

        /// <summary>
        /// Split conditions
        /// </summary>
        private MdxCondition splitConditions = new MdxCondition("", "", "", "", "", false, "");

        /// <summary>
        /// Define group conditions
        /// </summary>
        private MdxCondition groupConditions = new MdxCondition("", "", "", "", "", false, "");

        /// <summary>
        /// List of areas
        /// </summary>
        private List<PDFmdx.RunnerArea> areaList = new List<PDFmdx.RunnerArea>();

        /// <summary>
        /// Page sizes
        /// </summary>
        private Dictionary<int, SizeF> pageSizes = new Dictionary<int, SizeF>();

        //================================
        /// <summary>
        /// Send email
        /// </summary>
        private bool sendEmail = false;

        /// <summary>
        /// email settings
        /// </summary>
        private EmailSettings emailSettings = null;

        //=================================
        /// <summary>
        /// Include group
        /// </summary>
        private bool defineGroup = false;

        /// <summary>
        /// Group top position
        /// </summary>
        private float topGroup = 20.0f;

        /// <summary>
        /// Group bottom position
        /// </summary>
        private float bottomGroup = 120.0f;

        /// <summary>
        /// Unlike TopGroup and BottomGroup, these start at 0 and have no default position.
        /// </summary>
        private float groupTop;

        private float groupBottom;

        /// <summary>
        /// Use underlay
        /// </summary>
        private bool useUnderlay = false;

        /// <summary>
        /// Multi stationery
        /// </summary>
        private bool multiStationery = false;

        /// <summary>
        /// Multi error
        /// </summary>
        private string multiError = "";

        /// <summary>
        /// Multi stationaries
        /// </summary>
        private List<MultiStationery> multiStationaries = new List<MultiStationery>();

        /// <summary>
        /// Underlay path
        /// </summary>
        private string underlayPath = "";

        /// <summary>
        /// Use overlay
        /// </summary>
        private bool useOverlay = false;

        /// <summary>
        /// Overlay path
        /// </summary>
        private string overlayPath = "";

        /// <summary>
        /// 0 = Stack, 1 = Interlace, 2 = Deinterlace
        /// </summary>
        private int stationeryMethod = 0;

        /// <summary>
        /// Pages stamped for stack
        /// </summary>
        private int stationeryPages = 1;

        /// <summary>
        /// Use digital signatur
        /// </summary>
        private bool signDocument = false;

        /// <summary>
        /// Path to certificate PFX
        /// </summary>
        private string certificate = "";

        /// <summary>
        /// Contact info
        /// </summary>
        private string certContactInfo = "";

        /// <summary>
        /// Location
        /// </summary>
        private string certLocation = "";

        /// <summary>
        /// Reason
        /// </summary>
        private string certReasson = "";

        /// <summary>
        /// Signature image file
        /// </summary>
        private string certImage = "";

        /// <summary>
        /// Top left of image
        /// </summary>
        private Point certPosition = new Point(0, 0);

        /// <summary>
        /// Text aligement 0 = Left, 1 = Center, 2 = Right
        /// </summary>
        private int certAlignement = 0;

        /// <summary>
        /// Width and height of image - if w or h ar 0 image will be in original dimension
        /// </summary>
        private Size certSize = new Size(0, 0);

        /// <summary>
        /// If w and h are 0 resize image in % of original
        /// </summary>
        private int certPerc = 0;

        /// <summary>
        /// Image mode
        /// 0 = Overwrite text with image no mater where text is written;
        /// 1 = Overwrite text at given position;
        /// 2 = Paste image into text
        /// </summary>
        private int certMode = 0;

        /// <summary>
        /// Image visible on page with text
        /// </summary>
        private bool certVisible = false;

        /// <summary>
        /// Sign only given page
        /// </summary>
        private int certPage = -1;

        //========================================
        // PDF Meta data
        //========================================
        private string metaTitle = "%SOURCE-METADATA%";
        /// <summary>
        /// This placeholder is the default for every metadata field. It is kept as text here and is
        /// not replaced in this class.
        /// </summary>
        private string metaAuthor = "%SOURCE-METADATA%";
        private string metaSubject = "%SOURCE-METADATA%";
        private string metaKeywords = "%SOURCE-METADATA%";
        private string metaCreator = "%SOURCE-METADATA%";

        //========================================
        // Positions to shift
        //========================================
        /// <summary>
        /// Shift data if header = yes
        /// </summary>
        private int[] pageShifts = null;

        //========================================
        // Format
        //========================================
        private Dictionary<int, MdxFieldType> types = new Dictionary<int, MdxFieldType>();
        /// <summary>
        /// The format dictionaries below are only ever exposed, never replaced. Callers fill them
        /// in place, and a field number absent from a dictionary has no entry for that setting.
        /// </summary>
        private Dictionary<int, string> allowed = new Dictionary<int, string>();
        private Dictionary<int, string> regex = new Dictionary<int, string>();
        private Dictionary<int, string> trimStart = new Dictionary<int, string>();
        private Dictionary<int, string> trimEnd = new Dictionary<int, string>();
        private Dictionary<int, bool> blockStart = new Dictionary<int, bool>();
        private Dictionary<int, bool> blockEnd = new Dictionary<int, bool>();
        private Dictionary<int, bool> ignoreCase = new Dictionary<int, bool>();
        private Dictionary<int, bool> removeZero = new Dictionary<int, bool>();
        private Dictionary<int, bool> removeSpaces = new Dictionary<int, bool>();
        private Dictionary<int, Dictionary<string, string>> replace = new Dictionary<int, Dictionary<string, string>>();
        private Dictionary<int, bool> substring = new Dictionary<int, bool>();
        private Dictionary<int, int> substringFrom = new Dictionary<int, int>();
        private Dictionary<int, int> substringTo = new Dictionary<int, int>();
        private Dictionary<int, string> dateIn = new Dictionary<int, string>();
        private Dictionary<int, string> dateOut = new Dictionary<int, string>();

        //========================================
        // OCR Settings
        //========================================
        private int ocrSettings = 0;

        /// <summary>
        /// Name and layout are fixed at construction and have no setters.
        /// </summary>
        public RunnerTemplate(string templateName, string layoutName)
        {
            this.templateName = templateName;
            this.layoutName = layoutName;
        }

        public string TemplateName
        {
            get
            {
                return templateName;
            }
        }

        public string LayoutName
        {
            get
            {
                return layoutName;
            }
        }

        public bool SkipGroup
        {
            get
            {
                return skipGroup;
            }
            set
            {
                this.skipGroup = value;
            }
        }

        public int OcrResolution
        {
            get
            {
                return ocrResolution;
            }
            set
            {
                this.ocrResolution = value;
            }
        }

        public Anchorage Anchors
        {
            get
            {
                return anchorage;
            }
            set
            {
                this.anchorage = value;
            }
        }

        /// <summary>
        /// Folder for IDX write with datafile
        /// </summary>
        public string DataFolder
        {
            get
            {
                return this.dataFolder;
            }
            set
            {
                this.dataFolder = value;
            }
        }

        /// <summary>
        /// Write and read xml data
        /// </summary>
        public bool OutputXml
        {
            get
            {
                return this.outputXml;
            }
            set
            {
                this.outputXml = value;
            }
        }

        /// <summary>
        /// Output links to dataOutput
        /// </summary>
        public string OutputLink
        {
            get
            {
                return this.outputLink;
            }
            set
            {
                this.outputLink = value;
            }
        }

        /// <summary>
        /// IDX file generation syntax
        /// </summary>
        public string IdxSyntax
        {
            get
            {
                return this.idxSyntax;
            }
            set
            {
                this.idxSyntax = value;
            }
        }

        /// <summary>
        /// IDX output file extension
        /// </summary>
        public string IdxExt
        {
            get
            {
                return this.idxExt;
            }
            set
            {
                this.idxExt = value;
            }
        }

        /// <summary>
        /// IDX output separator
        /// </summary>
        public string IdxSep
        {
            get
            {
                return this.idxSep;
            }
            set
            {
                this.idxSep = value;
            }
        }

        /// <summary>
        /// IDX output delimiter
        /// </summary>
        public string IdxDelim
        {
            get
            {
                return this.idxDelim;
            }
            set
            {
                this.idxDelim = value;
            }
        }

        /// <summary>
        /// IDX output header informations
        /// </summary>
        public bool IdxHeader
        {
            get
            {
                return this.idxHeader;
            }
            set
            {
                this.idxHeader = value;
            }
        }

        /// <summary>
        /// CSV output includes file name
        /// </summary>
        public string CsvName
        {
            get
            {
                return this.csvName;
            }
            set
            {
                this.csvName = value;
            }
        }

        /// <summary>
        /// Write all data in a single CSV
        /// don't create a csv for each input file
        /// </summary>
        public bool SingleCsv
        {
            get
            {
                return this.singleCsv;
            }
            set
            {
                this.singleCsv = value;
            }
        }

        /// <summary>
        /// Split input document
        /// </summary>
        public bool SplitDocument
        {
            get
            {
                return splitDocument;
            }
            set
            {
                this.splitDocument = value;
            }
        }

        /// <summary>
        /// Split pages
        /// </summary>
        public bool SplitPages
        {
            get
            {
                return splitPages;
            }
            set
            {
                this.splitPages = value;
            }
        }

        /// <summary>
        /// Split when area changes
        /// </summary>
        public bool SplitOnChange
        {
            get
            {
                return splitOnChange;
            }
            set
            {
                this.splitOnChange = value;
            }
        }

        /// <summary>
        /// Split when condition is found
        /// </summary>
        public bool SplitOnCondition
        {
            get
            {
                return splitOnCondition;
            }
            set
            {
                this.splitOnCondition = value;
            }
        }

        /// <summary>
        /// Split at specified pagecount
        /// </summary>
        public int SplitCount
        {
            get
            {
                return splitCount;
            }
            set
            {
                this.splitCount = value;
            }
        }

        /// <summary>
        /// Split on change in area
        /// </summary>
        public string SplitArea
        {
            get
            {
                return splitArea;
            }
            set
            {
                this.splitArea = value;
            }
        }

        /// <summary>
        /// Decimal separator (fr-FR; it-IT; Aruba, Belgium, Brazil, Burundi, Chile, Colombia, Costa Rica,
        /// Croatia, East Timor, Ecuador, El Salvador, Finland, France, French, French Guiana, French Polynesia,
        /// Guadeloupe, Haiti, Italy, Luxembourg, Madagascar, Martinique, Mauritius, Mayotte, Monaco, Montenegro, Mozambiqu
        /// e, New Caledonia, Nicaragua, Pacific(New Caledonia), Panama, Paraguay, Peru, Portugal, Reunion(La RÃ©union), Rwanda, 
        /// Senegal, Serbia, Seychelles, Spain, Surinam, Uruguay, Venezuela)
        /// </summary>
        public string DecimalSeparator
        {
            get
            {
                return this.decimalSeparator;
            }
            set
            {
                this.decimalSeparator = value;
            }
        }

        /// <summary>
        /// Thousands separator
        /// </summary>
        public string ThousandsSeparator
        {
            get
            {
                return this.thousandsSeparator;
            }
            set
            {
                this.thousandsSeparator = value;
            }
        }

        /// <summary>
        /// Folder for merge results
        /// </summary>
        public string OutputFolder
        {
            get
            {
                return this.outputFolder;
            }
            set
            {
                this.outputFolder = value;
            }
        }

        /// <summary>
        /// Group result files into zip file
        /// </summary>
        public PDFmdx.MergeSettings MergeResult
        {
            get
            {
                return this.mergeResults;
            }
            set
            {
                this.mergeResults = value;
            }
        }

        /// <summary>
        /// File name mask
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                this.fileName = value;
            }
        }

        /// <summary>
        /// Adjust x by layout
        /// </summary>
        public PDFmdx.TemplatePosition HorzPosition
        {
            get
            {
                return horzPosition;
            }
            set
            {
                this.horzPosition = value;
            }
        }

        /// <summary>
        /// Adjust y by layout
        /// </summary>
        public PDFmdx.TemplatePosition VertPosition
        {
            get
            {
                return vertPosition;
            }
            set
            {
                this.vertPosition = value;
            }
        }

        /// <summary>
        /// Tolerance
        /// </summary>
        public float Tolerance
        {
            get
            {
                return tolerance;
            }
            set
            {
                this.tolerance = value;
            }
        }

        /// <summary>
        /// Stop on error
        /// </summary>
        public bool StopOnError
        {
            get
            {
                return stopOnError;
            }
            set
            {
                this.stopOnError = value;
            }
        }

        /// <summary>
        /// Execute only on this height and less.
        /// </summary>
        public float MinHeight
        {
            get
            {
                return this.minHeight;
            }
            set
            {
                this.minHeight = value;
            }
        }

        public PDFmdx.MdxCondition Conditions
        {
            get
            {
                return this.conditions;
            }
            set
            {
                this.conditions = value;
            }
        }

        public PDFmdx.MdxCondition SplitConditions
        {
            get
            {
                return this.splitConditions;
            }
            set
            {
                this.splitConditions = value;
            }
        }

        public PDFmdx.MdxCondition GroupConditions
        {
            get
            {
                return this.groupConditions;
            }
            set
            {
                this.groupConditions = value;
            }
        }

        /// <summary>
        /// The list itself cannot be replaced, only changed in place, so references held elsewhere
        /// stay current.
        /// </summary>
        public List<PDFmdx.RunnerArea> AreaList
        {
            get
            {
                return this.areaList;
            }
        }

        /// <summary>
        /// Keyed by page number. Filled and read by callers; nothing here adds entries.
        /// </summary>
        public Dictionary<int, SizeF> PageSizes
        {
            get
            {
                return this.pageSizes;
            }
        }

        /// <summary>
        /// Use email
        /// </summary>
        public bool SendEmail
        {
            get
            {
                return this.sendEmail;
            }
            set
            {
                this.sendEmail = value;
            }
        }

        /// <summary>
        /// Send email
        /// </summary>
        public EmailSettings EMailSettings
        {
            // Null by default. Callers must not assume it exists just because SendEmail is true.
            get
            {
                return this.emailSettings;
            }
            set
            {
                this.emailSettings = value;
            }
        }

        /// <summary>
        /// Include group
        /// </summary>
        public bool DefineGroup
        {
            get
            {
                return defineGroup;
            }
            set
            {
                this.defineGroup = value;
            }
        }

        /// <summary>
        /// Group top position
        /// </summary>
        public float TopGroup
        {
            get
            {
                return this.topGroup;
            }
            set
            {
                this.topGroup = value;
            }
        }

        /// <summary>
        /// Group bottom position
        /// </summary>
        public float BottomGroup
        {
            get
            {
                return this.bottomGroup;
            }
            set
            {
                this.bottomGroup = value;
            }
        }

        /// <summary>
        /// Use underlay
        /// </summary>
        public bool UseUnderlay
        {
            get
            {
                return this.useUnderlay;
            }
            set
            {
                this.useUnderlay = value;
            }
        }

        public bool MultiStationery
        {
            get
            {
                return this.multiStationery;
            }
            set
            {
                this.multiStationery = value;
            }
        }

        public string MultiError
        {
            get
            {
                return this.multiError;
            }
            set
            {
                this.multiError = value;
            }
        }

        /// <summary>
        /// Unlike the format dictionaries, this list can be replaced as a whole. References taken
        /// earlier may then point to the old list.
        /// </summary>
        public List<MultiStationery> MultiStationaries
        {
            get
            {
                return this.multiStationaries;
            }
            set
            {
                this.multiStationaries = value;
            }
        }

        /// <summary>
        /// Underlay path
        /// </summary>
        public string UnderlayPath
        {
            get
            {
                return underlayPath;
            }
            set
            {
                this.underlayPath = value;
            }
        }

        /// <summary>
        /// Use overlay
        /// </summary>
        public bool UseOverlay
        {
            get
            {
                return useOverlay;
            }
            set
            {
                this.useOverlay = value;
            }
        }

        /// <summary>
        /// Overlay path
        /// </summary>
        public string OverlayPath
        {
            get
            {
                return this.overlayPath;
            }
            set
            {
                this.overlayPath = value;
            }
        }

        /// <summary>
        /// 0 = Stack, 1 = Interlace, 2 = Deinterlace
        /// </summary>
        public int StationeryMethod
        {
            get
            {
                return this.stationeryMethod;
            }
            set
            {
                this.stationeryMethod = value;
            }
        }

        /// <summary>
        /// Pages used for stack method
        /// </summary>
        public int StationeryPages
        {
            get
            {
                return this.stationeryPages;
            }
            set
            {
                this.stationeryPages = value;
            }
        }

        /// <summary>
        /// Use digital signature
        /// </summary>
        public bool SignDocument
        {
            get
            {
                return this.signDocument;
            }
            set
            {
                this.signDocument = value;
            }
        }

        /// <summary>
        /// Path to certificate PFX
        /// </summary>
        public string Certificate
        {
            get
            {
                return this.certificate;
            }
            set
            {
                this.certificate = value;
            }
        }

        /// <summary>
        /// Contact info
        /// </summary>
        public string CertContactInfo
        {
            get
            {
                return this.certContactInfo;
            }
            set
            {
                this.certContactInfo = value;
            }
        }

        /// <summary>
        /// Location
        /// </summary>
        public string CertLocation
        {
            get
            {
                return this.certLocation;
            }
            set
            {
                this.certLocation = value;
            }
        }

        /// <summary>
        /// Reason
        /// </summary>
        public string CertReason
        {
            get
            {
                // The backing field name is spelled differently from the property. Search for both
                // when renaming.
                return this.certReasson;
            }
            set
            {
                this.certReasson = value;
            }
        }

        /// <summary>
        /// Image
        /// </summary>
        public string CertImage
        {
            get
            {
                return this.certImage;
            }
            set
            {
                this.certImage = value;
            }
        }

        /// <summary>
        /// Position
        /// </summary>
        public Point CertPosition
        {
            get
            {
                return this.certPosition;
            }
            set
            {
                this.certPosition = value;
            }
        }

        /// <summary>
        /// Aligement
        /// </summary>
        public int CertAlignement
        {
            get
            {
                return this.certAlignement;
            }
            set
            {
                this.certAlignement = value;
            }
        }

        /// <summary>
        /// Size
        /// </summary>
        public Size CertSize
        {
            get
            {
                return this.certSize;
            }
            set
            {
                this.certSize = value;
            }
        }

        /// <summary>
        /// Perc
        /// </summary>
        public int CertPerc
        {
            get
            {
                return this.certPerc;
            }
            set
            {
                this.certPerc = value;
            }
        }

        /// <summary>
        /// Image mode
        /// </summary>
        public int CertMode
        {
            get
            {
                return this.certMode;
            }
            set
            {
                this.certMode = value;
            }
        }

        /// <summary>
        /// Image visible on page with text
        /// </summary>
        public bool CertVisible
        {
            get
            {
                return this.certVisible;
            }
            set
            {
                this.certVisible = value;
            }
        }

        /// <summary>
        /// Sign only given page
        /// </summary>
        public int CertPage
        {
            get
            {
                return this.certPage;
            }
            set
            {
                this.certPage = value;
            }
        }

        /// <summary>
        /// PDF Meta data
        /// </summary>
        public string MetaTitle
        {
            get
            {
                return this.metaTitle;
            }
            set
            {
                this.metaTitle = value;
            }
        }

        /// <summary>
        /// PDF Meta data
        /// </summary>
        public string MetaAuthor
        {
            get
            {
                return this.metaAuthor;
            }
            set
            {
                this.metaAuthor = value;
            }
        }

        /// <summary>
        /// PDF Meta data
        /// </summary>
        public string MetaSubject
        {
            get
            {
                return this.metaSubject;
            }
            set
            {
                this.metaSubject = value;
            }
        }

        /// <summary>
        /// PDF Meta data
        /// </summary>
        public string MetaKeywords
        {
            get
            {
                return this.metaKeywords;
            }
            set
            {
                this.metaKeywords = value;
            }
        }

        /// <summary>
        /// PDF Meta data
        /// </summary>
        public string MetaCreator
        {
            get
            {
                return this.metaCreator;
            }
            set
            {
                this.metaCreator = value;
            }
        }

        /// <summary>
        /// Shift data if header = yes
        /// </summary>
        public int[] PageShifts
        {
            get
            {
                return this.pageShifts;
            }
            set
            {
                this.pageShifts = value;
            }
        }

        public Dictionary<int, MdxFieldType> Types
        {
            get
            {
                return this.types;
            }
        }

        public Dictionary<int, string> Allowed
        {
            get
            {
                return this.allowed;
            }
        }

        public Dictionary<int, string> Regex
        {
            get
            {
                return this.regex;
            }
        }

        public Dictionary<int, string> TrimStart
        {
            get
            {
                return this.trimStart;
            }
        }

        public Dictionary<int, string> TrimEnd
        {
            get
            {
                return this.trimEnd;
            }
        }

        public Dictionary<int, bool> BlockStart
        {
            get
            {
                return this.blockStart;
            }
        }

        public Dictionary<int, bool> BlockEnd
        {
            get
            {
                return this.blockEnd;
            }
        }

        public Dictionary<int, bool> IgnoreCase
        {
            get
            {
                return this.ignoreCase;
            }
        }

        public Dictionary<int, bool> RemoveZero
        {
            get
            {
                return this.removeZero;
            }
        }

        public Dictionary<int, bool> RemoveSpaces
        {
            get
            {
                return this.removeSpaces;
            }
        }

        public int OcrSettings
        {
            get
            {
                return this.ocrSettings;
            }
            set
            {
                this.ocrSettings = value;
            }
        }

        public Dictionary<int, Dictionary<string, string>> Replace
        {
            get
            {
                return this.replace;
            }
        }

        public Dictionary<int, bool> Substring
        {
            get
            {
                return this.substring;
            }
        }

        public Dictionary<int, int> SubstringFrom
        {
            get
            {
                return this.substringFrom;
            }
        }

        public Dictionary<int, int> SubstringTo
        {
            get
            {
                return this.substringTo;
            }
        }

        public Dictionary<int, string> DateIn
        {
            get
            {
                return this.dateIn;
            }
        }

        public Dictionary<int, string> DateOut
        {
            get
            {
                return this.dateOut;
            }
        }

        public float GroupTop
        {
            get
            {
                return this.groupTop;
            }
            set
            {
                this.groupTop = value;
            }
        }

        public float GroupBottom
        {
            get
            {
                return this.groupBottom;
            }
            set
            {
                this.groupBottom = value;
            }
        }
    }
    
}
