/*
 * A Windows Forms wizard that runs one of three table operations on the running Excel instance:
 * transform, join or split. Page one picks the operation. After that, CloseFromNext and
 * CloseFromBack handlers steer the user through the branch pages by setting e.Page, then on to the
 * shared placement, preprocess, progress and finish pages. Every ShowFromNext handler increments
 * the shared step counter and every ShowFromBack handler decrements it, and the window title shows
 * step against max_steps. RangeBox Changed flags make the column lists rebuild only after a range
 * edit. The progress page collects the control values into parameters, runs an Engine action and
 * passes its result text to the finish page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using PelriRia.Properties;
using PelriRia.TablesMaster.Utils;
using PelriRia.TablesMaster.Engine;
using PelriRia.TablesMaster.Controls;
using PelriRia.Tools;

namespace PelriRia.TablesMaster.Design
{
	/// <summary>
	/// Summary description for Wizard.
	/// </summary>
	public class frmWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// The operation chosen on page one. MAX is what get_choise returns when no radio button is
		/// checked, and none of the switches in this form handle it.
		/// </summary>
		enum wizardcase
		{
			TRANSFORM = 0,
			JOIN,
			SPLIT,
			MAX
		}
		/// <summary>
		/// Step total shown in the title. It is set when page one is left: 4, 7 or 5 steps for
		/// transform, join or split, plus one when the preprocess page is enabled.
		/// </summary>
		private int max_steps;
		/// <summary>
		/// Stored when page one is left, so that wizardPage1.ShowFromBack can check the same radio
		/// button again.
		/// </summary>
		private wizardcase choise;
		/// <summary>
		/// Set just before the engine runs. The cancel handler reads it to decide whether to raise
		/// Connect.StopProcessing.
		/// </summary>
		private volatile bool processing;
		/// <summary>
		/// Saved height of row 2 of tableLayoutPos, the row that holds chkUniqueSheetList. It lets
		/// that row be given its height back after it has been collapsed to 0.
		/// </summary>
		private float strip_height;
		/// <summary>
		/// Set only by the "No" answer of the in-place transform dialog and passed on as
		/// TransformParams.UseValues. It is reset to false on every forward exit from the placement
		/// page.
		/// </summary>
		private bool use_values;
		/// <summary>
		/// Text for txtResult on the finish page. It holds either the string returned by op.run or
		/// ErrorNoWorkbooks when no workbook is open.
		/// </summary>
		private string result_wizard;

		/// <summary>
		/// Fetched from Connect on every access rather than cached in a field.
		/// </summary>
		private Excel.Application app
		{
			get { return Connect.get_application(); }
		}

		private System.ComponentModel.IContainer components;
		private PelriRia.Controls.Wizard.Wizard wizard;
		private PelriRia.Controls.Wizard.WizardPage wizardPage1;
		private PelriRia.Controls.Wizard.InfoPage info;
		private System.Windows.Forms.RadioButton radioTransform;
		private System.Windows.Forms.RadioButton radioJoin;
		private System.Windows.Forms.RadioButton radioSplit;
		private System.Windows.Forms.GroupBox groupDesc;
		private System.Windows.Forms.Label lblDescription;
		private PelriRia.Controls.Wizard.WizardPage wizardPage2;
		private PelriRia.Controls.Wizard.Header headerTable1;
		private PelriRia.Controls.Wizard.WizardPage transformPage1;
		private PelriRia.Controls.Wizard.Header headerTransform1;
		private PelriRia.Controls.Wizard.WizardPage joinPage1;
		private PelriRia.Controls.Wizard.WizardPage joinPage3;
		private PelriRia.Controls.Wizard.WizardPage joinPage2;
		private PelriRia.Controls.Wizard.WizardPage splitPage2;
		private PelriRia.Controls.Wizard.Header header4;
		private PelriRia.Controls.Wizard.Header header6;
		private PelriRia.Controls.Wizard.Header header7;
		private PelriRia.Controls.Wizard.WizardPage splitPage1;
		private PelriRia.Controls.Wizard.Header header5;
		private PelriRia.TablesMaster.Controls.ColumnsBox columnsTransform;
		private PelriRia.Controls.Wizard.WizardPage progressPage;
		private PelriRia.Controls.Wizard.Header headerProgress;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lblProcessing;
		private PelriRia.Controls.Wizard.Header headerJoin2;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private PelriRia.Controls.Wizard.WizardPage joinPage4;
		private PelriRia.TablesMaster.Controls.ColumnsBox columnsJoin2;
		private PelriRia.Controls.Wizard.Header header1;
		private PelriRia.TablesMaster.Controls.ColumnsBox columnsJoin1;
		private PelriRia.Controls.Wizard.WizardPage finishPage;
		private PelriRia.Controls.Wizard.InfoPage infoFinish;
		private PelriRia.Controls.Wizard.WizardPage splitPage3;
		private System.Windows.Forms.Label label3;
		private PelriRia.Controls.Wizard.Header header8;
		private System.Windows.Forms.CheckBox chkKeepHeader;
		private PelriRia.TablesMaster.Controls.ColumnsBox columnsSplit;
		private System.Windows.Forms.RadioButton radioSplitRows;
		private System.Windows.Forms.RadioButton radioSplitCol;
		private PelriRia.Controls.Wizard.WizardPage placementPage;
		private PelriRia.Controls.Wizard.Header headerPlace;
		private System.Windows.Forms.PictureBox pictDescription;
		private System.Windows.Forms.NumericUpDown txtRowsCount;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.GroupBox groupTable11;
		private System.Windows.Forms.GroupBox groupTable2;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel11;
		private System.Windows.Forms.Panel panel12;
		private System.Windows.Forms.RadioButton placeEachOther;
		private System.Windows.Forms.RadioButton placeNewWorkbook;
		private System.Windows.Forms.RadioButton placeNewSheet;
		private System.Windows.Forms.ComboBox cmbColumnList;
		private System.Windows.Forms.Label lblColumn;
		private System.Windows.Forms.Label lblColumnsPreText;
		private PelriRia.Controls.Wizard.WizardPage joinPage5;
		private PelriRia.Controls.Wizard.Header header3;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton radioIntersectionAll1Matched2;
		private System.Windows.Forms.RadioButton radioIntersecionMatchedAll;
		private System.Windows.Forms.RadioButton radioIntersectionMatched1All2;
		private System.Windows.Forms.RadioButton radioIntersectionMatched;
		private System.Windows.Forms.Label lblTable1;
		private System.Windows.Forms.GroupBox groupCriteries;
		private PelriRia.Controls.Wizard.WizardPage preprocessPage;
		private PelriRia.Controls.Wizard.Header headerPreProcess;
		private System.Windows.Forms.Panel panel13;
		private System.Windows.Forms.Label lblPreprocessInfo;
		private System.Windows.Forms.GroupBox groupTable1;
		private System.Windows.Forms.CheckBox chkShowPreProcess;
		private PelriRia.TablesMaster.Controls.ViewFilter filterJoin;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.ContextMenuStrip altbtnMenu;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutProgramToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem licenseAgreementToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem internetHomepageToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem enToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ruToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem registrationToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkUniqueSheetList;
        private System.Windows.Forms.Label lblFinish;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPos;
        private System.Windows.Forms.TextBox txtResult;
        /// <summary>
        /// Current step for the title. wizardPage2 and joinPage1 do not increment it, so the first
        /// operation page counts as step 1.
        /// </summary>
        private int step = 1;
        /// <summary>
        /// One-time flags. The range boxes are pre-filled from the Excel selection only on their
        /// first visit, so later visits keep what the user typed.
        /// </summary>
        private bool first_init_join_table1 = true;
        private bool first_init_table1 = true;
		private PelriRia.TablesMaster.Controls.RangeBox rangeTable1;
		private PelriRia.TablesMaster.Controls.RangeBox rangeTable11;
		private PelriRia.TablesMaster.Controls.RangeBox rangeTable2;

		public frmWizard()
		{
			// Must run before the init_* calls, because they subscribe to the controls it creates
			// and init_progress_page reads the designed row height of tableLayoutPos.
			InitializeComponent();

			init_wizard_page1();
			init_wizard_page2();  //range table1
			init_transform_page1(); //column table1
			init_join_page1(); //range table1 && range table2
			init_join_page2(); //filter joins
			init_join_page3(); //column table1
			init_join_page4(); //column table2
			init_join_page5();
			init_split_page1();
			init_split_page2(); //splitByColumns
			init_split_page3(); //splitByCount
			init_progress_page();
			init_finish_page();

			this.wizard.altTextBtn.MainText = Resources.ArrowBtnReg;
			this.wizard.altTextBtn.AltText	= Resources.ArrowBtnAbout;
            // A registered copy shows the alternate text and an unregistered copy the main text.
            // The Click handler below branches on the same state.
            this.wizard.altTextBtn.ActiveText = Connect.is_registered() ? PelriRia.Controls.AltTextButton.ActiveTextEnum.Alt : PelriRia.Controls.AltTextButton.ActiveTextEnum.Main;
			this.helpToolStripMenuItem.Image = new Tools.MultiIcon(Resources.HelpIcon).BuildIcon(1).ToBitmap();
			this.aboutProgramToolStripMenuItem.Image = null;
			this.registrationToolStripMenuItem.Image = new Tools.MultiIcon(Resources.RegisterIcon).BuildIcon(1).ToBitmap();
			this.licenseAgreementToolStripMenuItem.Image = new Tools.MultiIcon(Resources.LicenseIcon).BuildIcon(1).ToBitmap();
			this.internetHomepageToolStripMenuItem.Image = new Tools.MultiIcon(Resources.InetPageIcon).BuildIcon(1).ToBitmap();
			this.enToolStripMenuItem.Image = this.ruToolStripMenuItem.Image = new Tools.MultiIcon(Resources.LangIcon).BuildIcon(1).ToBitmap();
			// Registration is offered in the menu only while the license is not registered.
			if (Connect.is_registered())
				this.registrationToolStripMenuItem.Visible = false;
			this.helpToolStripMenuItem.Click += delegate (object a, EventArgs b) { CommonToolbar.Help(this); };
			this.aboutProgramToolStripMenuItem.Click += delegate (object a, EventArgs b) { CommonToolbar.About(); };
			this.registrationToolStripMenuItem.Click += delegate (object a, EventArgs b) { CommonToolbar.Register(); };
			this.licenseAgreementToolStripMenuItem.Click += delegate (object a, EventArgs b) { CommonToolbar.License(this); };
			this.internetHomepageToolStripMenuItem.Click += delegate (object a, EventArgs b) { CommonToolbar.Homepage(); };
			this.enToolStripMenuItem.Click += delegate (object a, EventArgs b) { CommonToolbar.ChangeLang("en"); };
			this.ruToolStripMenuItem.Click += delegate (object a, EventArgs b) { CommonToolbar.ChangeLang("ru"); };
			// The arrow part opens the context menu directly below the button.
			this.wizard.altTextBtn.ArrowClick += delegate (object sender, EventArgs e) { this.altbtnMenu.Show(this.wizard.altTextBtn, new Point(0, this.wizard.altTextBtn.Height)); };
			this.wizard.altTextBtn.Click += delegate(object a, EventArgs b)
			{
				// Main text means unregistered. The handler runs registration, reloads the license
				// and then reads the state again, so the button text and the menu item reflect
				// whether registration succeeded; otherwise it shows About.
				if (this.wizard.altTextBtn.ActiveText == PelriRia.Controls.AltTextButton.ActiveTextEnum.Main)
				{
					CommonToolbar.Register();
					Connect.reload_license();
					bool isReg = Connect.is_registered();
                    this.wizard.altTextBtn.ActiveText = isReg ? PelriRia.Controls.AltTextButton.ActiveTextEnum.Alt : PelriRia.Controls.AltTextButton.ActiveTextEnum.Main;
					this.registrationToolStripMenuItem.Visible = !isReg;
				}
				else
					CommonToolbar.About();
			};
			this.HelpButton = true;
			this.HelpButtonClicked += delegate(object a, CancelEventArgs b)
			{
				
			};
			this.HelpRequested += delegate(object a, HelpEventArgs b) {  };
		}

		private void frmWizard_Load(object sender, EventArgs e)
		{
			// Next stays disabled until one of the operation radio buttons is checked; their
			// CheckedChanged handlers enable it.
			this.wizard.NextEnabled = false;
		}

		private void frmWizard_HelpButtonClicked(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Pre-fills a range box from the current Excel selection. A single-cell selection is
		/// widened to its CurrentRegion clipped to the UsedRange, so clicking one cell inside a
		/// block A1:D10 bordered by empty cells gives A1:D10. A larger selection is used as it is.
		/// A non-range selection, such as a chart, leaves the box unchanged. Exceptions raised
		/// inside the try are swallowed, leaving the box as it was, but reading app.Selection
		/// happens before the try.
		/// </summary>
		private void init_range(RangeBox rangebox)
		{
			object currentObj = app.Selection;
			try 
			{
				if(currentObj is Excel.Range)
				{
					Excel.Range sel_range = (Excel.Range) currentObj;
					if (sel_range.Columns.Count == sel_range.Rows.Count && sel_range.Rows.Count == 1)
					{
					    Excel.Range result = ExcelHelper.intersect(sel_range.CurrentRegion, sel_range.Worksheet.UsedRange);
						rangebox.SetRange(result);

					} else
					{
						rangebox.SetRange(sel_range);
					}
				} 
			} catch (Exception) { }
		}

		/// <summary>
		/// Fills a combo with one row per column of table. idx is the 1-based position inside the
		/// table. value is the header cell text when usefirstrow is set and the cell is not empty;
		/// otherwise it is a label built from the sheet column number, given as a letter name under
		/// A1 style or as the number under R1C1. No ValueMember is set, so callers read
		/// SelectedIndex. For example, a table C1:E5 without a header row gives idx 1, 2, 3 with
		/// labels built from columns 3, 4 and 5.
		/// </summary>
		private void build_column(ComboBox box, Excel.Range table, bool usefirstrow)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("idx");
			dt.Columns.Add("value");
			int i = 1;
			string str = string.Empty;
			foreach(Excel.Range col in table.Columns)
			{
				str = string.Empty;
				// Cells[1, 1] of a column range is that column's cell in the table's first row,
				// which is the header row when usefirstrow is set.
				object first = ((Excel.Range)col.Cells[1, 1]).Value2;
				// An empty header cell falls back to the column label even when a header row is in
				// use.
				if (first == null || !usefirstrow)
				{
					int colndx = col.Column;
					str = string.Format(Resources.ColumnsBoxFmtString, Connect.get_application().ReferenceStyle == Excel.XlReferenceStyle.xlA1 ? ExcelHelper.GetName(colndx) : colndx.ToString());
				} else if (first.GetType() == typeof(string))
				{
					str = first.ToString();
				} else
					str = Convert.ToDouble(first).ToString();
				DataRow row = dt.NewRow();
				row["idx"] = i++;
				row["value"] = str;
				dt.Rows.Add(row);
			}
			box.DisplayMember = "value";
			box.DataSource = dt;
		}
		/// <summary>
		/// Overload that always treats the first row as the header.
		/// </summary>
		private void build_column(ComboBox box, Excel.Range table)
		{
			build_column(box, table, true);
		}
		/// <summary>
		/// Formats the current step and the total into the StepIncrement resource; every title
		/// update appends the result.
		/// </summary>
		private string get_step_info()
		{
			return string.Format(Resources.StepIncrement, step, max_steps);
		}
		/// <summary>
		/// Reads the live radio state rather than the stored choise, so the result follows the user
		/// if they go back and pick another operation.
		/// </summary>
		private wizardcase get_choise()
		{
			if (this.radioTransform.Checked) return wizardcase.TRANSFORM;
			if (this.radioJoin.Checked) return wizardcase.JOIN;
			if (this.radioSplit.Checked) return wizardcase.SPLIT;
			return wizardcase.MAX;
		}
		#region Split Page2 ViewFilter and generation
		/// <summary>
		/// Column page for splitting by column values. Back always returns to splitPage1 and Next
		/// always goes to placementPage.
		/// </summary>
		private void init_split_page2()
		{
			//init back - next page2
			splitPage2.CloseFromBack += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				e.Page = this.splitPage1;
			};
			splitPage2.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				e.Page = this.placementPage;
			};
			splitPage2.ShowFromNext	+= delegate(object a, EventArgs b)
			{
				// The column list is refilled only when the source range has changed.
				if (rangeTable1.Changed)
					columnsSplit.set_values(rangeTable1.Range, rangeTable1.FirstRow);

				// Next starts disabled here. Only the ListChangeed handler below enables it, once
				// SelectedBox holds at least one item.
				this.wizard.NextEnabled = false;
				step++;
				this.Text = Resources.WindowsTitleSplit + get_step_info();
			};
			splitPage2.ShowFromBack += delegate(object a, EventArgs b)
			{
				step--;
				this.Text = Resources.WindowsTitleSplit + get_step_info();
			};
			splitPage2.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_DIV_UNIQUE);
			};
			// Assigned with "=", so it replaces any handler set earlier rather than adding to it.
			columnsSplit.ListChangeed = delegate(object a, EventArgs b)
			{
				this.wizard.NextEnabled = columnsSplit.SelectedBox.Items.Count > 0;
			};
		}
		#endregion
		#region Split Page 2 & 3 init
		/// <summary>
		/// Split mode page. Next goes to splitPage2 for split by column or to splitPage3 for split
		/// by row count. Back skips straight to the range page.
		/// </summary>
		private void init_split_page1()
		{
			//init back - next page1
			splitPage1.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				e.Page = this.radioSplitCol.Checked ? this.splitPage2 : this.splitPage3;
			};
			splitPage1.CloseFromBack += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				e.Page = this.wizardPage2;
			};
			splitPage1.ShowFromBack += delegate(object a, EventArgs b)
			{
				step--;
				this.Text = Resources.WindowsTitleSplit + get_step_info();
			};
			splitPage1.ShowFromNext	+= delegate(object a, EventArgs b)
			{
				step++;
				this.Text = Resources.WindowsTitleSplit + get_step_info();
			};
			splitPage1.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_DIVISION);
			};
		}
		#endregion

		#region Progress Page
		/// <summary>
		/// Wires the pages shared by all operations: placement, preprocess, progress and cancel.
		/// </summary>
		private void init_progress_page()
		{
			// Captures the designed height of the checkbox row before any visit to the placement
			// page can collapse it to 0.
			strip_height = tableLayoutPos.RowStyles[2].Height;
			placementPage.CloseFromBack += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e) 
			{ 
				this.close_back(e, this.transformPage1, this.joinPage5, this.splitPage2, this.splitPage3); 
			};
			// Only an in-place transform asks a question. Cancel keeps the user on the placement
			// page. Yes switches the output to a new sheet. No keeps the in-place output and sets
			// use_values. Clearing use_values first stops a "No" from an earlier pass from
			// carrying over.
			placementPage.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				use_values = false;
				if (get_choise() == wizardcase.TRANSFORM && get_placement() == placement.EACHPLACE)
				{
					PelriRia.Controls.MsgBoxButtons msg = new PelriRia.Controls.MsgBoxButtons();
					DialogResult dr = msg.ShowDialog();
					if (dr == DialogResult.Cancel)
					{
						e.Page = this.placementPage;
					} else if (dr == DialogResult.Yes)
					{
						this.placeNewSheet.Checked = true;
						this.placeEachOther.Checked = this.placeNewWorkbook.Checked = false;
					} else if (dr == DialogResult.No)
					{
						use_values = true;
					}
				}
			};
			// The unique-sheet checkbox row is shown only for split by column. For other choices a
			// nonzero height is saved before the row is set to 0, so repeated visits never
			// overwrite strip_height with 0. With a designed height of 24, a transform visit
			// collapses the row, and a later split-by-column visit gives it 24 again.
			placementPage.ShowFromBack  += delegate(object a, EventArgs b) 
			{ 
				step--; 
				this.set_header(this.headerPlace);
				if (this.get_choise() == wizardcase.SPLIT && this.radioSplitCol.Checked)
				{
					this.tableLayoutPos.RowStyles[2].Height = this.strip_height;
					this.chkUniqueSheetList.Visible = true;
				} else
				{
					this.chkUniqueSheetList.Visible = false;
					if (this.tableLayoutPos.RowStyles[2].Height > 0)
						this.strip_height = this.tableLayoutPos.RowStyles[2].Height;
					this.tableLayoutPos.RowStyles[2].Height = 0;
				}
			};
			// Same row handling as ShowFromBack, plus the forward step increment.
			placementPage.ShowFromNext  += delegate(object a, EventArgs b) 
			{ 
				step++; 
				this.set_header(this.headerPlace);
				if (this.get_choise() == wizardcase.SPLIT && this.radioSplitCol.Checked)
				{
					this.tableLayoutPos.RowStyles[2].Height = this.strip_height;
					this.chkUniqueSheetList.Visible = true;
				} else
				{
					this.chkUniqueSheetList.Visible = false;
					if (this.tableLayoutPos.RowStyles[2].Height > 0)
						this.strip_height = this.tableLayoutPos.RowStyles[2].Height;
					this.tableLayoutPos.RowStyles[2].Height = 0;
				}
			};
			// The placement, preprocess, progress and finish pages all pick their help topic from
			// the current operation in the same way.
			placementPage.ShowHelp	+= delegate(object a, EventArgs b) 
			{
				switch (this.get_choise())
				{
					case wizardcase.TRANSFORM:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_SV_TABLE);
						break;
					case wizardcase.JOIN:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
						break;
					case wizardcase.SPLIT:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_DIVISION);
						break;
				}
			};
			preprocessPage.ShowFromNext += delegate(object a, EventArgs b)
			{
				UserSettings settings = Connect.get_settings();
				// When the setting turns the page off, the wizard jumps on to the progress page
				// without counting a step; max_steps left this page out in that case too.
				if (!settings.NeedPreprocessPage)
				{
					this.wizard.NextTo(this.progressPage);
					return;
				}
				step++;
				this.set_header(this.headerPreProcess);
			};
			preprocessPage.ShowFromBack += delegate(object a, EventArgs b) 
			{ 
				step--; 
				this.set_header(this.headerPreProcess);
			};
			preprocessPage.ShowHelp += delegate(object a, EventArgs b)
			{
				switch (this.get_choise())
				{
					case wizardcase.TRANSFORM:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_SV_TABLE);
						break;
					case wizardcase.JOIN:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
						break;
					case wizardcase.SPLIT:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_DIVISION);
						break;
				}
			};
			// Back and Next are disabled first, then process_data runs inside this handler. Only
			// when the run was not stopped does the wizard move on to the finish page; a stopped
			// run stays here with only Cancel usable.
			progressPage.ShowFromNext	+= delegate(object sender, EventArgs e) 
			{ 
				//start paction!!!
				step++;
				this.wizard.BackEnabled = false;
				this.wizard.NextEnabled = false;
				this.set_header(this.headerProgress);
				process_data(sender, e);
				if (!Connect.StopProcessing)
					this.wizard.NextTo(this.finishPage);
			};
			progressPage.ShowHelp		+= delegate(object a, EventArgs b) 
			{
				switch (this.get_choise())
				{
					case wizardcase.TRANSFORM:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_SV_TABLE);
						break;
					case wizardcase.JOIN:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
						break;
					case wizardcase.SPLIT:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_DIVISION);
						break;
				}
			};

			wizard.CloseFromCancel += delegate(object sender, CancelEventArgs e) 
			{ 
				// Cancel during a run only raises the stop flag for the engine; outside a run this
				// handler does nothing.
				if (processing)
					Connect.StopProcessing = true;
			};
		}
		

		/// <summary>
		/// Builds the Action and its parameters from the page controls for the current operation.
		/// It runs the action on the source range (rangeTable11 for join, rangeTable1 otherwise)
		/// with the progress bar and the chosen placement, and stores the returned text for the
		/// finish page. If the run was stopped, a Yes/No prompt follows: No calls op.undo, and Yes
		/// keeps whatever the run produced.
		/// </summary>
		private void process_data(object sender, EventArgs e)
		{
			Engine.Action op = null;
			ActionParams parameters = null;
			ProgressBar bar = new ProgressBar(this, this.progressBar);
			wizardcase chosed = this.get_choise();
			switch (chosed)
			{
				case wizardcase.TRANSFORM:
					op = new Transform();
					TransformParams transform_params = new TransformParams();
					parameters = transform_params;
					int[] cols = this.columnsTransform.get_result();
					transform_params.Columns = cols;
					transform_params.UseValues = this.use_values;
					// Contiguous columns, or a single column, insert at the first selected column,
					// so {2,3,4} gives 2. When there is a gap, the picker supplies the first
					// column of the run the user chose, so {2,3,6} gives 2 or 6. SelectedValue is
					// the string idx cell, hence Convert.ToInt32.
					if (!test_columns(cols))
						transform_params.InsertPosition = cols[0];
					else
						transform_params.InsertPosition = Convert.ToInt32(this.cmbColumnList.SelectedValue);
					break;
				case wizardcase.JOIN:
					op = new Join();
					JoinParams join_params = new JoinParams();
					parameters = join_params;
					join_params.Header1 = rangeTable11.FirstRow;
					join_params.Header2 = rangeTable2.FirstRow;
					join_params.Table2 = rangeTable2.Range;
					// The four method radio buttons map to two flags. MatchedAll sets both,
					// Matched1All2 sets only MatchTable1, All1Matched2 sets only MatchTable2, and
					// Matched sets neither.
					join_params.MatchTable1 = radioIntersectionMatched1All2.Checked || radioIntersecionMatchedAll.Checked;
					join_params.MatchTable2 = radioIntersectionAll1Matched2.Checked || radioIntersecionMatchedAll.Checked;
					// One column pair per criterion row. Adding 1 to SelectedIndex matches the
					// 1-based idx that build_column gives these combos; an empty selection (-1) is
					// passed as 0.
					join_params.SetColumns(filterJoin.GetCollection().Count);
					int j = 0;
					foreach (Control ctrl in filterJoin.GetCollection())
					{
						ViewFilterExpression filter = ctrl as ViewFilterExpression;
						join_params.Columns.table1[j] = filter.comboTable1.SelectedIndex + 1;
						join_params.Columns.table2[j] = filter.comboTable2.SelectedIndex + 1;
						j++;
					}
					join_params.ColumnsTable1 = this.columnsJoin1.get_result();
					join_params.ColumnsTable2 = this.columnsJoin2.get_result();
				break;
				case wizardcase.SPLIT:
					op = new Split();
					SplitParams split_params = new SplitParams();
					parameters = split_params;
					split_params.Method = radioSplitCol.Checked ? SplitParams.process_method.SPLIT_COLUMNS : SplitParams.process_method.SPLIT_ROWS;
					split_params.Header = rangeTable1.FirstRow;
					split_params.KeepHeader = this.chkKeepHeader.Checked;
					// The row count is read only for split by rows and is 0 otherwise. The
					// Validating handler on txtRowsCount requires a positive integer.
					split_params.Rows = this.radioSplitRows.Checked ? Convert.ToInt32(this.txtRowsCount.Text) : 0;
					// The column selection is passed only for split by column; for split by rows
					// it is null.
					split_params.Column = this.radioSplitCol.Checked ? this.columnsSplit.get_result() : null;
					split_params.NamedPages = this.chkUniqueSheetList.Checked;
					break;
			}
			// Clearing the stop flag right before the run keeps a cancel from an earlier run from
			// stopping this one.
			processing = true;
			Connect.StopProcessing = false;
			result_wizard = op.run(chosed == wizardcase.JOIN ? rangeTable11.Range : rangeTable1.Range, bar, this.get_placement(), parameters);
			// The dialog appears only when the run was stopped, because && skips it otherwise.
			if (Connect.StopProcessing && MessageBox.Show(Resources.CancelAction, Resources.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				op.undo();
			}
		}

		/// <summary>
		/// Defaults to a new sheet when none of the three placement buttons is checked. Otherwise
		/// the first checked button, in this order, wins.
		/// </summary>
		private placement get_placement()
		{
			placement place = placement.NEWSHEET;
			if (this.placeNewSheet.Checked)
			{
				place = placement.NEWSHEET;
			} else if (this.placeNewWorkbook.Checked)
			{
				place = placement.NEWBOOK;
			}
			else if (this.placeEachOther.Checked)
			{
				place = placement.EACHPLACE;
			}
			return place;
		}
		/// <summary>
		/// Sets the window title and the page header title for the current operation; with MAX,
		/// neither changes.
		/// </summary>
		private void set_header(PelriRia.Controls.Wizard.Header header)
		{
			switch (get_choise())
			{
				case wizardcase.TRANSFORM:
					this.Text = Resources.WindowsTitleTransform + get_step_info();
					header.Title = Resources.TitleTransform;
					break;
				case wizardcase.JOIN:
					this.Text = Resources.WindowsTitleJoin + get_step_info();
					header.Title = Resources.TitleJoin;
					break;
				case wizardcase.SPLIT:
					this.Text = Resources.WindowsTitleSplit + get_step_info();
					header.Title = Resources.TitleSplit;
					break;
			}
		}

		/// <summary>
		/// Picks which of four candidate pages Back returns to: p1 for transform, p2 for join, p3
		/// for split by column, p4 for split by rows. When neither split radio button is checked,
		/// e.Page is left untouched.
		/// </summary>
		private void close_back(PelriRia.Controls.Wizard.PageEventArgs e, PelriRia.Controls.Wizard.WizardPage p1, PelriRia.Controls.Wizard.WizardPage p2, PelriRia.Controls.Wizard.WizardPage p3, PelriRia.Controls.Wizard.WizardPage p4)
		{
			switch(get_choise())
			{
				case wizardcase.TRANSFORM:
					e.Page = p1;
					break;
				case wizardcase.JOIN:
					e.Page = p2;
					break;
				case wizardcase.SPLIT:
					if (this.radioSplitCol.Checked)
						e.Page = p3;
					else if (this.radioSplitRows.Checked)
						e.Page = p4;
					break;
			}
		}
		#endregion
		#region Join Page5 - optional addition page for join
		/// <summary>
		/// Join method page. Next always goes to the placement page.
		/// </summary>
		void init_join_page5()
		{
			joinPage5.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				e.Page = placementPage;
			};
			joinPage5.ShowFromBack  += delegate(object a, EventArgs b) 
			{ 
				step--; 
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};
			joinPage5.ShowFromNext	+= delegate(object a, EventArgs b) 
			{ 
				step++; 
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};
			joinPage5.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION_METHODS);
			};
		}
		#endregion
		#region Join Page 3 & 4 init
		/// <summary>
		/// Column selection for table 2. Columns are rebuilt only after a range change, and Changed
		/// is then cleared so that Back and Next keep the user's picks. Next needs at least one
		/// chosen column.
		/// </summary>
		private void init_join_page4()
		{
			
			joinPage4.ShowFromNext += delegate(object a, EventArgs b) 
			{ 
				if (rangeTable2.Changed)
				{
					columnsJoin2.set_values(rangeTable2.Range, rangeTable2.FirstRow);
					rangeTable2.Changed = false;
				}
				this.wizard.NextEnabled = columnsJoin2.Destination.Count > 0;
				step++; 
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};
			joinPage4.ShowFromBack += delegate(object a, EventArgs b) 
			{ 
				step--; 
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};
			joinPage4.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
			};
			columnsJoin2.ListChangeed += delegate(object a, EventArgs b)
			{
				wizard.NextEnabled = columnsJoin2.Destination.Count > 0;
			};
		}

		/// <summary>
		/// Column selection for table 1, with the same rebuild-once rule and the same
		/// at-least-one-column condition on Next as the table 2 page.
		/// </summary>
		private void init_join_page3()
		{
			joinPage3.ShowFromNext += delegate(object a, EventArgs b) 
			{
				if (rangeTable11.Changed)
				{
					columnsJoin1.set_values(rangeTable11.Range, rangeTable11.FirstRow);
					rangeTable11.Changed = false;
				}
				this.wizard.NextEnabled = columnsJoin1.Destination.Count > 0;
				step++; 
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};
			joinPage3.ShowFromBack += delegate(object a, EventArgs b) 
			{ 
				step--; 
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};

			joinPage3.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
			};
			columnsJoin1.ListChangeed = delegate(object a, EventArgs b)
			{
				wizard.NextEnabled = columnsJoin1.Destination.Count > 0;
			};
		}
		#endregion
		#region Join Page2 ViewFilter and generation
		/// <summary>
		/// Criterion rows for the join. When the filter adds a row, FillFilter copies the original
		/// row's two column tables row by row into the new row's own DataTables, creating them with
		/// idx and value columns if the new row has none. Each criterion therefore lists the same
		/// columns but binds to a separate table.
		/// </summary>
		private void init_join_page2()
		{
			//filter evetnhandler on fill
			filterJoin.FillFilter = delegate(object sender, ViewFilter.ViewFilterEventArgs e)
			{
				ViewFilterExpression orgFilter = e.OriginalFilter;
				ViewFilterExpression curFilter = e.NewFilter;

				DataTable dt = (orgFilter.comboTable1.DataSource as DataTable);
				DataTable dtCurrent = curFilter.comboTable1.DataSource as DataTable;
				if (dtCurrent == null)
				{
					dtCurrent = new DataTable();
					dtCurrent.Columns.Add("idx");
					dtCurrent.Columns.Add("value");
				}
				foreach(DataRow row in dt.Rows)
				{
					DataRow row2 = dtCurrent.NewRow();
					row2["idx"] = row["idx"];
					row2["value"] = row["value"];
					dtCurrent.Rows.Add(row2);
				}
				curFilter.comboTable1.DisplayMember = "value";
				curFilter.comboTable1.DataSource = dtCurrent;

				dt = (orgFilter.comboTable2.DataSource as DataTable);
				dtCurrent = curFilter.comboTable2.DataSource as DataTable;
				if (dtCurrent == null)
				{
					dtCurrent = new DataTable();
					dtCurrent.Columns.Add("idx");
					dtCurrent.Columns.Add("value");
				}
				foreach(DataRow row in dt.Rows)
				{
					DataRow row2 = dtCurrent.NewRow();
					row2["idx"] = row["idx"];
					row2["value"] = row["value"];
					dtCurrent.Rows.Add(row2);
				}
				curFilter.comboTable2.DisplayMember = "value";
				curFilter.comboTable2.DataSource = dtCurrent;
			};

			//init back - next page2
			joinPage2.ShowFromNext += delegate(object a, EventArgs b) 
			{ 
				// Changed is deliberately left set here, so that joinPage3 and joinPage4 also see
				// the edit and rebuild their lists; they are the pages that clear it.
				if ((rangeTable11.Changed) || (rangeTable2.Changed))
				{
					this.filterJoin.FillColumns(new EventHandler(bind_combo_table1), new EventHandler(bind_combo_table2));
				}
				step++; 
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};
			joinPage2.ShowFromBack += delegate(object a, EventArgs b) 
			{
				step--; 
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};
			joinPage2.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
			};
			
		}
		/// <summary>
		/// sender is the combo being filled. The column list is built from the first join table,
		/// and its first row is used as the header when FirstRow is set.
		/// </summary>
		private void bind_combo_table1(object sender, EventArgs e)
		{
			this.build_column(sender as ComboBox, this.rangeTable11.Range, rangeTable11.FirstRow);
		}
		/// <summary>
		/// Same as bind_combo_table1, but for the second join table.
		/// </summary>
		private void bind_combo_table2(object sender, EventArgs e)
		{
			this.build_column(sender as ComboBox, this.rangeTable2.Range, rangeTable2.FirstRow);
		}
		#endregion
		#region Join Page1
		private void init_join_page1()
		{
			//page show from next events
			joinPage1.ShowFromNext += delegate(object a, EventArgs b) 
			{
				// Clearing both flags on each forward entry means later pages rebuild only for
				// range changes made after this point.
				rangeTable11.Changed = false;
				rangeTable2.Changed = false;
				wizard.NextEnabled = true;
				if (first_init_join_table1)
				{
					init_range(rangeTable11);
					first_init_join_table1 = false;
				}
			};
			joinPage1.ShowFromBack += delegate(object a, EventArgs b) 
			{ 
				step--;
				this.Text = Resources.WindowsTitleJoin + get_step_info();
			};
			// The user cannot leave until both ranges are set, neither is empty and they do not
			// overlap. A1:C10 with E1:F10 passes, but A1:C10 with C5:D8 fails because they share
			// C5:C8.
			joinPage1.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e) 
			{ 
				if (!test_ranges(rangeTable11.Range, rangeTable2.Range))
				{
					MessageBox.Show(Resources.JoinRangeError, Resources.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					e.Page = this.joinPage1;
				}
			};
			joinPage1.CloseFromBack += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				// Back goes straight to page one, skipping wizardPage2, which lies between them in
				// the page order, and checks the Join button again.
				this.radioJoin.Checked = true;
				e.Page = this.wizardPage1;
			};
			joinPage1.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
			};
		}
		/// <summary>
		/// Relies on ExcelHelper.intersect returning null when the ranges share no cell.
		/// </summary>
		private bool test_ranges(Excel.Range range1, Excel.Range range2)
		{
			return range1 != null && range2 != null && !ExcelHelper.is_empty(range1) && !ExcelHelper.is_empty(range2) && ExcelHelper.intersect(range1, range2) == null;
		}
		#endregion
		#region Finish Page
		/// <summary>
		/// The finish page is reached after a run, or directly from page one when no workbook is
		/// open. Back and Cancel are disabled there.
		/// </summary>
		private void init_finish_page()
		{
			finishPage.ShowFromNext += delegate(object a, EventArgs b) 
			{ 
				wizard.BackEnabled = wizard.CancelEnabled = false;
				this.Text = Resources.ProductName;
				this.txtResult.Text = result_wizard;
			};
			finishPage.CloseFromNext += delegate(object a, PelriRia.Controls.Wizard.PageEventArgs b)
			{
				// On closing, the active workbook, if there is one, is activated through
				// InvokeMemberHelper.
				Excel.Workbook curbook = ExcelHelper.get_activebook();
				if (curbook != null)
					InvokeMemberHelper.InvokeMethodInternational(curbook, "Activate", null);
			};
			finishPage.ShowHelp += delegate(object a, EventArgs b)
			{
				switch (this.get_choise())
				{
					case wizardcase.TRANSFORM:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_SV_TABLE);
						break;
					case wizardcase.JOIN:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
						break;
					case wizardcase.SPLIT:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_DIVISION);
						break;
				}
			};
		}
		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container's components only on an explicit dispose.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWizard));
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.altbtnMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutProgramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.registrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.licenseAgreementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.internetHomepageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.enToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ruToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.wizard = new PelriRia.Controls.Wizard.Wizard();
			this.finishPage = new PelriRia.Controls.Wizard.WizardPage();
			this.panel14 = new System.Windows.Forms.Panel();
			this.txtResult = new System.Windows.Forms.TextBox();
			this.lblResult = new System.Windows.Forms.Label();
			this.infoFinish = new PelriRia.Controls.Wizard.InfoPage();
			this.lblFinish = new System.Windows.Forms.Label();
			this.progressPage = new PelriRia.Controls.Wizard.WizardPage();
			this.panel11 = new System.Windows.Forms.Panel();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lblProcessing = new System.Windows.Forms.Label();
			this.headerProgress = new PelriRia.Controls.Wizard.Header();
			this.preprocessPage = new PelriRia.Controls.Wizard.WizardPage();
			this.panel13 = new System.Windows.Forms.Panel();
			this.chkShowPreProcess = new System.Windows.Forms.CheckBox();
			this.lblPreprocessInfo = new System.Windows.Forms.Label();
			this.headerPreProcess = new PelriRia.Controls.Wizard.Header();
			this.placementPage = new PelriRia.Controls.Wizard.WizardPage();
			this.panel12 = new System.Windows.Forms.Panel();
			this.tableLayoutPos = new System.Windows.Forms.TableLayoutPanel();
			this.placeEachOther = new System.Windows.Forms.RadioButton();
			this.placeNewSheet = new System.Windows.Forms.RadioButton();
			this.placeNewWorkbook = new System.Windows.Forms.RadioButton();
			this.chkUniqueSheetList = new System.Windows.Forms.CheckBox();
			this.headerPlace = new PelriRia.Controls.Wizard.Header();
			this.splitPage3 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel10 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.chkKeepHeader = new System.Windows.Forms.CheckBox();
			this.txtRowsCount = new System.Windows.Forms.NumericUpDown();
			this.header8 = new PelriRia.Controls.Wizard.Header();
			this.splitPage2 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel9 = new System.Windows.Forms.Panel();
			this.columnsSplit = new PelriRia.TablesMaster.Controls.ColumnsBox();
			this.header6 = new PelriRia.Controls.Wizard.Header();
			this.splitPage1 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel6 = new System.Windows.Forms.Panel();
			this.radioSplitCol = new System.Windows.Forms.RadioButton();
			this.radioSplitRows = new System.Windows.Forms.RadioButton();
			this.header5 = new PelriRia.Controls.Wizard.Header();
			this.joinPage5 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.radioIntersectionMatched1All2 = new System.Windows.Forms.RadioButton();
			this.radioIntersectionMatched = new System.Windows.Forms.RadioButton();
			this.radioIntersectionAll1Matched2 = new System.Windows.Forms.RadioButton();
			this.radioIntersecionMatchedAll = new System.Windows.Forms.RadioButton();
			this.header3 = new PelriRia.Controls.Wizard.Header();
			this.joinPage4 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel8 = new System.Windows.Forms.Panel();
			this.columnsJoin2 = new PelriRia.TablesMaster.Controls.ColumnsBox();
			this.header1 = new PelriRia.Controls.Wizard.Header();
			this.joinPage3 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel7 = new System.Windows.Forms.Panel();
			this.columnsJoin1 = new PelriRia.TablesMaster.Controls.ColumnsBox();
			this.header7 = new PelriRia.Controls.Wizard.Header();
			this.joinPage2 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel5 = new System.Windows.Forms.Panel();
			this.groupCriteries = new System.Windows.Forms.GroupBox();
			this.filterJoin = new PelriRia.TablesMaster.Controls.ViewFilter();
			this.headerJoin2 = new PelriRia.Controls.Wizard.Header();
			this.joinPage1 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel4 = new System.Windows.Forms.Panel();
			this.groupTable11 = new System.Windows.Forms.GroupBox();
			this.rangeTable11 = new PelriRia.TablesMaster.Controls.RangeBox();
			this.groupTable2 = new System.Windows.Forms.GroupBox();
			this.rangeTable2 = new PelriRia.TablesMaster.Controls.RangeBox();
			this.header4 = new PelriRia.Controls.Wizard.Header();
			this.transformPage1 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblColumnsPreText = new System.Windows.Forms.Label();
			this.cmbColumnList = new System.Windows.Forms.ComboBox();
			this.lblColumn = new System.Windows.Forms.Label();
			this.columnsTransform = new PelriRia.TablesMaster.Controls.ColumnsBox();
			this.headerTransform1 = new PelriRia.Controls.Wizard.Header();
			this.wizardPage2 = new PelriRia.Controls.Wizard.WizardPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupTable1 = new System.Windows.Forms.GroupBox();
			this.rangeTable1 = new PelriRia.TablesMaster.Controls.RangeBox();
			this.lblTable1 = new System.Windows.Forms.Label();
			this.headerTable1 = new PelriRia.Controls.Wizard.Header();
			this.wizardPage1 = new PelriRia.Controls.Wizard.WizardPage();
			this.radioSplit = new System.Windows.Forms.RadioButton();
			this.radioTransform = new System.Windows.Forms.RadioButton();
			this.radioJoin = new System.Windows.Forms.RadioButton();
			this.groupDesc = new System.Windows.Forms.GroupBox();
			this.pictDescription = new System.Windows.Forms.PictureBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.info = new PelriRia.Controls.Wizard.InfoPage();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.altbtnMenu.SuspendLayout();
			this.wizard.SuspendLayout();
			this.finishPage.SuspendLayout();
			this.panel14.SuspendLayout();
			this.infoFinish.SuspendLayout();
			this.progressPage.SuspendLayout();
			this.panel11.SuspendLayout();
			this.preprocessPage.SuspendLayout();
			this.panel13.SuspendLayout();
			this.placementPage.SuspendLayout();
			this.panel12.SuspendLayout();
			this.tableLayoutPos.SuspendLayout();
			this.splitPage3.SuspendLayout();
			this.panel10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtRowsCount)).BeginInit();
			this.splitPage2.SuspendLayout();
			this.panel9.SuspendLayout();
			this.splitPage1.SuspendLayout();
			this.panel6.SuspendLayout();
			this.joinPage5.SuspendLayout();
			this.panel3.SuspendLayout();
			this.joinPage4.SuspendLayout();
			this.panel8.SuspendLayout();
			this.joinPage3.SuspendLayout();
			this.panel7.SuspendLayout();
			this.joinPage2.SuspendLayout();
			this.panel5.SuspendLayout();
			this.groupCriteries.SuspendLayout();
			this.joinPage1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.groupTable11.SuspendLayout();
			this.groupTable2.SuspendLayout();
			this.transformPage1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.wizardPage2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupTable1.SuspendLayout();
			this.wizardPage1.SuspendLayout();
			this.groupDesc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictDescription)).BeginInit();
			this.info.SuspendLayout();
			this.SuspendLayout();
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// altbtnMenu
			// 
			this.altbtnMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.aboutProgramToolStripMenuItem,
            this.registrationToolStripMenuItem,
            this.licenseAgreementToolStripMenuItem,
            this.internetHomepageToolStripMenuItem,
            this.toolStripSeparator1,
            this.languageToolStripMenuItem});
			this.altbtnMenu.Name = "altbtnMenu";
			this.altbtnMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			resources.ApplyResources(this.altbtnMenu, "altbtnMenu");
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			// 
			// aboutProgramToolStripMenuItem
			// 
			this.aboutProgramToolStripMenuItem.Name = "aboutProgramToolStripMenuItem";
			resources.ApplyResources(this.aboutProgramToolStripMenuItem, "aboutProgramToolStripMenuItem");
			// 
			// registrationToolStripMenuItem
			// 
			this.registrationToolStripMenuItem.Name = "registrationToolStripMenuItem";
			resources.ApplyResources(this.registrationToolStripMenuItem, "registrationToolStripMenuItem");
			// 
			// licenseAgreementToolStripMenuItem
			// 
			this.licenseAgreementToolStripMenuItem.Name = "licenseAgreementToolStripMenuItem";
			resources.ApplyResources(this.licenseAgreementToolStripMenuItem, "licenseAgreementToolStripMenuItem");
			// 
			// internetHomepageToolStripMenuItem
			// 
			this.internetHomepageToolStripMenuItem.Name = "internetHomepageToolStripMenuItem";
			resources.ApplyResources(this.internetHomepageToolStripMenuItem, "internetHomepageToolStripMenuItem");
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// languageToolStripMenuItem
			// 
			this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enToolStripMenuItem,
            this.ruToolStripMenuItem});
			this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
			resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
			// 
			// enToolStripMenuItem
			// 
			this.enToolStripMenuItem.Name = "enToolStripMenuItem";
			resources.ApplyResources(this.enToolStripMenuItem, "enToolStripMenuItem");
			// 
			// ruToolStripMenuItem
			// 
			this.ruToolStripMenuItem.Name = "ruToolStripMenuItem";
			resources.ApplyResources(this.ruToolStripMenuItem, "ruToolStripMenuItem");
			// 
			// wizard
			// 
            this.wizard.AltTextButtonEnabled = true;
            this.wizard.AltTextButtonVisible = true; 
			this.wizard.Controls.Add(this.wizardPage1);
			this.wizard.Controls.Add(this.finishPage);
			this.wizard.Controls.Add(this.progressPage);
			this.wizard.Controls.Add(this.preprocessPage);
			this.wizard.Controls.Add(this.placementPage);
			this.wizard.Controls.Add(this.splitPage3);
			this.wizard.Controls.Add(this.splitPage2);
			this.wizard.Controls.Add(this.splitPage1);
			this.wizard.Controls.Add(this.joinPage5);
			this.wizard.Controls.Add(this.joinPage4);
			this.wizard.Controls.Add(this.joinPage3);
			this.wizard.Controls.Add(this.joinPage2);
			this.wizard.Controls.Add(this.joinPage1);
			this.wizard.Controls.Add(this.transformPage1);
			this.wizard.Controls.Add(this.wizardPage2);
			resources.ApplyResources(this.wizard, "wizard");
			this.wizard.Modified = false;
			this.wizard.Name = "wizard";
			this.wizard.Pages.AddRange(new PelriRia.Controls.Wizard.WizardPage[] {
            this.wizardPage1,
            this.wizardPage2,
            this.transformPage1,
            this.joinPage1,
            this.joinPage2,
            this.joinPage3,
            this.joinPage4,
            this.joinPage5,
            this.splitPage1,
            this.splitPage2,
            this.splitPage3,
            this.placementPage,
            this.preprocessPage,
            this.progressPage,
            this.finishPage});
			// 
			// finishPage
			// 
			this.finishPage.Controls.Add(this.panel14);
			this.finishPage.Controls.Add(this.infoFinish);
			resources.ApplyResources(this.finishPage, "finishPage");
			this.finishPage.IsFinishPage = true;
			this.finishPage.Name = "finishPage";
			// 
			// panel14
			// 
			resources.ApplyResources(this.panel14, "panel14");
			this.panel14.BackColor = System.Drawing.SystemColors.Window;
			this.panel14.Controls.Add(this.txtResult);
			this.panel14.Controls.Add(this.lblResult);
			this.panel14.Name = "panel14";
			// 
			// txtResult
			// 
			this.txtResult.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.txtResult, "txtResult");
			this.txtResult.Name = "txtResult";
			this.txtResult.ReadOnly = true;
			// 
			// lblResult
			// 
			resources.ApplyResources(this.lblResult, "lblResult");
			this.lblResult.BackColor = System.Drawing.SystemColors.Window;
			this.lblResult.Name = "lblResult";
			// 
			// infoFinish
			// 
			this.infoFinish.BackColor = System.Drawing.SystemColors.Window;
			this.infoFinish.Controls.Add(this.lblFinish);
			resources.ApplyResources(this.infoFinish, "infoFinish");
			this.infoFinish.Image = ((System.Drawing.Image)(resources.GetObject("infoFinish.Image")));
			this.infoFinish.Name = "infoFinish";
			// 
			// lblFinish
			// 
			resources.ApplyResources(this.lblFinish, "lblFinish");
			this.lblFinish.Name = "lblFinish";
			// 
			// progressPage
			// 
			this.progressPage.Controls.Add(this.panel11);
			this.progressPage.Controls.Add(this.headerProgress);
			resources.ApplyResources(this.progressPage, "progressPage");
			this.progressPage.IsFinishPage = false;
			this.progressPage.Name = "progressPage";
            
			// 
			// panel11
			// 
			this.panel11.Controls.Add(this.progressBar);
			this.panel11.Controls.Add(this.lblProcessing);
			resources.ApplyResources(this.panel11, "panel11");
			this.panel11.Name = "panel11";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// lblProcessing
			// 
			resources.ApplyResources(this.lblProcessing, "lblProcessing");
			this.lblProcessing.Name = "lblProcessing";
			// 
			// headerProgress
			// 
			this.headerProgress.BackColor = System.Drawing.SystemColors.Control;
			this.headerProgress.CausesValidation = false;
			resources.ApplyResources(this.headerProgress, "headerProgress");
			this.headerProgress.Image = ((System.Drawing.Image)(resources.GetObject("headerProgress.Image")));
			this.headerProgress.Name = "headerProgress";
			// 
			// preprocessPage
			// 
			this.preprocessPage.Controls.Add(this.panel13);
			this.preprocessPage.Controls.Add(this.headerPreProcess);
			resources.ApplyResources(this.preprocessPage, "preprocessPage");
			this.preprocessPage.IsFinishPage = false;
			this.preprocessPage.Name = "preprocessPage";
			// 
			// panel13
			// 
			this.panel13.Controls.Add(this.chkShowPreProcess);
			this.panel13.Controls.Add(this.lblPreprocessInfo);
			resources.ApplyResources(this.panel13, "panel13");
			this.panel13.Name = "panel13";
			// 
			// chkShowPreProcess
			// 
			resources.ApplyResources(this.chkShowPreProcess, "chkShowPreProcess");
			this.chkShowPreProcess.Name = "chkShowPreProcess";
			this.chkShowPreProcess.UseVisualStyleBackColor = true;
			// 
			// lblPreprocessInfo
			// 
			resources.ApplyResources(this.lblPreprocessInfo, "lblPreprocessInfo");
			this.lblPreprocessInfo.Name = "lblPreprocessInfo";
			// 
			// headerPreProcess
			// 
			this.headerPreProcess.BackColor = System.Drawing.SystemColors.Control;
			this.headerPreProcess.CausesValidation = false;
			resources.ApplyResources(this.headerPreProcess, "headerPreProcess");
			this.headerPreProcess.Image = ((System.Drawing.Image)(resources.GetObject("headerPreProcess.Image")));
			this.headerPreProcess.Name = "headerPreProcess";
			// 
			// placementPage
			// 
			this.placementPage.Controls.Add(this.panel12);
			this.placementPage.Controls.Add(this.headerPlace);
			resources.ApplyResources(this.placementPage, "placementPage");
			this.placementPage.IsFinishPage = false;
			this.placementPage.Name = "placementPage";
			// 
			// panel12
			// 
			this.panel12.Controls.Add(this.tableLayoutPos);
			resources.ApplyResources(this.panel12, "panel12");
			this.panel12.Name = "panel12";
			// 
			// tableLayoutPos
			// 
			resources.ApplyResources(this.tableLayoutPos, "tableLayoutPos");
            this.tableLayoutPos.Controls.Add(this.placeEachOther, 0, 0);
            this.tableLayoutPos.Controls.Add(this.placeNewSheet, 0, 1);
            this.tableLayoutPos.Controls.Add(this.placeNewWorkbook, 0, 3);
			this.tableLayoutPos.Controls.Add(this.chkUniqueSheetList, 0, 2);
			this.tableLayoutPos.Name = "tableLayoutPos";
			// 
			// placeEachOther
			// 
			resources.ApplyResources(this.placeEachOther, "placeEachOther");
			this.placeEachOther.Checked = true;
			this.placeEachOther.Name = "placeEachOther";
			this.placeEachOther.TabStop = true;
			this.placeEachOther.UseVisualStyleBackColor = true;
			// 
			// placeNewSheet
			// 
			resources.ApplyResources(this.placeNewSheet, "placeNewSheet");
			this.placeNewSheet.Name = "placeNewSheet";
			this.placeNewSheet.UseVisualStyleBackColor = true;
			// 
			// placeNewWorkbook
			// 
			resources.ApplyResources(this.placeNewWorkbook, "placeNewWorkbook");
			this.placeNewWorkbook.Name = "placeNewWorkbook";
			this.placeNewWorkbook.UseVisualStyleBackColor = true;
			// 
			// chkUniqueSheetList
			// 
			resources.ApplyResources(this.chkUniqueSheetList, "chkUniqueSheetList");
			this.chkUniqueSheetList.Name = "chkUniqueSheetList";
			this.chkUniqueSheetList.UseVisualStyleBackColor = true;
			// 
			// headerPlace
			// 
			this.headerPlace.BackColor = System.Drawing.SystemColors.Control;
			this.headerPlace.CausesValidation = false;
			resources.ApplyResources(this.headerPlace, "headerPlace");
			this.headerPlace.Image = ((System.Drawing.Image)(resources.GetObject("headerPlace.Image")));
			this.headerPlace.Name = "headerPlace";
			// 
			// splitPage3
			// 
			this.splitPage3.Controls.Add(this.panel10);
			this.splitPage3.Controls.Add(this.header8);
			resources.ApplyResources(this.splitPage3, "splitPage3");
			this.splitPage3.IsFinishPage = false;
			this.splitPage3.Name = "splitPage3";
			// 
			// panel10
			// 
			this.panel10.Controls.Add(this.label1);
			this.panel10.Controls.Add(this.label3);
			this.panel10.Controls.Add(this.chkKeepHeader);
			this.panel10.Controls.Add(this.txtRowsCount);
			resources.ApplyResources(this.panel10, "panel10");
			this.panel10.Name = "panel10";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// chkKeepHeader
			// 
			resources.ApplyResources(this.chkKeepHeader, "chkKeepHeader");
			this.chkKeepHeader.Name = "chkKeepHeader";
			this.chkKeepHeader.UseVisualStyleBackColor = true;
			// 
			// txtRowsCount
			// 
			resources.ApplyResources(this.txtRowsCount, "txtRowsCount");
			this.txtRowsCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.txtRowsCount.Name = "txtRowsCount";
			this.txtRowsCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// header8
			// 
			this.header8.BackColor = System.Drawing.SystemColors.Control;
			this.header8.CausesValidation = false;
			resources.ApplyResources(this.header8, "header8");
			this.header8.Image = ((System.Drawing.Image)(resources.GetObject("header8.Image")));
			this.header8.Name = "header8";
			// 
			// splitPage2
			// 
			this.splitPage2.Controls.Add(this.panel9);
			this.splitPage2.Controls.Add(this.header6);
			resources.ApplyResources(this.splitPage2, "splitPage2");
			this.splitPage2.IsFinishPage = false;
			this.splitPage2.Name = "splitPage2";
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.columnsSplit);
			resources.ApplyResources(this.panel9, "panel9");
			this.panel9.Name = "panel9";
			// 
			// columnsSplit
			// 
			this.columnsSplit.Destination = ((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>)(resources.GetObject("columnsSplit.Destination")));
			resources.ApplyResources(this.columnsSplit, "columnsSplit");
			this.columnsSplit.MinimumSize = new System.Drawing.Size(406, 181);
			this.columnsSplit.Name = "columnsSplit";
			// 
			// header6
			// 
			this.header6.BackColor = System.Drawing.SystemColors.Control;
			this.header6.CausesValidation = false;
			resources.ApplyResources(this.header6, "header6");
			this.header6.Image = ((System.Drawing.Image)(resources.GetObject("header6.Image")));
			this.header6.Name = "header6";
			// 
			// splitPage1
			// 
			this.splitPage1.Controls.Add(this.panel6);
			this.splitPage1.Controls.Add(this.header5);
			resources.ApplyResources(this.splitPage1, "splitPage1");
			this.splitPage1.IsFinishPage = false;
			this.splitPage1.Name = "splitPage1";
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.radioSplitCol);
			this.panel6.Controls.Add(this.radioSplitRows);
			resources.ApplyResources(this.panel6, "panel6");
			this.panel6.Name = "panel6";
			// 
			// radioSplitCol
			// 
			resources.ApplyResources(this.radioSplitCol, "radioSplitCol");
			this.radioSplitCol.Checked = true;
			this.radioSplitCol.Name = "radioSplitCol";
			this.radioSplitCol.TabStop = true;
			this.radioSplitCol.UseVisualStyleBackColor = true;
			// 
			// radioSplitRows
			// 
			resources.ApplyResources(this.radioSplitRows, "radioSplitRows");
			this.radioSplitRows.Name = "radioSplitRows";
			this.radioSplitRows.TabStop = true;
			this.radioSplitRows.UseVisualStyleBackColor = true;
			// 
			// header5
			// 
			this.header5.BackColor = System.Drawing.SystemColors.Control;
			this.header5.CausesValidation = false;
			resources.ApplyResources(this.header5, "header5");
			this.header5.Image = ((System.Drawing.Image)(resources.GetObject("header5.Image")));
			this.header5.Name = "header5";
			// 
			// joinPage5
			// 
			this.joinPage5.Controls.Add(this.panel3);
			this.joinPage5.Controls.Add(this.header3);
			resources.ApplyResources(this.joinPage5, "joinPage5");
			this.joinPage5.IsFinishPage = false;
			this.joinPage5.Name = "joinPage5";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.radioIntersectionMatched1All2);
			this.panel3.Controls.Add(this.radioIntersectionMatched);
			this.panel3.Controls.Add(this.radioIntersectionAll1Matched2);
			this.panel3.Controls.Add(this.radioIntersecionMatchedAll);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// radioIntersectionMatched1All2
			// 
			resources.ApplyResources(this.radioIntersectionMatched1All2, "radioIntersectionMatched1All2");
			this.radioIntersectionMatched1All2.Name = "radioIntersectionMatched1All2";
			this.radioIntersectionMatched1All2.UseVisualStyleBackColor = true;
			// 
			// radioIntersectionMatched
			// 
			resources.ApplyResources(this.radioIntersectionMatched, "radioIntersectionMatched");
			this.radioIntersectionMatched.Name = "radioIntersectionMatched";
			this.radioIntersectionMatched.UseVisualStyleBackColor = true;
			// 
			// radioIntersectionAll1Matched2
			// 
			resources.ApplyResources(this.radioIntersectionAll1Matched2, "radioIntersectionAll1Matched2");
			this.radioIntersectionAll1Matched2.Name = "radioIntersectionAll1Matched2";
			this.radioIntersectionAll1Matched2.UseVisualStyleBackColor = true;
			// 
			// radioIntersecionMatchedAll
			// 
			resources.ApplyResources(this.radioIntersecionMatchedAll, "radioIntersecionMatchedAll");
			this.radioIntersecionMatchedAll.Checked = true;
			this.radioIntersecionMatchedAll.Name = "radioIntersecionMatchedAll";
			this.radioIntersecionMatchedAll.TabStop = true;
			this.radioIntersecionMatchedAll.UseVisualStyleBackColor = true;
			// 
			// header3
			// 
			this.header3.BackColor = System.Drawing.SystemColors.Control;
			this.header3.CausesValidation = false;
			resources.ApplyResources(this.header3, "header3");
			this.header3.Image = ((System.Drawing.Image)(resources.GetObject("header3.Image")));
			this.header3.Name = "header3";
			// 
			// joinPage4
			// 
			this.joinPage4.Controls.Add(this.panel8);
			this.joinPage4.Controls.Add(this.header1);
			resources.ApplyResources(this.joinPage4, "joinPage4");
			this.joinPage4.IsFinishPage = false;
			this.joinPage4.Name = "joinPage4";
			// 
			// panel8
			// 
			this.panel8.Controls.Add(this.columnsJoin2);
			resources.ApplyResources(this.panel8, "panel8");
			this.panel8.Name = "panel8";
			// 
			// columnsJoin2
			// 
			this.columnsJoin2.Destination = ((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>)(resources.GetObject("columnsJoin2.Destination")));
			resources.ApplyResources(this.columnsJoin2, "columnsJoin2");
			this.columnsJoin2.MinimumSize = new System.Drawing.Size(312, 136);
			this.columnsJoin2.Name = "columnsJoin2";
			// 
			// header1
			// 
			this.header1.BackColor = System.Drawing.SystemColors.Control;
			this.header1.CausesValidation = false;
			resources.ApplyResources(this.header1, "header1");
			this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
			this.header1.Name = "header1";
			// 
			// joinPage3
			// 
			this.joinPage3.Controls.Add(this.panel7);
			this.joinPage3.Controls.Add(this.header7);
			resources.ApplyResources(this.joinPage3, "joinPage3");
			this.joinPage3.IsFinishPage = false;
			this.joinPage3.Name = "joinPage3";
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.columnsJoin1);
			resources.ApplyResources(this.panel7, "panel7");
			this.panel7.Name = "panel7";
			// 
			// columnsJoin1
			// 
			this.columnsJoin1.Destination = ((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>)(resources.GetObject("columnsJoin1.Destination")));
			resources.ApplyResources(this.columnsJoin1, "columnsJoin1");
			this.columnsJoin1.MinimumSize = new System.Drawing.Size(312, 136);
			this.columnsJoin1.Name = "columnsJoin1";
			// 
			// header7
			// 
			this.header7.BackColor = System.Drawing.SystemColors.Control;
			this.header7.CausesValidation = false;
			resources.ApplyResources(this.header7, "header7");
			this.header7.Image = ((System.Drawing.Image)(resources.GetObject("header7.Image")));
			this.header7.Name = "header7";
			// 
			// joinPage2
			// 
			this.joinPage2.Controls.Add(this.panel5);
			this.joinPage2.Controls.Add(this.headerJoin2);
			resources.ApplyResources(this.joinPage2, "joinPage2");
			this.joinPage2.IsFinishPage = false;
			this.joinPage2.Name = "joinPage2";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.groupCriteries);
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";
			// 
			// groupCriteries
			// 
			this.groupCriteries.Controls.Add(this.filterJoin);
			resources.ApplyResources(this.groupCriteries, "groupCriteries");
			this.groupCriteries.Name = "groupCriteries";
			this.groupCriteries.TabStop = false;
			// 
			// filterJoin
			// 
			resources.ApplyResources(this.filterJoin, "filterJoin");
			this.filterJoin.Name = "filterJoin";
			// 
			// headerJoin2
			// 
			this.headerJoin2.BackColor = System.Drawing.SystemColors.Control;
			this.headerJoin2.CausesValidation = false;
			resources.ApplyResources(this.headerJoin2, "headerJoin2");
			this.headerJoin2.Image = ((System.Drawing.Image)(resources.GetObject("headerJoin2.Image")));
			this.headerJoin2.Name = "headerJoin2";
			// 
			// joinPage1
			// 
			this.joinPage1.Controls.Add(this.panel4);
			this.joinPage1.Controls.Add(this.header4);
			resources.ApplyResources(this.joinPage1, "joinPage1");
			this.joinPage1.IsFinishPage = false;
			this.joinPage1.Name = "joinPage1";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.groupTable11);
			this.panel4.Controls.Add(this.groupTable2);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// groupTable11
			// 
			this.groupTable11.Controls.Add(this.rangeTable11);
			resources.ApplyResources(this.groupTable11, "groupTable11");
			this.groupTable11.Name = "groupTable11";
			this.groupTable11.TabStop = false;
			// 
			// rangeTable11
			// 
			this.rangeTable11.Changed = false;
			this.rangeTable11.FirstRow = false;
			resources.ApplyResources(this.rangeTable11, "rangeTable11");
			this.rangeTable11.Name = "rangeTable11";
			// 
			// groupTable2
			// 
			this.groupTable2.Controls.Add(this.rangeTable2);
			resources.ApplyResources(this.groupTable2, "groupTable2");
			this.groupTable2.Name = "groupTable2";
			this.groupTable2.TabStop = false;
			// 
			// rangeTable2
			// 
			this.rangeTable2.Changed = false;
			this.rangeTable2.FirstRow = false;
			resources.ApplyResources(this.rangeTable2, "rangeTable2");
			this.rangeTable2.Name = "rangeTable2";
			// 
			// header4
			// 
			this.header4.BackColor = System.Drawing.SystemColors.Control;
			this.header4.CausesValidation = false;
			resources.ApplyResources(this.header4, "header4");
			this.header4.Image = ((System.Drawing.Image)(resources.GetObject("header4.Image")));
			this.header4.Name = "header4";
			// 
			// transformPage1
			// 
			this.transformPage1.Controls.Add(this.panel2);
			this.transformPage1.Controls.Add(this.headerTransform1);
			resources.ApplyResources(this.transformPage1, "transformPage1");
			this.transformPage1.IsFinishPage = false;
			this.transformPage1.Name = "transformPage1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.lblColumnsPreText);
			this.panel2.Controls.Add(this.cmbColumnList);
			this.panel2.Controls.Add(this.lblColumn);
			this.panel2.Controls.Add(this.columnsTransform);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// lblColumnsPreText
			// 
			resources.ApplyResources(this.lblColumnsPreText, "lblColumnsPreText");
			this.lblColumnsPreText.Name = "lblColumnsPreText";
			// 
			// cmbColumnList
			// 
			this.cmbColumnList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbColumnList.FormattingEnabled = true;
			resources.ApplyResources(this.cmbColumnList, "cmbColumnList");
			this.cmbColumnList.Name = "cmbColumnList";
			// 
			// lblColumn
			// 
			resources.ApplyResources(this.lblColumn, "lblColumn");
			this.lblColumn.Name = "lblColumn";
			// 
			// columnsTransform
			// 
			this.columnsTransform.Destination = ((System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>)(resources.GetObject("columnsTransform.Destination")));
			resources.ApplyResources(this.columnsTransform, "columnsTransform");
			this.columnsTransform.MinimumSize = new System.Drawing.Size(312, 136);
			this.columnsTransform.Name = "columnsTransform";
			// 
			// headerTransform1
			// 
			this.headerTransform1.BackColor = System.Drawing.SystemColors.Control;
			this.headerTransform1.CausesValidation = false;
			resources.ApplyResources(this.headerTransform1, "headerTransform1");
			this.headerTransform1.Image = ((System.Drawing.Image)(resources.GetObject("headerTransform1.Image")));
			this.headerTransform1.Name = "headerTransform1";
			this.headerTransform1.UseWaitCursor = true;
			// 
			// wizardPage2
			// 
			this.wizardPage2.Controls.Add(this.panel1);
			this.wizardPage2.Controls.Add(this.headerTable1);
			resources.ApplyResources(this.wizardPage2, "wizardPage2");
			this.wizardPage2.IsFinishPage = false;
			this.wizardPage2.Name = "wizardPage2";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupTable1);
			this.panel1.Controls.Add(this.lblTable1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// groupTable1
			// 
			this.groupTable1.Controls.Add(this.rangeTable1);
			resources.ApplyResources(this.groupTable1, "groupTable1");
			this.groupTable1.Name = "groupTable1";
			this.groupTable1.TabStop = false;
			// 
			// rangeTable1
			// 
			this.rangeTable1.Changed = false;
			this.rangeTable1.FirstRow = false;
			resources.ApplyResources(this.rangeTable1, "rangeTable1");
			this.rangeTable1.Name = "rangeTable1";
			// 
			// lblTable1
			// 
			resources.ApplyResources(this.lblTable1, "lblTable1");
			this.lblTable1.Name = "lblTable1";
			// 
			// headerTable1
			// 
			this.headerTable1.BackColor = System.Drawing.SystemColors.Control;
			this.headerTable1.CausesValidation = false;
			resources.ApplyResources(this.headerTable1, "headerTable1");
			this.headerTable1.Image = ((System.Drawing.Image)(resources.GetObject("headerTable1.Image")));
			this.headerTable1.Name = "headerTable1";
			// 
			// wizardPage1
			// 
			this.wizardPage1.Controls.Add(this.radioSplit);
			this.wizardPage1.Controls.Add(this.radioTransform);
			this.wizardPage1.Controls.Add(this.radioJoin);
			this.wizardPage1.Controls.Add(this.groupDesc);
			this.wizardPage1.Controls.Add(this.info);
			resources.ApplyResources(this.wizardPage1, "wizardPage1");
			this.wizardPage1.IsFinishPage = false;
			this.wizardPage1.Name = "wizardPage1";
			// 
			// radioSplit
			// 
			resources.ApplyResources(this.radioSplit, "radioSplit");
			this.radioSplit.BackColor = System.Drawing.SystemColors.Window;
			this.radioSplit.Name = "radioSplit";
			this.radioSplit.TabStop = true;
			this.radioSplit.UseVisualStyleBackColor = false;
			// 
			// radioTransform
			// 
			resources.ApplyResources(this.radioTransform, "radioTransform");
			this.radioTransform.BackColor = System.Drawing.SystemColors.Window;
			this.radioTransform.Name = "radioTransform";
			this.radioTransform.TabStop = true;
			this.radioTransform.UseVisualStyleBackColor = false;
			// 
			// radioJoin
			// 
			resources.ApplyResources(this.radioJoin, "radioJoin");
			this.radioJoin.BackColor = System.Drawing.SystemColors.Window;
			this.radioJoin.Name = "radioJoin";
			this.radioJoin.TabStop = true;
			this.radioJoin.UseVisualStyleBackColor = false;
			// 
			// groupDesc
			// 
			this.groupDesc.BackColor = System.Drawing.SystemColors.Window;
			this.groupDesc.Controls.Add(this.pictDescription);
			this.groupDesc.Controls.Add(this.lblDescription);
			resources.ApplyResources(this.groupDesc, "groupDesc");
			this.groupDesc.Name = "groupDesc";
			this.groupDesc.TabStop = false;
			// 
			// pictDescription
			// 
			resources.ApplyResources(this.pictDescription, "pictDescription");
			this.pictDescription.BackColor = System.Drawing.SystemColors.Window;
			this.pictDescription.Name = "pictDescription";
			this.pictDescription.TabStop = false;
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.BackColor = System.Drawing.SystemColors.Window;
			this.lblDescription.Name = "lblDescription";
			// 
			// info
			// 
			this.info.BackColor = System.Drawing.SystemColors.Window;
			this.info.Controls.Add(this.label2);
			resources.ApplyResources(this.info, "info");
			this.info.Image = ((System.Drawing.Image)(resources.GetObject("info.Image")));
			this.info.Name = "info";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BackColor = System.Drawing.SystemColors.Window;
			this.label2.Name = "label2";
			// 
			// frmWizard
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.wizard);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWizard";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmWizard_HelpButtonClicked);
			this.Load += new System.EventHandler(this.frmWizard_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.altbtnMenu.ResumeLayout(false);
			this.wizard.ResumeLayout(false);
			this.finishPage.ResumeLayout(false);
			this.panel14.ResumeLayout(false);
			this.panel14.PerformLayout();
			this.infoFinish.ResumeLayout(false);
			this.infoFinish.PerformLayout();
			this.progressPage.ResumeLayout(false);
			this.panel11.ResumeLayout(false);
			this.panel11.PerformLayout();
			this.preprocessPage.ResumeLayout(false);
			this.panel13.ResumeLayout(false);
			this.panel13.PerformLayout();
			this.placementPage.ResumeLayout(false);
			this.panel12.ResumeLayout(false);
			this.tableLayoutPos.ResumeLayout(false);
			this.tableLayoutPos.PerformLayout();
			this.splitPage3.ResumeLayout(false);
			this.panel10.ResumeLayout(false);
			this.panel10.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtRowsCount)).EndInit();
			this.splitPage2.ResumeLayout(false);
			this.panel9.ResumeLayout(false);
			this.splitPage1.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel6.PerformLayout();
			this.joinPage5.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.joinPage4.ResumeLayout(false);
			this.panel8.ResumeLayout(false);
			this.joinPage3.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.joinPage2.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.groupCriteries.ResumeLayout(false);
			this.groupCriteries.PerformLayout();
			this.joinPage1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.groupTable11.ResumeLayout(false);
			this.groupTable2.ResumeLayout(false);
			this.transformPage1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.wizardPage2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupTable1.ResumeLayout(false);
			this.wizardPage1.ResumeLayout(false);
			this.wizardPage1.PerformLayout();
			this.groupDesc.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictDescription)).EndInit();
			this.info.ResumeLayout(false);
			this.info.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Transform Page1
		/// <summary>
		/// Column page for the transform. Next always goes to the placement page, and the
		/// insert-position picker appears only when the selected columns have a gap.
		/// </summary>
		private void init_transform_page1()
		{
			//page show from next events
			transformPage1.ShowFromBack += delegate(object a, EventArgs b) 
			{ 
				step--; 
				this.Text = Resources.WindowsTitleTransform + get_step_info();
			};
			transformPage1.ShowFromNext += delegate(object a, EventArgs b) 
			{ 
				// The column list is rebuilt for a changed range first, so the checks below see it.
				if (rangeTable1.Changed)
				{
					columnsTransform.set_values(rangeTable1.Range, rangeTable1.FirstRow);
					rangeTable1.Changed = false;
				}
				wizard.NextEnabled = this.columnsTransform.Destination.Count > 0;
				int [] columns = columnsTransform.get_result();
				// The picker and its two labels show only for a selection with a gap. {1,2,5}
				// shows it with entries 1 and 5; {1,2,3} hides it.
				this.lblColumnsPreText.Visible = this.lblColumn.Visible = cmbColumnList.Visible = (columns != null && test_columns(columns));
				if (cmbColumnList.Visible)
				{
					build_column_partial(cmbColumnList, rangeTable1.Range, columns, rangeTable1.FirstRow);
				}
				step++; 
				this.Text = Resources.WindowsTitleTransform + get_step_info();

			};
			transformPage1.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				e.Page = this.placementPage;
			};
			transformPage1.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_SV_TABLE);
			};
			// Runs the same check on every change to the column list, so the picker follows the
			// selection. It is assigned with "=", replacing any earlier handler.
			columnsTransform.ListChangeed = delegate(object a, EventArgs b)
			{
				wizard.NextEnabled = this.columnsTransform.Destination.Count > 0;
				int[] columns = columnsTransform.get_result();
				this.lblColumnsPreText.Visible = this.lblColumn.Visible = cmbColumnList.Visible = (columns != null && test_columns(columns));
				if (cmbColumnList.Visible)
				{
					build_column_partial(cmbColumnList, rangeTable1.Range, columns, rangeTable1.FirstRow);
				}
			};
		}
		/// <summary>
		/// Returns true when any neighbouring pair differs by more than 1, and false for null,
		/// empty, single-element or contiguous input. {2,3,5} is true at 5, since |5-3| = 2.
		/// Math.Abs makes descending runs count as contiguous, so {4,3,2} is false. The first pass
		/// compares cols[0] with itself.
		/// </summary>
		private bool test_columns(int[] cols)
		{
			if (cols == null || cols.Length == 0 || cols.Length == 1)
				return false;
			int prev = cols[0];
			foreach(int col in cols)
				if (Math.Abs(col - prev) > 1)
					return true;
				else
					prev = col;
			return false;
		}
		/// <summary>
		/// Fills dst with one entry per contiguous run of columns, keyed by the first column of
		/// that run. For {2,3,5,6,9} the entries are 2, 5 and 9. columns must hold at least one
		/// element because columns[0] is read. Callers only get here after test_columns returned
		/// true. Each col is the column offset inside range for the header cell; the fallback label
		/// names its sheet column.
		/// </summary>
		private void build_column_partial(ComboBox dst, Excel.Range range, int[] columns, bool usefirstrow)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("idx");
			dt.Columns.Add("value");
			int prev = columns[0];
			string str = string.Empty;
			bool firstpart = true;
			foreach(int col in columns)
			{
				// firstpart forces an entry for the first column; after that, an entry is added
				// only where a gap starts a new run.
				if (Math.Abs(col - prev) > 1 || firstpart)
				{
					str = string.Empty;
					object first = ((Excel.Range)range.Cells[1, col]).Value2;
					if (first == null || !usefirstrow)
					{
						// Turns the 1-based offset inside range into a sheet column number. For a
						// range starting at column 3 (C), col 2 gives 4.
						int colndx = range.Column + col - 1;
						str = string.Format(Resources.ColumnsBoxFmtString, Connect.get_application().ReferenceStyle == Excel.XlReferenceStyle.xlA1 ? ExcelHelper.GetName(colndx) : colndx.ToString());
					} else if (first.GetType() == typeof(string))
					{
						str = first.ToString();
					} else
						str = Convert.ToDouble(first).ToString();
					DataRow row = dt.NewRow();
					row["idx"] = col;
					row["value"] = str;
					dt.Rows.Add(row);
				}
				firstpart = false;
				prev = col;
			}
			// Unlike build_column, this sets ValueMember, so SelectedValue yields the run's first
			// column as the string idx cell that process_data converts.
			dst.ValueMember = "idx";
			dst.DisplayMember = "value";
			dst.DataSource = dt;
		}
		#endregion
		#region Init Page2 - range table1
		/// <summary>
		/// Source range page for transform and split. Join leaves page one straight for joinPage1,
		/// so the JOIN branches here do nothing.
		/// </summary>
		private void init_wizard_page2()
		{  //range table1
			wizardPage2.ShowFromBack += delegate(object a, EventArgs b) 
			{ 
				step--;
				switch (get_choise())
				{
					case wizardcase.TRANSFORM:
						this.Text = Resources.WindowsTitleTransform + get_step_info();
						break;
					case wizardcase.JOIN:
						break;
					
					case wizardcase.SPLIT:
						this.Text = Resources.WindowsTitleSplit + get_step_info();
						break;
				}
			};
			wizardPage2.ShowFromNext += delegate(object a, EventArgs b) 
			{
				// Pre-filled from the selection only on the first visit.
				if (first_init_table1)
				{
					init_range(rangeTable1);
					first_init_table1 = false;
				}
				// Next requires a range that is set and not empty.
				wizard.NextEnabled = test_range(rangeTable1.Range);
				switch (get_choise())
				{
					case wizardcase.TRANSFORM:
						this.headerTable1.Title = Resources.TitleTransform;
						break;
					case wizardcase.JOIN:
						break;
					case wizardcase.SPLIT:
						this.headerTable1.Title = Resources.TitleSplit;
						break;
				}
			};
			wizardPage2.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				switch ( get_choise() )
				{
					case wizardcase.TRANSFORM:
						e.Page = this.transformPage1;
						break;
					case wizardcase.JOIN:
						e.Page = this.joinPage1;
						break;
					case wizardcase.SPLIT:
						e.Page = this.splitPage1;
						break;
				}
			};
			wizardPage2.ShowHelp += delegate(object a, EventArgs b)
			{
				switch (get_choise())
				{
					case wizardcase.TRANSFORM:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_SV_TABLE);
						break;
					case wizardcase.JOIN:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_UNION);
						break;
					case wizardcase.SPLIT:
						CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_DIVISION);
						break;
				}
			};
			//event changed range
			rangeTable1.RangeChanged = delegate(object a, EventArgs b) 
			{ 
				this.wizard.NextEnabled = test_range( rangeTable1.Range );
				if (!this.wizard.NextEnabled)
				{
					MessageBox.Show(Resources.WizardRangeError, Resources.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			};
		}
		/// <summary>
		/// A missing or empty range is invalid; anything else passes.
		/// </summary>
		private bool test_range(Excel.Range range)
		{
			if (range == null) return false;
			if (ExcelHelper.is_empty(range)) return false;
			return true;
		}
		#endregion
		#region Init Page1
		/// <summary>
		/// True once any operation radio button is checked.
		/// </summary>
		private bool is_checked()
		{
			return this.radioJoin.Checked || this.radioSplit.Checked || this.radioTransform.Checked;
		}
		/// <summary>
		/// True when Excel has at least one workbook open.
		/// </summary>
		private bool is_open_pages()
		{
			return app.Workbooks.Count > 0;
		}
		/// <summary>
		/// Restores the description after a hover or focus preview ends: blank when nothing is
		/// checked, otherwise the checked operation's text and image.
		/// </summary>
		private void clear_info()
		{
			if (!this.is_checked())
			{
				this.lblDescription.Text = string.Empty;
				this.pictDescription.Image = null;
			} else
			{
				if (radioTransform.Checked)
				{
					set_info(wizardcase.TRANSFORM, radioTransform.Checked);
				} else if (radioJoin.Checked)
				{
					set_info(wizardcase.JOIN, radioJoin.Checked);
				}
				else if (radioSplit.Checked)
				{
					set_info(wizardcase.SPLIT, radioSplit.Checked);
				}
			}
		}
		/// <summary>
		/// Swaps the description text and picture for the given operation. The reset argument is
		/// not read.
		/// </summary>
		private void set_info(wizardcase choise, bool reset)
		{
			switch (choise)
			{
				case wizardcase.TRANSFORM:
					this.lblDescription.Text = Resources.DescTransform;
					this.pictDescription.Image = Resources.DescriptionTransform;
					break;
				case wizardcase.JOIN:
					this.lblDescription.Text = Resources.DescJoin;
					this.pictDescription.Image = Resources.DescriptionJoin;
					break;
				case wizardcase.SPLIT:
					this.lblDescription.Text = Resources.DescSplit;
					this.pictDescription.Image = Resources.DescriptionSplit;
					break;
			}
		}
		/// <summary>
		/// Page one. Hovering over or focusing an operation previews its description, leaving
		/// restores the checked one, and checking a button enables Next.
		/// </summary>
		private void init_wizard_page1()
		{
			clear_info();
			//attach events
			this.radioTransform.CheckedChanged += delegate(object a, EventArgs b) { wizard.NextEnabled = radioTransform.Checked; set_info(wizardcase.TRANSFORM, radioTransform.Checked); };
			this.radioJoin.CheckedChanged      += delegate(object a, EventArgs b) { wizard.NextEnabled = radioJoin.Checked; set_info(wizardcase.JOIN, radioJoin.Checked); };
			this.radioSplit.CheckedChanged     += delegate(object a, EventArgs b) { wizard.NextEnabled = radioSplit.Checked; set_info(wizardcase.SPLIT, radioSplit.Checked); };

			this.radioTransform.MouseEnter	 += delegate(object a, EventArgs b) { set_info(wizardcase.TRANSFORM, false); };
			this.radioTransform.Enter		 += delegate(object a, EventArgs b) { set_info(wizardcase.TRANSFORM, false); };
			this.radioTransform.MouseLeave   += delegate(object a, EventArgs b) { clear_info();};
			this.radioTransform.Leave	     += delegate(object a, EventArgs b) { clear_info();};

			this.radioJoin.MouseEnter        += delegate(object a, EventArgs b) { set_info(wizardcase.JOIN, false); };
			this.radioJoin.Enter			 += delegate(object a, EventArgs b) { set_info(wizardcase.JOIN, false); };
			this.radioJoin.MouseLeave		 += delegate(object a, EventArgs b) { clear_info();};
			this.radioJoin.Leave		     += delegate(object a, EventArgs b) { clear_info();};

			this.radioSplit.MouseEnter		 += delegate(object a, EventArgs b) { set_info(wizardcase.SPLIT, false); };
			this.radioSplit.Enter		     += delegate(object a, EventArgs b) { set_info(wizardcase.SPLIT, false); };
			this.radioSplit.MouseLeave		 += delegate(object a, EventArgs b) { clear_info();};
			this.radioSplit.Leave			 += delegate(object a, EventArgs b) { clear_info();};

			// With no workbook open, the wizard goes straight to the finish page showing an error.
			// Otherwise max_steps is set. Join steps: joinPage1 to joinPage5 are 1 to 5, placement
			// 6, then progress 7, or preprocess 7 and progress 8. Transform: range 1, columns 2,
			// placement 3, progress 4. Split: range 1, mode 2, options 3, placement 4, progress 5.
			// Only join sets e.Page; transform and split leave it unset.
			this.wizardPage1.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{ 
				if (!is_open_pages())
				{
					result_wizard = Resources.ErrorNoWorkbooks;
					e.Page = this.finishPage;
				} else
				{
					UserSettings settings = Connect.get_settings();
					choise = this.get_choise();
					switch(choise)
					{
					case wizardcase.TRANSFORM:
						max_steps = 4 + (settings.NeedPreprocessPage ? 1 : 0);
						this.Text = Resources.WindowsTitleTransform + get_step_info();
						break;
					case wizardcase.JOIN:
						max_steps = 7 + (settings.NeedPreprocessPage ? 1 : 0);
						this.Text = Resources.WindowsTitleJoin + get_step_info();
						e.Page = this.joinPage1;
						break;
					case wizardcase.SPLIT:
						max_steps = 5 + (settings.NeedPreprocessPage ? 1 : 0);
						this.Text = Resources.WindowsTitleSplit + get_step_info();
						break;
				}
				}

			};
			// Coming back to page one restores the plain product title and checks again the
			// operation chosen when the page was last left.
			this.wizardPage1.ShowFromBack += delegate(object a, EventArgs b)
			{ 
				this.Text = Resources.ProductName;
				switch (this.choise)
				{
					case wizardcase.TRANSFORM:
						this.radioTransform.Checked = true;
						break;
					case wizardcase.JOIN:
						this.radioJoin.Checked = true;
						break;
					case wizardcase.SPLIT:
						this.radioSplit.Checked = true;
						break;
				}
			};
			this.wizardPage1.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_WORK);
			};
		}
		#endregion
		#region Split Page 3 for split by count
		/// <summary>
		/// Row-count page for splitting by rows. Back returns to splitPage1 and Next goes to the
		/// placement page.
		/// </summary>
		private void init_split_page3()
		{
			//init back - next page3
			splitPage3.CloseFromBack += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				e.Page = this.splitPage1;
			};
			splitPage3.CloseFromNext += delegate(object sender, PelriRia.Controls.Wizard.PageEventArgs e)
			{
				e.Page = this.placementPage;
			};
			splitPage3.ShowFromNext	+= delegate(object a, EventArgs b)
			{
				int tmp;
				this.wizard.NextEnabled = int.TryParse(txtRowsCount.Text, out tmp);
				// The count is capped at the range's row count; lowering Maximum also clamps the
				// current value, so 150 left over from a 200-row range drops to 100. Keeping the
				// header is possible only when the range has a header row.
				txtRowsCount.Maximum = rangeTable1.Range.Rows.Count;
				this.chkKeepHeader.Enabled = rangeTable1.FirstRow;
				step++;
				this.Text = Resources.WindowsTitleSplit + get_step_info();
			};
			splitPage3.ShowFromBack += delegate(object a, EventArgs b)
			{
				step--;
				this.Text = Resources.WindowsTitleSplit + get_step_info();
			};
			splitPage3.ShowHelp += delegate(object a, EventArgs b)
			{
				CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_DIV_STRINGS);
			};
			// Focus cannot leave the box until the text is a positive integer, and the error icon
			// marks it meanwhile. Valid input clears the error provider and enables Next.
			this.txtRowsCount.Validating += delegate(object sender, CancelEventArgs e) 
			{ 
				int num;
				e.Cancel = !(int.TryParse(txtRowsCount.Text, out num) && num > 0);
				if (e.Cancel)
					this.errorProvider.SetError(txtRowsCount, Resources.TextNumError);
				else
				{
					this.errorProvider.Clear();
					this.wizard.NextEnabled = true;
				}
			};
			// Any non-empty text enables Next; the Validating handler above makes the final check.
			this.txtRowsCount.TextChanged += delegate(object a, EventArgs b) { this.wizard.NextEnabled=this.txtRowsCount.Text.Length > 0; };
		}
		#endregion
	}
}
