/*
 * Connects the add-in to Excel through IDTExtensibility2 and serves the ribbon through
 * IRibbonExtensibility. On connection it loads the shared settings, sets the thread cultures,
 * takes the engine proxy from the COM add-in object and checks the license. It then either builds
 * a command-bar toolbar (Excel versions below 12) or relies on ribbon callbacks; if licensing
 * fails, the add-in disconnects itself. Static fields hold the Excel application, settings,
 * license and ribbon, so static helpers can reach them without an instance. Workbook activate and
 * deactivate events switch the wizard button or the toolbar on and off, and disconnection saves
 * the toolbar position and the settings before releasing Excel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Extensibility;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using PelriRia.TablesMaster.Engine;
using System.Threading;
using System.Globalization;
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.Office.Core;
using PelriRia.TablesMaster.Design;
using TablesMasterShimLib;
using System.Runtime.CompilerServices;

namespace PelriRia.TablesMaster
{
    /// <summary>The object for implementing addin.</summary>
    [GuidAttribute("D03C0FA5-6347-47AA-B8DF-66F2B21F24E1"), ProgId("TablesMaster.Connect"), ClassInterface(ClassInterfaceType.AutoDual)]    
    public class Connect : IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        /// Shared flag exposed through StopProcessing; being static, it holds one value for every
        /// Connect instance.
        /// </summary>
        private static bool stop_processing = false;
        /// <summary>
        /// Set in OnConnection; get_application and get_version read it, so they need OnConnection
        /// to have stored it first.
        /// </summary>
        private static Excel.Application appExcel;
        /// <summary>
        /// Created on the first get_settings call and reused afterwards; OnConnection and
        /// SetLanguage reassign it from get_settings, which returns that same object.
        /// </summary>
        private static UserSettings settings = null;
        private object addInInstance;
        /// <summary>
        /// Created by CheckRegistration and null until then, which is why is_registered,
        /// reload_license and Invalidate test it for null.
        /// </summary>
        private static LicenseHelper license = null;
        /// <summary>
        /// Starts true; the workbook event handlers set it, and GetCustomUI and WizardEnabled
        /// report it to the ribbon.
        /// </summary>
        private bool wizard_button = true;
        /// <summary>
        /// Taken from the COM add-in's Object property in OnConnection; DoConnect is called on it
        /// as the last connection step.
        /// </summary>
        static private TablesMasterShimLib.ITablesTransformerEngine s_proxy = null;
        /// <summary>
        /// Created only for Excel versions below 12 and null otherwise, so every use checks it
        /// first.
        /// </summary>
        private toolbar bar;
        /// <summary>
        /// Stored by Ribbon_OnLoad; static so that the static Invalidate can refresh the ribbon.
        /// </summary>
        static IRibbonUI ribbon;

        /// <summary>Implements the constructor for the Add-in object.
        /// Place your initialization code within this method.</summary>
        public Connect()
        {            
            // Visual styles are turned on before any of the add-in's forms exist, so its dialogs
            // are drawn with themed controls.
            System.Windows.Forms.Application.EnableVisualStyles();
        }

        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface.
        /// Receives notification that the add-in is being loaded.</summary>
        /// <param term='application'>
        /// Root object of the host application.
        /// </param>
        /// <param term='connectMode'>
        /// Describes how the add-in is being loaded.
        /// </param>
        /// <param term='addInInst'>
        /// Object representing this add-in.
        /// </param>
        /// <param term='custom'>
        /// Description of param.
        /// </param>
        /// <seealso class='IDTExtensibility2' />       
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            try
            {                                                                 
                // Forced to en-US while settings load, so number and date parsing does not depend
                // on the user's locale; the previous culture is never restored.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");   
                
                // Settings must be loaded before set_thread_culture, which reads their Culture to
                // set the UI culture.
                settings = get_settings();
                set_thread_culture();

                // The COM add-in object's Object property carries the engine proxy; if the cast
                // fails, the exception lands in the generic catch below.
                Office.COMAddIn instance = (Office.COMAddIn)addInInst;
                s_proxy = (TablesMasterShimLib.ITablesTransformerEngine)instance.Object;

                

            
                // Stored before SetLanguage, CheckRegistration and get_version run, since
                // get_version reads the application's Version.
                appExcel = (Excel.Application)application;
                this.addInInstance = addInInst;
                
                SetLanguage();
                // Throws WOLicenseException when license initialisation fails; the toolbar setup,
                // the event hookups and DoConnect below are then skipped.
                CheckRegistration();
                // get_version gives the major number: "11.0" gives 11 and takes the toolbar path,
                // while "12.0" and later rely on the ribbon.
                if (get_version() < 12)
                {
                    bar = new toolbar();
                    bar.create_toolbar();
                    bar.load_position();
                }
                // These handlers keep wizard_button or the toolbar's Enabled state in step with
                // the open workbooks.
                appExcel.WorkbookActivate += workbook_activate;
                appExcel.WorkbookDeactivate += workbook_deactivate;

                s_proxy.DoConnect();                                               
            }
            catch (WOLicenseException)
            {
                // On a license failure the add-in unloads itself instead of showing an error.
                UnloadPlugin();
            }
            catch (Exception e)
            {
                // Any other failure is shown with its message and stack trace; the connection
                // steps after the failing one do not run.
                string error;
                error = String.Format("Message: {0}\n\nStackTrace: \n{1}\n", e.Message, e.StackTrace);

                MessageBox.Show(error,
                                Properties.Resources.ProductShortName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the settings and sets the UI culture from them; the finally block puts
        /// CurrentCulture back to en-US whether or not that succeeded.
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                settings = get_settings();
                System.Threading.Thread.CurrentThread.CurrentUICulture = settings.Culture;                
            }
            catch (Exception ex)
            {
                string error;
                error = String.Format("Message: {0}\n\nStackTrace: \n{1}\n", ex.Message, ex.StackTrace);

                MessageBox.Show(error,
                                Properties.Resources.ProductShortName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            finally
            {
                 System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");    
            }
        }

        /// <summary>
        /// Each call builds a new LicenseHelper, replaces the static one and passes this instance
        /// to Init. A false result becomes WOLicenseException, which OnConnection catches.
        /// </summary>
        public void CheckRegistration()
        {
            license = new LicenseHelper();
            if (!license.Init(this))
            {
                throw new WOLicenseException();
            }
        }

        /// <summary>
        /// Looks up this add-in in Excel's COMAddIns by ProgId, compared case-insensitively, and
        /// sets Connect to false on the first match so that Excel unloads it; any exception is
        /// ignored.
        /// </summary>
        public void UnloadPlugin()
        {
            try
            {
                foreach(Office.COMAddIn item in appExcel.COMAddIns)
                {
                    if (String.Compare(item.ProgId, "TablesMaster.Connect", 
                        StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        item.Connect = false;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface.
        /// Receives notification that the add-in is being unloaded.</summary>
        /// <param term='disconnectMode'>
        /// Describes how the add-in is being unloaded.
        /// </param>
        /// <param term='custom'>
        /// Description of param.
        /// </param>
        /// <seealso class='IDTExtensibility2' />        
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            DoDisconnect(disconnectMode);
        }

        /// <summary>
        /// Teardown order: save the toolbar position; remove the toolbar only when the user closed
        /// the add-in, leaving it in place for other modes; save the settings; then release the
        /// Excel COM reference and force a garbage collection.
        /// </summary>
        public void DoDisconnect(ext_DisconnectMode disconnectMode)
        {
            try
            {
                if (bar != null)
                {
                    bar.save_position();
                    if (disconnectMode == ext_DisconnectMode.ext_dm_UserClosed)
                    {
                        bar.destroy_toolbar();
                    }
                }

                // get_settings creates the settings if they are absent, so saving happens even
                // when OnConnection failed before loading them.
                get_settings().save(false);

                if (appExcel != null && Marshal.IsComObject(appExcel))
                {
                    // Releases the runtime wrapper for Excel; the GC.Collect and
                    // WaitForPendingFinalizers calls that follow let other wrappers awaiting
                    // finalization drop their COM references too.
                    Marshal.ReleaseComObject(appExcel);
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception e)
            {
                string error;
                error = String.Format("Message: {0}\n\nStackTrace: \n{1}\n", e.Message, e.StackTrace);

                MessageBox.Show(error,
                                Properties.Resources.ProductShortName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

        }


        /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
        /// Receives notification that the collection of Add-ins has changed.</summary>
        /// <param term='custom'>
        /// Description of param.
        /// </param>
        /// <seealso class='IDTExtensibility2' />		
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface.
        /// Receives notification that the host application has completed loading.</summary>
        /// <param term='custom'>
        /// Description of param.
        /// </param>
        /// <seealso class='IDTExtensibility2' />		        
        public void OnStartupComplete(ref System.Array custom)
        {
        }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
        /// Receives notification that the host application is being unloaded.</summary>
        /// <param term='custom'>
        /// Description of param.
        /// </param>
        /// <seealso class='IDTExtensibility2' />		        
        public void OnBeginShutdown(ref System.Array custom)
        {
        }

        /// <summary>
        /// Office asks for the ribbon XML for each ribbon id. An empty string, meaning no custom
        /// ribbon, is returned when no application was stored or the license was never initialised.
        /// The UI culture is set first, so localized resources are read in the current language.
        /// </summary>
        public string GetCustomUI(string ribbon_id)
        {
            set_thread_culture();
            if (appExcel == null || !license.isInit()) return string.Empty;

            // For a registered license every @@start/@@end pair becomes XML comment delimiters,
            // hiding what lies between them; unregistered, only the first @@start and the first
            // @@end are removed, so that part shows. Both markers must be present, or IndexOf
            // returns -1 and Remove throws.
            string code = Properties.Resources.RibbonUI;
            if (license.isReg())
            {
                code = code.Replace("@@start", "<!--");
                code = code.Replace("@@end", "-->");
            }
            else
            {
                code = code.Remove(code.IndexOf("@@start"), "@@start".Length);
                code = code.Remove(code.IndexOf("@@end"), "@@end".Length);
            }

            // The current wizard state is written into the XML; the WizardEnabled callback returns
            // the same field.
            code = code.Replace("@@wizardenable", wizard_button ? "true" : "false");

            return code;
        }

        /// <summary>
        /// Office calls this with the ribbon object when the ribbon loads; keeping it lets
        /// Invalidate and the workbook handlers ask Office to query the callbacks again.
        /// </summary>
        public void Ribbon_OnLoad(IRibbonUI ctrl)
        {
            ribbon = ctrl;
        }

        public bool WizardEnabled(IRibbonControl ctrl)
        {
            return wizard_button;
        }

        /// <summary>
        /// The Register control is enabled only while the license is not registered.
        /// </summary>
        public bool RegisterEnabled(IRibbonControl ctrl)
        {
            return !license.isReg();
        }

        public void OnLaunchTM(IRibbonControl control)
        {
            CommonToolbar.Wizard();
        }

        public string GetScreentip(IRibbonControl control)
        {
            return Properties.Resources.ScreenTip;
        }

        public string GetSupertip(IRibbonControl control)
        {
            return Properties.Resources.SuperTip;
        }

        public void OnHelp(IRibbonControl control)
        {
            CommonToolbar.Help(this);
        }

        public void OnAbout(IRibbonControl control)
        {
            CommonToolbar.About();
        }

        public void OnHomePage(IRibbonControl control)
        {
            CommonToolbar.Homepage();
        }

        public void OnRegister(IRibbonControl control)
        {
            CommonToolbar.Register();
        }

        public void OnLicense(IRibbonControl control)
        {
            CommonToolbar.License(this);
        }

        public void OnEn(IRibbonControl control)
        {
            CommonToolbar.ChangeLang("tte_en");
        }

        public void OnRu(IRibbonControl control)
        {
            CommonToolbar.ChangeLang("tte_ru");
        }

        /// <summary>
        /// Image callback keyed by exact, case-sensitive name. ProductIcon and Help take
        /// FindIcon(32, 32, 32) from their icon resources, and the others take BuildIcon(1); Help
        /// and SmallHelp share HelpIcon. Each call builds a new MultiIcon, and unknown names return
        /// null.
        /// </summary>
        public stdole.IPictureDisp GetImage(string image)
        {             
            if (image == "ProductIcon")
            {
                Tools.MultiIcon mi = new Tools.MultiIcon(PelriRia.Properties.Resources.ProductIcon);                
                return Tools.CustomAxHost.GetIPictureDispFromImage(mi.FindIcon(32, 32, 32).ToBitmap());
            }

            if (image == "Help")
            {
                Tools.MultiIcon mi = new Tools.MultiIcon(PelriRia.Properties.Resources.HelpIcon);
                return Tools.CustomAxHost.GetIPictureDispFromImage(mi.FindIcon(32, 32, 32).ToBitmap());
            }

            if (image == "SmallHelp")
            {
                Tools.MultiIcon mi = new Tools.MultiIcon(PelriRia.Properties.Resources.HelpIcon);
                return Tools.CustomAxHost.GetIPictureDispFromImage(mi.BuildIcon(1).ToBitmap());
            }

            if (image == "Register")
            {
                Tools.MultiIcon mi = new Tools.MultiIcon(PelriRia.Properties.Resources.RegisterIcon);
                return Tools.CustomAxHost.GetIPictureDispFromImage(mi.BuildIcon(1).ToBitmap());
            }

            if (image == "License")
            {
                Tools.MultiIcon mi = new Tools.MultiIcon(PelriRia.Properties.Resources.LicenseIcon);
                return Tools.CustomAxHost.GetIPictureDispFromImage(mi.BuildIcon(1).ToBitmap());
            }

            if (image == "InetPage")
            {
                Tools.MultiIcon mi = new Tools.MultiIcon(PelriRia.Properties.Resources.InetPageIcon);
                return Tools.CustomAxHost.GetIPictureDispFromImage(mi.BuildIcon(1).ToBitmap());
            }

            if (image == "Lang")
            {
                Tools.MultiIcon mi = new Tools.MultiIcon(PelriRia.Properties.Resources.LangIcon);
                return Tools.CustomAxHost.GetIPictureDispFromImage(mi.BuildIcon(1).ToBitmap());
            }

            return null;
        }

        /// <summary>
        /// Static, so other code can refresh the ribbon; it does nothing until Ribbon_OnLoad has
        /// stored the ribbon. The license is reloaded first, so callbacks such as RegisterEnabled
        /// see the new state when Office queries them again.
        /// </summary>
        public static void Invalidate()
        {
            if (ribbon != null)
            {
                if (license != null)
                {
                    license.Reload();
                }
                ribbon.Invalidate();
            }
        }

        /// <summary>
        /// Any workbook becoming active enables the wizard: on version 12 and later through
        /// wizard_button and a ribbon refresh, on older versions through the toolbar.
        /// </summary>
        private void workbook_activate(Excel.Workbook sender)
        {
            
            if (get_version() >= 12)
            {
                this.wizard_button = true;
                if (ribbon != null)
                {
                    ribbon.Invalidate();
                }
            }
            else
            {
                if (bar != null)
                {
                    bar.Enabled = true;
                }
            }
        }

        private void workbook_deactivate(Excel.Workbook sender)
        {
            // Workbooks.Count is reduced by one to leave out the book being deactivated: with one
            // book open, 1 becomes 0 and disables the wizard; with three, 3 becomes 2 and keeps it
            // enabled.
            int books = appExcel.Workbooks.Count;
            if (get_version() >= 12)
            {
                this.wizard_button = --books > 0;
                if (ribbon != null)
                {
                    ribbon.Invalidate();
                }
            }
            else
            {
                if (bar != null)
                {
                    bar.Enabled = --books > 0;
                }
            }
        }

        public static Excel.Application get_application()
        {
            return appExcel;
        }

        /// <summary>
        /// Takes the major version from Excel's Version string, so "12.0" gives 12; a non-numeric
        /// first part gives -1, which counts as below 12 and selects the toolbar path. appExcel
        /// must already be set.
        /// </summary>
        public static int get_version()
        {
            string[] s = get_application().Version.Split('.');
            int ver;
            if (int.TryParse(s[0], out ver))
                return ver;
            else
                return -1; // invalid version
        }

        /// <summary>
        /// False while no license object exists yet.
        /// </summary>
        internal static bool is_registered()
        {
            return license != null && license.isReg();
        }

        internal static void reload_license()
        {
            if (license != null)
            {
                license.Reload();                
            }
        }

        /// <summary>
        /// Sets only the UI culture, from settings created on demand; CurrentCulture is left
        /// unchanged.
        /// </summary>
        public static void set_thread_culture()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = get_settings().Culture;
        }

        /// <summary>
        /// Created on the first call; every later caller, DoDisconnect included, gets the same
        /// instance.
        /// </summary>
        public static UserSettings get_settings()
        {
            if(settings == null)
              settings = new UserSettings();
            return settings;
        }

        /// <summary>
        /// Static flag shared by all Connect instances and readable without one; this class only
        /// stores it.
        /// </summary>
        public static bool StopProcessing
        {
            get { return Connect.stop_processing; }
            set { Connect.stop_processing = value; }
        }
    }

    /// <summary>
    /// Thrown by CheckRegistration and caught by OnConnection, which then calls UnloadPlugin.
    /// </summary>
    class WOLicenseException : System.Exception
    {
        public WOLicenseException() : base() {}
    }
}
