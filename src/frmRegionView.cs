/*
 * Builds a four-level tree from one dataset fetched at load: regions, their territories, each
 * territory's employees and each employee's customers. Two hashtables map region and territory IDs
 * to the nodes already made, so the passes must run parent first. Any failure goes to the shared
 * exception handler, which leaves the tree as far as it got.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Northwind.NorthwindBusinessLogicLayer;

namespace Northwind
{
	/// <summary>
	/// Shows the regions with their territories, the territories' employees and the employees' customers.
	/// </summary>
	public class frmRegionView : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView tvRegions;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmRegionView()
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
			this.tvRegions = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// tvRegions
			// 
			this.tvRegions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvRegions.Name = "tvRegions";
			this.tvRegions.TabIndex = 0;
			// 
			// frmRegionView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 400);
			this.Controls.Add(this.tvRegions);
			this.Name = "frmRegionView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Region View";
			this.Load += new System.EventHandler(this.frmRegionView_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmRegionView_Load(object sender, System.EventArgs e)
		{
			try
			{
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				dsRegionTerritoryEmployeeCustomer ds = businessFacade.RetrieveRegionTerritoryEmployeeCustomer();
				Hashtable regionNodes = new Hashtable();
				Hashtable territoryNodes = new Hashtable();
				foreach (dsRegionTerritoryEmployeeCustomer.RegionRow region in ds.Region)
				{
					// Nodes.Add returns the new node, which is stored under the region's ID. The
					// table compares keys by value, so a child row's equal ID finds it.
					regionNodes[region.RegionID] = tvRegions.Nodes.Add(region.RegionDescription);
				}
				foreach (dsRegionTerritoryEmployeeCustomer.TerritoriesRow territory in ds.Territories)
				{
					// A territory whose RegionID has no region row gets null from the table, and
					// the call then throws.
					territoryNodes[territory.TerritoryID] = ((TreeNode)regionNodes[territory.RegionID]).Nodes.Add(territory.TerritoryDescription);
				}
				foreach (dsRegionTerritoryEmployeeCustomer.EmployeesRow employee in ds.Employees)
				{
					TreeNode employeeNode = ((TreeNode)territoryNodes[employee.TerritoryID]).Nodes.Add(employee.FirstName + " " + employee.LastName);
					// Every customer row is scanned once per employee. Customers whose EmployeeID
					// matches no employee appear nowhere.
					foreach (dsRegionTerritoryEmployeeCustomer.CustomersRow customer in ds.Customers)
					{
						if (customer.EmployeeID == employee.EmployeeID)
						{
							employeeNode.Nodes.Add(customer.CompanyName);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}
	}
}
