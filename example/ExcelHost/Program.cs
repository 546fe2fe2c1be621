// Example host: does Excel's part and no more. It makes the Excel stand-in with a workbook holding
// a small table, loads the add-in through COMAddIn as Excel would, calls the ribbon callback named
// on the command line and prints what came back. Each screen that opens is printed with its texts
// and closed after a few seconds, so the run ends by itself under Xvfb.
//   mono ExcelHost.exe CALLBACK [EXCEL_VERSION] [SECONDS_PER_SCREEN]
// CALLBACK is OnLaunchTM, OnHelp, OnAbout, OnHomePage, OnRegister, OnLicense, OnEn, OnRu or GetImage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

static class Program
{
    static readonly HashSet<Form> seen = new HashSet<Form>();

    [STAThread]
    static int Main(string[] args)
    {
        string callback = args.Length > 0 ? args[0] : "OnLaunchTM";
        Excel.Application app = new Excel.Application(args.Length > 1 ? args[1] : "14.0");
        int seconds = args.Length > 2 ? int.Parse(args[2]) : 2;
        Excel.Workbook book = app.Workbooks.Add(Type.Missing);
        Excel.Worksheet sheet = (Excel.Worksheet)book.ActiveSheet;
        object[,] table = { { "Region", "Month", "Sales" }, { "North", "Jan", 10.0 }, { "South", "Jan", 20.0 }, { "North", "Feb", 30.0 } };
        sheet.get_Range("A1", "C4").Value2 = table;

        COMAddIn addin = new COMAddIn("TablesMaster.Connect", new TablesMasterShimLib.TablesTransformerEngineClass());
        app.COMAddIns.Add(addin);
        Timer timer = new Timer { Interval = 500 };
        timer.Tick += (s, e) => watch_screens(seconds);
        timer.Start();

        var connect = new PelriRia.TablesMaster.Connect();
        Array custom = new object[0];
        connect.OnConnection(app, ext_ConnectMode.ext_cm_Startup, addin, ref custom);
        Console.WriteLine("Add-in connected: " + addin.Connect);
        string ui = connect.GetCustomUI("Microsoft.Excel.Workbook");
        Console.WriteLine("GetCustomUI: " + (ui.Length == 0 ? "(empty ribbon)" : ui));
        RibbonUI ribbon = new RibbonUI();
        connect.Ribbon_OnLoad(ribbon);

        IRibbonControl control = new RibbonControl(callback);
        if (app.CommandBars.Count > 0)
        {
            foreach (CommandBar bar in app.CommandBars)
                Console.WriteLine("Command bar: " + bar.Name + " [" + string.Join(", ", captions(bar.Controls)) + "]");
        }
        if (callback == "GetImage")
        {
            stdole.IPictureDisp picture = connect.GetImage("ProductIcon");
            Console.WriteLine("GetImage(ProductIcon): " + picture.Width + "x" + picture.Height);
        }
        else
            typeof(PelriRia.TablesMaster.Connect).GetMethod(callback).Invoke(connect, new object[] { control });

        Console.WriteLine("Help topic asked for: " + (PelriRia.HTMLHelp.Helper.LastTopic == 0 ? "none" : PelriRia.HTMLHelp.Helper.LastProduct + " #" + PelriRia.HTMLHelp.Helper.LastTopic));
        Console.WriteLine("Saved culture: " + new PelriRia.TablesMaster.UserSettings().Culture.Name);
        Console.WriteLine("Ribbon invalidated: " + ribbon.Invalidations + " time(s)");
        foreach (Excel.Workbook b in app.Workbooks)
            foreach (Excel.Worksheet ws in b.Worksheets)
                print_sheet(b, ws);
        connect.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        timer.Stop();
        return 0;
    }

    static IEnumerable<string> captions(CommandBarControls controls)
    {
        foreach (CommandBarControl c in controls)
        {
            CommandBarPopup popup = c as CommandBarPopup;
            yield return popup == null ? c.Caption : c.Caption + " [" + string.Join(", ", captions(popup.Controls)) + "]";
        }
    }

    static void print_sheet(Excel.Workbook book, Excel.Worksheet sheet)
    {
        Excel.Range used = sheet.UsedRange;
        Console.WriteLine("Sheet " + book.Name + "!" + sheet.Name + ":");
        for (int r = 1; r <= used.Rows.Count; r++)
        {
            var row = new List<string>();
            for (int c = 1; c <= used.Columns.Count; c++)
                row.Add(Convert.ToString(((Excel.Range)used.Cells[r, c]).Value2));
            Console.WriteLine("  " + string.Join(" | ", row));
        }
    }

    /// <summary>Prints each new screen with its texts, then closes it once it has been shown a while.</summary>
    static void watch_screens(int seconds)
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            if (!f.Visible) continue;
            if (seen.Add(f))
            {
                f.Tag = DateTime.Now;
                Console.WriteLine("Screen opened: " + f.GetType().Name + " \"" + f.Text + "\"");
                foreach (string t in texts(f).Distinct())
                    Console.WriteLine("    " + t.Replace("\n", " "));
            }
            else if ((DateTime.Now - (DateTime)f.Tag).TotalSeconds >= seconds)
                f.Close();
        }
    }

    static IEnumerable<string> texts(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            if (!c.Visible) continue;
            if (!(c is Form) && !string.IsNullOrEmpty(c.Text) && !(c is TextBox)) yield return c.Text;
            foreach (string t in texts(c)) yield return t;
        }
    }
}
