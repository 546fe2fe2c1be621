using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelriRia.TablesMaster.Controls
{
    /// <summary>One join criterion: a column of table 1 that must equal a column of table 2.</summary>
    public class ViewFilterExpression : UserControl
    {
        public ComboBox comboTable1 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public ComboBox comboTable2 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal Button btnRemove = new Button { Image = PelriRia.Properties.Resources.RemoveExpression };

        public ViewFilterExpression()
        {
            Height = 28;
            Dock = DockStyle.Top;
            Controls.AddRange(new Control[] { comboTable1, new Label { Text = "=", TextAlign = ContentAlignment.MiddleCenter, Location = new Point(170, 3), Size = new Size(20, 21) }, comboTable2, btnRemove });
            comboTable1.SetBounds(0, 3, 165, 21);
            comboTable2.SetBounds(195, 3, 165, 21);
            btnRemove.SetBounds(366, 2, 24, 24);
        }
    }

    /// <summary>
    /// The list of join criteria. FillColumns starts it anew with one criterion whose combos the
    /// caller fills; each criterion added later is filled by FillFilter from the first one.
    /// </summary>
    public class ViewFilter : UserControl
    {
        public class ViewFilterEventArgs : EventArgs
        {
            public ViewFilterEventArgs(ViewFilterExpression original, ViewFilterExpression added)
            {
                OriginalFilter = original;
                NewFilter = added;
            }

            public ViewFilterExpression OriginalFilter { get; private set; }
            public ViewFilterExpression NewFilter { get; private set; }
        }

        private readonly Panel list = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        private readonly Button btnAdd = new Button { Image = PelriRia.Properties.Resources.AddExpression, Dock = DockStyle.Bottom, Height = 26 };
        private readonly List<Control> expressions = new List<Control>();

        public EventHandler<ViewFilterEventArgs> FillFilter;

        public ViewFilter()
        {
            Controls.Add(list);
            Controls.Add(btnAdd);
            btnAdd.Click += delegate { AddExpression(); };
        }

        /// <summary>The criteria, first to last.</summary>
        public List<Control> GetCollection()
        {
            return expressions;
        }

        public void FillColumns(EventHandler table1, EventHandler table2)
        {
            foreach (Control c in expressions)
                list.Controls.Remove(c);
            expressions.Clear();
            ViewFilterExpression first = add();
            table1(first.comboTable1, EventArgs.Empty);
            table2(first.comboTable2, EventArgs.Empty);
        }

        /// <summary>Adds a criterion filled like the first; there is none to copy before FillColumns.</summary>
        public ViewFilterExpression AddExpression()
        {
            if (expressions.Count == 0)
                return null;
            ViewFilterExpression added = add();
            if (FillFilter != null)
                FillFilter(this, new ViewFilterEventArgs((ViewFilterExpression)expressions[0], added));
            return added;
        }

        private ViewFilterExpression add()
        {
            ViewFilterExpression e = new ViewFilterExpression();
            e.btnRemove.Click += delegate
            {
                // The last criterion stays, so a join always has a key.
                if (expressions.Count > 1)
                {
                    expressions.Remove(e);
                    list.Controls.Remove(e);
                }
            };
            expressions.Add(e);
            list.Controls.Add(e);
            e.BringToFront();
            return e;
        }
    }
}
