/*
 * Edits one customer row through text boxes bound by name and saves it through the business
 * facade. Open shows the customer list dialog and, on OK, loads the chosen ID through the facade.
 * New builds a dataset holding one blank row. Both hand their dataset to Initialize, which rebinds
 * every box and keeps the dataset in _customers. Save ends the pending edit and marks any empty
 * required box, and only then sends _customers to the facade.
 */
using System;
using System.Windows.Forms;
using Northwind.NorthwindBusinessLogicLayer;

namespace Northwind
{
	/// <summary>
	/// Shows one customer in text boxes bound to its row, and saves the changes.
	/// </summary>
	public class frmCustomers : frmBaseForm
	{
		private System.Windows.Forms.MenuItem miFSave;
		private System.Windows.Forms.Label lblCustomerID;
		private System.Windows.Forms.TextBox tbCustomerID;
		private System.Windows.Forms.Label lblCompanyName;
		private System.Windows.Forms.TextBox tbCompanyName;
		private System.Windows.Forms.Label lblContactName;
		private System.Windows.Forms.TextBox tbContactName;
		private System.Windows.Forms.Label lblCity;
		private System.Windows.Forms.TextBox tbCity;
		private System.Windows.Forms.Label lblRegion;
		private System.Windows.Forms.TextBox tbRegion;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.TextBox tbCountry;
		private System.Windows.Forms.Label lblPhone;
		private System.Windows.Forms.TextBox tbPhone;
		/// <summary>
		/// The dataset the boxes are bound to; every Initialize call replaces it, and it is what
		/// Save sends.
		/// </summary>
		private dsCustomers _customers;

