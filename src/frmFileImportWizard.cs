/*
 * Loads customers from a comma-separated file into a grid and sends them to the business facade on
 * a background thread. LoadFile fills a fresh dataset and New creates an empty one; either
 * replaces _import and rebinds the grid. The Import button resets the cancel flag and starts
 * ImportCustomers. That method reads _import, reports progress and status from the background
 * thread, and posts any failure back to the UI thread.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Northwind.NorthwindBusinessLogicLayer;

namespace Northwind
{
	/// <summary>
	/// Imports customers from a CSV file whose first line names the columns of dsCustomers.
	/// </summary>
	public class frmFileImportWizard : frmBaseForm
	{
		private System.Windows.Forms.DataGrid dgImport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.OpenFileDialog ofdImport;
		private dsCustomers _import;

		public frmFileImportWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Starts empty, with the grid bound: Mono's DataGrid fails when an unbound one loses the focus.
			miFNew_Click(this, EventArgs.Empty);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dgImport = new System.Windows.Forms.DataGrid();
			this.btnImport = new System.Windows.Forms.Button();
			this.ofdImport = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.dgImport)).BeginInit();
			this.SuspendLayout();
			// 
			// dgImport
			// 
			this.dgImport.DataMember = "";
			this.dgImport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgImport.Name = "dgImport";
			this.dgImport.TabIndex = 2;
			// 
			// btnImport
			// 
			this.btnImport.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnImport.Name = "btnImport";
			this.btnImport.TabIndex = 3;
			this.btnImport.Text = "&Import";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// ofdImport
			// 
			this.ofdImport.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
			// 
			// frmFileImportWizard
			// 
			this.miFOpen.Click += new System.EventHandler(this.miFOpen_Click);
			this.miFNew.Click += new System.EventHandler(this.miFNew_Click);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.dgImport);
			this.Controls.SetChildIndex(this.btnImport, 0);
			this.Controls.SetChildIndex(this.dgImport, 0);
			this.Name = "frmFileImportWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Customers";
			((System.ComponentModel.ISupportInitialize)(this.dgImport)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void miFOpen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (ofdImport.ShowDialog() == DialogResult.OK)
				{
					LoadFile(ofdImport.FileName);
				}
			}
			catch (Exception ex)
			{
				MainClass.MainUIThreadExceptionHandler(ex);
			}
		}

		/// <summary>
		/// Reads the customers of a CSV file and shows them.
		/// </summary>
		internal void LoadFile(string fileName)
		{
			dsCustomers customers = new dsCustomers();
			using (StreamReader reader = new StreamReader(fileName))
			{
				string[] columns = reader.ReadLine().Split(',');
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Trim().Length > 0)
					{
						string[] values = line.Split(',');
						DataRow row = customers.Customers.NewRow();
						// The file needs a header line naming Customers columns. Values pair with
						// those names by position, and the header's count drives the loop, so each
						// line needs at least that many fields. Fields are split at every comma.
						for (int i = 0; i < columns.Length; i++)
						{
							row[columns[i].Trim()] = values[i].Trim();
						}
						customers.Customers.Rows.Add(row);
					}
				}
			}
			_import = customers;
			dgImport.SetDataBinding(_import, "Customers");
			SetStatusText(_import.Customers.Count + " customers to import");
		}

		private void miFNew_Click(object sender, System.EventArgs e)
		{
			_import = new dsCustomers();
			dgImport.SetDataBinding(_import, "Customers");
			SetStatusText();
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			if (_import.Customers.Count == 0)
			{
				SetStatusText("Open a file to import first");
				return;
			}
			// Without this reset, a cancel from an earlier run would stop this one before its
			// first row.
			isCanceled = false;
			Thread importThread = new Thread(new ThreadStart(ImportCustomers));
			importThread.IsBackground = true;
			importThread.Start();
		}

		// Sends the customers one at a time, reporting progress, until done or canceled.
		private void ImportCustomers()
		{
			// Select takes a snapshot of the rows and leaves out deleted ones. The division below
			// sits inside the loop, so with no rows it never runs.
			DataRow[] rows = _import.Customers.Select();
			int imported = 0;
			try
			{
				NorthwindBusinessLogicFacade businessFacade = new NorthwindBusinessLogicFacade();
				for (int i = 0; i < rows.Length && !isCanceled; i++)
				{
					dsCustomers customer = new dsCustomers();
					// Each customer goes in its own dataset and keeps its added state. A failure
					// therefore stops at that row, with earlier rows already sent and counted.
					customer.Customers.ImportRow(rows[i]);
					businessFacade.UpdateCustomers(customer);
					imported++;
					// Percent done as a float: the first of four rows gives 25.
					UpdateProgress(imported * 100f / rows.Length);
				}
			}
			catch (Exception ex)
			{
				this.BeginInvoke(new ThreadExceptionEventHandler(MainClass.MainUIThreadExceptionHandler),
					new object[] {this, new ThreadExceptionEventArgs(ex)});
			}
			// Runs whether the loop finished, was canceled or failed, so the status always reports
			// how many rows got through.
			UpdateProgress();
			SetStatusText(imported + " of " + rows.Length + " customers imported");
		}
	}
}
