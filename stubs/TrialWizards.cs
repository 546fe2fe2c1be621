// Stand-in for the maker's PelriRia.TrialWizards library: the start wizard shown on first launch and
// the end wizard shown when the trial has run out, with the controls that the add-in's forms fill in
// from their own resources. Keys typed here go to the licence stand-in, which refuses every one.
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using PelriRia.Controls.Wizard;
using PelriRia.Licensing;

namespace PelriRia.TabWizard
{
    /// <summary>A tab control whose pages are walked with the wizard buttons; the tabs themselves stay hidden.</summary>
    public class TabWizardControl : TabControl
    {
        public TabWizardControl()
        {
            Dock = DockStyle.Fill;
            Appearance = TabAppearance.FlatButtons;
            ItemSize = new Size(0, 1);
            SizeMode = TabSizeMode.Fixed;
        }
    }
}

namespace PelriRia.TrialWizards
{
    /// <summary>What is common to both trial wizards: pages in a tab control, key entry and the footer buttons.</summary>
    public class TrialWizardBase : Form
    {
        protected PelriRia.TabWizard.TabWizardControl tabControl = new PelriRia.TabWizard.TabWizardControl();
        protected Panel FooterPanel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
        protected InfoPage infoPage1 = new InfoPage();
        protected Label label3 = new Label { Location = new Point(8, 8), Size = new Size(380, 40) };
        protected Label label4 = new Label { Location = new Point(8, 56), Size = new Size(380, 20) };
        protected LinkLabel supportLink = new LinkLabel { Location = new Point(8, 150), Size = new Size(380, 20) };
        protected TextBox registrationKey = new TextBox { Location = new Point(8, 80), Size = new Size(280, 20) };
        protected Button enterKey = new Button { Location = new Point(296, 78), Size = new Size(90, 23), Text = "Activate" };
        protected Button back = new Button { Text = "< Back", Size = new Size(75, 23), Location = new Point(200, 8) };
        protected Button next = new Button { Text = "Next >", Size = new Size(75, 23), Location = new Point(280, 8) };
        protected Button cancel = new Button { Text = "Close", Size = new Size(75, 23), Location = new Point(360, 8) };
        private readonly Button help = new Button { Text = "Help", Size = new Size(75, 23), Location = new Point(440, 8) };

        public event EventHandler HelpClick;

        public TrialWizardBase()
        {
            ClientSize = new Size(540, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(tabControl);
            Controls.Add(FooterPanel);
            FooterPanel.Controls.AddRange(new Control[] { back, next, cancel, help });
            help.Click += (s, e) => { if (HelpClick != null) HelpClick(this, e); };
            cancel.Click += (s, e) => { WizardResult = DialogResult.Cancel; Close(); };
            back.Click += (s, e) => { if (tabControl.SelectedIndex > 0) tabControl.SelectedIndex--; };
            next.Click += (s, e) =>
            {
                if (tabControl.SelectedIndex < tabControl.TabCount - 1)
                    tabControl.SelectedIndex++;
                else
                {
                    WizardResult = DialogResult.OK;
                    Close();
                }
            };
            enterKey.Click += (s, e) => MessageBox.Show(
                MlLicenseManager.Activate(registrationKey.Text) ? "The product is activated." : "The key was refused.", Text);
            supportLink.LinkClicked += (s, e) => { if (HelpClick != null) HelpClick(this, e); };
        }

        public DialogResult WizardResult { get; protected set; }

        protected TabPage add_page(params Control[] controls)
        {
            TabPage page = new TabPage();
            page.Controls.AddRange(controls);
            tabControl.TabPages.Add(page);
            return page;
        }
    }

    /// <summary>First launch: choose the language, read about the program and the trial, then start it or enter a key.</summary>
    public class StartWizard : TrialWizardBase
    {
        protected TabPage selectLangPage, programInfoPage, trialInfoPage, completingPage;
        protected InfoPage infoPage2 = new InfoPage(), infoPage3 = new InfoPage();
        protected Header header1 = new Header();
        protected Panel panel2 = new Panel { Dock = DockStyle.Fill }, panel3 = new Panel { Dock = DockStyle.Fill }, panel4 = new Panel { Dock = DockStyle.Fill };
        protected Label label1 = new Label { Location = new Point(8, 8), Size = new Size(330, 60) };
        protected Label label2 = new Label { Location = new Point(8, 8), Size = new Size(500, 40) };
        protected Label label5 = new Label { Location = new Point(8, 56), Size = new Size(500, 40) };
        protected Label label6 = new Label { Location = new Point(170, 60), Size = new Size(300, 20) };
        private readonly ComboBox languages = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(170, 90), Size = new Size(200, 21) };

        /// <summary>Set when the user picked another language; the caller then shows the wizard again in it.</summary>
        public bool languageChanged;

        public StartWizard()
        {
            infoPage1.Controls.Add(label6);
            infoPage1.Controls.Add(languages);
            languages.BringToFront();
            label6.BringToFront();
            panel2.Controls.Add(label1);
            infoPage2.Controls.Add(panel2);
            panel2.BringToFront();
            panel3.Controls.AddRange(new Control[] { label2, label5 });
            panel4.Controls.AddRange(new Control[] { label3, label4, registrationKey, enterKey, supportLink });
            infoPage3.Controls.Add(panel4);
            panel4.BringToFront();
            selectLangPage = add_page(infoPage1);
            programInfoPage = add_page(infoPage2);
            trialInfoPage = add_page(panel3, header1);
            completingPage = add_page(infoPage3);
            languages.Items.AddRange(new object[] { "English", "Русский" });
            languages.SelectedIndex = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? 1 : 0;
            languages.SelectionChangeCommitted += (s, e) =>
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(languages.SelectedIndex == 1 ? "ru" : "en");
                languageChanged = true;
                Close();
            };
        }
    }

    /// <summary>The trial has run out: enter a key or close.</summary>
    public class EndWizard : TrialWizardBase
    {
        public EndWizard()
        {
            infoPage1.Controls.AddRange(new Control[] { label3, label4, registrationKey, enterKey, supportLink });
            foreach (Control c in infoPage1.Controls)
                if (c is Label || c is TextBox || c is Button)
                    c.Left += 170;
            add_page(infoPage1);
        }

        public Image SideImage { get { return infoPage1.Image; } set { infoPage1.Image = value; } }
    }
}
