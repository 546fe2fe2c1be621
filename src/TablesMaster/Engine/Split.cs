/*
 * Splits a selected table into several output tables. SPLIT_ROWS cuts it into fixed-size chunks of
 * rows; SPLIT_COLUMNS groups rows that share the same values in chosen key columns. Each output
 * location comes from ActionPlacement.get_place. Each location is recorded in saved_ranges with
 * its created-book and created-sheet flags and a display name; undo walks that list and the result
 * message lists the names. run unpacks SplitParams and calls split with screen updating off, and
 * the ProgressBar advances as each output table is written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using PelriRia.TablesMaster.Utils;
using PelriRia.TablesMaster.Design;
using PelriRia.Properties;
using System.Threading;

namespace PelriRia.TablesMaster.Engine
{
    class Split : Action
    {
        /// <summary>
        /// Recreated at the start of every split call, so undo reverts only the outputs of the
        /// latest run.
        /// </summary>
        private List<ranges> saved_ranges;

        /// <summary>
        /// A row counts as empty only when every cell has empty displayed text and a null Value2.
        /// The first non-empty cell returns false at once.
        /// </summary>
        private bool is_empty_row(Excel.Range row)
        {
            for (int i = 1; i <= row.Columns.Count; i++)
            {
                Excel.Range cell = (Excel.Range)row.Cells[1, i];
                if ((cell.Text != null && !String.IsNullOrEmpty(cell.Text.ToString())) || cell.Value2 != null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// One output location: the range written to, whether get_place created a book or sheet for
        /// it (later handed to undo), and the name shown in the result text.
        /// </summary>
        private struct ranges
        {
            public Excel.Range range;
            public bool delete_book;
            public bool delete_sheet;
            public string res;
            public ranges(Excel.Range range, bool delete_book, bool delete_sheet, string res)
            {
                this.range = range;
                this.delete_book = delete_book;
                this.delete_sheet = delete_sheet;
                this.res = res;
            }
        }

        /// <summary>
        /// Returns the localized summary text. cols_count is the column count minus one, because
        /// every span below is built as 1 + cols_count. rows_count includes any header row.
        /// </summary>
        private string split(ProgressBar progress, Excel.Range rangeTable, int[] column, int rows, SplitParams.process_method method, bool header, bool keepheader, placement place, bool namedpages)
        {
            Excel.Worksheet ws = ExcelHelper.get_activesheet();

            int cols_count = rangeTable.Columns.Count - 1;
            int rows_count = rangeTable.Rows.Count;
            int active_table_column = rangeTable.Column;
            int active_table_columns_count = rangeTable.Columns.Count;

            // Both flags are fixed true, so column widths and row heights are copied whenever
            // output goes to a new sheet or book.
            bool fix_row_height = true;
            bool fix_column_width = true;
            progress.set_pos(0);

            float percent = 0.0f;
            saved_ranges = new List<ranges>();

            if (method == SplitParams.process_method.SPLIT_ROWS)
            {
                // The header is repeated in every chunk only when the table has a header and the
                // user chose to keep it.
                bool real_header = (header && keepheader);
                // new_rows_count is rows minus one, unless rows is 1. Example: rows = 10 and
                // rows_count = 100 give new_rows_count = 9, step = 9 percent per chunk, and
                // step_table = 10.
                int new_rows_count = (rows == 1) ? rows : rows - 1;
                float step = 100.0f * new_rows_count / rows_count;
                // A zero step would leave the progress bar still, so it is raised to 1.
                if (step == 0) step++;


                // The output row where data begins. A value of 2 leaves row 1 for the copied
                // header.
                int to_start = (real_header ? 2 : 1);
                int step_table = (rows == 1) ? 1 : new_rows_count + 1;

                int empty_rows_count = 0;
                int i = 0;
                // The increment also adds empty_rows_count, so rows read past a chunk to replace
                // blanks are not read again. With a kept header and no blanks, chunks start at
                // rows 2, 12, 22 and so on.
                for (i = (real_header ? 2 : 1); i <= rows_count; i += step_table + empty_rows_count)               
                {
                    bool new_book, new_sheet;
                    // The height requested is new_rows_count + 1 data rows, plus one more for a
                    // kept header.
                    Excel.Range new_target = ActionPlacement.get_place(place, cols_count, new_rows_count + 1 + (header && keepheader ? 1 : 0), out new_book, out new_sheet);

                    string book_name;
                    // The reported name is the workbook name for a new book, the sheet name for a
                    // new sheet, and empty otherwise.
                    switch (place)
                    {
                        case placement.NEWBOOK:
                            book_name = (new_target.Worksheet.Parent as Excel.Workbook).Name;
                            break;

                        case placement.NEWSHEET:
                            book_name = new_target.Worksheet.Name;
                            break;

                        default:
                            book_name = string.Empty;
                            break;
                    }
                    saved_ranges.Add(new ranges(new_target, new_book, new_sheet, book_name));
                    // Extra rows past i in this chunk: new_rows_count normally, and fewer for the
                    // last chunk. Example: rows_count = 100, i = 92 gives 8, so rows 92 to 100 are
                    // read. When rows is 1, the value is 0 and each chunk is the single row i.
                    int table_rows = (rows == 1) ? 0 : (rows_count - i >= new_rows_count ? new_rows_count : rows_count - i);
                    empty_rows_count = 0;

                    if (real_header)
                    {
                        // Copies the source header into the top of each output. The header's row
                        // height is copied only for a new sheet or book.
                        ExcelHelper.copy_range(ExcelHelper.get_range(new_target, 1, 1, 2, 1 + cols_count), ExcelHelper.get_range(rangeTable, 1, 1, 2, 1 + cols_count));
                        if (place == placement.NEWBOOK || place == placement.NEWSHEET)
                        {
                            if (fix_row_height)
                            {
                                Debug.log(string.Format("H: {0}", ((Excel.Range)rangeTable.Cells[1, 1]).RowHeight));
                                ((Excel.Range)new_target.Cells[1, 1]).RowHeight = ((Excel.Range)rangeTable.Cells[1, 1]).RowHeight;
                            }
                        }
                    }

                    Debug.log(string.Format("{0}-{1}", i, i + table_rows));

                    Excel.Range sel = null;

                    int j;
                    // Reads rows i through i + table_rows inclusive. Non-empty rows are joined
                    // into sel, and empty ones are counted and left out of the output.
                    for (j = i; j <= i + table_rows; j++)
                    {
                        Excel.Range row = ExcelHelper.get_range(rangeTable, j, 1, j, 1 + cols_count);
                        if (is_empty_row(row))
                        {
                            empty_rows_count++;
                        }
                        else
                        {
                            sel = ExcelHelper.union(sel, row);
                        }
                    }
                    // For each blank skipped, reading continues past the chunk so it still
                    // receives its full number of non-empty rows. New blanks met on the way also
                    // raise empty_rows_count. Example: a chunk of rows 2 to 11 with row 5 blank
                    // takes row 12 instead, and the next chunk starts at 13.
                    if (empty_rows_count > 0)
                    { // добавляем пустые, только если таковые входят в диапазон поиска :)
                        int empty_rows = empty_rows_count;
                        bool end_search = false;
                        while (empty_rows > 0 && !end_search)
                        {
                            for (int k = 1; k <= empty_rows; k++)
                            {
                                // Stops at the end of the table, leaving the last chunk short.
                                if (j > rows_count)
                                {
                                    end_search = true;
                                    break;
                                }
                                Excel.Range row = ExcelHelper.get_range(rangeTable, j, 1, j, 1 + cols_count);
                                if (!is_empty_row(row))
                                {
                                    empty_rows--;
                                    sel = ExcelHelper.union(sel, row);
                                }
                                else
                                {
                                    empty_rows_count++;
                                }
                                j++;
                            }
                        }
                    }

                    // If every row in the chunk was blank, sel falls back to the plain chunk range
                    // so copy_range still has a source.
                    if (sel == null)
                    {
                        sel = ExcelHelper.get_range(rangeTable, i, 1, i + table_rows, 1 + cols_count);
                    }
                    Excel.Range target = ExcelHelper.get_range(new_target, to_start, 1, to_start + sel.Rows.Count - 1, 1 + cols_count);
                    ExcelHelper.copy_range(target, sel);

                    if (place == placement.NEWBOOK || place == placement.NEWSHEET)
                    {
                        if (fix_column_width)
                        {
                            // Widths are copied for cols_count + 1 columns, or for 2 columns when
                            // cols_count is 0.
                            for (int k = 1; k <= 1 + (cols_count == 0 ? 1 : cols_count); k++)
                            {
                                ((Excel.Range)target.Cells[1, k]).ColumnWidth = ((Excel.Range)rangeTable.Cells[1, k]).ColumnWidth;
                            }
                        }
                    }

                    if (place == placement.NEWBOOK || place == placement.NEWSHEET)
                    {
                        if (fix_row_height)
                        {
                            int row_count = target.Rows.Count;
                            if (row_count == 0) row_count++;
                            for (int k = 1; k <= 1 + row_count; k++)
                            {
                                Debug.log(string.Format("{0}->{1}", ((Excel.Range)sel.Cells[k, 1]).RowHeight, ((Excel.Range)target.Cells[k, 1]).RowHeight));
                                ((Excel.Range)target.Cells[k, 1]).RowHeight = ((Excel.Range)sel.Cells[k, 1]).RowHeight;
                            }
                        }
                    }

                    // percent accumulates as a float and is truncated only when passed to the bar,
                    // so rounding does not build up across chunks.
                    progress.set_pos((int)(percent += step));

                    Debug.log(string.Format("percent = {0}", percent));
                }
            }
            else if (method == SplitParams.process_method.SPLIT_COLUMNS)
            {

                // Groups data rows from row 2 onward; row 1 is always treated as the header.
                // tables maps each key hash to its list of row numbers, and tables_values maps it
                // to the key text. indexes keeps hashes in first-seen order, so the outputs follow
                // source order. Initial capacity is capped at 1000.
                Hashtable tables = new Hashtable(rows_count > 1000 ? 1000 : rows_count);
                Hashtable tables_values = new Hashtable(rows_count > 1000 ? 1000 : rows_count);
                List<uint> indexes = new List<uint>();
                for (int k = 2; k <= rows_count; k++)
                {
                    // для начала вычисляем хеш:
                    uint hsh = hash(rangeTable, k, column);
                    // если это пустая строка:
                    if (hsh == 0)
                    {
                        // A zero hash triggers a full-row check, and only fully empty rows are
                        // skipped. Non-empty rows with hash 0 still form a group.
                        Excel.Range row = ExcelHelper.get_range(rangeTable, k, 1, k, 1 + cols_count);
                        if (is_empty_row(row))
                        {
                            continue;
                        }
                    }

                    // A hash seen before appends this row to its group. A new hash starts a group
                    // and records its key text from this first row.
                    object val = tables[hsh];
                    // если существует:
                    if (val != null)
                    {
                        List<int> iList = (List<int>)val;
                        // добавляем запись
                        iList.Add(k);
                    }
                    else
                    { // иначе: создаем новый и записываем в хеш
                        List<int> iList = new List<int>();
                        iList.Add(k);

                        tables.Add(hsh, iList);
                        indexes.Add(hsh);

                        // The key text joins each key column's displayed text with "-". For
                        // example, cells showing North and A give "North-A".
                        string valStr = string.Empty;
                        foreach (int col in column)
                        {
                            Excel.Range row = (Excel.Range)rangeTable.Cells[k, col];
                            if (valStr == string.Empty)
                            {
                                valStr = (string)row.Text;
                            }
                            else
                            {
                                valStr += "-" + (string)row.Text;
                            }
                        }

                        tables_values.Add(hsh, valStr);                        
                    }
                }



                // Each group advances the bar by 100 divided by the group count; for example, 4
                // groups give 25 percent each.
                float step = 100.0f / tables.Values.Count;
                foreach (uint index in indexes)
                {
                    List<int> values = (List<int>)tables[index];

                    string worksheetName = string.Empty;
                    if (namedpages) 
                    {
                        worksheetName = (string)tables_values[index];
                    }


                    bool new_book, new_sheet;
                    // The key text goes to get_place as the sheet name, which is applied only for
                    // NEWSHEET and is kept default if Excel rejects it. The requested height is
                    // the whole table plus one row.
                    Excel.Range new_target = ActionPlacement.get_place(place, cols_count, rows_count + 1, out new_book, out new_sheet, worksheetName);

                    string book_name;
                    switch (place)
                    {
                        case placement.NEWBOOK:
                            book_name = (new_target.Worksheet.Parent as Excel.Workbook).Name;
                            break;

                        case placement.NEWSHEET:
                            book_name = new_target.Worksheet.Name;
                            break;

                        default:
                            book_name = string.Empty;
                            break;
                    }
                    saved_ranges.Add(new ranges(new_target, new_book, new_sheet, book_name));
                    // Every group output starts with a header copy. Its rows then follow one per
                    // output row from row 2, in source order.
                    int to_start = 2;
                    Excel.Range sel = ExcelHelper.get_range(rangeTable, 1, 1, 2, 1 + cols_count);
                    Excel.Range target = ExcelHelper.get_range(new_target, 1, 1, 2, 1 + cols_count);
                    ExcelHelper.copy_range(target, sel);
                    ((Excel.Range)target.Cells[1, 1]).RowHeight = ((Excel.Range)sel.Cells[1, 1]).RowHeight;

                    foreach (int val in values)
                    {
                        sel = ExcelHelper.get_range(rangeTable, val, 1, val, 1 + cols_count);
                        target = ExcelHelper.get_range(new_target, to_start, 1, to_start, 1 + cols_count);
                        ExcelHelper.copy_range(target, sel);

                        if (place == placement.NEWBOOK || place == placement.NEWSHEET)
                        {
                            if (fix_column_width)
                            {
                                for (int k = 1; k <= 1 + (cols_count == 0 ? 1 : cols_count); k++)
                                {
                                    ((Excel.Range)target.Cells[1, k]).ColumnWidth = ((Excel.Range)sel.Cells[1, k]).ColumnWidth;
                                }
                            }
                        }

                        if (place == placement.NEWBOOK || place == placement.NEWSHEET)
                        {
                            if (fix_row_height)
                            {
                                int row_count = target.Rows.Count;
                                if (row_count == 0) row_count++;
                                for (int k = 1; k <= row_count; k++)
                                {
                                    Debug.log(string.Format("{0}->{1}", ((Excel.Range)sel.Cells[k, 1]).RowHeight, ((Excel.Range)target.Cells[k, 1]).RowHeight));
                                    ((Excel.Range)target.Cells[k, 1]).RowHeight = ((Excel.Range)sel.Cells[k, 1]).RowHeight;
                                }
                            }
                        }

                        to_start++;
                    }
                    // The row list and, after the loop, the maps are emptied once they have been
                    // written out.
                    values.Clear();

                    progress.set_pos((int)(percent += step));
                }
                indexes.Clear();
                tables.Clear();
            }
            else if (method == SplitParams.process_method.SPLIT_DATE)
            {
                foreach (Excel.Range column_ in rangeTable.Columns)
                {
                }
            }

            progress.set_finish();
            GC.Collect();

            // -- подготовка результата

            StringBuilder res = new StringBuilder();
            // The summary states how many outputs were made. For a Russian UI with exactly one
            // output, the matching X resource is used instead. For NEWSHEET and NEWBOOK, each
            // saved name follows on its own line.
            switch (place)
            {
                case placement.EACHPLACE:
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru" && saved_ranges.Count == 1)
                    {
                        res.Append(string.Format(Properties.Resources.ResultNewTableX, saved_ranges.Count));
                    }
                    else
                    {
                        res.Append(string.Format(Properties.Resources.ResultNewTable, saved_ranges.Count));
                    }
                    break;

                case placement.NEWSHEET:
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru" && saved_ranges.Count == 1)
                    {
                        res.Append(string.Format(Properties.Resources.ResultNewSheetX, saved_ranges.Count));
                    }
                    else
                    {
                        res.Append(string.Format(Properties.Resources.ResultNewSheet, saved_ranges.Count));
                    }
                    foreach (ranges range in saved_ranges)
                    {
                        res.Append(Environment.NewLine);
                        res.Append(range.res);
                    }
                    res.Append(Environment.NewLine);
                    break;

                case placement.NEWBOOK:
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru" && saved_ranges.Count == 1)
                    {
                        res.Append(string.Format(Properties.Resources.ResultNewBookX, saved_ranges.Count));
                    }
                    else
                    {
                        res.Append(string.Format(Properties.Resources.ResultNewBook, saved_ranges.Count));
                    }
                    foreach (ranges range in saved_ranges)
                    {
                        res.Append(Environment.NewLine);
                        res.Append(range.res);
                    }
                    res.Append(Environment.NewLine);
                    break;
            }

            return res.ToString();
        }

        /// <summary>
        /// Casting p to SplitParams means any other ActionParams type throws InvalidCastException.
        /// </summary>
        public override string run(Excel.Range range, ProgressBar progress, placement place, ActionParams p)
        {
            SplitParams param = (SplitParams)p;

            // Screen updating is turned off during the split and turned back on afterwards, even
            // when the split throws.
            return with_screen_off(() => split(progress, range, param.Column, param.Rows, param.Method, param.Header, param.KeepHeader, place, param.NamedPages));
        }

        /// <summary>
        /// Reverts each output recorded by the latest split, passing its created-book and
        /// created-sheet flags to the undo overload.
        /// </summary>
        public override void undo()
        {
            foreach (ranges range in saved_ranges)
            {
                undo(range.range, range.delete_book, range.delete_sheet);
            }
        }

        public override string get_name()
        {
            return "split";
        }
    }
}