		public frmCustomers()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.miFSave = new System.Windows.Forms.MenuItem();
			this.lblCustomerID = new System.Windows.Forms.Label();
			this.tbCustomerID = new System.Windows.Forms.TextBox();
			this.lblCompanyName = new System.Windows.Forms.Label();
			this.tbCompanyName = new System.Windows.Forms.TextBox();
			this.lblContactName = new System.Windows.Forms.Label();
			this.tbContactName = new System.Windows.Forms.TextBox();
			this.lblCity = new System.Windows.Forms.Label();
			this.tbCity = new System.Windows.Forms.TextBox();
			this.lblRegion = new System.Windows.Forms.Label();
			this.tbRegion = new System.Windows.Forms.TextBox();
			this.lblCountry = new System.Windows.Forms.Label();
			this.tbCountry = new System.Windows.Forms.TextBox();
			this.lblPhone = new System.Windows.Forms.Label();
			this.tbPhone = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// miFSave
			// 
			this.miFSave.Index = 2;
			this.miFSave.Text = "&Save";
			this.miFSave.Click += new System.EventHandler(this.miFSave_Click);
			// 
			// lblCustomerID
			// 
			this.lblCustomerID.Location = new System.Drawing.Point(8, 40);
			this.lblCustomerID.Name = "lblCustomerID";
			this.lblCustomerID.Size = new System.Drawing.Size(88, 20);
			this.lblCustomerID.Text = "Customer ID:";
			// 
			// tbCustomerID
			// 
			this.tbCustomerID.Location = new System.Drawing.Point(100, 40);
			this.tbCustomerID.Name = "tbCustomerID";
			this.tbCustomerID.Size = new System.Drawing.Size(240, 20);
			this.tbCustomerID.TabIndex = 2;
			// 
			// lblCompanyName
			// 
			this.lblCompanyName.Location = new System.Drawing.Point(8, 66);
			this.lblCompanyName.Name = "lblCompanyName";
			this.lblCompanyName.Size = new System.Drawing.Size(88, 20);
			this.lblCompanyName.Text = "Company Name:";
			// 
			// tbCompanyName
			// 
			this.tbCompanyName.Location = new System.Drawing.Point(100, 66);
			this.tbCompanyName.Name = "tbCompanyName";
			this.tbCompanyName.Size = new System.Drawing.Size(240, 20);
			this.tbCompanyName.TabIndex = 3;
			// 
			// lblContactName
			// 
			this.lblContactName.Location = new System.Drawing.Point(8, 92);
			this.lblContactName.Name = "lblContactName";
			this.lblContactName.Size = new System.Drawing.Size(88, 20);
			this.lblContactName.Text = "Contact Name:";
			// 
			// tbContactName
			// 
			this.tbContactName.Location = new System.Drawing.Point(100, 92);
			this.tbContactName.Name = "tbContactName";
			this.tbContactName.Size = new System.Drawing.Size(240, 20);
			this.tbContactName.TabIndex = 4;
			// 
			// lblCity
			// 
			this.lblCity.Location = new System.Drawing.Point(8, 118);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(88, 20);
			this.lblCity.Text = "City:";
			// 
			// tbCity
			// 
			this.tbCity.Location = new System.Drawing.Point(100, 118);
			this.tbCity.Name = "tbCity";
			this.tbCity.Size = new System.Drawing.Size(240, 20);
			this.tbCity.TabIndex = 5;
			// 
			// lblRegion
			// 
			this.lblRegion.Location = new System.Drawing.Point(8, 144);
			this.lblRegion.Name = "lblRegion";
			this.lblRegion.Size = new System.Drawing.Size(88, 20);
			this.lblRegion.Text = "Region:";
			// 
			// tbRegion
			// 
			this.tbRegion.Location = new System.Drawing.Point(100, 144);
			this.tbRegion.Name = "tbRegion";
			this.tbRegion.Size = new System.Drawing.Size(240, 20);
			this.tbRegion.TabIndex = 6;
			// 
			// lblCountry
			// 
			this.lblCountry.Location = new System.Drawing.Point(8, 170);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(88, 20);
			this.lblCountry.Text = "Country:";
			// 
			// tbCountry
			// 
			this.tbCountry.Location = new System.Drawing.Point(100, 170);
			this.tbCountry.Name = "tbCountry";
			this.tbCountry.Size = new System.Drawing.Size(240, 20);
			this.tbCountry.TabIndex = 7;
			// 
			// lblPhone
			// 
			this.lblPhone.Location = new System.Drawing.Point(8, 196);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(88, 20);
			this.lblPhone.Text = "Phone:";
			// 
			// tbPhone
			// 
			this.tbPhone.Location = new System.Drawing.Point(100, 196);
			this.tbPhone.Name = "tbPhone";
			this.tbPhone.Size = new System.Drawing.Size(240, 20);
			this.tbPhone.TabIndex = 8;
			// 
			// frmCustomers
			// 
			this.miFile.MenuItems.Add(2, this.miFSave);
			this.miFOpen.Click += new System.EventHandler(this.miFOpen_Click);
			this.miFNew.Click += new System.EventHandler(this.miFNew_Click);
			this.ClientSize = new System.Drawing.Size(368, 262);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tbCustomerID,
																		  this.lblCustomerID,
																		  this.tbCompanyName,
																		  this.lblCompanyName,
																		  this.tbContactName,
																		  this.lblContactName,
																		  this.tbCity,
																		  this.lblCity,
																		  this.tbRegion,
																		  this.lblRegion,
																		  this.tbCountry,
																		  this.lblCountry,
																		  this.tbPhone,
																		  this.lblPhone});
			this.Name = "frmCustomers";
			this.Text = "Customers";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the first customer of the dataset; each text box is bound to the column its name ends with
		/// and writes to it as it changes.
		/// </summary>
		public void Initialize(dsCustomers customers)
		{
			_customers = customers;
			foreach (Control control in this.Controls)
			{
				if (control is TextBox)
				{
					// Initialize runs again on each Open and New. Clearing first stops a second
					// Text binding from being added to the same box, which the framework rejects.
					control.DataBindings.Clear();
					// The column is the control's name minus its two-letter prefix, so
					// tbCompanyName binds to Customers.CompanyName, and every text box on the form
					// needs such a column. OnPropertyChanged writes each keystroke into the row.
					control.DataBindings.Add("Text", _customers, "Customers." + control.Name.Substring(2), false, DataSourceUpdateMode.OnPropertyChanged);
				}
			}
		}

		private void miFOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				frmCustomerList formCustomerList = new frmCustomerList();
				if (DialogResult.OK == formCustomerList.ShowDialog())
				{
					NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
					Initialize(businessFacade.RetrieveCustomer(formCustomerList.SelectedCustomerID));
				}
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}

		private void miFNew_Click(object sender, System.EventArgs e)
		{
			// Both required columns start as empty strings, so the bound boxes show empty text and
			// Save flags them until they are filled. The row is added to the table, so saving it
			// sends a new customer.
			dsCustomers customers = new dsCustomers();
			dsCustomers.CustomersRow row = customers.Customers.NewCustomersRow();
			row.CustomerID = "";
			row.CompanyName = "";
			customers.Customers.AddCustomersRow(row);
			Initialize(customers);
		}

		// A customer needs a CustomerID and a CompanyName; without them nothing is sent.
		private void miFSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Commits the current row's edit so the dataset handed to the facade holds what
				// the boxes show.
				this.BindingContext[_customers, "Customers"].EndCurrentEdit();
				// Setting an empty message clears a mark left by an earlier refused save; for
				// example, ID "NEWCO" with an empty name marks only the company box.
				epErrors.SetError(tbCustomerID, tbCustomerID.Text.Length == 0 ? "Customer ID is required" : "");
				epErrors.SetError(tbCompanyName, tbCompanyName.Text.Length == 0 ? "Company Name is required" : "");
				if (tbCustomerID.Text.Length > 0 && tbCompanyName.Text.Length > 0)
				{
					NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
					businessFacade.UpdateCustomers(_customers);
					SetStatusText("Customer " + tbCustomerID.Text + " saved");
				}
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}
	}
}
