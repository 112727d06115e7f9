using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Northwind
{
	/// <summary>
	/// A form whose background is painted with a gradient.
	/// </summary>
	public class BeautifulForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BeautifulForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblCaption = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.BackColor = System.Drawing.Color.Transparent;
			this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
			this.lblCaption.ForeColor = System.Drawing.Color.White;
			this.lblCaption.Location = new System.Drawing.Point(16, 16);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(360, 40);
			this.lblCaption.Text = "Northwind Orders";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(304, 232);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			// 
			// BeautifulForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(392, 266);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnClose,
																		  this.lblCaption});
			this.MinimizeBox = false;
			this.Name = "BeautifulForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Beautiful Form";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.BeautifulForm_Paint);
			this.Resize += new System.EventHandler(this.BeautifulForm_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		private void BeautifulForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			using (LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle, Color.MidnightBlue, Color.LightSkyBlue, LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, this.ClientRectangle);
			}
		}

		// The gradient spans the whole form, so all of it is painted again at a new size.
		private void BeautifulForm_Resize(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}
	}
}
