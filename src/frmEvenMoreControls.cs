/*
 * Keeps a track bar, a numeric box and a progress bar at one value, and copies the calendar's
 * chosen day into the date picker. Each value handler sets the other two controls. The echo stops
 * because assigning a control the value it already has raises no ValueChanged.
 */
using System;
using System.Windows.Forms;

namespace Northwind
{
	/// <summary>
	/// A TrackBar, a NumericUpDown and a ProgressBar that follow one another, and a MonthCalendar
	/// whose chosen date shows in a DateTimePicker.
	/// </summary>
	public class frmEvenMoreControls : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TrackBar tbValue;
		private System.Windows.Forms.NumericUpDown nudValue;
		private System.Windows.Forms.ProgressBar pbValue;
		private System.Windows.Forms.MonthCalendar mcDate;
		private System.Windows.Forms.DateTimePicker dtpDate;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmEvenMoreControls()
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
			this.tbValue = new System.Windows.Forms.TrackBar();
			this.nudValue = new System.Windows.Forms.NumericUpDown();
			this.pbValue = new System.Windows.Forms.ProgressBar();
			this.mcDate = new System.Windows.Forms.MonthCalendar();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			((System.ComponentModel.ISupportInitialize)(this.tbValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).BeginInit();
			this.SuspendLayout();
			// 
			// tbValue
			// 
			this.tbValue.Location = new System.Drawing.Point(8, 8);
			this.tbValue.Maximum = 100;
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(176, 45);
			this.tbValue.TabIndex = 0;
			this.tbValue.TickFrequency = 10;
			this.tbValue.ValueChanged += new System.EventHandler(this.tbValue_ValueChanged);
			// 
			// nudValue
			// 
			this.nudValue.Location = new System.Drawing.Point(192, 8);
			this.nudValue.Name = "nudValue";
			this.nudValue.Size = new System.Drawing.Size(56, 20);
			this.nudValue.TabIndex = 1;
			this.nudValue.ValueChanged += new System.EventHandler(this.nudValue_ValueChanged);
			// 
			// pbValue
			// 
			this.pbValue.Location = new System.Drawing.Point(8, 56);
			this.pbValue.Name = "pbValue";
			this.pbValue.Size = new System.Drawing.Size(240, 20);
			this.pbValue.TabIndex = 2;
			// 
			// mcDate
			// 
			this.mcDate.Font = new System.Drawing.Font("Arial", 8F);
			this.mcDate.Location = new System.Drawing.Point(8, 88);
			this.mcDate.MaxSelectionCount = 1;
			this.mcDate.Name = "mcDate";
			this.mcDate.TabIndex = 3;
			this.mcDate.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.mcDate_DateChanged);
			// 
			// dtpDate
			// 
			this.dtpDate.Location = new System.Drawing.Point(8, 256);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size(240, 20);
			this.dtpDate.TabIndex = 4;
			// 
			// frmEvenMoreControls
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(256, 286);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.dtpDate,
																		  this.mcDate,
																		  this.pbValue,
																		  this.nudValue,
																		  this.tbValue});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEvenMoreControls";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Even More Controls";
			((System.ComponentModel.ISupportInitialize)(this.tbValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudValue)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void tbValue_ValueChanged(object sender, System.EventArgs e)
		{
			// The track bar's Maximum of 100 matches the default 0 to 100 range of the numeric box
			// and the progress bar; a value outside another control's range would throw here.
			nudValue.Value = tbValue.Value;
			pbValue.Value = tbValue.Value;
		}

		private void nudValue_ValueChanged(object sender, System.EventArgs e)
		{
			tbValue.Value = (int)nudValue.Value;
			pbValue.Value = tbValue.Value;
		}

		private void mcDate_DateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
			// MaxSelectionCount is 1, so Start is the single chosen day.
			dtpDate.Value = e.Start;
		}
	}
}
