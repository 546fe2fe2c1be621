/*
 * Tests of the add-in's entry points against the single instance that Host loads at startup. They
 * check that the refused licence leaves the add-in unloaded with no ribbon, which help topics the
 * help and licence commands request, and that the language switch is saved and refreshes the
 * ribbon. They also cover the Russian resources, the command bar built for hosts without a ribbon,
 * and the checksum routine. The tests share Host's application and settings, so the culture tests
 * put both the thread and the saved culture back when they end.
 */
using System.Linq;
using Microsoft.Office.Core;
using PelriRia.TablesMaster.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelriRia.TablesMaster.Tests
{
    public class AddInTests
    {
        static readonly Connect connect = Host.Connect;

        [Fact]
        public void RefusedLicenceShowsTheStartWizardUnloadsAndGivesNoRibbon()
        {
            // Screens counts the forms that CloseScreens closed while OnConnection ran, so any
            // value above zero means a wizard came up. AddIn.Connect being false then shows the
            // add-in unloaded itself, and an unloaded add-in is expected to give empty ribbon XML.
            Assert.True(Host.Screens > 0);
            Assert.False(Host.AddIn.Connect);
            Assert.Equal(string.Empty, connect.GetCustomUI("Microsoft.Excel.Workbook"));
        }

        [Fact]
        public void HelpAndLicenceAskForTheirTopics()
        {
            connect.OnHelp(new RibbonControl("help"));
            // LastTopic holds the last topic requested: 101 for help and 102 for the licence page.
            Assert.Equal(101, PelriRia.HTMLHelp.Helper.LastTopic);
            connect.OnLicense(new RibbonControl("license"));
            Assert.Equal(102, PelriRia.HTMLHelp.Helper.LastTopic);
        }

        [Fact]
        public void LanguageSwitchSavesTheCultureAndInvalidatesTheRibbon()
        {
            RibbonUI ribbon = new RibbonUI();
            connect.Ribbon_OnLoad(ribbon);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
            try
            {
                // OnRu runs inside CloseScreens, so any form it opens is closed by the timer and
                // the call returns.
                Host.CloseScreens(() => connect.OnRu(new RibbonControl("ru")));
                // A fresh UserSettings is expected to read back ru, so the culture must be saved
                // and not only set on the thread. The ribbon loaded above should be invalidated
                // exactly once.
                Assert.Equal("ru", new UserSettings().Culture.TwoLetterISOLanguageName);
                Assert.Equal(1, ribbon.Invalidations);
            }
            finally
            {
                // The saved culture goes back to English even when an assertion fails, so later
                // tests and the next run start from English.
                UserSettings settings = Connect.get_settings();
                settings.Culture = System.Globalization.CultureInfo.CreateSpecificCulture("en");
                settings.save();
            }
        }

        [Fact]
        public void RussianCultureGivesTheRussianRibbonAndForms()
        {
            // The thread culture is restored in finally. Tests run one at a time under the
            // assembly attribute in Host, so no other test sees Russian meanwhile.
            System.Globalization.CultureInfo saved = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru");
            try
            {
                string ui = Properties.Resources.RibbonUI;
                // GetCustomUI removes these markers, so the translated ribbon must keep them.
                foreach (string marker in new[] { "@@start", "@@end", "@@wizardenable", "label=\"Справка\"" })
                    Assert.Contains(marker, ui);
                // radioJoin is private, so its text is read by reflection from a form built while
                // the thread is Russian.
                using (Design.frmWizard wizard = new Design.frmWizard())
                    Assert.Equal("Объединить две таблицы", ((System.Windows.Forms.RadioButton)typeof(Design.frmWizard).GetField("radioJoin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard)).Text);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = saved;
            }
        }

        [Fact]
        public void CommandBarForOldHostsHoldsTheButtons()
        {
            toolbar bar = new toolbar();
            bar.create_toolbar();
            // The new bar is taken to be the last one in App.CommandBars. It must hold exactly one
            // popup, the help menu, and its first control must be the product button.
            CommandBar made = Host.App.CommandBars.Cast<CommandBar>().Last();
            CommandBarPopup help = made.Controls.Cast<CommandBarControl>().OfType<CommandBarPopup>().Single();
            Assert.Equal(Properties.Resources.ProductShortName, made.Controls.Cast<CommandBarControl>().First().Caption);
            Assert.Equal(6, help.Controls.Count);
            ((CommandBarButton)help.Controls.Cast<CommandBarControl>().First()).Execute();
            Assert.Equal(101, PelriRia.HTMLHelp.Helper.LastTopic);
            bar.Enabled = false;
            Assert.All(made.Controls.Cast<CommandBarControl>(), c => Assert.False(c.Enabled));
            // Made again with the same captions, the menus and buttons already there are given back.
            System.Func<string, object[], object> make = (n, a) => typeof(toolbar).GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Single(m => m.Name == n && m.GetParameters()[0].ParameterType == a[0].GetType()).Invoke(bar, a);
            Assert.Same(help, make("create_menu", new object[] { made, Properties.Resources.CmdBarHelp, "", true, true, true }));
            Assert.Same(help.Controls.Cast<CommandBarControl>().OfType<CommandBarPopup>().Single(), make("create_menu", new object[] { help, Properties.Resources.CmdBarLang, "", true, true, true }));
            Assert.Same(made.Controls.Cast<CommandBarControl>().First(), make("create_button", new object[] { made, MsoButtonStyle.msoButtonCaption, true, Properties.Resources.ProductShortName, "", null, null, true, false }));
            Assert.Same(help.Controls.Cast<CommandBarControl>().First(), make("create_button", new object[] { help, MsoButtonStyle.msoButtonCaption, true, Properties.Resources.CmdBarBtnHelp, "", null, null, true, false }));
            // The count is still six after the four calls, so nothing was added twice.
            Assert.Equal(6, help.Controls.Count);
            bar.destroy_toolbar();
        }

        [Fact]
        public void Crc32OfTheCheckString()
        {
            // 0xCBF43926 is the standard CRC-32 check value of the ASCII digits 1 to 9; here 0 is
            // passed as the first argument.
            Assert.Equal(0xCBF43926u, CRC32.CRC32x(0, System.Text.Encoding.ASCII.GetBytes("123456789")));
        }
    }
}
