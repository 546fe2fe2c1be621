// Stand-in for the maker's PelriRia.Dialogs library: the About and Registration dialogs that the
// add-in's own About and Register forms derive from.
using System;
using System.Drawing;
using System.Windows.Forms;
using PelriRia.Licensing;

namespace PelriRia.Dialogs
{
    public class About : Form
    {
        protected PictureBox productPicture = new PictureBox { Location = new Point(12, 12), Size = new Size(64, 64), BackColor = SystemColors.ControlDark };
        protected Button helpButton = new Button { Text = "Help", Location = new Point(380, 140), Size = new Size(75, 23) };
        protected LinkLabel supportLink = new LinkLabel { Location = new Point(90, 60) };
        private readonly Label product = new Label { Location = new Point(90, 12), Size = new Size(450, 40) };
        private readonly LinkLabel registrationHelp = new LinkLabel { Location = new Point(90, 90), Size = new Size(300, 20), Text = "How to register" };
        private readonly Button ok = new Button { Text = "OK", Location = new Point(462, 140), Size = new Size(75, 23), DialogResult = DialogResult.OK };

        public event EventHandler RegistrationHelpClick;

        public About()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.AddRange(new Control[] { productPicture, product, supportLink, registrationHelp, helpButton, ok });
            AcceptButton = ok;
            registrationHelp.LinkClicked += (s, e) => { if (RegistrationHelpClick != null) RegistrationHelpClick(this, e); };
        }

        /// <summary>Shows the product and version of the assembly the dialog belongs to, and the support link's text as its target.</summary>
        protected void UpdateLinks()
        {
            System.Reflection.AssemblyName name = GetType().Assembly.GetName();
            product.Text = name.Name + " " + name.Version;
            supportLink.Links.Clear();
            supportLink.Links.Add(0, supportLink.Text.Length, supportLink.Text);
        }
    }

    /// <summary>Enter a key and send it to the licence manager; the licence stand-in refuses every key.</summary>
    public class Registration : Form
    {
        private readonly TextBox key = new TextBox { Location = new Point(12, 36), Size = new Size(360, 20) };

        public event EventHandler HelpClick;

        public Registration()
        {
            ClientSize = new Size(384, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Button activate = new Button { Text = "Activate", Location = new Point(135, 72), Size = new Size(75, 23) };
            Button help = new Button { Text = "Help", Location = new Point(216, 72), Size = new Size(75, 23) };
            Button close = new Button { Text = "Close", Location = new Point(297, 72), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Registration key:", Location = new Point(12, 12), Size = new Size(360, 20) }, key, activate, help, close });
            CancelButton = close;
            activate.Click += (s, e) => MessageBox.Show(MlLicenseManager.Activate(key.Text) ? "The product is activated." : "The key was refused.", Text);
            help.Click += (s, e) => { if (HelpClick != null) HelpClick(this, e); };
        }
    }
}
