/*
 * Unpivots a selected Excel range. Every column that is not chosen is kept, and each data row is
 * repeated once per chosen column. One output column holds the chosen header name and the next
 * holds that row's value. run unpacks TransformParams and calls transform, which sizes and obtains
 * the destination through ActionPlacement. It then fills the destination in four passes: kept
 * headers, kept data, header names, then values. Each pass reports progress and checks
 * Connect.StopProcessing. The skip helpers step through source columns outside the chosen list and
 * output columns outside the reserved pair.
 */
using System;
using System.Linq;
using System.Text;

using Excel = Microsoft.Office.Interop.Excel;
using Design = PelriRia.TablesMaster.Design;
using Utils = PelriRia.TablesMaster.Utils;

namespace PelriRia.TablesMaster.Engine
{
    class Transform : Action
    {
        private Excel.Application app
        {
            get
            {
                return Connect.get_application();
            }
        }

        public override string run(Excel.Range range, Design.ProgressBar progress, placement place, ActionParams p)
        {
            // The cast throws if p is not a TransformParams. UseValues is inverted, so UseValues
            // true sends false as fullcopy to copy_cell.
            TransformParams tp = (TransformParams)p;
            // Screen updating is off during the copy and comes back on once transform returns or
            // throws. A cancel also returns normally, with an empty string.
            return with_screen_off(() => transform(progress, place, range, tp.Columns, tp.InsertPosition, !tp.UseValues));
        }

        /// <summary>
        /// Tells whether 1-based source column idx is one of the chosen columns, by a linear
        /// search.
        /// </summary>
        private bool is_skip(ref int[] columns, int idx)
        {
            for (int i = 0; i < columns.Length; i++)
                if (idx == columns[i])
                    return true;

            return false;
        }

        /// <summary>
        /// True for the two output columns at where and where+1, which are reserved for the
        /// header-name and value pair.
        /// </summary>
        private bool is_pair_column(int where, int idx)
        {
            return where == idx || where + 1 == idx;
        }

        /// <summary>
        /// Returns the step from source column idx to the next column that is not chosen. Example:
        /// with columns {2,3} and idx 1, it checks 2 and 3, stops at 4 and returns 3.
        /// </summary>
        private int skip(ref int[] columns, int idx)
        {
            int i = idx + 1;
            while (is_skip(ref columns, i))
                i++;

            i -= idx;
            if (i == 0)
                i = 1;

            return i;
        }

        /// <summary>
        /// Returns the step from output column idx to the next column outside the reserved pair.
        /// Example: with where 3 and idx 2, columns 3 and 4 are both reserved, so it returns 3 and
        /// the next column is 5.
        /// </summary>
        private int skip_pair(int where, int idx)
        {
            if (!is_pair_column(where, idx + 1))
                return 1;

            if (!is_pair_column(where, idx + 2))
                return 2;

            return 3;
        }

