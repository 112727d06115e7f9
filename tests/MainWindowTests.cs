/*
 * Drives the main window, dashboard, About box and auto-update, and checks their visible effects
 * in menus, controls, the registry and files. The Beauty Tips test runs in a second application
 * domain with an edited copy of the test config. It reads the menu back through a
 * MarshalByRefObject proxy. The other tests share process-wide state: the window bounds one window
 * leaves on close for the next, the Offline connection state, and the current user's registry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.SmartClient.Offline;
using Microsoft.Win32;
using Xunit;

namespace Northwind.Tests
{
	public class MainWindowTests : TestData
	{
		[Fact]
		public void BeautyTipsMenuFollowsTheConfigSection()
		{
			// A config read once stays cached, so the changed one is read in a domain of its own.
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = Path.GetTempFileName();
			// The copy renames the Arrays tip and hides Common Dialogs. The expected list below
			// reflects both edits and keeps the config's order.
			File.WriteAllText(setup.ConfigurationFile, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
				.Replace("Text=\"Arrays\"", "Text=\"Array Tricks\"")
				.Replace("Text=\"Common Dialogs\" Visible=\"true\"", "Text=\"Common Dialogs\" Visible=\"false\""));
			AppDomain domain = AppDomain.CreateDomain("Changed config", null, setup);
			try
			{
				// CreateInstanceAndUnwrap builds the reader inside the new domain and returns a
				// proxy, so Read runs against the changed config.
				BeautyTipsReader reader = (BeautyTipsReader)domain.CreateInstanceAndUnwrap(typeof(BeautyTipsReader).Assembly.FullName, typeof(BeautyTipsReader).FullName);
				Assert.Equal(new string[] {"Beautiful Form True", "Common Dialogs False", "Even More Controls True", "Array Tricks True"}, reader.Read());
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		// Applies the config section to a new main window as its Load does, and reads back the Beauty Tips menu.
		public class BeautyTipsReader : MarshalByRefObject
		{
			public string[] Read()
			{
				using (NorthwindMDIMain main = new NorthwindMDIMain())
				{
					// ProcessCustomSection is private, so it is invoked by reflection without
					// showing the form.
					typeof(NorthwindMDIMain).GetMethod("ProcessCustomSection", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
					// Beauty Tips is taken as the eighth item under the first top-level menu, so
					// reordering that menu breaks this test.
					Menu beautyTips = main.Menu.MenuItems[0].MenuItems[7];
					string[] tips = new string[beautyTips.MenuItems.Count];
					for (int i = 0; i < tips.Length; i++)
					{
						// Each entry is the menu text followed by its visibility, for example
						// "Array Tricks True".
						tips[i] = beautyTips.MenuItems[i].Text + " " + beautyTips.MenuItems[i].Visible;
					}
					return tips;
				}
			}
		}

		[Fact]
		public void WindowSizeAndPlaceAreRestoredAtTheNextStart()
		{
			NorthwindMDIMain main = new NorthwindMDIMain();
			main.Show();
			main.Bounds = new Rectangle(40, 30, 640, 480);
			// Closing must store these bounds so that the next window opens with the same
			// rectangle.
			main.Close();
			using (NorthwindMDIMain next = new NorthwindMDIMain())
			{
				next.Show();
				Assert.Equal(new Rectangle(40, 30, 640, 480), next.Bounds);
			}
		}

		[Fact]
		public void DashboardShowsTheCountsAndSwitchesTheConnectionState()
		{
			using (frmDashBoard dashBoard = new frmDashBoard())
			{
				dashBoard.Show();
				Assert.Equal("3", Find<TextBox>(dashBoard, "tbOrderCount").Text);
				Assert.Equal("2", Find<TextBox>(dashBoard, "tbCountryCount").Text);
				ComboBox onlineStatus = Find<ComboBox>(dashBoard, "cboOnlineStatus");
				Assert.Equal("Online", onlineStatus.Text);
				// Setting the combo to Offline must switch the shared state. Going online from
				// outside must set the combo back, so the dashboard follows the state both ways.
				onlineStatus.Text = "Offline";
				Assert.False(Offline.IsOnline);
				Offline.GoOnline();
				Assert.Equal("Online", onlineStatus.Text);
			}
			// Stopping here leaves no offline state for the next test.
			Offline.Stop();
		}

		[Fact]
		public void AboutShowsTheAssemblyAttributes()
		{
			using (frmAbout about = new frmAbout())
			{
				about.Show();
				Assert.Equal("About Northwind Orders", about.Text);
				Assert.Equal("Northwind Traders", Find<Label>(about, "lblCompany").Text);
				Assert.Equal("Version 1.0.0.0", Find<Label>(about, "lblVersion").Text);
			}
		}

		[Fact]
		public void AutoUpdateWritesTheInstalledVersion()
		{
			const string keyName = @"Software\Northwind Traders\Northwind Orders";
			// DeleteValue with false does not throw when the value is absent, so any value read
			// below was written by InitializeAutoUpdate.
			Registry.CurrentUser.CreateSubKey(keyName).DeleteValue("Installed Version", false);
			new AutoUpdate().InitializeAutoUpdate();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyName))
			{
				Assert.Equal("1.0.0.0", key.GetValue("Installed Version"));
			}
		}

		[Fact]
		public void AutoUpdateTakesUpOnlyAHigherVersion()
		{
			string update = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			string program = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			File.WriteAllText(Path.Combine(update, "notes.txt"), "new");
			// An update with the same version as the running program is refused, and none of its
			// files are copied.
			WriteProgram(update, new Version(1, 0));
			Assert.False(new AutoUpdate().ApplyUpdate(update, program));
			Assert.False(File.Exists(Path.Combine(program, "notes.txt")));
			WriteProgram(update, new Version(1, 1));
			Assert.True(new AutoUpdate().ApplyUpdate(update, program));
			Assert.Equal("new", File.ReadAllText(Path.Combine(program, "notes.txt")));
			// A higher version copies the whole update folder, the program file included.
			Assert.Equal(new Version(1, 1, 0, 0), AssemblyName.GetAssemblyName(Path.Combine(program, "Northwind.exe")).Version);
		}

		// An empty Northwind.exe of the given version
		private static void WriteProgram(string folder, Version version)
		{
			AssemblyName name = new AssemblyName("Northwind");
			name.Version = version;
			// Saving a dynamic assembly with no types writes an exe holding only a manifest, which
			// is enough for GetAssemblyName to read the version.
			System.Reflection.Emit.AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(name, System.Reflection.Emit.AssemblyBuilderAccess.Save, folder);
			builder.DefineDynamicModule("Northwind.exe", "Northwind.exe");
			builder.Save("Northwind.exe");
		}
	}
}
