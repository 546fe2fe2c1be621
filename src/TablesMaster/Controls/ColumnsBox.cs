using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelriRia.TablesMaster.Utils;
using Excel = Microsoft.Office.Interop.Excel;

namespace PelriRia.TablesMaster.Controls
{
    /// <summary>
    /// Two lists: a table's columns on the left, the chosen ones, in the order chosen, on the right.
    /// Each entry holds the 1-based column number within the table and its label.
    /// </summary>
    public class ColumnsBox : UserControl
    {
        private readonly ListBox sourceBox = new ListBox { IntegralHeight = false };
        private readonly ListBox selectedBox = new ListBox { IntegralHeight = false };
        private readonly Button btnAdd = new Button { Text = ">" };
        private readonly Button btnRemove = new Button { Text = "<" };
        private List<KeyValuePair<int, string>> destination = new List<KeyValuePair<int, string>>();

        /// <summary>Raised whenever the chosen list changes.</summary>
        public EventHandler ListChangeed;

        public ColumnsBox()
        {
            Controls.AddRange(new Control[] { sourceBox, btnAdd, btnRemove, selectedBox });
            sourceBox.DisplayMember = selectedBox.DisplayMember = "Value";
            btnAdd.Click += delegate { move(sourceBox, true); };
            btnRemove.Click += delegate { move(selectedBox, false); };
            sourceBox.DoubleClick += delegate { move(sourceBox, true); };
            selectedBox.DoubleClick += delegate { move(selectedBox, false); };
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int w = (ClientSize.Width - 48) / 2;
            sourceBox.SetBounds(0, 0, w, ClientSize.Height);
            selectedBox.SetBounds(ClientSize.Width - w, 0, w, ClientSize.Height);
            btnAdd.SetBounds(w + 6, ClientSize.Height / 2 - 30, 36, 24);
            btnRemove.SetBounds(w + 6, ClientSize.Height / 2 + 6, 36, 24);
        }

        public ListBox SelectedBox
        {
            get { return selectedBox; }
        }

        /// <summary>The chosen columns; setting it fills the right-hand list.</summary>
        public List<KeyValuePair<int, string>> Destination
        {
            get { return destination; }
            set
            {
                destination = value ?? new List<KeyValuePair<int, string>>();
                selectedBox.Items.Clear();
                foreach (KeyValuePair<int, string> item in destination)
                    selectedBox.Items.Add(item);
            }
        }

        /// <summary>
        /// Lists the columns of table and clears the choice. With firstrow a filled header cell
        /// labels its column; otherwise the column's name is used.
        /// </summary>
        public void set_values(Excel.Range table, bool firstrow)
        {
            sourceBox.Items.Clear();
            int i = 1;
            foreach (Excel.Range col in table.Columns)
            {
                object first = ((Excel.Range)col.Cells[1, 1]).Value2;
                string label = (first == null || !firstrow)
                    ? string.Format(PelriRia.Properties.Resources.ColumnsBoxFmtString, ExcelHelper.GetName(col.Column))
                    : Convert.ToString(first);
                sourceBox.Items.Add(new KeyValuePair<int, string>(i++, label));
            }
            Destination = null;
            changed();
        }

        /// <summary>The chosen column numbers in the order chosen; null when none is chosen.</summary>
        public int[] get_result()
        {
            if (destination.Count == 0)
                return null;
            return destination.ConvertAll(item => item.Key).ToArray();
        }

        private void move(ListBox from, bool add)
        {
            if (from.SelectedItem == null)
                return;
            KeyValuePair<int, string> item = (KeyValuePair<int, string>)from.SelectedItem;
            if (add)
            {
                if (destination.Contains(item))
                    return;
                destination.Add(item);
                selectedBox.Items.Add(item);
            }
            else
            {
                destination.Remove(item);
                selectedBox.Items.Remove(item);
            }
            changed();
        }

        private void changed()
        {
            if (ListChangeed != null)
                ListChangeed(this, EventArgs.Empty);
        }
    }
}
