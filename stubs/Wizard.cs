// Stand-in for the maker's PelriRia.Controls library: the wizard control with its pages, header and
// info page, the two-text arrow button and the three-way message box. Small working WinForms code:
// the wizard pages forward and back through its page list and raises each page's events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelriRia.Controls
{
    /// <summary>A button showing MainText or AltText, with an arrow part that raises ArrowClick.</summary>
    public class AltTextButton : UserControl
    {
        public enum ActiveTextEnum { Main, Alt }

        private readonly Button main = new Button { Dock = DockStyle.Fill };
        private readonly Button arrow = new Button { Dock = DockStyle.Right, Width = 20, Text = "v" };
        private string main_text, alt_text;
        private ActiveTextEnum active;

        public event EventHandler ArrowClick;

        public AltTextButton()
        {
            Size = new Size(120, 23);
            Controls.Add(main);
            Controls.Add(arrow);
            main.Click += (s, e) => OnClick(e);
            arrow.Click += (s, e) => { if (ArrowClick != null) ArrowClick(this, e); };
        }

        public string MainText { get { return main_text; } set { main_text = value; show(); } }
        public string AltText { get { return alt_text; } set { alt_text = value; show(); } }
        public ActiveTextEnum ActiveText { get { return active; } set { active = value; show(); } }

        private void show()
        {
            main.Text = active == ActiveTextEnum.Main ? main_text : alt_text;
        }
    }

    /// <summary>Asks where a merged result goes: Yes for a new sheet, No to keep it in place as values, or Cancel.</summary>
    public class MsgBoxButtons : Form
    {
        public MsgBoxButtons()
        {
            Text = "Tables Transformer";
            ClientSize = new Size(420, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "The result would overwrite the source table. Put it on a new sheet, or keep it in place as values?", Location = new Point(10, 10), Size = new Size(400, 40) });
            add(DialogResult.Yes, "New sheet", 10);
            add(DialogResult.No, "Values in place", 150);
            CancelButton = add(DialogResult.Cancel, "Cancel", 290);
        }

        private Button add(DialogResult result, string text, int left)
        {
            Button b = new Button { Text = text, DialogResult = result, Location = new Point(left, 70), Size = new Size(120, 25) };
            Controls.Add(b);
            return b;
        }
    }
}

