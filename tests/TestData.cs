using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;

namespace Northwind.Tests
{
	/// <summary>
	/// The rows every test starts from, written straight to the database the program's config names,
	/// and the means to look at the database and the forms afterwards.
	/// </summary>
	public abstract class TestData
	{
		private const string Rows = @"
TRUNCATE Customers, Employees, Orders, ""Order Details"", Products, Region, Territories, EmployeeTerritories;
INSERT INTO Customers VALUES ('ALFKI', 'Alfreds Futterkiste', 'Maria Anders', 'Berlin', NULL, 'Germany', '030-0074321'),
	('LAZYK', 'Lazy K Kountry Store', 'John Steel', 'Walla Walla', 'WA', 'USA', '(509) 555-7969'),
	('OLDWO', 'Old World Delicatessen', 'Rene Phillips', 'Anchorage', 'AK', 'USA', '(907) 555-7584');
INSERT INTO Employees VALUES (1, 'Davolio', 'Nancy', 'Sales Representative'), (2, 'Fuller', 'Andrew', 'Vice President');
INSERT INTO Products VALUES (1, 'Chai', 18, 39, false), (2, 'Chang', 19, 17, false);
INSERT INTO Orders VALUES (10248, 'ALFKI', 1, '2026-07-04'), (10249, 'LAZYK', 2, '2026-07-05'), (10250, 'ALFKI', 1, '2026-07-08');
INSERT INTO ""Order Details"" VALUES (10248, 1, 14, 12, 0), (10248, 2, 9.8, 10, 0), (10249, 2, 19, 5, 0.05), (10250, 1, 16.8, 6, 0);
INSERT INTO Region VALUES (1, 'Eastern'), (2, 'Western');
INSERT INTO Territories VALUES ('01581', 'Westboro', 1), ('98004', 'Bellevue', 2);
INSERT INTO EmployeeTerritories VALUES (1, '01581'), (2, '98004');";

		static TestData()
		{
			// The offline cache is kept beside the entry assembly, which xunit's test domain lacks:
			// running this assembly's empty Main makes it the entry assembly.
			if (Assembly.GetEntryAssembly() == null)
			{
				AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestData).Assembly.Location);
			}
		}

		protected TestData()
		{
			Execute(Rows);
		}

		public static void Main()
		{
		}

		protected static object Execute(string sql, params object[] values)
		{
			using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Northwind"].ConnectionString))
			using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
			{
				for (int i = 0; i < values.Length; i++)
				{
					command.Parameters.AddWithValue("p" + i, values[i]);
				}
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		internal static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		internal static string StatusText(Form form)
		{
			return Find<StatusBar>(form, "sbStatus").Panels[0].Text;
		}

		// The File menu item of a form with the given text
		internal static MenuItem FileMenu(Form form, string text)
		{
			foreach (MenuItem item in form.Menu.MenuItems[0].MenuItems)
			{
				if (item.Text == text)
				{
					return item;
				}
			}
			throw new ArgumentException(text);
		}
	}
}
