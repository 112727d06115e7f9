/*
 * Checks the business-logic facade against a small fixed data set. It covers reads of customers,
 * orders, employees, products and regions, and writes of added, changed and deleted rows, which
 * are checked with direct SQL. It also covers the offline cache. xUnit creates a new class
 * instance per test, so each test gets a fresh facade from the constructor. The offline tests
 * share process-wide state: the Offline connection state and a cache file beside the entry
 * assembly. They reset both first and always return to online in a finally block.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.ApplicationBlocks.SmartClient.Offline;
using Northwind.NorthwindBusinessLogicLayer;
using Xunit;

namespace Northwind.Tests
{
	public class FacadeTests : TestData
	{
		private NorthwindBusinessLogicFacade facade;

		public FacadeTests()
		{
			facade = new NorthwindBusinessLogicFacade();
		}

		[Fact]
		public void RetrievesCustomersAndTheirCounts()
		{
			Assert.Equal("Lazy K Kountry Store", facade.RetrieveCustomer("LAZYK").Customers[0].CompanyName);
			// An ID ending in a single quote must give an empty table rather than an error.
			Assert.Equal(0, facade.RetrieveCustomer("NONE'").Customers.Count);
			Assert.Equal(3, facade.RetrieveCustomers().Customers.Count);
			DataTable list = facade.RetrieveCustomerList().Tables[0];
			Assert.Equal("ALFKI", list.Rows[0]["CustomerID"]);
			Assert.Equal("Alfreds Futterkiste", list.Rows[0]["CompanyName"]);
			Assert.Equal(3, facade.RetrieveCustomerCount());
			// Three customers give two countries, so each country is listed once, in the order
			// asserted here.
			Assert.Equal(new string[] {"Germany", "USA"}, facade.RetrieveCustomerCountryList().Cast<string>());
			// Alfreds has no region, which leaves it out
			Assert.Equal(new string[] {"AK", "WA"}, facade.RetrieveCustomerRegionList().Cast<string>());
		}

		[Fact]
		public void RetrievesOrdersWithTheirDetails()
		{
			Assert.Equal(3, facade.RetrieveOrderCount());
			dsOrdersOrderDetails orders = facade.RetrieveOrdersOrderDetails();
			Assert.Equal(4, orders.Order_Details.Count);
			// Order 10248 owns two of the four detail rows, reached through the dataset's
			// parent-child relation.
			Assert.Equal(2, orders.Orders.FindByOrderID(10248).GetOrder_DetailsRows().Length);
			// Orders are filtered on both the employee and the customer. ALFKI's orders for
			// employee 1 are expected in ascending ID order, and employee 2 has none.
			dsOrders employeeOrders = facade.RetrieveOrders(1, "ALFKI");
			Assert.Equal(new int[] {10248, 10250}, new int[] {employeeOrders.Orders[0].OrderID, employeeOrders.Orders[1].OrderID});
			Assert.Equal(0, facade.RetrieveOrders(2, "ALFKI").Orders.Count);
		}

		[Fact]
		public void RetrievesEmployeesProductsAndRegions()
		{
			Assert.Equal("Fuller", facade.RetrieveEmployees().Employees.FindByEmployeeID(2).LastName);
			Assert.Equal(19m, facade.RetrieveProducts().Products.FindByProductID(2).UnitPrice);
			dsRegionTerritoryEmployeeCustomer regions = facade.RetrieveRegionTerritoryEmployeeCustomer();
			Assert.Equal(2, regions.Region.Count);
			Assert.Equal("Bellevue", regions.Territories[0].TerritoryDescription);
			Assert.Equal("98004", regions.Employees[1].TerritoryID);
			// Andrew Fuller took Lazy K's order
			Assert.Equal(2, regions.Customers.Count);
			Assert.Equal(2, regions.Customers[1].EmployeeID);
		}

		[Fact]
		public void UpdateCustomersWritesAddedChangedAndDeletedRows()
		{
			dsCustomers customers = facade.RetrieveCustomers();
			customers.Customers.FindByCustomerID("LAZYK").City = "Seattle";
			customers.Customers.FindByCustomerID("OLDWO").Delete();
			dsCustomers.CustomersRow added = customers.Customers.NewCustomersRow();
			added.CustomerID = "NEWCO";
			added.CompanyName = "New Company";
			customers.Customers.AddCustomersRow(added);
			// A single UpdateCustomers call must apply the change, the delete and the insert. The
			// checks below read the database directly, not through the facade.
			facade.UpdateCustomers(customers);
			Assert.Equal("Seattle", Execute("SELECT City FROM Customers WHERE CustomerID = 'LAZYK'"));
			// COUNT(*) comes back as a long, so the expected value is 0L.
			Assert.Equal(0L, Execute("SELECT COUNT(*) FROM Customers WHERE CustomerID = 'OLDWO'"));
			Assert.Equal("New Company", Execute("SELECT CompanyName FROM Customers WHERE CustomerID = 'NEWCO'"));
		}

		[Fact]
		public void UpdateOrdersOrderDetailsWritesOrdersBeforeDetailsAndDeletesDetailsFirst()
		{
			dsOrdersOrderDetails orders = facade.RetrieveOrdersOrderDetails();
			// Deleting the order deletes its details with it.
			orders.Orders.FindByOrderID(10248).Delete();
			dsOrdersOrderDetails.OrdersRow order = orders.Orders.AddOrdersRow(10300, "LAZYK", 2, new DateTime(2026, 8, 1));
			// The new detail row is attached to an order added in this same dataset, so the order
			// must reach the database before its detail can.
			orders.Order_Details.AddOrder_DetailsRow(order, 1, 18m, 3, 0f);
			orders.Order_Details.FindByOrderIDProductID(10250, 1).Quantity = 7;
			facade.UpdateOrdersOrderDetails(orders);
			Assert.Equal(0L, Execute("SELECT COUNT(*) FROM Orders WHERE OrderID = 10248"));
			// Quantity comes back as a short, and the table name is quoted because it contains a
			// space.
			Assert.Equal((short)3, Execute("SELECT Quantity FROM \"Order Details\" WHERE OrderID = 10300"));
			Assert.Equal((short)7, Execute("SELECT Quantity FROM \"Order Details\" WHERE OrderID = 10250"));
		}

		[Fact]
		public void OfflineAnswersFromTheCacheWithTheOnlineValues()
		{
			// Stopping and deleting the cache file clears what earlier tests left, so
			// IsCacheAvailable starts false.
			Offline.Stop();
			DeleteCacheFile();
			Assert.False(facade.IsCacheAvailable());
			facade.RefreshCache();
			// RefreshCache fills the cache without blocking. Polling up to 100 times at 100 ms
			// gives it about ten seconds before going offline.
			for (int wait = 0; wait < 100 && !facade.IsCacheAvailable(); wait++)
			{
				Thread.Sleep(100);
			}
			Offline.GoOffline();
			try
			{
				// A facade created after going offline must answer every query from the cached
				// copy of the online data.
				NorthwindBusinessLogicFacade offline = new NorthwindBusinessLogicFacade();
				Assert.Equal("Old World Delicatessen", offline.RetrieveCustomer("OLDWO").Customers[0].CompanyName);
				Assert.Equal(3, offline.RetrieveCustomerCount());
				Assert.Equal(3, offline.RetrieveOrderCount());
				Assert.Equal(2, offline.RetrieveCustomerCountryList().Count);
				Assert.Equal(2, offline.RetrieveEmployees().Employees.Count);
				Assert.Equal(2, offline.RetrieveRegionTerritoryEmployeeCustomer().Territories.Count);
			}
			finally
			{
				Offline.GoOnline();
			}
		}

		[Fact]
		public void DisposingSavesWhatWasReadOnlineForOfflineUse()
		{
			DeleteCacheFile();
			// Reading online fills this facade's cache, and Dispose writes it to the file that the
			// offline facade then reads.
			facade.RetrieveCustomers();
			facade.Dispose();
			Offline.GoOffline();
			try
			{
				Assert.Equal(3, new NorthwindBusinessLogicFacade().RetrieveCustomers().Customers.Count);
			}
			finally
			{
				Offline.GoOnline();
			}
		}

		// Facades left to the finalizer save their caches too, so they are finalized before the file goes.
		private static void DeleteCacheFile()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			File.Delete(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "OfflineCache.bin"));
		}
	}
}
