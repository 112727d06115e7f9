/*
 * Shows a top-docked strip with counts of orders, customers and customer countries, plus a combo
 * box that shows and sets the online or offline state through the Offline class. On load it reads
 * the counts from the business facade, shows the current state and subscribes to state changes.
 * The _isLoadingFromCode flag separates combo changes made by code from those made by the user, so
 * only user picks call GoOnline or GoOffline.
 */
using System;
using Microsoft.ApplicationBlocks.SmartClient.Offline;

namespace Northwind
{
	public class frmDashBoard : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblOrders;
		private System.Windows.Forms.Label lblCustomers;
		private System.Windows.Forms.Label lblIn;
		private System.Windows.Forms.TextBox tbOrderCount;
		private System.Windows.Forms.TextBox tbCustomerCount;
		private System.Windows.Forms.TextBox tbCountryCount;
		private System.Windows.Forms.Label lblCountries;
		private System.Windows.Forms.Label lblOnlineStatus;
		private System.Windows.Forms.ComboBox cboOnlineStatus;
		/// <summary>
		/// True only while code writes to the combo, so the change handler does not treat that
		/// write as a user request.
		/// </summary>
		private bool _isLoadingFromCode = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmDashBoard()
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
			this.lblOrders = new System.Windows.Forms.Label();
			this.tbOrderCount = new System.Windows.Forms.TextBox();
			this.lblCustomers = new System.Windows.Forms.Label();
			this.tbCustomerCount = new System.Windows.Forms.TextBox();
			this.lblIn = new System.Windows.Forms.Label();
			this.tbCountryCount = new System.Windows.Forms.TextBox();
			this.lblCountries = new System.Windows.Forms.Label();
			this.lblOnlineStatus = new System.Windows.Forms.Label();
			this.cboOnlineStatus = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// lblOrders
			// 
			this.lblOrders.Location = new System.Drawing.Point(0, 0);
			this.lblOrders.Name = "lblOrders";
			this.lblOrders.Size = new System.Drawing.Size(48, 23);
			this.lblOrders.TabIndex = 0;
			this.lblOrders.Text = "Orders:";
			// 
			// tbOrderCount
			// 
			this.tbOrderCount.Location = new System.Drawing.Point(40, 1);
			this.tbOrderCount.Name = "tbOrderCount";
			this.tbOrderCount.ReadOnly = true;
			this.tbOrderCount.Size = new System.Drawing.Size(72, 20);
			this.tbOrderCount.TabIndex = 1;
			this.tbOrderCount.Text = "";
			// 
			// lblCustomers
			// 
			this.lblCustomers.Location = new System.Drawing.Point(112, 0);
			this.lblCustomers.Name = "lblCustomers";
			this.lblCustomers.Size = new System.Drawing.Size(72, 23);
			this.lblCustomers.TabIndex = 2;
			this.lblCustomers.Text = "Customers:";
			// 
			// tbCustomerCount
			// 
			this.tbCustomerCount.Location = new System.Drawing.Point(168, 1);
			this.tbCustomerCount.Name = "tbCustomerCount";
			this.tbCustomerCount.ReadOnly = true;
			this.tbCustomerCount.Size = new System.Drawing.Size(72, 20);
			this.tbCustomerCount.TabIndex = 3;
			this.tbCustomerCount.Text = "";
			// 
			// lblIn
			// 
			this.lblIn.Location = new System.Drawing.Point(240, 0);
			this.lblIn.Name = "lblIn";
			this.lblIn.Size = new System.Drawing.Size(16, 23);
			this.lblIn.TabIndex = 4;
			this.lblIn.Text = "In:";
			// 
			// tbCountryCount
			// 
			this.tbCountryCount.Location = new System.Drawing.Point(256, 1);
			this.tbCountryCount.Name = "tbCountryCount";
			this.tbCountryCount.ReadOnly = true;
			this.tbCountryCount.Size = new System.Drawing.Size(40, 20);
			this.tbCountryCount.TabIndex = 5;
			this.tbCountryCount.Text = "";
			// 
			// lblCountries
			// 
			this.lblCountries.Location = new System.Drawing.Point(304, 0);
			this.lblCountries.Name = "lblCountries";
			this.lblCountries.Size = new System.Drawing.Size(72, 23);
			this.lblCountries.TabIndex = 6;
			this.lblCountries.Text = "Countries";
			// 
			// lblOnlineStatus
			// 
			this.lblOnlineStatus.Location = new System.Drawing.Point(384, 0);
			this.lblOnlineStatus.Name = "lblOnlineStatus";
			this.lblOnlineStatus.Size = new System.Drawing.Size(80, 23);
			this.lblOnlineStatus.TabIndex = 7;
			this.lblOnlineStatus.Text = "Online Status:";
			// 
			// cboOnlineStatus
			// 
			this.cboOnlineStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOnlineStatus.Items.AddRange(new object[] {
																 "Online",
																 "Offline"});
			this.cboOnlineStatus.Location = new System.Drawing.Point(456, 1);
			this.cboOnlineStatus.Name = "cboOnlineStatus";
			this.cboOnlineStatus.Size = new System.Drawing.Size(80, 21);
			this.cboOnlineStatus.TabIndex = 8;
			this.cboOnlineStatus.SelectedIndexChanged += new System.EventHandler(this.cboOnlineStatus_SelectedIndexChanged);
			// 
			// frmDashBoard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 22);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cboOnlineStatus,
																		  this.lblOnlineStatus,
																		  this.lblCountries,
																		  this.tbCountryCount,
																		  this.tbCustomerCount,
																		  this.tbOrderCount,
																		  this.lblIn,
																		  this.lblCustomers,
																		  this.lblOrders});
			// Without a border style Mono draws no caption on the docked MDI child, as Windows does for a
			// form with neither ControlBox nor Text; with one, the caption covers the dashboard.
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDashBoard";
			this.Load += new System.EventHandler(this.frmDashBoard_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmDashBoard_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Set before the combo text is assigned below, so the SelectedIndexChanged raised
				// by that assignment is ignored.
				_isLoadingFromCode = true;
				
				Cursor = System.Windows.Forms.Cursors.WaitCursor;
				// dock to the top of the screen
				Dock = System.Windows.Forms.DockStyle.Top;

				// Get counts for the dashboard
				using (NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade())
				{
					// Fill the controls on the form with all the dash board info.
					tbOrderCount.Text = businessFacade.RetrieveOrderCount().ToString();
					tbCustomerCount.Text = businessFacade.RetrieveCustomerCount().ToString();
					// The country count is the Count of the returned list rather than a separate
					// count query.
					tbCountryCount.Text = businessFacade.RetrieveCustomerCountryList().Count.ToString();

					businessFacade.RefreshCache();
				}

				// FillOnlineStatus information.
				cboOnlineStatus.Text = Offline.CurrentState.ToString();

				// Register with the ConnectionManager in case the state gets changed.
				Offline.AddOfflineStateChangeNotify(
					new Microsoft.ApplicationBlocks.SmartClient.Offline.ConnectionStateChangedEventHandler(
					ConnectionManagerConnectionStateChangedEvent));
			}
			catch (Exception ex)
			{
				// Errors go to the shared handler, and the finally block still clears the flag and
				// restores the cursor.
				Northwind.MainClass.MainUIThreadExceptionHandler(ex);
			}
			finally
			{
				_isLoadingFromCode = false;
				Cursor = System.Windows.Forms.Cursors.Default;
			}
	
		}

		private void cboOnlineStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_isLoadingFromCode)
			{
				// Only the two item strings trigger an action; any other text falls to default and
				// does nothing.
				switch (cboOnlineStatus.Text)
				{
					case "Online":
						// Checking the current state first means picking the state already in
						// effect makes no call.
						if (!Offline.IsOnline)
						{
							Offline.GoOnline();
						}
						break;
					case "Offline":
						if (Offline.IsOnline)
						{
							Offline.GoOffline();
						}
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Handles a change of the connection state by showing the new state.
		/// </summary>
		private void ConnectionManagerConnectionStateChangedEvent(object sender, 
			Microsoft.ApplicationBlocks.SmartClient.Offline.ConnectionStateChangedEventArgs args)
		{
			// Keeps this state update from being sent back to Offline as a user request through
			// the change handler.
			_isLoadingFromCode = true;
			cboOnlineStatus.Text = args.CurrentState.ToString();
			_isLoadingFromCode = false;
		}
	}
}
