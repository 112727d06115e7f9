/*
 * Loads and saves Northwind tables through ADO.NET's provider-neutral classes, so the same code
 * runs on whatever provider the config names. Each public Retrieve method builds a SELECT and
 * passes it to Fill, which opens a fresh connection, fills one table of a DataSet and closes it.
 * Each Update method hands the changed rows of one table to Update, which has a command builder
 * derive INSERT, UPDATE and DELETE from the matching SELECT constant. The only shared state is the
 * factory and connection string read once per instance, so every call stands alone with its own
 * connection.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Northwind.NorthwindBusinessLogicLayer
{
	/// <summary>
	/// Reads and writes the Northwind database through the provider and the connection string named
	/// "Northwind" in the config file.
	/// </summary>
	public class NorthwindBusinessLogicLayer
	{
		#region Declarations
		/// <summary>
		/// These SELECTs serve both for reading and as the base the command builder works from, so
		/// each keeps the table's key column (for Order Details both OrderID and ProductID) in its
		/// column list.
		/// </summary>
		private const string CustomersSelect = "SELECT CustomerID, CompanyName, ContactName, City, Region, Country, Phone FROM Customers";
		private const string EmployeesSelect = "SELECT EmployeeID, LastName, FirstName, Title FROM Employees";
		private const string OrdersSelect = "SELECT OrderID, CustomerID, EmployeeID, OrderDate FROM Orders";
		/// <summary>
		/// The table name is quoted because it contains a space.
		/// </summary>
		private const string OrderDetailsSelect = "SELECT OrderID, ProductID, UnitPrice, Quantity, Discount FROM \"Order Details\"";
		private const string ProductsSelect = "SELECT ProductID, ProductName, UnitPrice, UnitsInStock, Discontinued FROM Products";
		/// <summary>
		/// Unchanged rows are left out, so only rows with pending edits are sent.
		/// </summary>
		private const DataViewRowState AllChanges = DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted;

		private DbProviderFactory _factory;
		private string _connectionString;
		#endregion

		/// <summary>
		/// The config file needs a connection string entry named "Northwind"; its ProviderName
		/// picks the factory that makes every connection, adapter and command builder below.
		/// </summary>
		public NorthwindBusinessLogicLayer()
		{
			ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["Northwind"];
			_factory = DbProviderFactories.GetFactory(settings.ProviderName);
			_connectionString = settings.ConnectionString;
		}

		#region Retrieve Methods
		public dsCustomers RetrieveCustomer(string ID)
		{
			dsCustomers ds = new dsCustomers();
			Fill(ds, "Customers", CustomersSelect + " WHERE CustomerID = @CustomerID", "@CustomerID", ID);
			return ds;
		}

		public int RetrieveCustomerCount()
		{
			// Convert.ToInt32 is used rather than a cast because the boxed type of COUNT(*) varies
			// by provider.
			return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM Customers"));
		}

		public string[] RetrieveCustomerCountryList()
		{
			return RetrieveCustomerValues("Country");
		}

		public DataSet RetrieveCustomerList()
		{
			DataSet ds = new DataSet();
			// The quoted aliases fix the DataTable's column names as exactly CustomerID and
			// CompanyName, whatever case the provider would give them.
			Fill(ds, "Customers", "SELECT CustomerID AS \"CustomerID\", CompanyName AS \"CompanyName\" FROM Customers ORDER BY CompanyName");
			return ds;
		}

		public string[] RetrieveCustomerRegionList()
		{
			return RetrieveCustomerValues("Region");
		}

		public dsCustomers RetrieveCustomers()
		{
			dsCustomers ds = new dsCustomers();
			Fill(ds, "Customers", CustomersSelect + " ORDER BY CompanyName");
			return ds;
		}

		public dsEmployees RetrieveEmployees()
		{
			dsEmployees ds = new dsEmployees();
			Fill(ds, "Employees", EmployeesSelect + " ORDER BY EmployeeID");
			return ds;
		}

		public int RetrieveOrderCount()
		{
			return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM Orders"));
		}

		public dsOrders RetrieveOrders(int EmployeeID, string CustomerID)
		{
			dsOrders ds = new dsOrders();
			// Both filters must match; the parameters go as name and value pairs, giving
			// @EmployeeID and @CustomerID.
			Fill(ds, "Orders", OrdersSelect + " WHERE EmployeeID = @EmployeeID AND CustomerID = @CustomerID ORDER BY OrderID",
				"@EmployeeID", EmployeeID, "@CustomerID", CustomerID);
			return ds;
		}

		public dsOrdersOrderDetails RetrieveOrdersOrderDetails()
		{
			dsOrdersOrderDetails ds = new dsOrdersOrderDetails();
			Fill(ds, "Orders", OrdersSelect + " ORDER BY OrderID");
			Fill(ds, "Order Details", OrderDetailsSelect + " ORDER BY OrderID, ProductID");
			return ds;
		}

		public dsProducts RetrieveProducts()
		{
			dsProducts ds = new dsProducts();
			Fill(ds, "Products", ProductsSelect + " ORDER BY ProductID");
			return ds;
		}

		public dsRegionTerritoryEmployeeCustomer RetrieveRegionTerritoryEmployeeCustomer()
		{
			dsRegionTerritoryEmployeeCustomer ds = new dsRegionTerritoryEmployeeCustomer();
			Fill(ds, "Region", "SELECT RegionID, RegionDescription FROM Region ORDER BY RegionDescription");
			Fill(ds, "Territories", "SELECT TerritoryID, TerritoryDescription, RegionID FROM Territories ORDER BY TerritoryDescription");
			// The inner join gives one row per employee and territory pair, so an employee with
			// three territories appears three times and one with none not at all.
			Fill(ds, "Employees", "SELECT e.EmployeeID, e.LastName, e.FirstName, et.TerritoryID FROM Employees e " +
				"JOIN EmployeeTerritories et ON et.EmployeeID = e.EmployeeID ORDER BY e.LastName, e.FirstName");
			// The customers whose orders the employee took
			Fill(ds, "Customers", "SELECT DISTINCT c.CustomerID, c.CompanyName, o.EmployeeID FROM Customers c " +
				"JOIN Orders o ON o.CustomerID = c.CustomerID ORDER BY c.CompanyName");
			return ds;
		}
		#endregion

		#region Update Methods
		public void UpdateCustomers(dsCustomers custs)
		{
			// The whole customer table is checked, but only added, modified and deleted rows reach
			// the database.
			Update(custs.Customers, CustomersSelect, AllChanges);
		}

		public void UpdateEmployees(dsEmployees emps)
		{
			Update(emps.Employees, EmployeesSelect, AllChanges);
		}

		public void UpdateOrdersOrderDetails(dsOrdersOrderDetails orders)
		{
			// Orders are written before their details, and details are deleted before their orders.
			Update(orders.Orders, OrdersSelect, DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
			// For example, deleting an order and its two details removes the details in this pass
			// and the order in the next; a new order with two new details is inserted in the pass
			// before this one.
			Update(orders.Order_Details, OrderDetailsSelect, AllChanges);
			Update(orders.Orders, OrdersSelect, DataViewRowState.Deleted);
		}

		public void UpdateProducts(dsProducts Products)
		{
			Update(Products.Products, ProductsSelect, AllChanges);
		}
		#endregion

		#region Data Access
		/// <summary>
		/// The connection is returned open and the caller owns it; every caller here disposes it
		/// with using.
		/// </summary>
		private DbConnection OpenConnection()
		{
			DbConnection connection = _factory.CreateConnection();
			connection.ConnectionString = _connectionString;
			connection.Open();
			return connection;
		}

		// Parameters come as pairs of name and value.
		private DbCommand CreateCommand(DbConnection connection, string sql, object[] parameters)
		{
			DbCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < parameters.Length; i += 2)
			{
				DbParameter parameter = command.CreateParameter();
				parameter.ParameterName = (string)parameters[i];
				// A null value is sent as DBNull.Value so the database gets SQL NULL; for example
				// ("@EmployeeID", 5, "@CustomerID", null) makes @EmployeeID = 5 and @CustomerID =
				// NULL.
				parameter.Value = parameters[i + 1] == null ? DBNull.Value : parameters[i + 1];
				command.Parameters.Add(parameter);
			}
			return command;
		}

		private void Fill(DataSet ds, string tableName, string sql, params object[] parameters)
		{
			using (DbConnection connection = OpenConnection())
			using (DbDataAdapter adapter = _factory.CreateDataAdapter())
			{
				adapter.SelectCommand = CreateCommand(connection, sql, parameters);
				// The adapter finds the connection already open and leaves it that way; the using
				// block closes it afterwards.
				adapter.Fill(ds, tableName);
			}
		}

		private object ExecuteScalar(string sql)
		{
			using (DbConnection connection = OpenConnection())
			{
				// ExecuteScalar returns the first column of the first row, which for the COUNT
				// queries is the only value.
				return CreateCommand(connection, sql, new object[0]).ExecuteScalar();
			}
		}

		// The distinct, non-empty values of a Customers column, sorted
		private string[] RetrieveCustomerValues(string column)
		{
			DataSet ds = new DataSet();
			// Rows where the column is NULL are dropped too, since NULL <> '' is not true in SQL,
			// which makes the string cast below hold; e.g. countries UK, UK, Germany give
			// ["Germany", "UK"].
			Fill(ds, "Values", "SELECT DISTINCT " + column + " FROM Customers WHERE " + column + " <> '' ORDER BY " + column);
			string[] values = new string[ds.Tables[0].Rows.Count];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = (string)ds.Tables[0].Rows[i][0];
			}
			return values;
		}

		// Writes the rows of the table in the given states; the command builder makes the INSERT,
		// UPDATE and DELETE commands from the SELECT.
		private void Update(DataTable table, string selectSql, DataViewRowState states)
		{
			// Select with a state filter is the way to reach Deleted rows; it returns them along
			// with the others.
			DataRow[] rows = table.Select(null, null, states);
			if (rows.Length == 0)
			{
				// With no changes in the chosen states, no connection is opened.
				return;
			}
			using (DbConnection connection = OpenConnection())
			using (DbDataAdapter adapter = _factory.CreateDataAdapter())
			using (DbCommandBuilder builder = _factory.CreateCommandBuilder())
			{
				adapter.SelectCommand = CreateCommand(connection, selectSql, new object[0]);
				builder.DataAdapter = adapter;
				// Passing only the selected rows limits the write to those states; the adapter
				// accepts each row's changes once it is written.
				adapter.Update(rows);
			}
		}
		#endregion
	}
}
