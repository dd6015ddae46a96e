// Stand-in for Aspose.Cells (the commercial Excel library): only what PDFmdx calls - Workbook
// (new or from a file, Worksheets[0], Save), Worksheet (Name, Cells, AutoFitColumns), Cells
// ([row, column], MaxRow, MaxColumn, MaxDataRow) and Cell.Value - written over NPOI 2.7.2.
// .xlsx files are read and written as OOXML, every other name as the Excel 97-2003 format (.xls).
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    public class Workbook
    {
        private IWorkbook book;
        private WorksheetCollection worksheets;

        /// <summary>A new workbook with one empty sheet.</summary>
        public Workbook()
        {
            book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            worksheets = new WorksheetCollection(book);
        }

        /// <summary>Opens an existing Excel file.</summary>
        public Workbook(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                book = WorkbookFactory.Create(fs);
            }
            if (book.NumberOfSheets == 0)
                book.CreateSheet("Sheet1");
            worksheets = new WorksheetCollection(book);
        }

        public WorksheetCollection Worksheets
        {
            get { return worksheets; }
        }

        /// <summary>Writes the workbook; the file's extension decides the format (.xlsx or .xls).</summary>
        public void Save(string fileName)
        {
            // Only .xlsx is told apart here, and any other extension, .csv or .pdf as well, is
            // written in the Excel 97-2003 format. Aspose.Cells instead picks the save format from
            // the extension.
            bool xlsx = Path.GetExtension(fileName).ToLower() == ".xlsx";
            IWorkbook target = book;
            if (xlsx != (book is XSSFWorkbook))
                target = Convert(book, xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook());
            foreach (Worksheet ws in worksheets.Loaded)
                ws.ApplyAutoFit(target.GetSheet(ws.Name));
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                target.Write(fs, true);
            }
        }

        /// <summary>
        /// The conversion keeps only cell values. Formulas become their cached results, and styles,
        /// number formats, column widths and merged regions are dropped. Aspose.Cells keeps all of
        /// these when it saves in another format.
        /// </summary>
        private static IWorkbook Convert(IWorkbook source, IWorkbook target)
        {
            for (int s = 0; s < source.NumberOfSheets; s++)
            {
                ISheet from = source.GetSheetAt(s);
                ISheet to = target.CreateSheet(from.SheetName);
                for (int r = from.FirstRowNum; r <= from.LastRowNum; r++)
                {
                    IRow row = from.GetRow(r);
                    if (row == null)
                        continue;
                    IRow newRow = to.CreateRow(r);
                    for (int c = Math.Max((int)row.FirstCellNum, 0); c < row.LastCellNum; c++)
                    {
                        ICell cell = row.GetCell(c);
                        if (cell != null)
                            Cell.SetValue(newRow.CreateCell(c), Cell.GetValue(cell));
                    }
                }
            }
            return target;
        }
    }

    public class WorksheetCollection
    {
        private IWorkbook book;
        private Dictionary<int, Worksheet> loaded = new Dictionary<int, Worksheet>();

        internal WorksheetCollection(IWorkbook book)
        {
            this.book = book;
        }

        internal IEnumerable<Worksheet> Loaded
        {
            get { return loaded.Values; }
        }

        public Worksheet this[int index]
        {
            get
            {
                if (!loaded.ContainsKey(index))
                    loaded[index] = new Worksheet(book, book.GetSheetAt(index));
                return loaded[index];
            }
        }
    }

    public class Worksheet
    {
        private IWorkbook book;
        private ISheet sheet;
        private Cells cells;
        private bool autoFit;

        internal Worksheet(IWorkbook book, ISheet sheet)
        {
            this.book = book;
            this.sheet = sheet;
            cells = new Cells(sheet);
        }

        public string Name
        {
            get { return sheet.SheetName; }
            set { book.SetSheetName(book.GetSheetIndex(sheet), value); }
        }

        public Cells Cells
        {
            get { return cells; }
        }

        /// <summary>Fits the column widths to their contents (done when the workbook is saved).</summary>
        public void AutoFitColumns()
        {
            autoFit = true;
        }

        internal void ApplyAutoFit(ISheet target)
        {
            if (!autoFit || target == null)
                return;
            for (int c = 0; c <= cells.MaxColumn; c++)
            {
                // NPOI measures the text with a font of the system; where none is found the column keeps its width
                try
                {
                    target.AutoSizeColumn(c);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    public class Cells
    {
        private ISheet sheet;

        internal Cells(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(sheet, row, column); }
        }

        /// <summary>Index of the last row holding a cell, -1 when the sheet is empty.</summary>
        public int MaxRow
        {
            get
            {
                int max = -1;
                foreach (IRow row in Rows())
                    if (row.LastCellNum > 0)
                        max = Math.Max(max, row.RowNum);
                return max;
            }
        }

        /// <summary>Index of the last column holding a cell, -1 when the sheet is empty.</summary>
        public int MaxColumn
        {
            get
            {
                int max = -1;
                foreach (IRow row in Rows())
                    max = Math.Max(max, row.LastCellNum - 1);
                return max;
            }
        }

        /// <summary>Index of the last row holding a value, -1 when there is none.</summary>
        public int MaxDataRow
        {
            get
            {
                int max = -1;
                foreach (IRow row in Rows())
                {
                    foreach (ICell cell in row.Cells)
                    {
                        if (Cell.GetValue(cell) != null)
                        {
                            max = Math.Max(max, row.RowNum);
                            break;
                        }
                    }
                }
                return max;
            }
        }

        private IEnumerable<IRow> Rows()
        {
            if (sheet.PhysicalNumberOfRows == 0)
                yield break;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null)
                    yield return row;
            }
        }
    }

    public class Cell
    {
        private ISheet sheet;
        private int row, column;

        internal Cell(ISheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        /// <summary>The cell's value: string, double, bool or DateTime; null for an empty cell.</summary>
        public object Value
        {
            get
            {
                IRow r = sheet.GetRow(row);
                ICell c = r == null ? null : r.GetCell(column);
                return c == null ? null : GetValue(c);
            }
            set
            {
                IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
                ICell c = r.GetCell(column) ?? r.CreateCell(column);
                SetValue(c, value);
            }
        }

        internal static object GetValue(ICell c)
        {
            CellType type = c.CellType == CellType.Formula ? c.CachedFormulaResultType : c.CellType;
            switch (type)
            {
                case CellType.String:
                    return c.StringCellValue;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(c))
                        return c.DateCellValue;
                    return c.NumericCellValue;
                case CellType.Boolean:
                    return c.BooleanCellValue;
                default:
                    return null;
            }
        }

        internal static void SetValue(ICell c, object value)
        {
            if (value == null)
                c.SetBlank();
            else if (value is string)
                c.SetCellValue((string)value);
            else if (value is bool)
                c.SetCellValue((bool)value);
            else if (value is DateTime)
                c.SetCellValue((DateTime)value);
            else if (value is IConvertible && !(value is char))
                c.SetCellValue(System.Convert.ToDouble(value));
            else
                c.SetCellValue(value.ToString());
        }
    }
}