namespace PelriRia.Controls.Wizard
{
    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage page)
        {
            Page = page;
        }

        /// <summary>The page to go to; a handler may change it, or set the current page to stay.</summary>
        public WizardPage Page { get; set; }
    }

    public delegate void PageEventHandler(object sender, PageEventArgs e);

    public class WizardPage : Panel
    {
        public event PageEventHandler CloseFromNext;
        public event PageEventHandler CloseFromBack;
        public event EventHandler ShowFromNext;
        public event EventHandler ShowFromBack;
        public event EventHandler ShowHelp;

        public WizardPage()
        {
            Dock = DockStyle.Fill;
            BackColor = SystemColors.Window;
        }

        public bool IsFinishPage { get; set; }

        internal WizardPage close(bool next, WizardPage target)
        {
            PageEventArgs e = new PageEventArgs(target);
            PageEventHandler handler = next ? CloseFromNext : CloseFromBack;
            if (handler != null)
                handler(this, e);
            return e.Page;
        }

        internal void show(bool next)
        {
            EventHandler handler = next ? ShowFromNext : ShowFromBack;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        internal void help()
        {
            if (ShowHelp != null)
                ShowHelp(this, EventArgs.Empty);
        }
    }

    /// <summary>A page's title bar with a picture.</summary>
    public class Header : Control
    {
        private readonly Label title = new Label { Dock = DockStyle.Fill, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Padding = new Padding(8, 0, 0, 0) };
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage };

        public Header()
        {
            Dock = DockStyle.Top;
            Height = 64;
            Controls.Add(title);
            Controls.Add(picture);
        }

        public string Title { get { return title.Text; } set { title.Text = value; } }
        public Image Image { get { return picture.Image; } set { picture.Image = value; } }

        public override string Text { get { return Title; } set { Title = value; } }
    }

    /// <summary>A welcome or closing page body: a side picture, a title and the page's text.</summary>
    public class InfoPage : Panel
    {
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Left, Width = 164, BackColor = SystemColors.ControlDark };
        private readonly Label page_text = new Label { Dock = DockStyle.Bottom, Height = 60 };
        private readonly Label title = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font(SystemFonts.DefaultFont.FontFamily, 12, FontStyle.Bold) };

        public InfoPage()
        {
            Dock = DockStyle.Fill;
            Controls.Add(page_text);
            Controls.Add(title);
            Controls.Add(picture);
        }

        public Image Image { get { return picture.Image; } set { picture.Image = value; } }
        public string PageText { get { return page_text.Text; } set { page_text.Text = value; } }

        public override string Text { get { return title.Text; } set { title.Text = value; } }
    }

    /// <summary>
    /// Shows one page of Pages at a time. Next asks the page's CloseFromNext where to go (by default
    /// the next page in the list), Back asks CloseFromBack (by default the previous one); the page
    /// shown gets Next enabled and then raises ShowFromNext or ShowFromBack, whose handlers turn Next
    /// off where they must. Next on a finish page closes the form.
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly List<WizardPage> pages = new List<WizardPage>();
        private readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 40 };
        private readonly Button back = new Button { Text = "< Back", Size = new Size(75, 23) };
        private readonly Button next = new Button { Text = "Next >", Size = new Size(75, 23) };
        private readonly Button cancel = new Button { Text = "Cancel", Size = new Size(75, 23) };
        private readonly Button help = new Button { Text = "Help", Size = new Size(75, 23) };
        public AltTextButton altTextBtn = new AltTextButton();
        private WizardPage current;

        public event CancelEventHandler CloseFromCancel;

        public Wizard()
        {
            Dock = DockStyle.Fill;
            Controls.Add(footer);
            footer.Controls.AddRange(new Control[] { altTextBtn, back, next, cancel, help });
            footer.Resize += (s, e) => layout();
            altTextBtn.Location = new Point(8, 8);
            back.Click += (s, e) => Back();
            next.Click += (s, e) => Next();
            cancel.Click += (s, e) => Cancel();
            help.Click += (s, e) => { if (current != null) current.help(); };
            layout();
        }

        private void layout()
        {
            int x = footer.Width - 8;
            foreach (Button b in new[] { help, cancel, next, back })
            {
                x -= b.Width + 4;
                b.Location = new Point(x, 8);
            }
        }

        public List<WizardPage> Pages { get { return pages; } }
        public WizardPage CurrentPage { get { return current; } }
        public bool Modified { get; set; }
        public bool NextEnabled { get { return next.Enabled; } set { next.Enabled = value; } }
        public bool BackEnabled { get { return back.Enabled; } set { back.Enabled = value; } }
        public bool CancelEnabled { get { return cancel.Enabled; } set { cancel.Enabled = value; } }
        public bool AltTextButtonEnabled { get { return altTextBtn.Enabled; } set { altTextBtn.Enabled = value; } }
        public bool AltTextButtonVisible { get { return altTextBtn.Visible; } set { altTextBtn.Visible = value; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (current == null && pages.Count > 0)
                select(pages[0]);
        }

        private void select(WizardPage page)
        {
            current = page;
            foreach (WizardPage p in pages)
                p.Visible = p == page;
            page.BringToFront();
            next.Text = page.IsFinishPage ? "Finish" : "Next >";
            back.Enabled = pages.IndexOf(page) > 0;
        }

        /// <summary>Goes forward to page without asking the current page.</summary>
        public void NextTo(WizardPage page)
        {
            go(page, true);
        }

        /// <summary>A page change: Next comes on before the page's Show handler, which may turn it off.</summary>
        private void go(WizardPage page, bool forward)
        {
            select(page);
            next.Enabled = true;
            page.show(forward);
        }

        public void Next()
        {
            if (current == null)
                select(pages[0]);
            int at = pages.IndexOf(current);
            WizardPage target = current.close(true, current.IsFinishPage || at + 1 >= pages.Count ? null : pages[at + 1]);
            if (current.IsFinishPage)
            {
                FindForm().DialogResult = DialogResult.OK;
                return;
            }
            if (target != null && target != current)
                NextTo(target);
        }

        public void Back()
        {
            int at = pages.IndexOf(current);
            WizardPage target = current.close(false, at > 0 ? pages[at - 1] : null);
            if (target != null && target != current)
                go(target, false);
        }

        public void Cancel()
        {
            CancelEventArgs e = new CancelEventArgs();
            if (CloseFromCancel != null)
                CloseFromCancel(this, e);
            if (!e.Cancel)
                FindForm().DialogResult = DialogResult.Cancel;
        }
    }
}
