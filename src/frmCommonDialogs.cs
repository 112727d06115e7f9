/*
 * Shows a small form with four buttons, each opening one common dialog modally and showing the
 * choice in lblChoice. The dialogs are fields created once in InitializeComponent, so each one
 * opens again with the settings of its last use.
 */
using System;
using System.Windows.Forms;

namespace Northwind
{
	/// <summary>
	/// Shows the common dialogs and what was chosen in them.
	/// </summary>
	public class frmCommonDialogs : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOpenFile;
		private System.Windows.Forms.Button btnSaveFile;
		private System.Windows.Forms.Button btnColor;
		private System.Windows.Forms.Button btnFont;
		private System.Windows.Forms.Label lblChoice;
		private System.Windows.Forms.OpenFileDialog ofdOpen;
		private System.Windows.Forms.SaveFileDialog sfdSave;
		private System.Windows.Forms.ColorDialog cdColor;
		private System.Windows.Forms.FontDialog fdFont;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmCommonDialogs()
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
			this.btnOpenFile = new System.Windows.Forms.Button();
			this.btnSaveFile = new System.Windows.Forms.Button();
			this.btnColor = new System.Windows.Forms.Button();
			this.btnFont = new System.Windows.Forms.Button();
			this.lblChoice = new System.Windows.Forms.Label();
			this.ofdOpen = new System.Windows.Forms.OpenFileDialog();
			this.sfdSave = new System.Windows.Forms.SaveFileDialog();
			this.cdColor = new System.Windows.Forms.ColorDialog();
			this.fdFont = new System.Windows.Forms.FontDialog();
			this.SuspendLayout();
			// 
			// btnOpenFile
			// 
			this.btnOpenFile.Location = new System.Drawing.Point(8, 8);
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.Size = new System.Drawing.Size(88, 23);
			this.btnOpenFile.TabIndex = 0;
			this.btnOpenFile.Text = "Open File...";
			this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
			// 
			// btnSaveFile
			// 
			this.btnSaveFile.Location = new System.Drawing.Point(104, 8);
			this.btnSaveFile.Name = "btnSaveFile";
			this.btnSaveFile.Size = new System.Drawing.Size(88, 23);
			this.btnSaveFile.TabIndex = 1;
			this.btnSaveFile.Text = "Save File...";
			this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
			// 
			// btnColor
			// 
			this.btnColor.Location = new System.Drawing.Point(200, 8);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(88, 23);
			this.btnColor.TabIndex = 2;
			this.btnColor.Text = "Color...";
			this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btnFont
			// 
			this.btnFont.Location = new System.Drawing.Point(296, 8);
			this.btnFont.Name = "btnFont";
			this.btnFont.Size = new System.Drawing.Size(88, 23);
			this.btnFont.TabIndex = 3;
			this.btnFont.Text = "Font...";
			this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
			// 
			// lblChoice
			// 
			this.lblChoice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblChoice.Location = new System.Drawing.Point(8, 40);
			this.lblChoice.Name = "lblChoice";
			this.lblChoice.Size = new System.Drawing.Size(376, 96);
			this.lblChoice.Text = "Nothing chosen yet";
			this.lblChoice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmCommonDialogs
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 144);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblChoice,
																		  this.btnFont,
																		  this.btnColor,
																		  this.btnSaveFile,
																		  this.btnOpenFile});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCommonDialogs";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Common Dialogs";
			this.ResumeLayout(false);

		}
		#endregion

		// Cancel in a dialog leaves the choice shown as it was.
		private void btnOpenFile_Click(object sender, System.EventArgs e)
		{
			if (ofdOpen.ShowDialog() == DialogResult.OK)
			{
				lblChoice.Text = ofdOpen.FileName;
			}
		}

		private void btnSaveFile_Click(object sender, System.EventArgs e)
		{
			if (sfdSave.ShowDialog() == DialogResult.OK)
			{
				lblChoice.Text = sfdSave.FileName;
			}
		}

		private void btnColor_Click(object sender, System.EventArgs e)
		{
			if (cdColor.ShowDialog() == DialogResult.OK)
			{
				lblChoice.BackColor = cdColor.Color;
				// For a color with no known name, Color.Name gives its ARGB value in hex, such as
				// "ff8040c0".
				lblChoice.Text = cdColor.Color.Name;
			}
		}

		private void btnFont_Click(object sender, System.EventArgs e)
		{
			if (fdFont.ShowDialog() == DialogResult.OK)
			{
				lblChoice.Font = fdFont.Font;
				// SizeInPoints is a float, so the label can read, for example, "Arial, 10.5 pt".
				lblChoice.Text = fdFont.Font.Name + ", " + fdFont.Font.SizeInPoints + " pt";
			}
		}
	}
}
