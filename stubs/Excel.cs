// Stand-in for Microsoft.Office.Interop.Excel. Excel is a host program and is not rebuilt: this keeps
// workbooks, sheets and cells in memory and does the work of each member that the add-in calls
// (values, cell addressing, used range, copy, clear, intersect and union, sheets and books, events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }

    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookDeactivateEventHandler(Workbook Wb);

    public class Application
    {
        private readonly Workbooks workbooks;
        private readonly Microsoft.Office.Core.COMAddIns addins = new Microsoft.Office.Core.COMAddIns();
        private readonly Microsoft.Office.Core.CommandBars bars = new Microsoft.Office.Core.CommandBars();
        private Workbook active;

        public Application(string version)
        {
            Version = version;
            workbooks = new Workbooks(this);
            DisplayAlerts = ScreenUpdating = true;
            ReferenceStyle = XlReferenceStyle.xlA1;
            WorksheetFunction = new WorksheetFunction();
        }

        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;

        public string Version { get; private set; }
        public Workbooks Workbooks { get { return workbooks; } }
        public Workbook ActiveWorkbook { get { return active; } }
        public object ActiveSheet { get { return active == null ? null : active.ActiveSheet; } }
        public object Selection { get { return active == null ? null : ((Worksheet)active.ActiveSheet).selection; } }
        public Microsoft.Office.Core.COMAddIns COMAddIns { get { return addins; } }
        public Microsoft.Office.Core.CommandBars CommandBars { get { return bars; } }
        public bool DisplayAlerts { get; set; }
        /// <summary>
        /// This is only stored, whereas in Excel false stops the screen from redrawing.
        /// </summary>
        public bool ScreenUpdating { get; set; }
        public bool Visible { get; set; }
        public XlReferenceStyle ReferenceStyle { get; set; }
        public WorksheetFunction WorksheetFunction { get; private set; }

        internal void activate(Workbook book)
        {
            if (active == book)
                return;
            if (active != null && WorkbookDeactivate != null)
                WorkbookDeactivate(active);
            active = book;
            if (book != null && WorkbookActivate != null)
                WorkbookActivate(book);
        }

        /// <summary>Null where the ranges share no cell; ranges on different sheets are an error, as in Excel.</summary>
        public Range Intersect(Range Arg1, Range Arg2)
        {
            same_sheet(Arg1, Arg2);
            List<Rect> parts = new List<Rect>();
            foreach (Rect a in Arg1.areas)
                foreach (Rect b in Arg2.areas)
                {
                    Rect r = new Rect(Math.Max(a.R1, b.R1), Math.Max(a.C1, b.C1), Math.Min(a.R2, b.R2), Math.Min(a.C2, b.C2));
                    if (r.R1 <= r.R2 && r.C1 <= r.C2)
                        parts.Add(r);
                }
            return parts.Count == 0 ? null : new Range(Arg1.sheet, parts);
        }

        public Range Union(Range Arg1, Range Arg2)
        {
            same_sheet(Arg1, Arg2);
            return new Range(Arg1.sheet, Arg1.areas.Concat(Arg2.areas).ToList());
        }

        private static void same_sheet(Range a, Range b)
        {
            if (a.sheet != b.sheet)
                throw new COMException("The ranges are on different sheets.");
        }

        /// <summary>
        /// Type 8 asks for a reference, typed as Sheet!A1:B2 or A1:B2 on the active sheet; Cancel gives false.
        /// </summary>
        public object InputBox(object Prompt, object Title, object Default, object Left, object Top, object HelpFile, object HelpContextID, object Type)
        {
            // Left, Top, HelpFile and HelpContextID are ignored in this stub, unlike Excel, which
            // uses them for the box's position and help.
            using (Form dialog = new Form())
            {
                TextBox box = new TextBox { Text = Convert.ToString(Default), Dock = DockStyle.Top };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                dialog.Text = Convert.ToString(Title);
                dialog.ClientSize = new System.Drawing.Size(360, 90);
                dialog.Controls.Add(box);
                dialog.Controls.Add(new Label { Text = Convert.ToString(Prompt), Dock = DockStyle.Top });
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                while (dialog.ShowDialog() == DialogResult.OK)
                {
                    // For any Type but 8, the typed text comes back as a string, whereas Excel
                    // converts it, for example to a number for Type 1.
                    if (!(Type is int) || (int)Type != 8)
                        return box.Text;
                    try
                    {
                        return parse_reference(box.Text);
                    }
                    catch (COMException ex)
                    {
                        MessageBox.Show(ex.Message, dialog.Text);
                    }
                }
                return false;
            }
        }

        internal Range parse_reference(string text)
        {
            Worksheet sheet = (Worksheet)ActiveSheet;
            int bang = text.LastIndexOf('!');
            if (bang >= 0)
            {
                string name = text.Substring(0, bang).Trim('\'');
                sheet = active.Worksheets.find(name);
                if (sheet == null)
                    throw new COMException("No sheet named " + name);
                text = text.Substring(bang + 1);
            }
            return sheet.get_Range(text, Type.Missing);
        }
    }

    public class WorksheetFunction
    {
        /// <summary>The number of cells in the range that are not empty.</summary>
        public double CountA(Range Arg1)
        {
            return Arg1.sheet.cells.Keys.Count(k => Arg1.areas.Any(a => a.Contains(Worksheet.row_of(k), Worksheet.col_of(k))));
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly Application app;
        private readonly List<Workbook> books = new List<Workbook>();
        private int made;

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public int Count { get { return books.Count; } }

        public Workbook this[object index]
        {
            get
            {
                // An index past the end throws ArgumentOutOfRangeException from the list here, not
                // the COMException that Excel raises.
                Workbook book = index is int ? books[(int)index - 1] : books.Find(b => b.Name == (string)index);
                if (book == null)
                    throw new COMException("No workbook named " + index);
                return book;
            }
        }

        /// <summary>The new book has one sheet and becomes the active book.</summary>
        public Workbook Add(object Template)
        {
            // Template is ignored and the book always starts with one sheet, whereas Excel can
            // open a template and otherwise uses its SheetsInNewWorkbook setting.
            Workbook book = new Workbook(app, "Book" + (++made));
            books.Add(book);
            app.activate(book);
            return book;
        }

        internal void close(Workbook book)
        {
            if (app.ActiveWorkbook == book)
            {
                // Deactivation is raised while the book is still counted, as Excel does.
                app.activate(null);
                books.Remove(book);
                app.activate(books.LastOrDefault());
            }
            else
                books.Remove(book);
        }

        public IEnumerator GetEnumerator()
        {
            return books.ToList().GetEnumerator();
        }
    }

    public class Workbook
    {
        private readonly Application app;
        private readonly Sheets sheets;
        internal Worksheet active_sheet;

        internal Workbook(Application app, string name)
        {
            this.app = app;
            Name = name;
            sheets = new Sheets(this);
            sheets.Add(Type.Missing, Type.Missing, 1, Type.Missing);
        }

        public string Name { get; private set; }
        public Application Application { get { return app; } }
        public object Parent { get { return app; } }
        public Sheets Worksheets { get { return sheets; } }
        public object ActiveSheet { get { return active_sheet; } }

        public void Activate()
        {
            app.activate(this);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // SaveChanges, Filename and RouteWorkbook are ignored and nothing is saved or asked,
            // unlike Excel, which saves or prompts as SaveChanges says.
            app.Workbooks.close(this);
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook book;
        internal readonly List<Worksheet> list = new List<Worksheet>();
        private int made;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        public int Count { get { return list.Count; } }

        public object this[object index]
        {
            get
            {
                // As with workbooks, a number past the end throws ArgumentOutOfRangeException here
                // rather than Excel's COMException.
                Worksheet sheet = index is int ? list[(int)index - 1] : find((string)index);
                if (sheet == null)
                    throw new COMException("No sheet named " + index);
                return sheet;
            }
        }

        internal Worksheet find(string name)
        {
            return list.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Without Before or After the sheet goes before the active one; the new sheet becomes active.</summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            // Count and Type are ignored, so each call adds one worksheet, whereas Excel adds
            // Count sheets of the given type.
            string name;
            do
                name = "Sheet" + (++made);
            while (find(name) != null);
            Worksheet sheet = new Worksheet(book, name);
            int at = After is Worksheet ? list.IndexOf((Worksheet)After) + 1
                : Before is Worksheet ? list.IndexOf((Worksheet)Before)
                : Math.Max(0, list.IndexOf(book.active_sheet));
            list.Insert(at, sheet);
            book.active_sheet = sheet;
            return sheet;
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToList().GetEnumerator();
        }
    }

    public class Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        private readonly Workbook book;
        private string name;
        internal readonly Dictionary<long, object> cells = new Dictionary<long, object>();
        internal readonly Dictionary<int, double> heights = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> widths = new Dictionary<int, double>();
        internal Range selection;

        internal Worksheet(Workbook book, string name)
        {
            this.book = book;
            this.name = name;
            selection = new Range(this, new Rect(1, 1, 1, 1));
        }

        internal static long key(int row, int col) { return ((long)row << 16) | (uint)col; }
        internal static int row_of(long key) { return (int)(key >> 16); }
        internal static int col_of(long key) { return (int)(key & 0xFFFF); }

        /// <summary>Names are unique in the book, at most 31 characters, and hold none of : \ / ? * [ ].</summary>
        public string Name
        {
            get { return name; }
            set
            {
                if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny(@":\/?*[]".ToCharArray()) >= 0)
                    throw new COMException("Invalid sheet name: " + value);
                Worksheet other = book.Worksheets.find(value);
                if (other != null && other != this)
                    throw new COMException("A sheet named " + value + " exists already.");
                name = value;
            }
        }

        public object Parent { get { return book; } }
        public Application Application { get { return book.Application; } }
        public Range Cells { get { return new Range(this, new Rect(1, 1, MaxRows, MaxColumns)); } }
        public Range Rows { get { return Cells.Rows; } }

        /// <summary>The smallest block holding every filled cell; A1 on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                // Only cells that hold values count here, whereas Excel's used range also takes in
                // cells that only carry formats.
                if (cells.Count == 0)
                    return new Range(this, new Rect(1, 1, 1, 1));
                return new Range(this, new Rect(cells.Keys.Min(k => row_of(k)), cells.Keys.Min(k => col_of(k)),
                    cells.Keys.Max(k => row_of(k)), cells.Keys.Max(k => col_of(k))));
            }
        }

        /// <summary>Cell1 is an address such as A1, $A$1:$C$5 or A1:B2,D1:D2, or a range; Cell2 widens it to a block.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Range first = Cell1 as Range ?? parse(Convert.ToString(Cell1));
            if (Cell2 == null || Cell2 == Type.Missing)
                return first;
            Range second = Cell2 as Range ?? parse(Convert.ToString(Cell2));
            Rect a = first.areas[0], b = second.areas[0];
            return new Range(this, new Rect(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2)));
        }

        private Range parse(string address)
        {
            List<Rect> areas = new List<Rect>();
            foreach (string part in address.Replace("$", "").Split(','))
            {
                string[] ends = part.Trim().Split(':');
                int[] a = parse_cell(ends[0]), b = parse_cell(ends[ends.Length - 1]);
                if (ends.Length > 2 || a == null || b == null)
                    throw new COMException("The reference is not valid: " + address);
                areas.Add(new Rect(Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[0], b[0]), Math.Max(a[1], b[1])));
            }
            return new Range(this, areas);
        }

        private static int[] parse_cell(string text)
        {
            int i = 0, col = 0, row;
            text = text.ToUpperInvariant();
            while (i < text.Length && text[i] >= 'A' && text[i] <= 'Z')
                col = col * 26 + (text[i++] - 'A' + 1);
            if (col < 1 || col > MaxColumns || !int.TryParse(text.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row) || row < 1 || row > MaxRows)
                return null;
            return new[] { row, col };
        }

        public void Activate()
        {
            book.active_sheet = this;
            book.Activate();
        }

        public void Delete()
        {
            // The sheet goes without the confirmation that Excel asks for while DisplayAlerts is
            // true.
            if (book.Worksheets.Count == 1)
                throw new COMException("A workbook must contain at least one visible worksheet.");
            int at = book.Worksheets.list.IndexOf(this);
            book.Worksheets.list.Remove(this);
            if (book.active_sheet == this)
                book.active_sheet = book.Worksheets.list[Math.Max(0, at - 1)];
        }
    }

    internal struct Rect
    {
        public readonly int R1, C1, R2, C2;

        public Rect(int r1, int c1, int r2, int c2)
        {
            R1 = r1; C1 = c1; R2 = r2; C2 = c2;
        }

        public int Rows { get { return R2 - R1 + 1; } }
        public int Columns { get { return C2 - C1 + 1; } }

        public bool Contains(int row, int col)
        {
            return row >= R1 && row <= R2 && col >= C1 && col <= C2;
        }
    }

    public class Areas : IEnumerable
    {
        private readonly Range range;

        internal Areas(Range range)
        {
            this.range = range;
        }

        public int Count { get { return range.areas.Count; } }

        public Range this[int Index]
        {
            get { return new Range(range.sheet, range.areas[Index - 1]); }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
                yield return this[i];
        }
    }

    public class Range : IEnumerable
    {
        private enum Unit { Cells, Rows, Columns }

        internal readonly Worksheet sheet;
        internal readonly List<Rect> areas;
        private readonly Unit unit;

        internal Range(Worksheet sheet, Rect area) : this(sheet, new List<Rect> { area }) {}

        internal Range(Worksheet sheet, List<Rect> areas) : this(sheet, areas, Unit.Cells) {}

        private Range(Worksheet sheet, List<Rect> areas, Unit unit)
        {
            this.sheet = sheet;
            this.areas = areas;
            this.unit = unit;
        }

        private Rect first { get { return areas[0]; } }

        public Application Application { get { return sheet.Application; } }
        public Worksheet Worksheet { get { return sheet; } }
        public int Row { get { return first.R1; } }
        public int Column { get { return first.C1; } }
        public Range Cells { get { return new Range(sheet, areas, Unit.Cells); } }
        public Range Rows { get { return new Range(sheet, areas, Unit.Rows); } }
        public Range Columns { get { return new Range(sheet, areas, Unit.Columns); } }
        public Areas Areas { get { return new Areas(this); } }

        /// <summary>Rows and Columns count those of the first area; a plain range counts all its cells.</summary>
        public int Count
        {
            get
            {
                if (unit == Unit.Rows) return first.Rows;
                if (unit == Unit.Columns) return first.Columns;
                return areas.Sum(a => a.Rows * a.Columns);
            }
        }

        /// <summary>The cell at RowIndex, ColumnIndex counted from the first area's top-left cell.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = first.R1 + Convert.ToInt32(RowIndex) - 1, col = first.C1 + Convert.ToInt32(ColumnIndex) - 1;
                if (row < 1 || col < 1 || row > Worksheet.MaxRows || col > Worksheet.MaxColumns)
                    throw new COMException("Exception from HRESULT: 0x800A03EC");
                return new Range(sheet, new Rect(row, col, row, col));
            }
        }

        public Range get_Resize(object RowSize, object ColumnSize)
        {
            Rect r = new Rect(first.R1, first.C1, first.R1 + Convert.ToInt32(RowSize) - 1, first.C1 + Convert.ToInt32(ColumnSize) - 1);
            if (r.R2 > Worksheet.MaxRows || r.C2 > Worksheet.MaxColumns || r.R2 < r.R1 || r.C2 < r.C1)
                throw new COMException("Exception from HRESULT: 0x800A03EC");
            return new Range(sheet, r);
        }

        /// <summary>One value for a single cell, else a 1-based two-dimensional array of the first area; dates read as serial numbers.</summary>
        public object Value2
        {
            get
            {
                if (first.Rows == 1 && first.Columns == 1)
                    return serial(read(first.R1, first.C1));
                Array values = Array.CreateInstance(typeof(object), new[] { first.Rows, first.Columns }, new[] { 1, 1 });
                for (int r = 1; r <= first.Rows; r++)
                    for (int c = 1; c <= first.Columns; c++)
                        values.SetValue(serial(read(first.R1 + r - 1, first.C1 + c - 1)), r, c);
                return values;
            }
            set
            {
                // An array smaller than an area throws IndexOutOfRangeException here, whereas
                // Excel fills the extra cells with #N/A.
                Array values = value as Array;
                foreach (Rect a in areas)
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++)
                            write(r, c, values == null ? value : values.GetValue(values.GetLowerBound(0) + r - a.R1, values.GetLowerBound(1) + c - a.C1));
            }
        }

        /// <summary>The value of the first cell as it is shown.</summary>
        public object Text
        {
            get
            {
                // Only the first cell is read and no number format applies, whereas Excel formats
                // each cell by its number format and gives null for a block whose cells show
                // different texts.
                object v = read(first.R1, first.C1);
                if (v == null) return string.Empty;
                if (v is DateTime) return ((DateTime)v).ToShortDateString();
                if (v is bool) return (bool)v ? "TRUE" : "FALSE";
                return Convert.ToString(v, CultureInfo.CurrentCulture);
            }
        }

        public object RowHeight
        {
            // The standard sizes of 15 and 8.43 are fixed here, whereas in Excel they follow the
            // workbook's default font.
            get { return common(first.R1, first.R2, sheet.heights, 15.0); }
            set { for (int r = first.R1; r <= first.R2; r++) sheet.heights[r] = Convert.ToDouble(value); }
        }

        public object ColumnWidth
        {
            get { return common(first.C1, first.C2, sheet.widths, 8.43); }
            set { for (int c = first.C1; c <= first.C2; c++) sheet.widths[c] = Convert.ToDouble(value); }
        }

        private static object common(int from, int to, Dictionary<int, double> sizes, double standard)
        {
            double size;
            double result = sizes.TryGetValue(from, out size) ? size : standard;
            for (int i = from + 1; i <= to; i++)
                if ((sizes.TryGetValue(i, out size) ? size : standard) != result)
                    return null;
            return result;
        }

        public object Clear()
        {
            foreach (long k in sheet.cells.Keys.ToList())
                if (areas.Any(a => a.Contains(Worksheet.row_of(k), Worksheet.col_of(k))))
                    sheet.cells.Remove(k);
            return true;
        }

        /// <summary>Copies every area, stacked top to bottom, to the block that starts at Destination's first cell.</summary>
        public object Copy(object Destination)
        {
            // Without a Destination this gives null and the copy throws NullReferenceException,
            // whereas Excel puts the range on the clipboard. Only values move, because the stub
            // keeps no formats or formulas.
            Range dst = (Range)Destination;
            List<KeyValuePair<long, object>> moved = new List<KeyValuePair<long, object>>();
            int offset = 0;
            foreach (Rect a in areas.OrderBy(a => a.R1))
            {
                foreach (KeyValuePair<long, object> cell in sheet.cells)
                {
                    int r = Worksheet.row_of(cell.Key), c = Worksheet.col_of(cell.Key);
                    if (a.Contains(r, c))
                        moved.Add(new KeyValuePair<long, object>(Worksheet.key(dst.Row + offset + r - a.R1, dst.Column + c - a.C1), cell.Value));
                }
                offset += a.Rows;
            }
            new Range(dst.sheet, new Rect(dst.Row, dst.Column, dst.Row + offset - 1, dst.Column + first.Columns - 1)).Clear();
            foreach (KeyValuePair<long, object> cell in moved)
                dst.sheet.cells[cell.Key] = cell.Value;
            return true;
        }

        public object Select()
        {
            // The sheet is activated first, so selecting on an inactive sheet works here, whereas
            // Excel raises an error.
            sheet.Activate();
            sheet.selection = this;
            return true;
        }

        /// <summary>The block around the first cell bounded by empty rows and columns.</summary>
        public Range CurrentRegion
        {
            get
            {
                Rect r = first;
                bool grown = true;
                while (grown)
                {
                    Rect wider = new Rect(Math.Max(1, r.R1 - 1), Math.Max(1, r.C1 - 1), r.R2 + 1, r.C2 + 1);
                    Rect next = r;
                    foreach (long k in sheet.cells.Keys)
                    {
                        int row = Worksheet.row_of(k), col = Worksheet.col_of(k);
                        if (wider.Contains(row, col) && !next.Contains(row, col))
                            next = new Rect(Math.Min(next.R1, row), Math.Min(next.C1, col), Math.Max(next.R2, row), Math.Max(next.C2, col));
                    }
                    grown = !next.Equals(r);
                    r = next;
                }
                return new Range(sheet, r);
            }
        }

        public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            // ReferenceStyle and RelativeTo are ignored and the address is always in A1 style,
            // unlike Excel, which writes R1C1 for xlR1C1.
            string row = RowAbsolute is bool && !(bool)RowAbsolute ? "" : "$";
            string col = ColumnAbsolute is bool && !(bool)ColumnAbsolute ? "" : "$";
            string text = string.Join(",", areas.Select(a =>
            {
                string start = col + column_name(a.C1) + row + a.R1;
                return a.Rows == 1 && a.Columns == 1 ? start : start + ":" + col + column_name(a.C2) + row + a.R2;
            }));
            if (External is bool && (bool)External)
                text = "[" + ((Workbook)sheet.Parent).Name + "]" + sheet.Name + "!" + text;
            return text;
        }

        private static string column_name(int col)
        {
            string name = string.Empty;
            for (; col > 0; col = (col - 1) / 26)
                name = (char)('A' + (col - 1) % 26) + name;
            return name;
        }

        private object read(int row, int col)
        {
            object v;
            return sheet.cells.TryGetValue(Worksheet.key(row, col), out v) ? v : null;
        }

        private void write(int row, int col, object value)
        {
            if (value is string && (string)value == string.Empty)
                value = null;
            if (value != null && !(value is string) && !(value is bool) && !(value is DateTime))
                value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (value == null)
                sheet.cells.Remove(Worksheet.key(row, col));
            else
                sheet.cells[Worksheet.key(row, col)] = value;
        }

        private static object serial(object v)
        {
            return v is DateTime ? (object)((DateTime)v).ToOADate() : v;
        }

        /// <summary>Rows yield row ranges, Columns column ranges, anything else its cells.</summary>
        public IEnumerator GetEnumerator()
        {
            foreach (Rect a in areas)
            {
                if (unit == Unit.Rows)
                    for (int r = a.R1; r <= a.R2; r++)
                        yield return new Range(sheet, new Rect(r, a.C1, r, a.C2));
                else if (unit == Unit.Columns)
                    for (int c = a.C1; c <= a.C2; c++)
                        yield return new Range(sheet, new Rect(a.R1, c, a.R2, c));
                else
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++)
                            yield return new Range(sheet, new Rect(r, c, r, c));
            }
        }
    }
}
