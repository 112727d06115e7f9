/*
 * Shows a modal dialog listing the regions returned by the business facade, and exposes the
 * selected item as a string once it closes. The list is filled on Load; if that throws, the error
 * goes to the main UI thread handler and the list stays empty. OK and Cancel only set the dialog
 * result, so OK also closes with nothing selected.
 */
using System;
using System.Windows.Forms;

namespace Northwind
{
	/// <summary>
	/// Lets the user choose one of the customers' regions.
	/// </summary>
	public class frmRegion : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lbRegions;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmRegion()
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
			this.lbRegions = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbRegions
			// 
			this.lbRegions.Location = new System.Drawing.Point(8, 8);
			this.lbRegions.Name = "lbRegions";
			this.lbRegions.Size = new System.Drawing.Size(196, 134);
			this.lbRegions.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(48, 152);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(129, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// frmRegion
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(212, 183);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.lbRegions});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRegion";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose a Region";
			this.Load += new System.EventHandler(this.frmRegion_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The chosen region.
		/// </summary>
		public string RegionChoice
		{
			// The cast needs string items; with no selection it yields null.
			get { return (string)lbRegions.SelectedItem; }
		}

		private void frmRegion_Load(object sender, System.EventArgs e)
		{
			try
			{
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				// With no DisplayMember set, each item shows its own text, which RegionChoice
				// returns.
				lbRegions.DataSource = businessFacade.RetrieveCustomerRegionList();
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}
	}
}
