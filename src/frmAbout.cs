/*
 * Shows an About dialog whose labels are filled at load time from the executing assembly's
 * attributes and version. Its list view shows the name and version of each assembly that the entry
 * assembly references. InitializeComponent builds a fixed layout with placeholder texts, and the
 * Load handler then overwrites them, so a label whose attribute is absent keeps its placeholder.
 * OK closes the dialog and also serves as the form's Accept and Cancel button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace Northwind
{
	/// <summary>
	/// This form displays application and version information.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lvComponents;
		private System.Windows.Forms.ColumnHeader Component;
		private System.Windows.Forms.ColumnHeader Version;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.PictureBox pbLogo;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when called from
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(frmAbout));
			this.pbLogo = new System.Windows.Forms.PictureBox();
			this.lblProduct = new System.Windows.Forms.Label();
			this.lvComponents = new System.Windows.Forms.ListView();
			this.Component = new System.Windows.Forms.ColumnHeader();
			this.Version = new System.Windows.Forms.ColumnHeader();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pbLogo
			// 
			this.pbLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbLogo.Image")));
			this.pbLogo.Location = new System.Drawing.Point(7, 7);
			this.pbLogo.Name = "pbLogo";
			this.pbLogo.Size = new System.Drawing.Size(129, 130);
			this.pbLogo.TabIndex = 0;
			this.pbLogo.TabStop = false;
			// 
			// lblProduct
			// 
			this.lblProduct.Location = new System.Drawing.Point(147, 7);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(206, 20);
			this.lblProduct.TabIndex = 1;
			this.lblProduct.Text = "Product";
			// 
			// lvComponents
			// 
			this.lvComponents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.Component,
																							this.Version});
			this.lvComponents.Location = new System.Drawing.Point(87, 201);
			this.lvComponents.Name = "lvComponents";
			this.lvComponents.Size = new System.Drawing.Size(260, 84);
			this.lvComponents.TabIndex = 2;
			this.lvComponents.View = System.Windows.Forms.View.Details;
			// 
			// Component
			// 
			this.Component.Text = "Component";
			this.Component.Width = 178;
			// 
			// Version
			// 
			this.Version.Text = "Version";
			this.Version.Width = 100;
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new System.Drawing.Point(147, 28);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(206, 20);
			this.lblVersion.TabIndex = 3;
			this.lblVersion.Text = "Version";
			// 
			// lblCompany
			// 
			this.lblCompany.Location = new System.Drawing.Point(147, 49);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(206, 19);
			this.lblCompany.TabIndex = 4;
			this.lblCompany.Text = "Company";
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(147, 69);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(206, 27);
			this.lblCopyright.TabIndex = 5;
			this.lblCopyright.Text = "Copyright";
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(147, 104);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(206, 76);
			this.lblDescription.TabIndex = 6;
			this.lblDescription.Text = "Description";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.Location = new System.Drawing.Point(273, 298);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(63, 20);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(93, 180);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(207, 20);
			this.label1.TabIndex = 8;
			this.label1.Text = "Referenced Assemblies";
			// 
			// frmAbout
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(354, 330);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblCompany);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lvComponents);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.pbLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.ResumeLayout(false);

		}
		#endregion
		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			// Set up application information from the executing assembly
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			object[] attributes = myAssembly.GetCustomAttributes(true);

			// If an attribute type appears more than once, the last one seen sets the label.
			foreach(Attribute attribute in attributes)
			{
				if (attribute is AssemblyCompanyAttribute)
				{
					lblCompany.Text = ((AssemblyCompanyAttribute)attribute).Company;
				}
				else if (attribute is AssemblyCopyrightAttribute)
				{
					lblCopyright.Text = ((AssemblyCopyrightAttribute)attribute).Copyright;
				}
				else if (attribute is AssemblyDescriptionAttribute)
				{
					lblDescription.Text = ((AssemblyDescriptionAttribute)attribute).Description;
				}
				else if (attribute is AssemblyProductAttribute)
				{
					lblProduct.Text = ((AssemblyProductAttribute)attribute).Product;
				}
				else if (attribute is AssemblyTitleAttribute)
				{
					// The title replaces the caption, so the designer caption "About" becomes, for
					// example, "About Northwind".
					this.Text = "About " + ((AssemblyTitleAttribute)attribute).Title;
				}
				else
				{
					System.Diagnostics.Trace.WriteLine(typeof(Attribute).Name);
				}
			}
			lblVersion.Text = "Version " + myAssembly.GetName().Version.ToString();

			// Load Referenced Components
			LoadComponentVersions();
		}

		private void LoadComponentVersions()
		{
			// Get array of referenced assemblies
			AssemblyName[] refAssemblies;
			// This reads the entry assembly, which can differ from the executing assembly used for
			// the labels above.
			refAssemblies = Assembly.GetEntryAssembly().GetReferencedAssemblies();

			foreach(AssemblyName refAssembly in refAssemblies)
			{
				// Each reference adds one row whose two strings fill the Component and Version
				// columns in order.
				lvComponents.Items.Add(new ListViewItem( new string[] {refAssembly.Name, refAssembly.Version.ToString()}));
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
