/*
 * Builds the start wizard on StartWizard's inherited pages. InitializeComponent applies localized
 * resources to those pages and controls, adds lblInfo to panel2 and lblLimits to panel3, and sets
 * the page text of infoPage2 and infoPage3. The constructor then sends HelpClick to the intro help
 * topic.
 */
using System;
using System.Windows.Forms;

using PelriRia.TrialWizards;

using PelriRia.TabWizard;

namespace PelriRia.Interface
{
	/// <summary>
	/// Summary description for Start.
	/// </summary>
	public class Start : StartWizard
	{
        private System.ComponentModel.IContainer components = null;
        private Label lblInfo;
        private Label lblLimits;

        public Start()
			:
			base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // This is subscribed after InitializeComponent has built the layout. Each Help click
            // opens the intro topic through the shared CommonToolbar helper.
            this.HelpClick += delegate(object sender, EventArgs e)
            {
                PelriRia.TablesMaster.CommonToolbar.Help(PelriRia.TablesMaster.CommonToolbar.eHtmls.IDH_INTRO);
            };
		}

		#region Component Designer generated code
		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Start));
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblLimits = new System.Windows.Forms.Label();
            this.infoPage1.SuspendLayout();
            this.infoPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.infoPage3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.selectLangPage.SuspendLayout();
            this.programInfoPage.SuspendLayout();
            this.trialInfoPage.SuspendLayout();
            this.completingPage.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // infoPage1
            // 
            this.infoPage1.AccessibleDescription = null;
            this.infoPage1.AccessibleName = null;
            resources.ApplyResources(this.infoPage1, "infoPage1");
            this.infoPage1.Font = null;
            this.infoPage1.Image = ((System.Drawing.Image)(resources.GetObject("infoPage1.Image")));
            this.infoPage1.Controls.SetChildIndex(this.label6, 0);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            // 
            // infoPage2
            // 
            this.infoPage2.AccessibleDescription = null;
            this.infoPage2.AccessibleName = null;
            resources.ApplyResources(this.infoPage2, "infoPage2");
            this.infoPage2.Font = null;
            this.infoPage2.Image = ((System.Drawing.Image)(resources.GetObject("infoPage2.Image")));
            this.infoPage2.PageText = PelriRia.Properties.Resources.ResultNewSheetX;
            this.infoPage2.Controls.SetChildIndex(this.panel2, 0);
            // 
            // panel2
            // 
            this.panel2.AccessibleDescription = null;
            this.panel2.AccessibleName = null;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackgroundImage = null;
            this.panel2.Controls.Add(this.lblInfo);
            this.panel2.Font = null;
            // 
            // header1
            // 
            this.header1.AccessibleDescription = null;
            this.header1.AccessibleName = null;
            resources.ApplyResources(this.header1, "header1");
            this.header1.Font = null;
            this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
            // 
            // panel3
            // 
            this.panel3.AccessibleDescription = null;
            this.panel3.AccessibleName = null;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackgroundImage = null;
            this.panel3.Controls.Add(this.lblLimits);
            this.panel3.Font = null;
            this.panel3.Controls.SetChildIndex(this.lblLimits, 0);
            this.panel3.Controls.SetChildIndex(this.label2, 0);
            this.panel3.Controls.SetChildIndex(this.label5, 0);
            // 
            // infoPage3
            // 
            this.infoPage3.AccessibleDescription = null;
            this.infoPage3.AccessibleName = null;
            resources.ApplyResources(this.infoPage3, "infoPage3");
            this.infoPage3.Font = null;
            this.infoPage3.Image = ((System.Drawing.Image)(resources.GetObject("infoPage3.Image")));
            this.infoPage3.PageText = PelriRia.Properties.Resources.ResultNewSheetX;
            this.infoPage3.Controls.SetChildIndex(this.panel4, 0);
            // 
            // panel4
            // 
            this.panel4.AccessibleDescription = null;
            this.panel4.AccessibleName = null;
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackgroundImage = null;
            this.panel4.Font = null;
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            // 
            // supportLink
            // 
            this.supportLink.AccessibleDescription = null;
            this.supportLink.AccessibleName = null;
            resources.ApplyResources(this.supportLink, "supportLink");
            this.supportLink.Font = null;
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            // 
            // enterKey
            // 
            this.enterKey.AccessibleDescription = null;
            this.enterKey.AccessibleName = null;
            resources.ApplyResources(this.enterKey, "enterKey");
            this.enterKey.BackgroundImage = null;
            this.enterKey.Font = null;
            // 
            // registrationKey
            // 
            this.registrationKey.AccessibleDescription = null;
            this.registrationKey.AccessibleName = null;
            resources.ApplyResources(this.registrationKey, "registrationKey");
            this.registrationKey.BackgroundImage = null;
            this.registrationKey.Font = null;
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            // 
            // selectLangPage
            // 
            this.selectLangPage.AccessibleDescription = null;
            this.selectLangPage.AccessibleName = null;
            resources.ApplyResources(this.selectLangPage, "selectLangPage");
            this.selectLangPage.BackgroundImage = null;
            this.selectLangPage.Font = null;
            // 
            // programInfoPage
            // 
            this.programInfoPage.AccessibleDescription = null;
            this.programInfoPage.AccessibleName = null;
            resources.ApplyResources(this.programInfoPage, "programInfoPage");
            this.programInfoPage.BackgroundImage = null;
            this.programInfoPage.Font = null;
            // 
            // trialInfoPage
            // 
            this.trialInfoPage.AccessibleDescription = null;
            this.trialInfoPage.AccessibleName = null;
            resources.ApplyResources(this.trialInfoPage, "trialInfoPage");
            this.trialInfoPage.BackgroundImage = null;
            this.trialInfoPage.Font = null;
            // 
            // completingPage
            // 
            this.completingPage.AccessibleDescription = null;
            this.completingPage.AccessibleName = null;
            resources.ApplyResources(this.completingPage, "completingPage");
            this.completingPage.BackgroundImage = null;
            this.completingPage.Font = null;
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            // 
            // tabControl
            // 
            this.tabControl.AccessibleDescription = null;
            this.tabControl.AccessibleName = null;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.BackgroundImage = null;
            this.tabControl.Font = null;
            // 
            // FooterPanel
            // 
            this.FooterPanel.AccessibleDescription = null;
            this.FooterPanel.AccessibleName = null;
            resources.ApplyResources(this.FooterPanel, "FooterPanel");
            this.FooterPanel.BackgroundImage = null;
            this.FooterPanel.Font = null;

            //
            // lblInfo
            //
            this.lblInfo.AccessibleDescription = null;
            this.lblInfo.AccessibleName = null;
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Font = null;
            this.lblInfo.Name = "lblInfo";
            //
            // lblLimits
            //
            this.lblLimits.AccessibleDescription = null;
            this.lblLimits.AccessibleName = null;
            resources.ApplyResources(this.lblLimits, "lblLimits");
            this.lblLimits.Font = null;
            this.lblLimits.Name = "lblLimits";
            // 
            // Start
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "Start";
            this.infoPage1.ResumeLayout(false);
            this.infoPage1.PerformLayout();
            this.infoPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.infoPage3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.selectLangPage.ResumeLayout(false);
            this.programInfoPage.ResumeLayout(false);
            this.trialInfoPage.ResumeLayout(false);
            this.completingPage.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

	}
}
