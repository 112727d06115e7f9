using System;
using System.Windows.Forms;
using Northwind.NorthwindBusinessLogicLayer;

namespace Northwind
{
	/// <summary>
	/// Shows the employees in a grid, where they are edited, added and deleted.
	/// </summary>
	public class frmEmployees : frmBaseForm
	{
		private System.Windows.Forms.DataGrid dgEmployees;
		private System.Windows.Forms.MenuItem miFSave;
		private dsEmployees _employees;

		public frmEmployees()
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
			this.dgEmployees = new System.Windows.Forms.DataGrid();
			this.miFSave = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.dgEmployees)).BeginInit();
			this.SuspendLayout();
			// 
			// dgEmployees
			// 
			this.dgEmployees.DataMember = "";
			this.dgEmployees.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgEmployees.Name = "dgEmployees";
			this.dgEmployees.TabIndex = 2;
			// 
			// miFSave
			// 
			this.miFSave.Index = 2;
			this.miFSave.Text = "&Save";
			this.miFSave.Click += new System.EventHandler(this.miFSave_Click);
			// 
			// frmEmployees
			// 
			this.miFile.MenuItems.Add(2, this.miFSave);
			this.miFOpen.Click += new System.EventHandler(this.miFOpen_Click);
			this.miFNew.Click += new System.EventHandler(this.miFNew_Click);
			this.Controls.Add(this.dgEmployees);
			this.Controls.SetChildIndex(this.dgEmployees, 0);
			this.ClientSize = new System.Drawing.Size(480, 300);
			this.Name = "frmEmployees";
			this.Text = "Employees";
			this.Load += new System.EventHandler(this.miFOpen_Click);
			((System.ComponentModel.ISupportInitialize)(this.dgEmployees)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// Open (and the form's Load) read the employees again.
		private void miFOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				_employees = businessFacade.RetrieveEmployees();
				dgEmployees.SetDataBinding(_employees, "Employees");
				SetStatusText(_employees.Employees.Count + " employees");
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}

		private void miFNew_Click(object sender, System.EventArgs e)
		{
			this.BindingContext[_employees, "Employees"].AddNew();
		}

		private void miFSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Selecting the current row ends the edit of its cell, so that a value still being typed is saved too.
				dgEmployees.Select(dgEmployees.CurrentRowIndex);
				this.BindingContext[_employees, "Employees"].EndCurrentEdit();
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				businessFacade.UpdateEmployees(_employees);
				SetStatusText(_employees.Employees.Count + " employees saved");
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}
	}
}
