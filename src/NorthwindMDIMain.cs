/*
 * Runs the main MDI window: its menu opens child forms non-modally inside it or shows dialogs
 * modally, and passes errors to MainClass.MainUIThreadExceptionHandler. On Load it shows a
 * dashboard child, applies an optional config section that renames or hides the Beauty Tips items,
 * and restores the saved window size and position. On Closed it writes the size and position back.
 * ReadUserPreferences and WriteUserPreferences share a file in machine and assembly isolated
 * storage holding four Int32 values in the order width, height, x, y, and both must keep that
 * order.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;
using Microsoft.ApplicationBlocks.SmartClient.Offline;
using System.IO.IsolatedStorage;
using System.Xml;

namespace Northwind
{
  public class NorthwindMDIMain : System.Windows.Forms.Form
  {
    /// <summary>
    /// With the text "-" this item becomes the separator line between Beauty Tips and Exit.
    /// </summary>
    private System.Windows.Forms.MenuItem menuItem6;
    private System.Windows.Forms.MenuItem miFile;
    private System.Windows.Forms.MenuItem miFCustomers;
		private System.Windows.Forms.MenuItem miFEmployees;
		private System.Windows.Forms.MenuItem miFOrders;
		private System.Windows.Forms.MenuItem miFProducts;
    private System.Windows.Forms.MenuItem miFExit;
    /// <summary>
    /// MdiList is true, so this menu also lists the open MDI children.
    /// </summary>
    private System.Windows.Forms.MenuItem miWindow;
    private System.Windows.Forms.MenuItem miWTileVertical;
    private System.Windows.Forms.MenuItem miWTileHorizontal;
    private System.Windows.Forms.MenuItem miWCascade;
    private System.Windows.Forms.MainMenu mmMainMenu;
    private System.Windows.Forms.MenuItem miChooseRegion;
    private System.Windows.Forms.MenuItem miHelp;
    private System.Windows.Forms.MenuItem miHAbout;
    private System.Windows.Forms.MenuItem miFRegionView;
    /// <summary>
    /// Whether this submenu is visible, and the text and visibility of its four items, can be
    /// replaced at load by ProcessCustomSection.
    /// </summary>
    private System.Windows.Forms.MenuItem miFBeautyTips;
    private System.Windows.Forms.MenuItem miFEvenMoreControls;
    private System.Windows.Forms.MenuItem miFImportFile;
    private System.Windows.Forms.MenuItem miFBeautifulForm;
    private System.Windows.Forms.MenuItem miFCommonDialogs;
    private System.Windows.Forms.MenuItem miFArrays;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public NorthwindMDIMain()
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
      if( disposing )
      {
        if( components != null )
          components.Dispose();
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
      this.mmMainMenu = new System.Windows.Forms.MainMenu();
      this.miFile = new System.Windows.Forms.MenuItem();
      this.miFCustomers = new System.Windows.Forms.MenuItem();
      this.miFEmployees = new System.Windows.Forms.MenuItem();
      this.miFOrders = new System.Windows.Forms.MenuItem();
      this.miFProducts = new System.Windows.Forms.MenuItem();
      this.miChooseRegion = new System.Windows.Forms.MenuItem();
      this.miFRegionView = new System.Windows.Forms.MenuItem();
      this.miFImportFile = new System.Windows.Forms.MenuItem();
      this.miFBeautyTips = new System.Windows.Forms.MenuItem();
      this.miFBeautifulForm = new System.Windows.Forms.MenuItem();
      this.miFCommonDialogs = new System.Windows.Forms.MenuItem();
      this.miFEvenMoreControls = new System.Windows.Forms.MenuItem();
      this.miFArrays = new System.Windows.Forms.MenuItem();
      this.menuItem6 = new System.Windows.Forms.MenuItem();
      this.miFExit = new System.Windows.Forms.MenuItem();
      this.miWindow = new System.Windows.Forms.MenuItem();
      this.miWTileVertical = new System.Windows.Forms.MenuItem();
      this.miWTileHorizontal = new System.Windows.Forms.MenuItem();
      this.miWCascade = new System.Windows.Forms.MenuItem();
      this.miHelp = new System.Windows.Forms.MenuItem();
      this.miHAbout = new System.Windows.Forms.MenuItem();
      // 
      // mmMainMenu
      // 
      this.mmMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                this.miFile,
                                                                                this.miWindow,
                                                                                this.miHelp});
      // 
      // miFile
      // 
      this.miFile.Index = 0;
      this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                            this.miFCustomers,
                                                                            this.miFEmployees,
                                                                            this.miFOrders,
                                                                            this.miFProducts,
                                                                            this.miChooseRegion,
                                                                            this.miFRegionView,
                                                                            this.miFImportFile,
                                                                            this.miFBeautyTips,
                                                                            this.menuItem6,
                                                                            this.miFExit});
      this.miFile.Text = "&File";
      // 
      // miFCustomers
      // 
      this.miFCustomers.Index = 0;
      this.miFCustomers.Text = "&Customers";
      this.miFCustomers.Click += new System.EventHandler(this.miFCustomers_Click);
      // 
      // miFEmployees
      // 
      this.miFEmployees.Index = 1;
      this.miFEmployees.Text = "&Employees";
      this.miFEmployees.Click += new System.EventHandler(this.miFEmployees_Click);
      // 
      // miFOrders
      // 
      this.miFOrders.Index = 2;
      this.miFOrders.Text = "&Orders";
      this.miFOrders.Click += new System.EventHandler(this.miFOrders_Click);
      // 
      // miFProducts
      // 
      this.miFProducts.Index = 3;
      this.miFProducts.Text = "&Products";
      this.miFProducts.Click += new System.EventHandler(this.miFProducts_Click);
      // 
      // miChooseRegion
      // 
      this.miChooseRegion.Index = 4;
      this.miChooseRegion.Text = "Choose &Region";
      this.miChooseRegion.Click += new System.EventHandler(this.miChooseRegion_Click);
      // 
      // miFRegionView
      // 
      this.miFRegionView.Index = 5;
      this.miFRegionView.Text = "Region &View";
      this.miFRegionView.Click += new System.EventHandler(this.miFRegionView_Click);
      // 
      // miFImportFile
      // 
      this.miFImportFile.Index = 6;
      this.miFImportFile.Text = "Import File";
      this.miFImportFile.Click += new System.EventHandler(this.miFImportFile_Click);
      // 
      // miFBeautyTips
      // 
      this.miFBeautyTips.Index = 7;
      this.miFBeautyTips.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.miFBeautifulForm,
                                                                                   this.miFCommonDialogs,
                                                                                   this.miFEvenMoreControls,
                                                                                   this.miFArrays});
      this.miFBeautyTips.Text = "Beauty Tips";
      // 
      // miFBeautifulForm
      // 
      this.miFBeautifulForm.Index = 0;
      this.miFBeautifulForm.Text = "Beautiful Form";
      this.miFBeautifulForm.Click += new System.EventHandler(this.miFBBeautifulForm_Click);
      // 
      // miFCommonDialogs
      // 
      this.miFCommonDialogs.Index = 1;
      this.miFCommonDialogs.Text = "Common Dialogs";
      this.miFCommonDialogs.Click += new System.EventHandler(this.miFBCommonDialogs_Click);
      // 
      // miFEvenMoreControls
      // 
      this.miFEvenMoreControls.Index = 2;
      this.miFEvenMoreControls.Text = "Even More Controls";
      this.miFEvenMoreControls.Click += new System.EventHandler(this.miFEvenMoreControls_Click);
      // 
      // miFArrays
      // 
      this.miFArrays.Index = 3;
      this.miFArrays.Text = "Arrays";
      this.miFArrays.Click += new System.EventHandler(this.miFBArrays_Click);
      // 
      // menuItem6
      // 
      this.menuItem6.Index = 8;
      this.menuItem6.Text = "-";
      // 
      // miFExit
      // 
      this.miFExit.Index = 9;
      this.miFExit.Text = "E&xit";
      this.miFExit.Click += new System.EventHandler(this.miFExit_Click);
      // 
      // miWindow
      // 
      this.miWindow.Index = 1;
      this.miWindow.MdiList = true;
      this.miWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                              this.miWTileVertical,
                                                                              this.miWTileHorizontal,
                                                                              this.miWCascade});
      this.miWindow.Text = "&Window";
      // 
      // miWTileVertical
      // 
      this.miWTileVertical.Index = 0;
      this.miWTileVertical.Text = "Tile &Vertical";
      this.miWTileVertical.Click += new System.EventHandler(this.miWTileVertical_Click);
      // 
      // miWTileHorizontal
      // 
      this.miWTileHorizontal.Index = 1;
      this.miWTileHorizontal.Text = "Tile &Horizontal";
      this.miWTileHorizontal.Click += new System.EventHandler(this.miWTileHorizontal_Click);
      // 
      // miWCascade
      // 
      this.miWCascade.Index = 2;
      this.miWCascade.Text = "&Cascade";
      this.miWCascade.Click += new System.EventHandler(this.miWCascade_Click);
      // 
      // miHelp
      // 
      this.miHelp.Index = 2;
      this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                            this.miHAbout});
      this.miHelp.Text = "&Help";
      // 
      // miHAbout
      // 
      this.miHAbout.Index = 0;
      this.miHAbout.Text = "&About";
      this.miHAbout.Click += new System.EventHandler(this.miHAbout_Click);
      // 
      // NorthwindMDIMain
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(599, 496);
      this.IsMdiContainer = true;
      this.Menu = this.mmMainMenu;
      this.Name = "NorthwindMDIMain";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Northwind Orders";
      this.Load += new System.EventHandler(this.NorthwindMDIMain_Load);
      this.Closed += new System.EventHandler(this.NorthwindMDIMain_Closed);

    }
    #endregion

    #region File Menu Items

    private void miFExit_Click(object sender, System.EventArgs e)
    {
      // Closing raises Closed, and that handler saves the window bounds.
      Close();
    }

    private void miFCustomers_Click(object sender, System.EventArgs e)
    {
      try
      {        
        frmCustomerList formCustomerList = new frmCustomerList();
        // The customer list is modal, so the selected ID can be read once it returns; Cancel or
        // any result other than OK does nothing further.
        if (DialogResult.OK == formCustomerList.ShowDialog())
        {
          // The wait cursor is set only after the list closes with OK, and the finally block
          // restores it on every path, including an exception from the retrieval.
          Cursor = Cursors.WaitCursor;
          frmCustomers formCustomers = new frmCustomers();
          NorthwindBusinessLogicFacade cnBLC = new NorthwindBusinessLogicFacade();
          // Two ways to display our form: modal and non-modal!
          formCustomers.Initialize(cnBLC.RetrieveCustomer(formCustomerList.SelectedCustomerID));
          // As an MDI child the customer form stays non-modal inside this window.
          formCustomers.MdiParent = this;
          formCustomers.Show();
        }
      }
      catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void miFEmployees_Click(object sender, System.EventArgs e)
    {
      try
      {
        frmEmployees formEmployees = new frmEmployees();
        // Two ways to display our form: modal and non-modal!
        formEmployees.MdiParent = this;
        formEmployees.Show();
      }
      catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void miFOrders_Click(object sender, System.EventArgs e)
    {
      try
      {
        frmOrders formOrders = new frmOrders();
        // Two ways to display our form: modal and non-modal!
        formOrders.MdiParent = this;
        formOrders.Show();
      }
      catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void miFProducts_Click(object sender, System.EventArgs e)
    {
      try
      {
        frmProducts formProducts = new frmProducts();
        // Two ways to display our form: modal and non-modal!
        formProducts.MdiParent = this;
        formProducts.Show();
      }
      catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }
    #endregion

    #region Window Menu Items

    private void miWTileVertical_Click(object sender, System.EventArgs e)
    {
      try
      {
        // LayoutMdi arranges only the MDI children, not the modal dialogs.
        LayoutMdi(MdiLayout.TileVertical);
      }
      catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void miWTileHorizontal_Click(object sender, System.EventArgs e)
    {
      try
			{
        LayoutMdi(MdiLayout.TileHorizontal);
      }
		  catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }

    private void miWCascade_Click(object sender, System.EventArgs e)
    {
      try
			{
        LayoutMdi(MdiLayout.Cascade);
      }
			catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }
    #endregion

    private void miChooseRegion_Click(object sender, System.EventArgs e)
    {
      try
      {
        frmRegion formChooseRegion = new frmRegion();
        DialogResult dlgResult = formChooseRegion.ShowDialog();
        // Results other than OK and Cancel show no message.
        if(DialogResult.OK == dlgResult)
        {
          MessageBox.Show(formChooseRegion.RegionChoice + " Chosen","Region Chosen", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else if(DialogResult.Cancel == dlgResult)
        {
          MessageBox.Show("Cancel Clicked","Region Chosen", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      } 
      catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      } 
    }

    private void miHAbout_Click(object sender, System.EventArgs e)
    {
      frmAbout formAbout = new frmAbout();
      formAbout.ShowDialog();
    }

    private void miFRegionView_Click(object sender, System.EventArgs e)
    {
      // This and the Beauty Tips forms below are shown modally with no MDI parent, so each blocks
      // the main window until closed.
      frmRegionView formRegionView = new frmRegionView();
      formRegionView.ShowDialog();
    }

    private void miFBBeautifulForm_Click(object sender, System.EventArgs e)
    {
      BeautifulForm beautifulForm = new BeautifulForm();
      beautifulForm.ShowDialog();
    }

    private void miFEvenMoreControls_Click(object sender, System.EventArgs e)
    {
      frmEvenMoreControls moreControls = new frmEvenMoreControls();
      moreControls.ShowDialog();
    }

    private void miFBCommonDialogs_Click(object sender, System.EventArgs e)
    {
      frmCommonDialogs commonDialogs = new frmCommonDialogs();
      commonDialogs.ShowDialog();
    }

    private void miFBArrays_Click(object sender, System.EventArgs e)
    {
      frmTricksWithArrays tricksWithArrays = new frmTricksWithArrays();
      tricksWithArrays.ShowDialog();
    }

    private void miFImportFile_Click(object sender, System.EventArgs e)
    {
      frmFileImportWizard fileImport = new frmFileImportWizard();
      fileImport.ShowDialog();
    }

    private void NorthwindMDIMain_Load(object sender, System.EventArgs e)
		{
			try
			{
        // The steps run in order, and an exception skips the rest; a bad config section, for
        // example, means the saved bounds are not read.
        Cursor = Cursors.WaitCursor;
        frmDashBoard dashBoard = new frmDashBoard();
        dashBoard.MdiParent = this;
        dashBoard.Show();
        ProcessCustomSection();
        ReadUserPreferences();
      }
      catch(Exception ex)
      {
        MainClass.MainUIThreadExceptionHandler(ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
		}

    private void NorthwindMDIMain_Closed(object sender, System.EventArgs e)
    {
      WriteUserPreferences();
    }

    private void ProcessCustomSection()
    {
      // The section handler must return an XmlNode; if the section is absent, the menu keeps its
      // designer settings.
      XmlNode menuInstructions = (XmlNode)ConfigurationSettings.GetConfig("DisplayBeautyTipsSection");
      if (menuInstructions != null)
      {
        XmlNode displayBeautyTips = menuInstructions.SelectSingleNode("DisplayBeautyTips");
        if (displayBeautyTips != null)
        {
          // Boolean.Parse accepts "true" or "false" in any case, and other text throws
          // FormatException, which Load's catch handles.
          this.miFBeautyTips.Visible = Boolean.Parse(displayBeautyTips.Attributes["Visible"].InnerText);
          XmlNodeList beautyTips = displayBeautyTips.SelectNodes("BeautyTip");
          foreach (XmlNode beautyTip in beautyTips)
          {
            MenuItem item = null;
            // A BeautyTip element such as MenuItem="miFArrays" Text="More Arrays" Visible="false"
            // renames and hides the Arrays item.
            switch (beautyTip.Attributes["MenuItem"].InnerText)
            {
              case "miFBeautifulForm":
                item = this.miFBeautifulForm;
                break;
              case "miFArrays":
                item = this.miFArrays;
                break;
              case "miFCommonDialogs":
                item = this.miFCommonDialogs;
                break;
              case "miFEvenMoreControls":
                item = this.miFEvenMoreControls;
                break;
            }
            item.Text = beautyTip.Attributes["Text"].InnerText;
            item.Visible = Boolean.Parse(beautyTip.Attributes["Visible"].InnerText);
          }
        }
      }
    }

    private void ReadUserPreferences()
    {
      try
      {               
        // Machine plus Assembly scope gives one store shared by every user of the machine running
        // this assembly.
        IsolatedStorageFile isoStorageFile = IsolatedStorageFile.GetStore(IsolatedStorageScope.Machine | IsolatedStorageScope.Assembly, null, null); ;
        // On first run the file does not exist, so FileMode.Open throws FileNotFoundException,
        // caught below, and the form keeps its designed size and centered place.
        IsolatedStorageFileStream settingsFile = new IsolatedStorageFileStream("Settings.isf", System.IO.FileMode.Open, isoStorageFile);
        BinaryReader reader = new BinaryReader(settingsFile);
        // Width and height are read first, then x and y, the same order WriteUserPreferences
        // writes them; a short file throws EndOfStreamException, which goes on to Load's catch.
        this.Size = new Size(reader.ReadInt32(), reader.ReadInt32());
        this.Location = new Point(reader.ReadInt32(), reader.ReadInt32());
        // Mono places the window by its StartPosition after Load; keep the place just read.
        this.StartPosition = FormStartPosition.Manual;
        if (settingsFile != null)
          settingsFile.Close();
        if (isoStorageFile != null)
          isoStorageFile.Close();
      }
      catch (FileNotFoundException)
      {
      }
    }

    private void WriteUserPreferences()
    {
      IsolatedStorageFile isoStorageFile = IsolatedStorageFile.GetStore(IsolatedStorageScope.Machine | IsolatedStorageScope.Assembly, null, null);
      // FileMode.Create replaces any earlier file, so it always holds exactly four Int32 values,
      // 16 bytes.
      IsolatedStorageFileStream settingsFile = new IsolatedStorageFileStream("Settings.isf", System.IO.FileMode.Create, isoStorageFile);
      BinaryWriter writer = new BinaryWriter(settingsFile);
      // When the window is maximized or minimized, RestoreBounds gives its normal size and place,
      // so the maximized or minimized geometry is never saved.
      Rectangle bounds = this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds;
      writer.Write(bounds.Width);
      writer.Write(bounds.Height);
      writer.Write(bounds.X);
      writer.Write(bounds.Y);
      // The buffered values are flushed to the stream before it closes.
      writer.Flush();
      if(settingsFile != null)
        settingsFile.Close();
      if (isoStorageFile != null)
        isoStorageFile.Close();     
    }
  }
}
