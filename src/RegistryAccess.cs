using System;
using Microsoft.Win32;

namespace Northwind
{
	/// <summary>
	/// Writes the program's values under HKEY_CURRENT_USER\Software\Northwind Traders\Northwind Orders.
	/// </summary>
	public class RegistryAccess
	{
		private const string KeyName = @"Software\Northwind Traders\Northwind Orders";

		public void WriteRegistryValue(string name, object value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
			{
				key.SetValue(name, value);
			}
		}
	}
}
