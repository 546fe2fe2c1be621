/*
 * Joins two Excel tables on key columns and writes the joined rows to a result range chosen by
 * ActionPlacement. run unpacks JoinParams and calls join with screen updating off. join copies the
 * headers, then pairs each data row of table 1 with the first unused row of table 2 that has an
 * equal key hash, so each table 2 row is used at most once. Unmatched rows are kept or dropped
 * according to the MatchTable1 and MatchTable2 flags, a progress bar follows table 1's rows, and a
 * localized message says where the result went.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;
using PelriRia.TablesMaster.Design;
using PelriRia.TablesMaster.Utils;

namespace PelriRia.TablesMaster.Engine
{
    class Join : Action
    {
        /// <summary>
        /// Copies the listed columns of one row: columns[col] is a column inside the table, written
        /// to result column col + 1 + delta. For example, columns {3, 1} with delta 0 put table
        /// columns 3 and 1 into result columns 1 and 2.
        /// </summary>
        private void copy_row(Excel.Range rangeTable, Excel.Range rangeResult, int row, int resrow, int[] columns, int delta)
        {
            Excel.Range src, dst;
            for (int col = 0; col < columns.Length; col++)
            {
                src = ExcelHelper.get_range(rangeTable, row, columns[col]);
                dst = ExcelHelper.get_range(rangeResult, resrow, col + 1 + delta);
                ExcelHelper.copy_range(dst, src);
            }
        }

        /// <summary>
        /// Writes a matched pair on one result row, with table 2's columns after table 1's, so
        /// delta is columns1.Length; two table 1 columns put table 2's first column at result
        /// column 3.
        /// </summary>
        private void copy_row(Excel.Range rangeTable1, Excel.Range rangeTable2, Excel.Range rangeResult, int row1, int row2, int resrow, int[] columns1, int[] columns2)
        {
            copy_row(rangeTable1, rangeResult, row1, resrow, columns1, 0);
            copy_row(rangeTable2, rangeResult, row2, resrow, columns2, columns1.Length);
        }

        private string join(ProgressBar progress, Excel.Range rangeTable1, bool header1, Excel.Range rangeTable2, bool header2, JoinParams.column_idx column_matches, bool match1, bool match2, int[] columns1, int[] columns2, placement place)
        {
            ExcelHelper.get_activesheet();
            Excel.Range src, dst;

            int cols1 = rangeTable1.Columns.Count - 1;
            int rows1 = rangeTable1.Rows.Count;
            int cols2 = rangeTable2.Columns.Count - 1;
            int rows2 = rangeTable2.Rows.Count;

            // get_place receives the size to reserve; the range is also kept in the inherited
            // saved_range, and get_place fills the inherited delete_workbook and delete_worksheet
            // flags.
            Excel.Range result = saved_range = ActionPlacement.get_place(place, cols1 + cols2, rows1 + rows2, out delete_workbook, out delete_worksheet);

            // place_name is used only in the messages for a new book or a new sheet.
            string place_name;
            switch (place)
            {
                case placement.NEWBOOK:
                    place_name = (result.Worksheet.Parent as Excel.Workbook).Name;
                    break;
                case placement.NEWSHEET:
                    place_name = result.Worksheet.Name;
                    break;
                default:
                    place_name = string.Empty;
                    break;
            }

            progress.set_pos(0);
            float step;
            float position = 0f;
            int res_col = 1;

            // The result header row is filled only for tables whose header flag is set; table 2
            // headers always start after table 1's columns, above table 2's data.
            if (header1)
            {
                for (int col = 0; col < columns1.Length; col++, res_col++)
                {
                    src = ExcelHelper.get_range(rangeTable1, 1, columns1[col]);
                    dst = ExcelHelper.get_range(result, 1, res_col);
                    ExcelHelper.copy_range(dst, src);
                }
            }

            if (header2)
            {
                res_col = columns1.Length + 1;
                for (int col = 0; col < columns2.Length; col++, res_col++)
                {
                    src = ExcelHelper.get_range(rangeTable2, 1, columns2[col]);
                    dst = ExcelHelper.get_range(result, 1, res_col);
                    ExcelHelper.copy_range(dst, src);
                }
            }

            // Progress advances once per table 1 row: rows1 = 4 gives 25 per row and reaches 75
            // after the three data rows, after which set_finish completes the bar.
            step = 100f / rows1;
            // Indexed by table 2 row number, hence rows2 + 1 entries. A used row is never paired
            // again, so duplicate keys pair one to one in row order: two table 1 rows with key X
            // and one table 2 row X give one pair and one unmatched table 1 row.
            bool[] used = new bool[rows2 + 1];
            // Table 2 hashes are computed on first comparison and cached, so each table 2 row is
            // hashed at most once.
            Dictionary<int, CustomHash> hashes2 = new Dictionary<int, CustomHash>(rows2 + 1);
            int res_row = 2;

            // Row 1 of either table is never matched, whatever the header flags say; result rows
            // also start at 2, so result row 1 stays blank when neither header flag is set.
            for (int row1 = 2; row1 <= rows1; row1++)
            {
                CustomHash hash1 = get_hash(rangeTable1, row1, column_matches.table1);
                bool found = false;
                for (int row2 = 2; row2 <= rows2 && !found; row2++)
                {
                    if (used[row2])
                        continue;

                    if (!hashes2.ContainsKey(row2))
                    {
                        hashes2[row2] = get_hash(rangeTable2, row2, column_matches.table2);
                    }
                    CustomHash hash2 = hashes2[row2];
                    // Keys are compared through CustomHash's == operator.
                    if (hash1 == hash2 && !used[row2])
                    {
                        copy_row(rangeTable1, rangeTable2, result, row1, row2, res_row, columns1, columns2);
                        used[row2] = true;
                        found = true;
                        res_row++;
                    }
                }

                // With match1 false, an unmatched table 1 row is kept with only its own columns,
                // and table 2's cells on that result row stay empty.
                if (!found && !match1)
                {
                    copy_row(rangeTable1, result, row1, res_row, columns1, 0);
                    res_row++;
                }

                position += step;
                progress.set_pos((int)position);
            }

            // Leftover table 2 rows are appended after all table 1 output, in table 2 order, under
            // table 2's columns. For keys A, B against B, C this gives A alone, then B joined,
            // then C alone.
            if (!match2)
            {
                for (int row2 = 2; row2 <= rows2; row2++)
                {
                    if (!used[row2])
                    {
                        copy_row(rangeTable2, result, row2, res_row++, columns2, columns1.Length);
                    }
                }
            }

            progress.set_finish();
            System.GC.Collect();

            StringBuilder message = new StringBuilder();
            // A Russian UI uses the resources with the X suffix; every format receives 1 as its
            // argument. Placements other than the three listed produce an empty message.
            bool russian = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru";
            switch (place)
            {
                case placement.EACHPLACE:
                    if (russian)
                        message.Append(string.Format(PelriRia.Properties.Resources.ResultNewTableX, 1));
                    else
                        message.Append(string.Format(PelriRia.Properties.Resources.ResultNewTable, 1));
                    break;
                case placement.NEWSHEET:
                    if (russian)
                        message.Append(string.Format(PelriRia.Properties.Resources.ResultNewSheetX, 1));
                    else
                        message.Append(string.Format(PelriRia.Properties.Resources.ResultNewSheet, 1));
                    message.Append(System.Environment.NewLine);
                    message.Append(place_name);
                    message.Append(System.Environment.NewLine);
                    break;
                case placement.NEWBOOK:
                    if (russian)
                        message.Append(string.Format(PelriRia.Properties.Resources.ResultNewBookX, 1));
                    else
                        message.Append(string.Format(PelriRia.Properties.Resources.ResultNewBook, 1));
                    message.Append(System.Environment.NewLine);
                    message.Append(place_name);
                    message.Append(System.Environment.NewLine);
                    break;
            }
            return message.ToString();
        }

        /// <summary>
        /// Screen updating is switched off for the whole join and back on even if join throws.
        /// </summary>
        public override string run(Excel.Range range, ProgressBar progress, placement place, ActionParams p)
        {
            // The cast throws for any other parameter type; range is table 1, and Table2 supplies
            // the second table.
            JoinParams param = (JoinParams)p;
            return with_screen_off(() => join(progress, range, param.Header1, param.Table2, param.Header2, param.Columns, param.MatchTable1, param.MatchTable2, param.ColumnsTable1, param.ColumnsTable2, place));
        }

        public override string get_name()
        {
            return "join";
        }
    }
}
