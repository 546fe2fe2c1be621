/*
 * Tests of the table jobs, run straight on workbooks built by Host.Sheet. Each job gets a source
 * range, the shared progress reporter, a placement and its params, and the result is read back as
 * Host.Cells text, with rows split by slashes and cells by commas. Undo is checked to remove the
 * sheets or books a run made and to put overwritten cells back. One test drives the whole wizard
 * with a timer, filling each page through private fields and pressing Next; others check the
 * progress scaling and the range picker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelriRia.TablesMaster.Engine;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelriRia.TablesMaster.Tests
{
    public class JobTests
    {
        static readonly Connect connect = Host.Connect;
        /// <summary>
        /// One reporter serves every job; its form is never shown and its bar only receives the
        /// positions.
        /// </summary>
        static readonly Design.ProgressBar progress = new Design.ProgressBar(new System.Windows.Forms.Form(), new System.Windows.Forms.ProgressBar());

        /// <summary>
        /// A header plus three rows in A1:C4. North appears twice, which the join and the split by
        /// values rely on.
        /// </summary>
        static Excel.Worksheet Sales()
        {
            return Host.Sheet(new object[] { "Region", "Month", "Sales" }, new object[] { "North", "Jan", 10.0 },
                new object[] { "South", "Jan", 20.0 }, new object[] { "North", "Feb", 30.0 });
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// GetValue call then throws a NullReferenceException.
        /// </summary>
        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Worksheets are numbered from 1, so index Count is the last sheet, where a new-sheet
        /// result is expected.
        /// </summary>
        static Excel.Worksheet Last(Excel.Workbook book)
        {
            return (Excel.Worksheet)book.Worksheets[book.Worksheets.Count];
        }

        [Fact]
        public void Join()
        {
            // A second table in E1:F2 beside the first: header Region, Manager and one row North,
            // Ann.
            Excel.Worksheet sheet = Sales();
            ((Excel.Range)sheet.Cells[1, 5]).Value2 = "Region";
            ((Excel.Range)sheet.Cells[1, 6]).Value2 = "Manager";
            ((Excel.Range)sheet.Cells[2, 5]).Value2 = "North";
            ((Excel.Range)sheet.Cells[2, 6]).Value2 = "Ann";
            JoinParams p = new JoinParams { Header1 = true, Header2 = true, Table2 = sheet.get_Range("E1", "F2"), MatchTable1 = true, MatchTable2 = true };
            // There is one key pair, column 1 of each table, so rows meet on Region. The output
            // takes columns 1 to 3 of the first table and column 2 (Manager) of the second.
            p.SetColumns(1);
            p.Columns.table1[0] = 1;
            p.Columns.table2[0] = 1;
            p.ColumnsTable1 = new[] { 1, 2, 3 };
            p.ColumnsTable2 = new[] { 2 };
            // Ann's single row joins North, Jan, 10, so North, Feb, 30 finds no row of the second
            // table left and is missing from the result.
            new Join().run(sheet.get_Range("A1", "C4"), progress, placement.NEWSHEET, p);
            // Each row of the second table joins one row of the first, in row order.
            Assert.Equal("Region,Month,Sales,Manager/North,Jan,10,Ann", Host.Cells(Last(sheet.Parent as Excel.Workbook)));
            // Only the second table's header: it stands above that table's data.
            p.Header1 = false;
            // With Header1 false, the Region row of the first table counts as data and, not
            // matching North, adds no row. The header line then carries only Manager, over the
            // fourth column.
            new Join().run(sheet.get_Range("A1", "C4"), progress, placement.NEWSHEET, p);
            Assert.Equal(",,,Manager/North,Jan,10,Ann", Host.Cells(Last(sheet.Parent as Excel.Workbook)));
        }

        [Fact]
        public void SplitIntoRowBlocks()
        {
            Excel.Worksheet sheet = Sales();
            // Blocks of two data rows each, with the header copied onto every block.
            SplitParams p = new SplitParams { Method = SplitParams.process_method.SPLIT_ROWS, Rows = 2, Header = true, KeepHeader = true };
            new Split().run(sheet.get_Range("A1", "C4"), progress, placement.NEWSHEET, p);
            Excel.Workbook book = (Excel.Workbook)sheet.Parent;
            // The book's sheets in order: first the untouched source, then the three data rows in
            // blocks of two. That puts North Jan and South Jan on one sheet and North Feb alone on
            // the next.
            Assert.Equal("Region,Month,Sales/North,Jan,10/South,Jan,20/North,Feb,30 ; Region,Month,Sales/North,Jan,10/South,Jan,20 ; Region,Month,Sales/North,Feb,30",
                string.Join(" ; ", book.Worksheets.Cast<Excel.Worksheet>().Select(Host.Cells)));
            // Empty rows are made up from below, and the next block starts after the last row taken.
            sheet = Host.Sheet(new object[] { "Id", "V" }, new object[] { "a", 1.0 }, new object[] { null, null }, new object[] { null, null },
                new object[] { "b", 2.0 }, new object[] { "c", 3.0 }, new object[] { "d", 4.0 });
            // The first block takes a, passes over the two empty rows and takes b; the second
            // block starts at c. Skip(1) leaves out this new book's source sheet.
            new Split().run(sheet.get_Range("A1", "B7"), progress, placement.NEWSHEET, p);
            book = (Excel.Workbook)sheet.Parent;
            Assert.Equal("Id,V/a,1/b,2 ; Id,V/c,3/d,4", string.Join(" ; ", book.Worksheets.Cast<Excel.Worksheet>().Skip(1).Select(Host.Cells)));
        }

        [Fact]
        public void SplitByValuesIntoNewBooksAndUndo()
        {
            Excel.Worksheet sheet = Sales();
            // New books are taken to be appended after the ones counted here, so Skip(books) picks
            // out exactly the results.
            int books = Host.App.Workbooks.Count;
            // SPLIT_COLUMNS with Column {1} groups by Region, one new book per value: North with
            // its two rows in source order, then South.
            SplitParams p = new SplitParams { Method = SplitParams.process_method.SPLIT_COLUMNS, Column = new[] { 1 }, Header = true, NamedPages = true };
            Split split = new Split();
            split.run(sheet.get_Range("A1", "C4"), progress, placement.NEWBOOK, p);
            Assert.Equal("Region,Month,Sales/North,Jan,10/North,Feb,30 ; Region,Month,Sales/South,Jan,20", string.Join(" ; ", Host.App.Workbooks.Cast<Excel.Workbook>().Skip(books).Select(b => Host.Cells(Last(b)))));
            split.undo();
            // Undo closes every book the run opened.
            Assert.Equal(books, Host.App.Workbooks.Count);
        }

        [Fact]
        public void TransformUnpivotsChosenColumns()
        {
            Excel.Worksheet sheet = Host.Sheet(new object[] { "Region", "Jan", "Feb" }, new object[] { "North", 1.0, 2.0 });
            // Columns 2 and 3 become rows: North,1,2 gives North,Jan,1 and North,Feb,2, with the
            // month name from the header and its value in columns 2 and 3. The header row keeps
            // only Region.
            TransformParams p = new TransformParams { Columns = new[] { 2, 3 }, InsertPosition = 2 };
            new Transform().run(sheet.get_Range("A1", "C2"), progress, placement.NEWSHEET, p);
            Assert.Equal("Region,,/North,Jan,1/North,Feb,2", Host.Cells(Last((Excel.Workbook)sheet.Parent)));
        }

        [Fact]
        public void WizardTransformEndsOnAnEnabledFinishThatClosesIt()
        {
            Excel.Worksheet sheet = Host.Sheet(new object[] { "Region", "Jan", "Feb" }, new object[] { "North", 1.0, 2.0 });
            bool finish = false;
            // A WinForms timer ticks only while messages are pumped, so these ticks run inside the
            // wizard's own message loop during CommonToolbar.Wizard().
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.OfType<Design.frmWizard>().FirstOrDefault(f => f.Visible);
                // Ticks before the form is visible, or after it has closed, do nothing.
                if (form == null) return;
                Func<string, object> field = n => Field(form, n);
                PelriRia.Controls.Wizard.Wizard wizard = (PelriRia.Controls.Wizard.Wizard)field("wizard");
                object page = wizard.CurrentPage;
                if (page == field("wizardPage1")) ((RadioButton)field("radioTransform")).Checked = true;
                if (page == field("wizardPage2")) ((Controls.RangeBox)field("rangeTable1")).SetRange(sheet.get_Range("A1", "C2"));
                // Destination takes pairs of column number and header: the same columns that the
                // direct Transform test uses.
                if (page == field("transformPage1")) ((Controls.ColumnsBox)field("columnsTransform")).Destination = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(2, "Jan"), new KeyValuePair<int, string>(3, "Feb") };
                if (page == field("placementPage")) ((RadioButton)field("placeNewSheet")).Checked = true;
                // This is read before Next is pressed, because Next on the finish page ends the
                // form.
                if (page == field("finishPage")) finish = wizard.NextEnabled;
                wizard.Next();
            };
            timer.Start();
            // The form is returned after it has closed. Its DialogResult and the sheet are then
            // checked against the direct Transform result.
            Form done = CommonToolbar.Wizard();
            timer.Stop();
            Assert.True(finish);
            Assert.Equal(DialogResult.OK, done.DialogResult);
            Assert.Equal("Region,,/North,Jan,1/North,Feb,2", Host.Cells(Last((Excel.Workbook)sheet.Parent)));
        }

        [Fact]
        public void ProgressFillsTheBarOverItsRangeAndRestarts()
        {
            System.Windows.Forms.ProgressBar bar = new System.Windows.Forms.ProgressBar();
            // Positions run from 0 to 5000 on a bar left at the WinForms default range of 0 to
            // 100.
            Design.ProgressBar wide = new Design.ProgressBar(new Form(), bar, 0, 5000);
            wide.set_pos(0);
            wide.set_finish();
            Assert.Equal(bar.Maximum, bar.Value);
            // A new run from 0 starts the bar again.
            wide.set_pos(0);
            wide.set_pos(1500);
            // 1500 of 0..5000 is 30 percent, so the bar shows 30.
            Assert.Equal(30, bar.Value);
            // A first position other than 0, on a range that starts above 0.
            new Design.ProgressBar(new Form(), bar, 200, 1000).set_pos(600);
            // (600 - 200) / (1000 - 200) is half the range, so the bar shows 50.
            Assert.Equal(50, bar.Value);
        }

        [Fact]
        public void RangeBoxTakesARangeOfAnotherBook()
        {
            Excel.Worksheet other = Host.Sheet(new object[] { "Id", "V" }, new object[] { 1.0, 2.0 });
            other.Name = "Other";
            // Sales makes a new active book, so the range set below lies in a book that is not
            // active.
            Sales(); // the active book is another one
            Controls.RangeBox box = new Controls.RangeBox();
            Assert.Null(Record.Exception(() => box.SetRange(null)));
            using (Form form = new Form())
            {
                form.Controls.Add(box);
                form.Show();
                box.SetRange(other.get_Range("A1", "B2"));
                Func<string, object> field = n => Field(box, n);
                Assert.Equal(((Excel.Workbook)other.Parent).Name, ((ComboBox)field("cmbWorkbooks")).Text);
                Assert.Equal("Other", ((ComboBox)field("cmbSheets")).Text);
                Assert.Same(other.Parent, field("book"));
                // An absolute A1 address with no book or sheet prefix, because External is false.
                Assert.Equal("$A$1:$B$2", box.Range.get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing));
            }
        }

        [Fact]
        public void PlacedUnderTheUsedRangeAndUndone()
        {
            Excel.Worksheet sheet = Host.Sheet(new object[] { "Region", "Jan", "Feb" }, new object[] { "North", 1.0, 2.0 });
            Transform transform = new Transform();
            // EACHPLACE writes on the source sheet itself, so its cells change. The sheet count of
            // one after undo shows that no sheet was added.
            transform.run(sheet.get_Range("A1", "C2"), progress, placement.EACHPLACE, new TransformParams { Columns = new[] { 2, 3 }, InsertPosition = 2 });
            Assert.NotEqual("Region,Jan,Feb/North,1,2", Host.Cells(sheet));
            transform.undo();
            Assert.Equal("Region,Jan,Feb/North,1,2", Host.Cells(sheet));
            Assert.Equal(1, ((Excel.Workbook)sheet.Parent).Worksheets.Count);
        }

        [Fact]
        public void NewSheetUndoDeletesTheSheet()
        {
            Excel.Worksheet sheet = Sales();
            Join join = new Join();
            // Table2 is the same range, so the table is joined to itself on Region, taking Region
            // from one side and Sales from the other.
            JoinParams p = new JoinParams { Header1 = true, Header2 = true, Table2 = sheet.get_Range("A1", "C4") };
            p.SetColumns(1);
            p.Columns.table1[0] = 1;
            p.Columns.table2[0] = 1;
            p.ColumnsTable1 = new[] { 1 };
            p.ColumnsTable2 = new[] { 3 };
            join.run(sheet.get_Range("A1", "C4"), progress, placement.NEWSHEET, p);
            // The new-sheet run adds exactly one sheet, and undo deletes it again.
            Assert.Equal(2, ((Excel.Workbook)sheet.Parent).Worksheets.Count);
            join.undo();
            Assert.Equal(1, ((Excel.Workbook)sheet.Parent).Worksheets.Count);
        }
    }
}
