/*
 * Finish is the closing wizard page, built on EndWizard. The constructor fills in the inherited
 * controls from this form's resources. It then routes the page's help action to the licence
 * agreement.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelriRia.Controls;
using PelriRia.Controls.Wizard;
namespace PelriRia.Interface
{
    /// <summary> Страница, выводимая на экран при удачном окончании работы
    /// остальных страниц мастера. 
    /// </summary>
	public class Finish : PelriRia.TrialWizards.EndWizard
	{
		private System.ComponentModel.IContainer components;
		public Finish()
		{
			InitializeComponent();
			// After this, the inherited help action opens the licence topic rather than general
			// help.
			HelpClick += license_click;
		}
		protected override void Dispose( bool disposing )
		{
        	if( disposing )
        	{
        		if (components != null)
        		{
        			components.Dispose();
        		}
        	}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Finish));
			this.SuspendLayout();
			this.registrationKey.AccessibleDescription = null;
			this.registrationKey.AccessibleName = null;
			resources.ApplyResources(this.registrationKey, "registrationKey");
			this.registrationKey.BackgroundImage = null;
			this.registrationKey.Font = null;
			this.enterKey.AccessibleDescription = null;
			this.enterKey.AccessibleName = null;
			resources.ApplyResources(this.enterKey, "enterKey");
			this.enterKey.BackgroundImage = null;
			this.enterKey.Font = null;
			this.supportLink.AccessibleDescription = null;
			this.supportLink.AccessibleName = null;
			resources.ApplyResources(this.supportLink, "supportLink");
			this.supportLink.Font = null;
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.infoPage1.AccessibleDescription = null;
			this.infoPage1.AccessibleName = null;
			resources.ApplyResources(this.infoPage1, "infoPage1");
			this.infoPage1.Font = null;
			this.infoPage1.Image = ((System.Drawing.Image)(resources.GetObject("infoPage1.Image")));
			this.infoPage1.PageText = global::PelriRia.Properties.Resources.ResultNewSheetX;
			this.tabControl.AccessibleDescription = null;
			this.tabControl.AccessibleName = null;
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.BackgroundImage = null;
			this.tabControl.Font = null;
			this.FooterPanel.AccessibleDescription = null;
			this.FooterPanel.AccessibleName = null;
			resources.ApplyResources(this.FooterPanel, "FooterPanel");
			this.FooterPanel.BackgroundImage = null;
			this.FooterPanel.Font = null;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Font = null;
			this.Name = "Finish";
			this.SideImage = ((System.Drawing.Image)(resources.GetObject("$this.SideImage")));
			this.ResumeLayout(false);
		}
		#region Открытие лицензионного соглашения
        /// <summary> Открывает лицензионное соглашение.
        /// </summary>
        /// <param name="o">Отправитель события.</param>
        /// <param name="ex">Аргументы события.</param>
		private void license_click(object o, EventArgs ex)
		{
			// The page itself is passed as the owner of the help topic, as the toolbar does with
			// itself.
			TablesMaster.CommonToolbar.License(this);
		}
    	#endregion
	}
}
