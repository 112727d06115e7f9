/*
 * Drives the data forms against the database, using helpers from the TestData base to find
 * controls by name, click File menu items, read the status text and run queries. Each test changes
 * bound data through the controls or the dataset, saves, and then queries the database to confirm
 * what was written.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Northwind.NorthwindBusinessLogicLayer;
using Xunit;

namespace Northwind.Tests
{
	public class DataFormTests : TestData
	{
		[Fact]
		public void CustomerListReturnsOkOnlyWithACustomerChosen()
		{
			using (frmCustomerList form = new frmCustomerList())
			{
				form.Show();
				Button ok = Find<Button>(form, "btnOK");
				ok.PerformClick();
				// With nothing chosen, OK leaves the dialog result unset.
				Assert.Equal(DialogResult.None, form.DialogResult);
				Find<ListBox>(form, "lbCustomers").SelectedIndex = 1;
				ok.PerformClick();
				Assert.Equal(DialogResult.OK, form.DialogResult);
				// The second entry's ID becomes SelectedCustomerID.
				Assert.Equal("LAZYK", form.SelectedCustomerID);
			}
		}

		[Fact]
		public void CustomerSaveRefusesAnEmptyCompanyNameAndWritesNewAndChangedCustomers()
		{
			using (frmCustomers form = new frmCustomers())
			{
				form.Initialize(new NorthwindBusinessLogicFacade().RetrieveCustomer("ALFKI"));
				form.Show();
				TextBox companyName = Find<TextBox>(form, "tbCompanyName");
				Assert.Equal("Alfreds Futterkiste", companyName.Text);
				companyName.Text = "";
				FileMenu(form, "&Save").PerformClick();
				// The error provider is a private field of the base form, so it is read by
				// reflection.
				ErrorProvider errors = (ErrorProvider)typeof(frmBaseForm).GetField("epErrors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				Assert.NotEqual("", errors.GetError(companyName));
				// The refused save must leave the stored name untouched.
				Assert.Equal("Alfreds Futterkiste", Execute("SELECT CompanyName FROM Customers WHERE CustomerID = 'ALFKI'"));
				companyName.Text = "Alfreds";
				FileMenu(form, "&Save").PerformClick();
				// A successful save clears the earlier mark.
				Assert.Equal("", errors.GetError(companyName));
				Assert.Equal("Alfreds", Execute("SELECT CompanyName FROM Customers WHERE CustomerID = 'ALFKI'"));

				// New rebinds the same boxes to a blank row, so the box variable still works.
				FileMenu(form, "&New").PerformClick();
				Assert.Equal("", companyName.Text);
				// Typing writes straight into the bound row, and the save inserts it.
				Find<TextBox>(form, "tbCustomerID").Text = "NEWCO";
				companyName.Text = "New Company";
				FileMenu(form, "&Save").PerformClick();
				Assert.Equal("New Company", Execute("SELECT CompanyName FROM Customers WHERE CustomerID = 'NEWCO'"));
			}
		}

		[Fact]
		public void EmployeesFormShowsAddsAndSavesEmployees()
		{
			using (frmEmployees form = new frmEmployees())
			{
				form.Show();
				// The grid's data source is the dataset the form saves, so edits made to it
				// directly are what Save sends.
				dsEmployees employees = (dsEmployees)Find<DataGrid>(form, "dgEmployees").DataSource;
				Assert.Equal("2 employees", StatusText(form));
				employees.Employees.FindByEmployeeID(1).Title = "Sales Manager";
				FileMenu(form, "&New").PerformClick();
				// After New, the binding manager's current item is the added row, filled here
				// through its view.
				DataRowView added = (DataRowView)form.BindingContext[employees, "Employees"].Current;
				added["EmployeeID"] = 3;
				added["LastName"] = "Leverling";
				added["FirstName"] = "Janet";
				FileMenu(form, "&Save").PerformClick();
				Assert.Equal("Sales Manager", Execute("SELECT Title FROM Employees WHERE EmployeeID = 1"));
				Assert.Equal("Leverling", Execute("SELECT LastName FROM Employees WHERE EmployeeID = 3"));
			}
		}

		[Fact]
		public void ProductsFormShowsAndSavesProducts()
		{
			using (frmProducts form = new frmProducts())
			{
				form.Show();
				dsProducts products = (dsProducts)Find<DataGrid>(form, "dgProducts").DataSource;
				Assert.Equal("2 products", StatusText(form));
				products.Products.FindByProductID(2).UnitPrice = 21m;
				FileMenu(form, "&Save").PerformClick();
				Assert.Equal(21m, Execute("SELECT UnitPrice FROM Products WHERE ProductID = 2"));
			}
		}

		[Fact]
		public void OrdersFormShowsTheCurrentOrdersDetailsAndSavesANewOrder()
		{
			using (frmOrders form = new frmOrders())
			{
				form.Show();
				dsOrdersOrderDetails orders = (dsOrdersOrderDetails)Find<DataGrid>(form, "dgOrders").DataSource;
				// The details manager follows the parent position through the relation: two
				// details for the first order, one for the second.
				BindingManagerBase details = form.BindingContext[orders, "Orders.OrdersOrderDetails"];
				Assert.Equal(2, details.Count);
				form.BindingContext[orders, "Orders"].Position = 1;
				Assert.Equal(1, details.Count);
				FileMenu(form, "&New").PerformClick();
				DataRowView added = (DataRowView)form.BindingContext[orders, "Orders"].Current;
				added["OrderID"] = 10300;
				added["CustomerID"] = "OLDWO";
				FileMenu(form, "&Save").PerformClick();
				Assert.Equal("OLDWO", Execute("SELECT CustomerID FROM Orders WHERE OrderID = 10300"));
			}
		}

		[Fact]
		public void RegionFormOffersTheCustomersRegions()
		{
			using (frmRegion form = new frmRegion())
			{
				form.Show();
				// RegionChoice follows the list selection.
				Find<ListBox>(form, "lbRegions").SelectedIndex = 1;
				Assert.Equal("WA", form.RegionChoice);
			}
		}

		[Fact]
		public void RegionViewNestsTerritoriesEmployeesAndCustomers()
		{
			using (frmRegionView form = new frmRegionView())
			{
				form.Show();
				// The second region's first territory, first employee and first customer check
				// each level of the nesting.
				TreeNode western = Find<TreeView>(form, "tvRegions").Nodes[1];
				Assert.Equal("Western", western.Text);
				Assert.Equal("Bellevue", western.Nodes[0].Text);
				Assert.Equal("Andrew Fuller", western.Nodes[0].Nodes[0].Text);
				Assert.Equal("Lazy K Kountry Store", western.Nodes[0].Nodes[0].Nodes[0].Text);
			}
		}

		[Fact]
		public void ImportWizardImportsTheCustomersOfACsvFile()
		{
			string file = Path.GetTempFileName();
			// A header plus two customers, each giving three columns.
			File.WriteAllText(file, "CustomerID,CompanyName,Country\nNEW01,First Import,Norway\nNEW02,Second Import,Sweden\n");
			using (frmFileImportWizard form = new frmFileImportWizard())
			{
				form.Show();
				Button import = Find<Button>(form, "btnImport");
				import.PerformClick();
				// Importing before a file is loaded is refused.
				Assert.Equal("Open a file to import first", StatusText(form));
				form.LoadFile(file);
				Assert.Equal("2 customers to import", StatusText(form));
				import.PerformClick();
				// Waits up to 200 rounds of 50 ms, about ten seconds, until the status reports the
				// import done. Each round pumps messages so that work posted to the UI thread
				// runs.
				for (int wait = 0; wait < 200 && !StatusText(form).EndsWith("imported"); wait++)
				{
					Application.DoEvents();
					Thread.Sleep(50);
				}
				Assert.Equal("2 of 2 customers imported", StatusText(form));
				// The last row of the file reached the database.
				Assert.Equal("Sweden", Execute("SELECT Country FROM Customers WHERE CustomerID = 'NEW02'"));
			}
		}
	}
}
