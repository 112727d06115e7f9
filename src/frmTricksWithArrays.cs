/*
 * Splits the words of a text box into an array and lists them sorted, reversed, or with one word's
 * position. Every button starts from GetWords, which re-reads the box and clears the list. Each
 * result therefore reflects the typed order, not an earlier result.
 */
using System;
using System.Windows.Forms;

namespace Northwind
{
	/// <summary>
	/// Sorts, reverses and searches the words of a text box as a string array.
	/// </summary>
	public class frmTricksWithArrays : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblWords;
		private System.Windows.Forms.TextBox tbWords;
		private System.Windows.Forms.Button btnSort;
		private System.Windows.Forms.Button btnReverse;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.TextBox tbFind;
		private System.Windows.Forms.ListBox lbResult;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmTricksWithArrays()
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
			this.lblWords = new System.Windows.Forms.Label();
			this.tbWords = new System.Windows.Forms.TextBox();
			this.btnSort = new System.Windows.Forms.Button();
			this.btnReverse = new System.Windows.Forms.Button();
			this.btnFind = new System.Windows.Forms.Button();
			this.tbFind = new System.Windows.Forms.TextBox();
			this.lbResult = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lblWords
			// 
			this.lblWords.Location = new System.Drawing.Point(8, 8);
			this.lblWords.Name = "lblWords";
			this.lblWords.Size = new System.Drawing.Size(280, 16);
			this.lblWords.Text = "Words:";
			// 
			// tbWords
			// 
			this.tbWords.Location = new System.Drawing.Point(8, 24);
			this.tbWords.Name = "tbWords";
			this.tbWords.Size = new System.Drawing.Size(280, 20);
			this.tbWords.TabIndex = 0;
			// 
			// btnSort
			// 
			this.btnSort.Location = new System.Drawing.Point(8, 52);
			this.btnSort.Name = "btnSort";
			this.btnSort.TabIndex = 1;
			this.btnSort.Text = "Sort";
			this.btnSort.Click += new System.EventHandler(this.btnSort_Click);
			// 
			// btnReverse
			// 
			this.btnReverse.Location = new System.Drawing.Point(88, 52);
			this.btnReverse.Name = "btnReverse";
			this.btnReverse.TabIndex = 2;
			this.btnReverse.Text = "Reverse";
			this.btnReverse.Click += new System.EventHandler(this.btnReverse_Click);
			// 
			// btnFind
			// 
			this.btnFind.Location = new System.Drawing.Point(168, 52);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(40, 23);
			this.btnFind.TabIndex = 3;
			this.btnFind.Text = "Find";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// tbFind
			// 
			this.tbFind.Location = new System.Drawing.Point(212, 53);
			this.tbFind.Name = "tbFind";
			this.tbFind.Size = new System.Drawing.Size(76, 20);
			this.tbFind.TabIndex = 4;
			// 
			// lbResult
			// 
			this.lbResult.Location = new System.Drawing.Point(8, 84);
			this.lbResult.Name = "lbResult";
			this.lbResult.Size = new System.Drawing.Size(280, 160);
			this.lbResult.TabIndex = 5;
			// 
			// frmTricksWithArrays
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 252);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lbResult,
																		  this.tbFind,
																		  this.btnFind,
																		  this.btnReverse,
																		  this.btnSort,
																		  this.tbWords,
																		  this.lblWords});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTricksWithArrays";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tricks With Arrays";
			this.ResumeLayout(false);

		}
		#endregion

		// The words of the text box; when there are none the result list says so and null is returned.
		private string[] GetWords()
		{
			lbResult.Items.Clear();
			// A null separator splits on any whitespace and the option drops the empty entries, so
			// "pear apple  fig" gives three words.
			string[] words = tbWords.Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				lbResult.Items.Add("Type some words first.");
				return null;
			}
			return words;
		}

		private void btnSort_Click(object sender, System.EventArgs e)
		{
			string[] words = GetWords();
			if (words != null)
			{
				Array.Sort(words);
				lbResult.Items.AddRange(words);
			}
		}

		private void btnReverse_Click(object sender, System.EventArgs e)
		{
			string[] words = GetWords();
			if (words != null)
			{
				// Reverses the typed order: "pear apple fig" lists fig, apple, pear.
				Array.Reverse(words);
				lbResult.Items.AddRange(words);
			}
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			string[] words = GetWords();
			if (words != null)
			{
				// IndexOf matches whole words exactly and case-sensitively, and returns the first
				// of any duplicates. The shown position is 1-based, so index 0 reads as word 1. An
				// empty search never matches, since no empty entries remain.
				int index = Array.IndexOf(words, tbFind.Text);
				lbResult.Items.Add(index < 0 ? "\"" + tbFind.Text + "\" is not among the words." : "\"" + tbFind.Text + "\" is word " + (index + 1) + ".");
			}
		}
	}
}
