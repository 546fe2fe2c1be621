using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Win32;

using Excel = Microsoft.Office.Interop.Excel;
using PelriRia.TablesMaster;
using PelriRia.Dialogs;

using PelriRia.Utils;
using PelriRia.TabWizard;

namespace PelriRia.TablesMaster
{
	/// <summary>
	/// Summary description for Register.
	/// </summary>
	public class Register : PelriRia.Dialogs.Registration
	{
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Registration dialog whose behavior comes from PelriRia.Dialogs.Registration.
        /// </summary>
        public Register()
        {
            InitializeComponent();
            // Help opens the registration topic, with this dialog passed as its owner.
            this.HelpClick += delegate(object sender, EventArgs e) 
            {
                CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_REGISTRATION);
            };
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components is created in InitializeComponent, so it is normally non-null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Register";
        }

        #endregion
	}
}
