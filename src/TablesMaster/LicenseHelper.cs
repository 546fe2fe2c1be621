/*
 * Loads the product license at start-up and decides whether the add-in may run. Init configures
 * the license manager with product identifiers, the assembly's product version and resource data,
 * then loads the license. With no license it shows the start wizard, repeating only after a
 * language change. A trial outside its period shows the finish dialog, and the license is kept
 * only if it is activated afterwards. isInit and isReg answer from the loaded license, and Reload
 * refreshes it.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using PelriRia.Licensing;
using PelriRia.TrialWizards;
using PelriRia.Properties;
using PelriRia.TablesMaster.Utils;
using System.Threading;

namespace PelriRia.TablesMaster
{
    class LicenseHelper
    {
        /// <summary>
        /// Null means no usable license; isInit and isReg both read it.
        /// </summary>
        private MlLicense license;

        /// <summary>
        /// Initialize license class
        /// </summary>
        public bool Init(Object owner)
        {
            byte[] product_key = { 0 };
            byte[] crypt_key = { 0 };
            DateTime creation_data = new DateTime(2010, 11, 1);
            string title = Properties.Resources.ProductName;

            string uncrypted_product_key = XorHelper.uncrypt(product_key, (byte)103, (byte)0);
            string uncrypted_crypt_key = XorHelper.uncrypt(crypt_key, (byte)232, (byte)0);

            // Guid parsing throws FormatException when the decoded text is not in GUID form.
            Guid product_id = new Guid(uncrypted_product_key);
            Guid crypt_id = new Guid(uncrypted_crypt_key);

            // The version handed to the provider is the ProductVersion of the assembly that
            // defines the owner object's type.
            string app_path = owner.GetType().Module.Assembly.Location;
            System.Diagnostics.FileVersionInfo fi = System.Diagnostics.FileVersionInfo.GetVersionInfo(app_path);

            byte[] key = Properties.Resources.Data;

            MlLicenseManager.Init(new DefaultLicenseProvider(Properties.Resources.ProductShortName, title, product_id, crypt_id, fi.ProductVersion, 20, key, creation_data, Homepage, Purchagepage));

            license = MlLicenseManager.LoadLicense();

            // first launch
            if (license == null)
            {
                bool again = true;
                StartWizard wz = null;
                // Each pass saves the wizard's UI culture to user settings when the language
                // changed and then shows the wizard again. Otherwise one pass ends the loop,
                // whether or not a license was created.
                while (again && license == null)
                {
                    Interface.Start start = new Interface.Start();
                    wz = start;
                    start.ShowDialog();
                    var res = wz.WizardResult;
                    again = wz.languageChanged;

                    if (again)
                    {
                        UserSettings settings = Connect.get_settings();
                        settings.Culture = Thread.CurrentThread.CurrentUICulture;
                    }

                    license = MlLicenseManager.LoadLicense();
                }
            } // expire check
            else
            {
                if (license.LicenseType == LicenseType.TRIAL)
                {
                    // A trial counts as expired when ActivityDays is negative or beyond the
                    // provider's TrialPeriod; for example, with a 30-day period, day 31 is
                    // expired.
                    if (license.ActivityDays < 0 || license.ActivityDays > MlLicenseManager.LicenseProvider.TrialPeriod)
                    {
                        Interface.Finish fin = new Interface.Finish();
                        fin.ShowDialog();

                        license = MlLicenseManager.LoadLicense();

                        // After the finish dialog the license is reloaded, and anything other than
                        // an activated license is dropped.
                        if (license.LicenseType != LicenseType.ACTIVATED)
                        {
                            license = null;
                            GC.Collect();
                        }
                    }
                }
            }

            // False makes the caller treat the add-in as unlicensed; true means a license is
            // loaded.
            if (license == null)
            {
                return false;
            }

            return true;
        }

        public void Reload()
        {
            license = MlLicenseManager.LoadLicense();
        }

        public bool isInit()
        {
            return license != null;
        }

        /// <summary>
        /// True only when a license is loaded and its type is ACTIVATED, so a valid trial still
        /// returns false.
        /// </summary>
        public bool isReg()
        {
            if (!isInit())
            {
                return false;
            }
            return (license.LicenseType == LicenseType.ACTIVATED);
        }

        private string Homepage
        {
            get
            {
                return PelriRia.Properties.Resources.HomePage;
            }
        }

        private string Purchagepage
        {
            get
            {
                return PelriRia.Properties.Resources.PurchasePage;
            }
        }
    }
}
