/*
 * Lets the user pick an open Excel workbook, one of its worksheets and a range on it, and reports
 * picks through RangeChanged. A user's workbook pick rebinds the sheet combo. Each sheet selection
 * replaces the stored range with the first area of that sheet's used range. The button opens the
 * range prompt of ExcelHelper.get_range for the chosen sheet. SetRange drives the same combos from
 * code, so it can pass through the sheet handler before it stores its own range; the book, sheet
 * and range fields are shared by all these handlers.
 */
#region namespaces

using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
                                           
using PelriRia;
using PelriRia.TablesMaster.Utils;

using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

#endregion

namespace PelriRia.TablesMaster.Controls
{
	/// <summary>
	/// Lets the user choose a workbook, a worksheet and a range.
	/// </summary>
	public class RangeBox : System.Windows.Forms.UserControl
	{
		#region vars

			/// <summary>
			/// Cached by Wizard: the nearest Form among the parent controls, or null while none is
			/// found.
			/// </summary>
			Form form;
			/// <summary>
			/// The workbook whose sheets fill cmbSheets; set by bind_open_workbooks and bind_sheets
			/// and read by the button and sheet handlers.
			/// </summary>
			Excel.Workbook book;
			Excel.Worksheet sheet;
			Excel.Range range;
			/// <summary>
			/// Backing field of Changed; check_changed and chkTable only ever set it to true, so
			/// only the public setter makes it false.
			/// </summary>
			bool changed;
			private System.Windows.Forms.Label lblSheet;
			private System.Windows.Forms.Label lblWorkbook;
			private System.Windows.Forms.Label lblRange;
			private System.Windows.Forms.ComboBox cmbSheets;
			private System.Windows.Forms.ComboBox cmbWorkbooks;
			private System.Windows.Forms.Button btnChoose;
			private System.Windows.Forms.TextBox txtRange;
			private System.Windows.Forms.ErrorProvider errorProvider;
			private System.Windows.Forms.CheckBox chkTable;
			private System.ComponentModel.IContainer components;

			/// <summary>
			/// Suppresses RangeChanged for the first sheet selection, such as the one bind_sheets
			/// makes during Load; cleared at the end of the first run of the sheet handler.
			/// </summary>
			bool first_change=true;

		#endregion

		#region events

			/// <summary>
			/// Raised by the sheet handler with null arguments and by the button with the click's
			/// arguments; SetRange raises it only through the sheet handler.
			/// </summary>
			public EventHandler RangeChanged;

		#endregion

		#region .ctor

        public RangeBox()
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
			}

		#endregion

		#region properties

			Form Wizard
			{
				get
				{
					if(form==null)
					{
						// Walks up the parent chain and keeps the first Form found; the result is
						// passed to ExcelHelper.get_range.
						for(Control c=this.Parent; c!=null; c=c.Parent)
						{
							if(c as Form!=null)
							{
								form=c as Form;
								break;
							}
						}
					}

					return form;
				}
			}

			/// <summary>
			/// Selected range (NULL if none selected)
			/// </summary>
			public Excel.Range Range
			{
				get
				{
					if(range==null) return range;

					// The first used-range area that ExcelHelper.intersect overlaps with the range
					// replaces the stored field, so later reads and comparisons see that overlap;
					// with no overlap the range is returned as stored.
					foreach(Excel.Range area in range.Worksheet.UsedRange.Areas)
					{	Excel.Range overlap=ExcelHelper.intersect(area, range);
						if(overlap!=null)
						{
							range=overlap;
							break;
						}
					}

					return range;
				}
				private set
				{
					range=value;
				}
			}

			/// <summary>
			/// Changed: means if user intentionally change range even if it is same visual selection
			/// </summary>
			public bool Changed
			{
				get{return changed;}
				set{changed=value;}
			}

			/// <summary>
			/// Is first row as headers is available?
			/// </summary>
			public bool FirstRow
			{
				get
				{
					return this.chkTable.Checked;
				}
				set
				{
				}
			}

		#endregion

		#region private sets

		/// <summary>
		/// Bind books list with currently opened books
		/// </summary>
		private void bind_open_workbooks()
		{
			// The field takes the active workbook, which becomes the selected item; the loop
			// variable of the same name shadows the field only inside the loop.
			book=ExcelHelper.get_activebook();
			
			cmbWorkbooks.Items.Clear();
			foreach(Excel.Workbook book in Connect.get_application().Workbooks)
				cmbWorkbooks.Items.Add(book.Name);
			// Setting SelectedItem in code does not raise SelectionChangeCommitted, so the sheet
			// list is not rebound here and callers follow with bind_sheets.
			cmbWorkbooks.SelectedItem=book.Name;
		}

