using System;
using System.Windows.Forms;
using Northwind.NorthwindBusinessLogicLayer;

namespace Northwind
{
	/// <summary>
	/// Shows the products in a grid, where they are edited, added and deleted.
	/// </summary>
	public class frmProducts : frmBaseForm
	{
		private System.Windows.Forms.DataGrid dgProducts;
		private System.Windows.Forms.MenuItem miFSave;
		private dsProducts _products;

		public frmProducts()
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
			this.dgProducts = new System.Windows.Forms.DataGrid();
			this.miFSave = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.dgProducts)).BeginInit();
			this.SuspendLayout();
			// 
			// dgProducts
			// 
			this.dgProducts.DataMember = "";
			this.dgProducts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgProducts.Name = "dgProducts";
			this.dgProducts.TabIndex = 2;
			// 
			// miFSave
			// 
			this.miFSave.Index = 2;
			this.miFSave.Text = "&Save";
			this.miFSave.Click += new System.EventHandler(this.miFSave_Click);
			// 
			// frmProducts
			// 
			this.miFile.MenuItems.Add(2, this.miFSave);
			this.miFOpen.Click += new System.EventHandler(this.miFOpen_Click);
			this.miFNew.Click += new System.EventHandler(this.miFNew_Click);
			this.Controls.Add(this.dgProducts);
			this.Controls.SetChildIndex(this.dgProducts, 0);
			this.ClientSize = new System.Drawing.Size(480, 300);
			this.Name = "frmProducts";
			this.Text = "Products";
			this.Load += new System.EventHandler(this.miFOpen_Click);
			((System.ComponentModel.ISupportInitialize)(this.dgProducts)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// Open (and the form's Load) read the products again.
		private void miFOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				_products = businessFacade.RetrieveProducts();
				dgProducts.SetDataBinding(_products, "Products");
				SetStatusText(_products.Products.Count + " products");
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}

		private void miFNew_Click(object sender, System.EventArgs e)
		{
			this.BindingContext[_products, "Products"].AddNew();
		}

		private void miFSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Selecting the current row ends the edit of its cell, so that a value still being typed is saved too.
				dgProducts.Select(dgProducts.CurrentRowIndex);
				this.BindingContext[_products, "Products"].EndCurrentEdit();
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				businessFacade.UpdateProducts(_products);
				SetStatusText(_products.Products.Count + " products saved");
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}
	}
}
