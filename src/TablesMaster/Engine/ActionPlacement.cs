/*
 * Chooses where an action writes its output table: a fresh worksheet with an optional name, the
 * active sheet of a fresh workbook, or the first free block on the active sheet. When no free
 * block is found, or the search throws, it falls back to a fresh worksheet. The out flags report
 * whether a book or sheet was created for the result. Split stores those flags with the returned
 * range and later passes them to undo.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using PelriRia.TablesMaster.Utils;

namespace PelriRia.TablesMaster.Engine
{
    class ActionPlacement
    {
        /// <summary>
        /// Returns a range whose top-left cell is where output starts. Width and height size only
        /// the free block searched for under EACHPLACE and the fallback log message.
        /// </summary>
        public static Excel.Range get_place(placement method, int width, int height, out bool newbook, out bool newsheet, string name)
        {
            if(method == placement.NEWSHEET)
            {
                newsheet = true;
                newbook = false;
                Excel.Worksheet new_sheet = ExcelHelper.create_new_sheet();

                // A sheet is renamed only for a non-empty name. Any exception from setting Name,
                // such as for a name Excel rejects or one already in use, is swallowed, so the
                // sheet keeps its default name.
                if (name != string.Empty)
                {
                    try
                    {
                        new_sheet.Name = name;
                    }
                    catch
                    {
                    }
                }
                return new_sheet.Cells;
            }
            else if (method == placement.NEWBOOK)
            {
                newsheet = false;
                newbook = true;
                return ((Excel.Worksheet)ExcelHelper.create_new_book().ActiveSheet).Cells;
            }
            else if (method == placement.EACHPLACE)
            {
                newsheet = false;
                newbook = false;
                try
                {
                    Excel.Worksheet worksheet = ExcelHelper.get_activesheet();
                    Excel.Range usedRange = worksheet.UsedRange;
                    // Scans rows from the top. A candidate start row must lie below row 1 and have
                    // an empty cell directly above it in the same column. This keeps a new table
                    // at least one blank row away from content above it.
                    foreach (Excel.Range row in worksheet.Rows)
                        {
                            if (row.Row != 1) // Пропускаем первую строку. Если она заголовочная, не надо её захватить.
                            {
                                if (((Excel.Range)worksheet.Cells[row.Row - 1, row.Column]).Value2 == null) // Если сверху от строки - непусто, то пропускаем её
                                {

                                    bool toScreen = true;

                                    // A null block is taken to mean the candidate runs past the
                                    // end of the sheet, which ends the search.
                                    Excel.Range area = ExcelHelper.get_range(row, 1, 1, 1 + height, 1 + width);
                                    if (area == null) // конец рейнджа, значит конец листа.
                                    {
                                        break;
                                    }

                                    // The candidate is padded by one row above (unless it starts
                                    // on row 1) and by a margin below and to the right. A block
                                    // that only touches existing data is therefore rejected as
                                    // well.
                                    Excel.Range deltaRange = ExcelHelper.get_range(worksheet.Cells, area.Row - (area.Row > 1 ? 1 : 0), area.Column, area.Row + area.Rows.Count + 1, area.Column + area.Columns.Count + 1);

                                    // The candidate is accepted only if its padded block
                                    // intersects none of the areas of the sheet's used range.
                                    foreach (Excel.Range used in usedRange.Areas)
                                    {
                                        if (ExcelHelper.intersect(deltaRange, used) != null)
                                        {
                                            // если пересекается.
                                            toScreen = false;
                                            break;
                                        }
                                    }
                                    if (toScreen)
                                    {
                                        return area;
                                    }
                                }
                            }
                        }
                    }
                catch(Exception ex)
                {
                    Debug.log(string.Format("EXCEPTION: {0}", ex.Message + ex.StackTrace));
                }
            }

            // Reached when the free-block search finds nothing or throws, and for any placement
            // value the branches above do not handle. The flags are set as for a new sheet because
            // that is what gets returned.
            Debug.log(string.Format("ERROR: dont found free range ({0}, {1}) - return new worksheet", width, height));
            newsheet = true;
            newbook = false;
            return ExcelHelper.create_new_sheet().Cells;
            
        }

        /// <summary>
        /// Same as the named overload with an empty name, so a new sheet keeps Excel's default
        /// name.
        /// </summary>
        public static Excel.Range get_place(placement method, int width, int height, out bool newbook, out bool newsheet)
        {
            return ActionPlacement.get_place(method, width, height, out newbook, out newsheet, string.Empty);
        }
    }
}