		/// <summary>
		/// Bind worksheets list with worksheets from specifeid book
		/// </summary>
		/// <param name="book">book name</param>
		private void bind_sheets(string book)
		{
			// Cleared before the try, so an unknown book name leaves the list empty, and an active
			// sheet that is not a worksheet (the cast gives null) leaves it filled but unselected;
			// both errors are swallowed.
			cmbSheets.Items.Clear();

			try
			{
				Excel.Workbook activeBook=Connect.get_application().Workbooks[book];
				this.book=activeBook;

				foreach(Excel.Worksheet sheet in activeBook.Worksheets)
					cmbSheets.Items.Add(sheet.Name);

				object sheetName=(activeBook.ActiveSheet as Excel.Worksheet).Name;
				// The list was just cleared, so this selection raises
				// cmbSheets_SelectedIndexChanged, which resets range to that sheet's used range.
				cmbSheets.SelectedItem=sheetName;
			}
			catch{}
		}

        /// <summary>
        /// check if range is still in the table of workbooks list in Excel.
        /// </summary>
        /// <param name="range">range</param>
        /// <returns>true if range is in list and range has a worksheet. False otherwise.</returns>
        bool is_in_list(Excel.Range range)
        {
            try
            {
                // A null range or one whose parent cannot be read ends in the catch and counts as
                // not open.
                Excel.Workbook book = range.Worksheet.Parent as Excel.Workbook;
                if(book == null)
                    return false;
                bool found = false;
                // Compared with == against each workbook of the running application; a closed
                // workbook is no longer among them.
                foreach(Excel.Workbook book_in_app in Connect.get_application().Workbooks)
                    if(book_in_app == book)
                    {
                        found = true;
                        break;
                    }
                return found;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// check if workbook is still in the workbooks list in Excel.
        /// </summary>
        /// <param name="book">workbook</param>
        /// <returns>true if workbook is in list. False otherwise.</returns>
        bool is_in_list(Excel.Workbook book)
        {
            try
            {
                if(book == null)
                    return false;
                bool found = false;
                foreach(Excel.Workbook book_in_app in Connect.get_application().Workbooks)
                    if(book_in_app == book)
                    {
                        found = true;
                        break;
                    }
                return found;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Updatr changed property
        /// </summary>
        /// <param name="range">new range</param>
        void check_changed(Excel.Range range)
        {
            // Each of the three branches assigns true, so every call marks the control changed
            // whatever the two ranges are.
            if((range != null && this.range == null) || (range == null && this.range != null))
                Changed = true; 
            else
            {
                if(!is_in_list(range) || !is_in_list(this.range))
                    Changed = true; 
                else
                    Changed = true;
            }
        }

		/// <summary>
		/// Set range to this control
		/// </summary>
		/// <param name="range">range</param>
		public void SetRange(Excel.Range range)
		{
			Excel.Workbook book=null;

			check_changed(range);

			if(range!=null)
			{
                // Both reads are guarded, so a range without a readable parent workbook leaves
                // book null and the workbook combo untouched.
                if(range.Worksheet != null && range.Worksheet.Parent != null)
				    book=range.Worksheet.Parent as Excel.Workbook;

				// Both combos are drop-down lists, so an item is picked by its text; another book
				// rebinds the sheet list and the book field, as a user's pick does.
				if(book!=null)
				{
					cmbWorkbooks.Text=book.Name;
					// The book field is also set by bind_sheets, so only a switch to another
					// workbook rebinds.
					if(book!=this.book)
						bind_sheets(book.Name);
				}

                if(range.Worksheet != null)              
				    cmbSheets.Text=range.Worksheet.Name;

				// Stored after the combos, whose sheet change resets it to that sheet's used range.
				this.range=range;
				
				// Only the first area's address is shown, while the whole range with all its areas
				// is stored and selected.
				txtRange.Text=ExcelHelper.get_addr(range.Areas[1]);

                range.Select();
			}
			else if(this.range!=null)
			{
				// A null argument keeps the stored range and only selects it again in Excel.
				this.range.Select();
			}
		}

		#endregion

		#region evs

            private void RangeBox_Load(object sender, System.EventArgs e)
            {
                if(!this.DesignMode)
                {
                    // bind_sheets selects the active sheet, which runs the sheet handler while
                    // first_change is still true, so loading raises no RangeChanged.
                    bind_open_workbooks();
                    bind_sheets(ExcelHelper.get_activebook().Name);
                    
                    cmbWorkbooks.Text=ExcelHelper.get_activebook().Name;
                    cmbSheets.Text=ExcelHelper.get_activesheet().Name;
                }
            }

            private void btnChoose_Click(object sender, System.EventArgs e)
            {
                // Needs a workbook and a chosen sheet name; otherwise the click does nothing.
                if(book == null || cmbSheets.Text.Length == 0)
                    return;

                Excel.Range oldRange = range;
                // Read here and restored in finally, whatever the prompt or a failure leaves.
                bool excel_visible = false;
                Excel.Application app = Connect.get_application();
                try
                {
                    excel_visible = app.Visible;

                    // If the chosen workbook has been closed, both lists are rebound to the active
                    // workbook, and bind_sheets moves the book field to it before the sheet
                    // lookup.
                    if(!is_in_list(book))
                    {
                        bind_open_workbooks();
                        bind_sheets(app.ActiveWorkbook.Name);
                    }
                    bool cancel_click = false;
                    bool send_changes = true;

                    // A sheet name missing from the book makes the lookup throw, and the catch
                    // shows the message on txtRange.
                    sheet = book.Worksheets[cmbSheets.Text] as Excel.Worksheet;
                    // select range
                    Excel.Range rng = ExcelHelper.get_range(ref cancel_click, Wizard, sheet, oldRange, PelriRia.Properties.Resources.ProductName, PelriRia.Properties.Resources.RangePrompt);
                    // get_range sets cancel_click through ref; when it is true the stored range,
                    // text and error mark stay as they were.
                    if(!cancel_click)
                    {
                        range = rng;
                        // Clears an error left by an earlier failed pick.
                        errorProvider.SetError(txtRange, String.Empty);

                        cmbSheets.Text = range.Worksheet.Name;
                        txtRange.Text = ExcelHelper.get_addr(range.Areas[1]);
                        check_changed(oldRange);

                        if(send_changes && RangeChanged != null)
                            RangeChanged(this, e);
                    }
                }
                catch(Exception ex)
                {
                    // Failures from Excel or the prompt become an error icon next to the range
                    // text instead of propagating.
                    errorProvider.SetError(txtRange, ex.Message);
                }
                finally
                {
                    app.Visible = excel_visible;
                    this.Focus();
                }
            }

			/// <summary>
			/// SelectionChangeCommitted fires only for the user's picks, so code setting
			/// cmbWorkbooks.Text does not reach this.
			/// </summary>
			private void cmbWorkbooks_SelectionChangeCommitted(object sender, System.EventArgs e)
			{
				bind_sheets(cmbWorkbooks.Text);
			}

			private void cmbSheets_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				txtRange.Text=String.Empty;

				Excel.Range oldRange=range;
				// Runs for every sheet selection, by the user or by code; book must already be
				// set, and the first used-range area replaces any range chosen before.
				sheet=book.Worksheets[cmbSheets.Text] as Excel.Worksheet;
				range=sheet.UsedRange.Areas[1];
				txtRange.Text=ExcelHelper.get_addr(range);
				
				check_changed(oldRange);

				// check_changed has just set changed, so the event fires on every selection except
				// the first.
				if(changed && !first_change)
				{
					if(RangeChanged!=null)
						RangeChanged(this, null);
				}
				
				first_change=false;
			}

			private void chkTable_CheckedChanged(object sender, System.EventArgs e)
			{
				// Marks the control changed without raising RangeChanged.
				Changed = true;
			}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The container also owns the ErrorProvider, which was created with it.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RangeBox));
			this.btnChoose = new System.Windows.Forms.Button();
			this.txtRange = new System.Windows.Forms.TextBox();
			this.lblRange = new System.Windows.Forms.Label();
			this.cmbSheets = new System.Windows.Forms.ComboBox();
			this.cmbWorkbooks = new System.Windows.Forms.ComboBox();
			this.lblSheet = new System.Windows.Forms.Label();
			this.lblWorkbook = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.chkTable = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// btnChoose
			// 
			resources.ApplyResources(this.btnChoose, "btnChoose");
			this.btnChoose.Name = "btnChoose";
			this.btnChoose.UseVisualStyleBackColor = true;
			this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
			// 
			// txtRange
			// 
			resources.ApplyResources(this.txtRange, "txtRange");
			this.txtRange.Name = "txtRange";
			this.txtRange.ReadOnly = true;
			// 
			// lblRange
			// 
			resources.ApplyResources(this.lblRange, "lblRange");
			this.lblRange.Name = "lblRange";
			// 
			// cmbSheets
			// 
			this.cmbSheets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbSheets, "cmbSheets");
			this.cmbSheets.Name = "cmbSheets";
			this.cmbSheets.SelectedIndexChanged += new System.EventHandler(this.cmbSheets_SelectedIndexChanged);
			// 
			// cmbWorkbooks
			// 
			this.cmbWorkbooks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbWorkbooks, "cmbWorkbooks");
			this.cmbWorkbooks.Name = "cmbWorkbooks";
			this.cmbWorkbooks.SelectionChangeCommitted += new System.EventHandler(this.cmbWorkbooks_SelectionChangeCommitted);
			// 
			// lblSheet
			// 
			resources.ApplyResources(this.lblSheet, "lblSheet");
			this.lblSheet.Name = "lblSheet";
			// 
			// lblWorkbook
			// 
			resources.ApplyResources(this.lblWorkbook, "lblWorkbook");
			this.lblWorkbook.Name = "lblWorkbook";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// chkTable
			// 
			resources.ApplyResources(this.chkTable, "chkTable");
			this.chkTable.Name = "chkTable";
			this.chkTable.CheckedChanged += new System.EventHandler(this.chkTable_CheckedChanged);
			// 
			// RangeBox
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkTable);
			this.Controls.Add(this.lblWorkbook);
			this.Controls.Add(this.cmbWorkbooks);
			this.Controls.Add(this.cmbSheets);
			this.Controls.Add(this.lblSheet);
			this.Controls.Add(this.lblRange);
			this.Controls.Add(this.txtRange);
			this.Controls.Add(this.btnChoose);
			this.Name = "RangeBox";
			this.Load += new System.EventHandler(this.RangeBox_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
