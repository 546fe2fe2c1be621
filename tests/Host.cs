// Loads the add-in once as Excel would (the refusing licence stand-in shows the start wizard, which
// is closed here, and the add-in then unloads itself), and gives each test a fresh workbook.
using System;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using PelriRia.TablesMaster;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelriRia.TablesMaster.Tests
{
    public static class Host
    {
        public static readonly Excel.Application App = new Excel.Application("14.0");
        public static readonly COMAddIn AddIn = new COMAddIn("TablesMaster.Connect", new TablesMasterShimLib.TablesTransformerEngineClass());
        public static readonly Connect Connect = new Connect();
        public static int Screens;

        static Host()
        {
            App.COMAddIns.Add(AddIn);
            Array custom = new object[0];
            CloseScreens(() => Connect.OnConnection(App, ext_ConnectMode.ext_cm_Startup, AddIn, ref custom));
        }

        /// <summary>Runs action while closing every form that it opens.</summary>
        public static void CloseScreens(System.Action action)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    Screens++;
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); }
        }

        /// <summary>A new active workbook whose first sheet holds rows from A1.</summary>
        public static Excel.Worksheet Sheet(params object[][] rows)
        {
            Excel.Workbook book = App.Workbooks.Add(Type.Missing);
            Excel.Worksheet sheet = (Excel.Worksheet)book.ActiveSheet;
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    ((Excel.Range)sheet.Cells[r + 1, c + 1]).Value2 = rows[r][c];
            return sheet;
        }

        public static string Cells(Excel.Worksheet sheet)
        {
            Excel.Range used = sheet.UsedRange;
            return string.Join("/", Enumerable.Range(1, used.Rows.Count).Select(r => string.Join(",",
                Enumerable.Range(1, used.Columns.Count).Select(c => Convert.ToString(((Excel.Range)used.Cells[r, c]).Value2)))));
        }
    }
}
