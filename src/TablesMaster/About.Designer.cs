namespace PelriRia.TablesMaster {
	partial class About {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
			((System.ComponentModel.ISupportInitialize)(this.productPicture)).BeginInit();
			this.SuspendLayout();
			// 
			// helpButton
			// 
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// productPicture
			// 
			this.productPicture.Image = ((System.Drawing.Image)(resources.GetObject("productPicture.Image")));
			// 
			// supportLink
			// 
			this.supportLink.Size = new System.Drawing.Size(187, 13);
			this.supportLink.Text = "http://www.tools.example/support/";
			// 
			// About
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(554, 183);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "About";
			this.Text = "About";
			((System.ComponentModel.ISupportInitialize)(this.productPicture)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
