/*
 * Extends the shared About dialog: after building its controls and links, it routes the help
 * button and the registration-help event to context help.
 */
using System;
using System.Windows.Forms;

namespace PelriRia.TablesMaster {
	public partial class About : PelriRia.Dialogs.About {
		public About()
			: base() {
			InitializeComponent();
			UpdateLinks();
			RegistrationHelpClick += (a, b) => { CommonToolbar.Help(this, CommonToolbar.eHtmls.IDH_REGISTRATION); };
}

		private void helpButton_Click(object sender, EventArgs e) {
			CommonToolbar.Help(this);
		}
	}
}