        /// <summary>
        /// column holds 1-based source column indices, in the order the header names are written.
        /// rangeWhere is the 1-based output column where the pair starts.
        /// </summary>
        private string transform(Design.ProgressBar progress, placement place, Excel.Range rangeTable, int[] column, int rangeWhere, bool fullcopy)
        {
            Excel.Worksheet ws = (Excel.Worksheet)Connect.get_application().ActiveSheet;

            int i, j, l, k, m;
            int done = 0;

            progress.set_pos(0);

            int tableWidth = rangeTable.Columns.Count;
            int tableHeight = rangeTable.Rows.Count;

            int columnRange = column.Length;

            // The output has the kept columns plus the pair, and the header row plus columnRange
            // rows per data row. Example: a 4x3 table (a header and two data rows) with columns
            // {2,3} gives 4 columns by 5 rows.
            int rWidth = tableWidth - columnRange + 2;
            int rHeight = 1 + (tableHeight - 1) * columnRange;

            // The placement may create a workbook or worksheet. The out flags and saved_range
            // belong to the base Action.
            Excel.Range range = saved_range = ActionPlacement.get_place(place, rWidth, rHeight, out delete_workbook, out delete_worksheet);
            string placeName =
                (place == placement.NEWBOOK) ? ((range.Worksheet.Parent as Excel.Workbook).Name) :
                ((place == placement.NEWSHEET) ? range.Worksheet.Name : string.Empty);

            // Progress is done*100/maxCount, an integer percent.
            int maxCount = rWidth * rHeight;
            // When every column is chosen, no columns are kept and no header row is written, so
            // output starts at row 1.
            bool allColumnsChosen = (column.Length == tableWidth);

            if (!allColumnsChosen)
            {
                // i starts at the first source column that is not chosen, and j at the first
                // output column outside the pair.
                for (i = 1; is_skip(ref column, i); i++)
                    ;
                for (j = 1; is_pair_column(rangeWhere, j); j++)
                    ;
                while (i <= tableWidth)
                {
                    Utils.ExcelHelper.copy_cell(range.Cells, 1, j, rangeTable.Cells, 1, i, fullcopy);

                    done++;

                    i += skip(ref column, i);
                    j += skip_pair(rangeWhere, j);
                }

                if (Connect.StopProcessing)
                    return string.Empty;
            }

            progress.set_pos(done * 100 / maxCount);

            for (i = 1; is_skip(ref column, i); i++)
                ;

            for (j = 1; is_pair_column(rangeWhere, j); j++)
                ;

            while (i <= tableWidth)
            {
                // Each data row is repeated once for every chosen column, in consecutive output
                // rows.
                for (k = 2, l = allColumnsChosen ? 1 : 2; k <= tableHeight; k++, l += columnRange)
                {
                    // Example: with 2 chosen columns, source row 2 fills output rows 2 and 3, and
                    // row 3 fills rows 4 and 5, all in output column j.
                    for (m = 0; m < columnRange; m++)
                        Utils.ExcelHelper.copy_cell(range.Cells, l + m, j, rangeTable.Cells, k, i, fullcopy);

                    done += columnRange;

                    progress.set_pos(done * 100 / maxCount);
                }

                if (Connect.StopProcessing)
                    return string.Empty;

                i += skip(ref column, i);
                j += skip_pair(rangeWhere, j);
            }

            // The pair goes at rangeWhere, or directly after the last kept column when rangeWhere
            // lies beyond it.
            j = (rangeWhere > j) ? j : rangeWhere;
            // With all columns chosen, blocks start at row 1 and the strict test stops after
            // tableHeight-1 blocks. Otherwise blocks start at row 2 and run through rHeight. In
            // the example above, the blocks are rows 2-3 and 4-5.
            l = allColumnsChosen ? 1 : 2;
            // Writes the chosen headers, in the order of the column array, into each block of
            // columnRange rows.
            while (allColumnsChosen ? (l < rHeight) : l <= rHeight)
            {
                for (i = 0; i < columnRange; i++)
                {
                    Utils.ExcelHelper.copy_cell(range.Cells, l + i, j, rangeTable.Cells, 1, column[i], fullcopy);
                }

                done += columnRange;

                progress.set_pos(done * 100 / maxCount);
                if (Connect.StopProcessing)
                    return string.Empty;
                l += columnRange;
            }

            // Values go in the column right after the header names. l is not reset for each source
            // row, so row k's chosen values follow row k-1's and line up with the header blocks.
            j++;
            for (k = 2, l = allColumnsChosen ? 1 : 2; k <= tableHeight; k++)
            {
                for (i = 0; i < columnRange; i++)
                {
                    Utils.ExcelHelper.copy_cell(range.Cells, l++, j, rangeTable.Cells, k, column[i], fullcopy);
                }

                done += columnRange;

                progress.set_pos(done * 100 / maxCount);

                if (Connect.StopProcessing)
                    return string.Empty;
            }

            progress.set_finish();

            StringBuilder buf = new StringBuilder();
            // Any placement other than these three returns an empty string, as a cancel does.
            switch (place)
            {
                case placement.EACHPLACE:
                    // A Russian UI culture selects the X-variant resource strings, and each format
                    // is given 1.
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
                        buf.Append(string.Format(PelriRia.Properties.Resources.ResultNewTableX, 1));
                    else
                        buf.Append(string.Format(PelriRia.Properties.Resources.ResultNewTable, 1));
                    break;
                case placement.NEWSHEET:
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
                        buf.Append(string.Format(PelriRia.Properties.Resources.ResultNewSheetX, 1));
                    else
                        buf.Append(string.Format(PelriRia.Properties.Resources.ResultNewSheet, 1));

                    buf.Append(Environment.NewLine);
                    buf.Append(placeName);
                    buf.Append(Environment.NewLine);

                    break;
                case placement.NEWBOOK:
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
                        buf.Append(string.Format(PelriRia.Properties.Resources.ResultNewBookX, 1));
                    else
                        buf.Append(string.Format(PelriRia.Properties.Resources.ResultNewBook, 1));

                    buf.Append(Environment.NewLine);
                    buf.Append(placeName);
                    buf.Append(Environment.NewLine);

                    break;
            }

            return buf.ToString();
        }

        public override string get_name()
        {
            return "transform";
        }
    }
}
