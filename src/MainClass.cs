/*
 * Starts the client application and handles its shutdown and its unhandled UI exceptions. When the
 * offline block reports the machine online, it starts the auto-updater, then hooks the exit and
 * UI-thread exception handlers and runs the main form. The static updater field is shared between
 * startup and the exit handler. Exceptions are published through the exception manager and then
 * shown to the user.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.SmartClient.Offline;
using Microsoft.ApplicationBlocks.ExceptionManagement;
  
namespace Northwind  
{ 
  // Contains methods used for the duration of the Client Application 
  public class MainClass  
  { 
    /// <summary>
    /// Stays null when startup happens offline, which is why the exit handler checks it.
    /// </summary>
    private static AutoUpdate _autoUpdate = null; 
   
    // Application entry point (Main) 
    [STAThread]
    public static void Main()  
    { 
      try 
      { 
        if (Offline.IsOnline) 
        { 
          // Initialize AutoUpdate             
          _autoUpdate = new AutoUpdate(); 
          _autoUpdate.InitializeAutoUpdate(); 
        } 
                 
        // Attach our ExceptionManager Publishing to the ApplicationExit and the 
        // ThreadException events.             
        Application.ApplicationExit += new System.EventHandler(Application_ApplicationExit); 
        // Both handlers are attached before Application.Run because Run blocks until the main form
        // closes.
        Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(MainUIThreadExceptionHandler); 
 
        // Start the application by loading the Main form         
        Application.Run(new NorthwindMDIMain()); 
      } 
      catch(Exception ex) 
      {        
        // Reached by failures in updater startup or in Run itself, not by exceptions from UI event
        // handlers, which go to the ThreadException handler.
        MessageBox.Show(ex.ToString()); 
      } 
    } 

    // Shutdown AutoUpdate and Offline Application Block
    public static void Application_ApplicationExit(object sender, System.EventArgs e) 
    { 
      if (_autoUpdate != null) 
      { 
        _autoUpdate.StopUpdater(); 
      }         
      Offline.Stop(); 
    } 
 
    // Publish any exceptions returned and show friendly message to user 
    public static void MainUIThreadExceptionHandler(Exception e)  
    { 
      // Wraps the exception with a null sender so callers outside the event get the same
      // publish-and-display path.
      MainUIThreadExceptionHandler(null, new System.Threading.ThreadExceptionEventArgs(e)); 
    }

    // An event handler that will catch all unhandled exceptions from the User Interface Thread 
    public static void MainUIThreadExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs t)  
    {
      // Publish any exceptions from the UI Thread 
      ExceptionManager.Publish(t.Exception); 
 
      // Display the exception to the user 
      MessageBox.Show("Northwind Orders has encountered the following  problem:" + "\r\r" + t.Exception.Message + "\r\r" + "Please contact your administrator or the Northwind Help desk at " + "\r\r" + "1-800-555-0199." + "\r\r" + "We apologize for the inconvenience.", "Northwind Orders Encountered a Problem", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification); 
    } 
 
    public static void WriteInstalledVersion() 
    { 
      // Write current version number to the registry     
      RegistryAccess regAccess = new RegistryAccess(); 
      // The version is written as a dotted string such as 1.0.0.0.
      regAccess.WriteRegistryValue("Installed Version", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()); 
    }     
  } 
} 
