using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelriRia.TablesMaster.Utils
{
    /// <summary>
    /// Range, sheet and book helpers shared by the engine, the wizard and the range box. Row and
    /// column numbers are 1-based and relative to the range passed in.
    /// </summary>
    public static class ExcelHelper
    {
        private static Excel.Application app
        {
            get { return Connect.get_application(); }
        }

        /// <summary>The cell at row, col of range.</summary>
        public static Excel.Range get_range(Excel.Range range, int row, int col)
        {
            return (Excel.Range)range.Cells[row, col];
        }

        /// <summary>The block from row1, col1 to row2, col2 of range; null where it runs past the sheet.</summary>
        public static Excel.Range get_range(Excel.Range range, int row1, int col1, int row2, int col2)
        {
            try
            {
                return get_range(range, row1, col1).get_Resize(row2 - row1 + 1, col2 - col1 + 1);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Lets the user pick a range on sheet, starting from current; cancel is set when the user
        /// gave up, and current is returned then.
        /// </summary>
        public static Excel.Range get_range(ref bool cancel, Form owner, Excel.Worksheet sheet, Excel.Range current, string title, string prompt)
        {
            sheet.Activate();
            object answer = app.InputBox(prompt, title, current == null ? string.Empty : get_addr(current),
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8);
            cancel = !(answer is Excel.Range);
            return cancel ? current : (Excel.Range)answer;
        }

        public static Excel.Worksheet get_activesheet()
        {
            return app.ActiveSheet as Excel.Worksheet;
        }

        public static Excel.Workbook get_activebook()
        {
            return app.ActiveWorkbook;
        }

        /// <summary>A new sheet after the last one of the active book.</summary>
        public static Excel.Worksheet create_new_sheet()
        {
            Excel.Sheets sheets = get_activebook().Worksheets;
            return (Excel.Worksheet)sheets.Add(Type.Missing, sheets[sheets.Count], 1, Type.Missing);
        }

        public static Excel.Workbook create_new_book()
        {
            return app.Workbooks.Add(Type.Missing);
        }

        /// <summary>Copies src, values and formats, to the block starting at dst.</summary>
        public static void copy_range(Excel.Range dst, Excel.Range src)
        {
            src.Copy(dst);
        }

        /// <summary>
        /// Copies one cell between two cell collections; fullcopy copies the formats too, otherwise
        /// only the value is written.
        /// </summary>
        public static void copy_cell(Excel.Range dst, int dst_row, int dst_col, Excel.Range src, int src_row, int src_col, bool fullcopy)
        {
            Excel.Range from = get_range(src, src_row, src_col);
            Excel.Range to = get_range(dst, dst_row, dst_col);
            if (fullcopy)
                copy_range(to, from);
            else
                to.Value2 = from.Value2;
        }

        /// <summary>The cells that both ranges hold; null where they share none or lie on different sheets.</summary>
        public static Excel.Range intersect(Excel.Range range1, Excel.Range range2)
        {
            try
            {
                return app.Intersect(range1, range2);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Both ranges as one; a null range1 gives range2.</summary>
        public static Excel.Range union(Excel.Range range1, Excel.Range range2)
        {
            return range1 == null ? range2 : app.Union(range1, range2);
        }

        public static bool is_empty(Excel.Range range)
        {
            return app.WorksheetFunction.CountA(range) == 0;
        }

        /// <summary>The sheet-qualified address, as in Sheet1!$A$1:$C$5.</summary>
        public static string get_addr(Excel.Range range)
        {
            string sheet = range.Worksheet.Name;
            if (sheet.IndexOf(' ') >= 0)
                sheet = "'" + sheet + "'";
            return sheet + "!" + range.get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing);
        }

        /// <summary>The column's letters in A1 style: 1 is A, 27 is AA.</summary>
        public static string GetName(int column)
        {
            string name = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        public static void update_screen(bool update)
        {
            app.ScreenUpdating = update;
        }
    }
}
