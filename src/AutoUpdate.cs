using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Northwind
{
	/// <summary>
	/// Checks the folder named by appSettings "UpdateLocation", which stands in for the update server,
	/// every minute and copies a newer version of the program over its own folder. The new version
	/// runs at the next start.
	/// </summary>
	public class AutoUpdate
	{
		private Thread _updateThread = null;
		private ManualResetEvent _stopEvent = new ManualResetEvent(false);
		private string _updateLocation = ConfigurationSettings.AppSettings["UpdateLocation"];

		public void InitializeAutoUpdate()
		{
			MainClass.WriteInstalledVersion();
			if (_updateLocation != null && _updateLocation.Length > 0)
			{
				_updateThread = new Thread(new ThreadStart(CheckForUpdates));
				_updateThread.IsBackground = true;
				_updateThread.Start();
			}
		}

		public void StopUpdater()
		{
			_stopEvent.Set();
		}

		private void CheckForUpdates()
		{
			string programFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			do
			{
				try
				{
					if (ApplyUpdate(_updateLocation, programFolder))
					{
						return;
					}
				}
				catch (Exception ex)
				{
					Microsoft.ApplicationBlocks.ExceptionManagement.ExceptionManager.Publish(ex);
				}
			}
			while (!_stopEvent.WaitOne(60000, false));
		}

		/// <summary>
		/// Copies the files of updateFolder over programFolder when updateFolder holds a Northwind.exe
		/// of a higher version than the running one; returns whether it did.
		/// </summary>
		internal bool ApplyUpdate(string updateFolder, string programFolder)
		{
			string newProgram = Path.Combine(updateFolder, "Northwind.exe");
			if (!File.Exists(newProgram) ||
				AssemblyName.GetAssemblyName(newProgram).Version <= Assembly.GetExecutingAssembly().GetName().Version)
			{
				return false;
			}
			foreach (string file in Directory.GetFiles(updateFolder))
			{
				// Delete before copying, so that the running program keeps the file it has loaded.
				string target = Path.Combine(programFolder, Path.GetFileName(file));
				File.Delete(target);
				File.Copy(file, target);
			}
			return true;
		}
	}
}
