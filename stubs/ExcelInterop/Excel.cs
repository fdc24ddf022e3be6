/*
 * Stand-in for Microsoft.Office.Interop.Excel (Excel driven through COM, which needs Excel installed).
 * Only the members the programs call, in the shapes they call them; the workbooks are real files
 * read and written with NPOI (.xls as HSSF, other names as .xlsx). Named in the README.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.Record;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlRangeValueDataType { xlRangeValueDefault = 10 }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public class Application
    {
        bool _visible;

        public Workbooks Workbooks { get; } = new Workbooks();

        // Excel would show its window; here, once the caller is done, each open workbook is saved to a
        // temporary file and opened in the program the machine has for it, if it has one.
        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                if (value)
                    System.Windows.Forms.Application.Idle += Show;
            }
        }

        void Show(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Idle -= Show;
            foreach (Workbook b in Workbooks.List)
            {
                string f = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
                b.SaveAs(f);
                try
                {
                    Process.Start(f);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // No program here shows it; the saved file stays.
                }
            }
        }

        public void Quit() => Workbooks.Close();
    }

    public class Workbooks
    {
        internal readonly List<Workbook> List = new List<Workbook>();

        public Workbook Open(string Filename, params object[] options)
        {
            using (FileStream f = File.OpenRead(Filename))
                return Keep(WorkbookFactory.Create(f));
        }

        public Workbook Add(object Template)
        {
            IWorkbook wb = new XSSFWorkbook();
            wb.CreateSheet("Sheet1");
            return Keep(wb);
        }

        Workbook Keep(IWorkbook wb)
        {
            Workbook b = new Workbook(wb, this);
            List.Add(b);
            return b;
        }

        public void Close()
        {
            foreach (Workbook b in List.ToArray())
                b.Close();
        }
    }

    public class Workbook
    {
        readonly IWorkbook _wb;
        readonly Workbooks _books;

        internal Workbook(IWorkbook wb, Workbooks books) { _wb = wb; _books = books; }

        public Sheets Sheets => new Sheets(_wb);

        public Sheets Worksheets => Sheets;

        // The kind of file follows the name; a workbook of the other kind is copied value by value.
        public void SaveAs(string Filename, params object[] options)
        {
            IWorkbook o = _wb;
            bool xls = string.Equals(Path.GetExtension(Filename), ".xls", StringComparison.OrdinalIgnoreCase);
            if (xls != _wb is HSSFWorkbook)
            {
                o = xls ? new HSSFWorkbook() : (IWorkbook)new XSSFWorkbook();
                foreach (ISheet s in _wb)
                {
                    ISheet t = o.CreateSheet(s.SheetName);
                    foreach (IRow r in s)
                        foreach (ICell c in r)
                            Range.Put(t, r.RowNum, c.ColumnIndex, Range.Get(c));
                }
            }
            using (FileStream f = File.Create(Filename))
                o.Write(f);
        }

        public void Close(params object[] options)
        {
            _wb.Close();
            _books.List.Remove(this);
        }
    }

    public class Sheets : IEnumerable
    {
        readonly IWorkbook _wb;

        internal Sheets(IWorkbook wb) { _wb = wb; }

        public int Count => _wb.NumberOfSheets;

        public Worksheet this[int Index] => new Worksheet(_wb.GetSheetAt(Index - 1));

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
                yield return this[i];
        }
    }

    public class Worksheet
    {
        readonly ISheet _s;

        internal Worksheet(ISheet s) { _s = s; }

        public string Name
        {
            get => _s.SheetName;
            set => _s.Workbook.SetSheetName(_s.Workbook.GetSheetIndex(_s), value);
        }

        public string CodeName
        {
            get
            {
                if (_s is XSSFSheet x)
                    return x.GetCTWorksheet().sheetPr?.codeName ?? "";
                // .xls keeps it in the sheet's CODENAME record: length, 16-bit flag, characters
                byte[] d = ((_s as HSSFSheet)?.Sheet.Records.Find(r => (r as UnknownRecord)?.Sid == UnknownRecord.CODENAME_1BA) as UnknownRecord)?.Serialize();
                if (d == null)
                    return "";
                int n = BitConverter.ToUInt16(d, 4);
                return d[6] == 0 ? Encoding.GetEncoding(28591).GetString(d, 7, n) : Encoding.Unicode.GetString(d, 7, 2 * n);
            }
        }

        public Range Cells => new Range(_s, 1, 1, _s.Workbook.SpreadsheetVersion.MaxRows, _s.Workbook.SpreadsheetVersion.MaxColumns);

        public Range Range => Cells;

        // From the first to the last row and column that hold a cell; none gives an empty range.
        public Range UsedRange
        {
            get
            {
                List<IRow> rows = _s.Cast<IRow>().Where(r => r.LastCellNum > 0).ToList();
                if (rows.Count == 0)
                    return new Range(_s, 1, 1, 0, 0);
                return new Range(_s, rows.Min(r => r.RowNum) + 1, rows.Min(r => r.FirstCellNum) + 1, rows.Max(r => r.RowNum) + 1, rows.Max(r => r.LastCellNum));
            }
        }

        public void Delete() => _s.Workbook.RemoveSheetAt(_s.Workbook.GetSheetIndex(_s));

        // Pastes the clipboard's HTML from A1: a row for each table row, heading or paragraph.
        public void PasteSpecial()
        {
            string html = System.Windows.Forms.Clipboard.GetText(System.Windows.Forms.TextDataFormat.Html);
            int row = 0;
            foreach (Match m in Regex.Matches(html, @"<(tr|h\d|p)\b[^>]*>(.*?)</\1>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                IEnumerable<string> cells = m.Groups[1].Value.ToLower() != "tr" ? new[] { m.Groups[2].Value } :
                    Regex.Matches(m.Groups[2].Value, @"<t[dh]\b[^>]*>(.*?)</t[dh]>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Cast<Match>().Select(c => c.Groups[1].Value);
                int col = 0;
                foreach (string c in cells)
                    Range.Put(_s, row, col++, WebUtility.HtmlDecode(Regex.Replace(c, "<[^>]*>", "")).Trim());
                row++;
            }
        }
    }

    // A block of cells, rows and columns from 1. Cells[r, c] reads as a one-cell Range and is set
    // to a value; Value of one cell is its value, of a block is read as Value[xlRangeValueDefault].
    public class Range
    {
        readonly ISheet _s;
        readonly int _r1, _c1, _r2, _c2;

        internal Range(ISheet s, int r1, int c1, int r2, int c2) { _s = s; _r1 = r1; _c1 = c1; _r2 = r2; _c2 = c2; }

        public dynamic this[int RowIndex, int ColumnIndex]
        {
            get => new Range(_s, _r1 + RowIndex - 1, _c1 + ColumnIndex - 1, _r1 + RowIndex - 1, _c1 + ColumnIndex - 1);
            set => Put(_s, _r1 + RowIndex - 2, _c1 + ColumnIndex - 2, value);
        }

        public Range this[string Cell1, string Cell2]
        {
            get
            {
                CellReference a = new CellReference(Cell1), b = new CellReference(Cell2);
                return new Range(_s, a.Row + 1, a.Col + 1, b.Row + 1, b.Col + 1);
            }
        }

        public dynamic Value => _r1 == _r2 && _c1 == _c2 ? Get(_s.GetRow(_r1 - 1)?.GetCell(_c1 - 1)) : this;

        // 1-based object[,] of the block's values; null for an empty block.
        public object this[XlRangeValueDataType RangeValueDataType]
        {
            get
            {
                if (_r2 < _r1)
                    return null;
                object[,] v = (object[,])Array.CreateInstance(typeof(object), new[] { _r2 - _r1 + 1, _c2 - _c1 + 1 }, new[] { 1, 1 });
                for (int r = _r1; r <= _r2; r++)
                    for (int c = _c1; c <= _c2; c++)
                        v[r - _r1 + 1, c - _c1 + 1] = Get(_s.GetRow(r - 1)?.GetCell(c - 1));
                return v;
            }
        }

        public Range EntireColumn => new Range(_s, 1, _c1, _s.Workbook.SpreadsheetVersion.MaxRows, _c2);

        public void AutoFit()
        {
            int last = _s.Cast<IRow>().Select(r => (int)r.LastCellNum).DefaultIfEmpty(0).Max();
            for (int c = _c1; c <= Math.Min(_c2, last); c++)
                _s.AutoSizeColumn(c - 1);
        }

        internal static object Get(ICell c)
        {
            switch (c == null ? CellType.Blank : c.CellType == CellType.Formula ? c.CachedFormulaResultType : c.CellType)
            {
                case CellType.Numeric: return DateUtil.IsCellDateFormatted(c) ? (object)c.DateCellValue : c.NumericCellValue;
                case CellType.String: return c.StringCellValue;
                case CellType.Boolean: return c.BooleanCellValue;
                default: return null;
            }
        }

        // Row and column from 0. A string is taken as Excel takes typed text: "" empties the cell,
        // numbers and TRUE/FALSE become values.
        internal static void Put(ISheet s, int r, int c, object v)
        {
            ICell cell = (s.GetRow(r) ?? s.CreateRow(r)).GetCell(c, MissingCellPolicy.CREATE_NULL_AS_BLANK);
            if (v as string == "")
                v = null;
            else if (v is string t && double.TryParse(t, out double d))
                v = d;
            else if (v is string u && bool.TryParse(u, out bool b))
                v = b;
            if (v == null)
                cell.SetBlank();
            else if (v is double n)
                cell.SetCellValue(n);
            else if (v is bool f)
                cell.SetCellValue(f);
            else
                cell.SetCellValue(v.ToString());
        }
    }
}
