using System;
using System.Windows.Forms;

namespace Northwind
{
	/// <summary>
	/// Lets the user choose a customer by company name.
	/// </summary>
	public class frmCustomerList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lbCustomers;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmCustomerList()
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
			this.lbCustomers = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbCustomers
			// 
			this.lbCustomers.Location = new System.Drawing.Point(8, 8);
			this.lbCustomers.Name = "lbCustomers";
			this.lbCustomers.Size = new System.Drawing.Size(276, 212);
			this.lbCustomers.TabIndex = 0;
			this.lbCustomers.DoubleClick += new System.EventHandler(this.btnOK_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(128, 228);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(209, 228);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// frmCustomerList
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(292, 259);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOK,
																		  this.lbCustomers});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCustomerList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose a Customer";
			this.Load += new System.EventHandler(this.frmCustomerList_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The CustomerID of the chosen customer.
		/// </summary>
		public string SelectedCustomerID
		{
			get { return (string)lbCustomers.SelectedValue; }
		}

		private void frmCustomerList_Load(object sender, System.EventArgs e)
		{
			try
			{
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				lbCustomers.DisplayMember = "CompanyName";
				lbCustomers.ValueMember = "CustomerID";
				lbCustomers.DataSource = businessFacade.RetrieveCustomerList().Tables[0];
				// Nothing is chosen until the user chooses.
				lbCustomers.SelectedIndex = -1;
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}

		// OK closes the form only when a customer is chosen.
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (lbCustomers.SelectedIndex >= 0)
			{
				DialogResult = DialogResult.OK;
			}
		}
	}
}
