using System;
using System.Windows.Forms;
using Northwind.NorthwindBusinessLogicLayer;

namespace Northwind
{
	/// <summary>
	/// Shows the orders in a grid and the current order's details in a second grid.
	/// </summary>
	public class frmOrders : frmBaseForm
	{
		private System.Windows.Forms.DataGrid dgOrders;
		private System.Windows.Forms.DataGrid dgOrderDetails;
		private System.Windows.Forms.MenuItem miFSave;
		private dsOrdersOrderDetails _orders;

		public frmOrders()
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
			this.dgOrders = new System.Windows.Forms.DataGrid();
			this.dgOrderDetails = new System.Windows.Forms.DataGrid();
			this.miFSave = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.dgOrders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgOrderDetails)).BeginInit();
			this.SuspendLayout();
			// 
			// dgOrders
			// 
			this.dgOrders.CaptionText = "Orders";
			this.dgOrders.DataMember = "";
			this.dgOrders.Dock = System.Windows.Forms.DockStyle.Top;
			this.dgOrders.Name = "dgOrders";
			this.dgOrders.Size = new System.Drawing.Size(542, 150);
			this.dgOrders.TabIndex = 2;
			// 
			// dgOrderDetails
			// 
			this.dgOrderDetails.CaptionText = "Order Details";
			this.dgOrderDetails.DataMember = "";
			this.dgOrderDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgOrderDetails.Name = "dgOrderDetails";
			this.dgOrderDetails.TabIndex = 3;
			// 
			// miFSave
			// 
			this.miFSave.Index = 2;
			this.miFSave.Text = "&Save";
			this.miFSave.Click += new System.EventHandler(this.miFSave_Click);
			// 
			// frmOrders
			// 
			this.miFile.MenuItems.Add(2, this.miFSave);
			this.miFOpen.Click += new System.EventHandler(this.miFOpen_Click);
			this.miFNew.Click += new System.EventHandler(this.miFNew_Click);
			this.Controls.Add(this.dgOrders);
			this.Controls.Add(this.dgOrderDetails);
			this.Controls.SetChildIndex(this.dgOrders, 0);
			this.Controls.SetChildIndex(this.dgOrderDetails, 0);
			this.ClientSize = new System.Drawing.Size(542, 360);
			this.Name = "frmOrders";
			this.Text = "Orders";
			this.Load += new System.EventHandler(this.miFOpen_Click);
			((System.ComponentModel.ISupportInitialize)(this.dgOrders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgOrderDetails)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// Open (and the form's Load) read the orders and their details again.
		private void miFOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				_orders = businessFacade.RetrieveOrdersOrderDetails();
				dgOrders.SetDataBinding(_orders, "Orders");
				// Bound through the relation, the details follow the current order.
				dgOrderDetails.SetDataBinding(_orders, "Orders.OrdersOrderDetails");
				SetStatusText(_orders.Orders.Count + " orders");
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}

		private void miFNew_Click(object sender, System.EventArgs e)
		{
			this.BindingContext[_orders, "Orders"].AddNew();
		}

		private void miFSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Selecting the current row ends the edit of its cell, so that a value still being typed is saved too.
				dgOrders.Select(dgOrders.CurrentRowIndex);
				dgOrderDetails.Select(dgOrderDetails.CurrentRowIndex);
				this.BindingContext[_orders, "Orders"].EndCurrentEdit();
				this.BindingContext[_orders, "Orders.OrdersOrderDetails"].EndCurrentEdit();
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				businessFacade.UpdateOrdersOrderDetails(_orders);
				SetStatusText(_orders.Orders.Count + " orders saved");
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}
	}
}
