/*
 * Gives the forms one entry point for data, choosing between the business layer and a local cache
 * depending on whether the offline block reports the machine online. Online reads go to a new
 * business layer instance and usually store their result in the cache under a fixed key. Offline
 * reads return what the cache holds under that key. The nested cache loads its table from a file
 * when it is constructed, marks itself dirty on every change, and writes the table back on
 * CommitCache or Dispose. RefreshCache fills every key on a background thread and then commits, so
 * offline use depends on an earlier online refresh.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.ApplicationBlocks.SmartClient.Offline;
using Northwind.NorthwindBusinessLogicLayer;
  
 
namespace Northwind  
{    
  public class NorthwindBusinessLogicFacade : IDisposable 
  { 
    #region Declarations     
    /// <summary>
    /// Created with the facade, so the saved cache file is read once per facade instance.
    /// </summary>
    Cache _cache = new Cache(); 

    private bool isDisposed = false;       
    #endregion 
 
    #region Constructor and Destructor 

    public NorthwindBusinessLogicFacade() 
    { 
    } 
 
    /// <summary>
    /// Runs only if Dispose was never called, because Dispose suppresses finalization.
    /// </summary>
    ~NorthwindBusinessLogicFacade() 
    { 
      Dispose(); 
    } 
    #endregion 
 
    #region Retrieve Methods 

    /// <summary>
    /// true if the cache is available otherwise false;
    /// </summary>
    public bool IsCacheAvailable() 
    { 
      // Checks for the cache file on disk, not for entries in the in-memory table.
      return _cache.IsCacheAvailable; 
    }          

    public dsCustomers RetrieveCustomer(string ID) 
    {
      dsCustomers CustomerData = null; 
              
      if (Offline.IsOnline)
      {        
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor        
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        // The online result is not cached here, while the offline branch reads the dataset that
        // RetrieveCustomers stored.
        CustomerData = cnBl.RetrieveCustomer(ID); 
      } 
      else 
      { 
        CustomerData = new dsCustomers(); 
        // Doubles single quotes for the filter expression, so an ID of O'Neil becomes
        // CustomerID='O''Neil'.
        dsCustomers.CustomersRow[] rows = (dsCustomers.CustomersRow[])((dsCustomers)_cache["dsCustomers"]).Tables[0].Select("CustomerID='" + (ID == null ? ID : ID.Replace("'", "''")) + "'"); 
        // Copies only the first match into a fresh dataset, so the cached table is left untouched;
        // at least one row must match the ID.
        CustomerData.Tables[0].ImportRow(rows[0]);       
      } 
      return(CustomerData); 
    } 
 
    public int RetrieveCustomerCount() 
    { 
      if (Offline.IsOnline) 
      { 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        return (cnBl.RetrieveCustomerCount()); 
      } 
      else 
      { 
        DataSet ds = (DataSet)_cache["CustomerList"]; 
        // The offline count is the row count of the first table in the cached customer list, as of
        // its last online fetch.
        return(ds.Tables[0].Rows.Count); 
      }       
    } 
 
    public StringCollection RetrieveCustomerCountryList() 
    { 
      StringCollection sc = null; 
              
      if (Offline.IsOnline)
      { 
        sc = new StringCollection(); 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer();     
        sc.AddRange(cnBl.RetrieveCustomerCountryList()); 
        // Stored directly in the cache, so the collection must survive binary serialization when
        // the cache is committed.
        _cache.Add("CustomerCountryList", sc); 
      } 
      else 
      { 
        sc = (StringCollection)_cache["CustomerCountryList"]; 
      }               
      return(sc);       
    } 

    public DataSet RetrieveCustomerList() 
    { 
      DataSet ds = null; 
              
      if (Offline.IsOnline)
      {
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        ds = cnBl.RetrieveCustomerList();        
        _cache.Add("CustomerList", ds); 
      } 
      else 
      { 
        ds = (DataSet)_cache["CustomerList"]; 
      } 
              
      return(ds);      
    } 
 
    public StringCollection RetrieveCustomerRegionList() 
    { 
      // Although the collection is created up front, the offline branch replaces it with the
      // cached object, which is null if the key was never stored.
      StringCollection sc = new StringCollection(); 
              
      if (Offline.IsOnline)
      { 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        sc.AddRange(cnBl.RetrieveCustomerRegionList()); 
        _cache.Add("CustomerRegionList", sc); 
      } 
      else 
      { 
        sc = (StringCollection)_cache["CustomerRegionList"]; 
      } 
           
      return(sc);      
    } 
 
    public dsCustomers RetrieveCustomers() 
    { 
      dsCustomers CustomersData = null; 
              
      if (Offline.IsOnline)
      { 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        CustomersData = cnBl.RetrieveCustomers(); 
        _cache.Add("dsCustomers", CustomersData); 
      } 
      else 
      { 
        CustomersData = (dsCustomers)_cache["dsCustomers"]; 
      } 
 
      return(CustomersData);       
    } 

    public dsEmployees RetrieveEmployees() 
    { 
      dsEmployees EmployeesData = null; 
              
      if (Offline.IsOnline)
      { 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        EmployeesData = cnBl.RetrieveEmployees(); 
        _cache.Add("dsEmployees", EmployeesData); 
      } 
      else 
      { 
        EmployeesData = (dsEmployees)_cache["dsEmployees"]; 
      } 
      return(EmployeesData);       
    } 

    public int RetrieveOrderCount() 
    { 
      if (Offline.IsOnline) 
      { 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        return (cnBl.RetrieveOrderCount()); 
      } 
      else 
      { 
        dsOrdersOrderDetails ds = (dsOrdersOrderDetails)_cache["dsOrdersOrderDetails"]; 
        // The offline count is the row count of the first table in the cached orders-with-details
        // dataset.
        return(ds.Tables[0].Rows.Count); 
      } 
    }

    public dsOrders RetrieveOrders(int EmployeeID, string CustomerID) 
    { 
      dsOrders OrdersData = null; 
              
      if (Offline.IsOnline)
      { 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        OrdersData = cnBl.RetrieveOrders(EmployeeID, CustomerID); 
        // Stored under a single key regardless of EmployeeID and CustomerID, so offline calls
        // return the last result fetched online, whatever arguments they pass.
        _cache.Add("dsOrders", OrdersData); 
      } 
      else 
      { 
        OrdersData = (dsOrders)_cache["dsOrders"]; 
      }       
      return(OrdersData);
    } 
 
    public dsOrdersOrderDetails RetrieveOrdersOrderDetails() 
    { 
      dsOrdersOrderDetails OrdersData = null; 
              
      if (Offline.IsOnline)
      { 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        OrdersData = cnBl.RetrieveOrdersOrderDetails(); 
        _cache.Add("dsOrdersOrderDetails", OrdersData); 
      } 
      else 
      { 
        OrdersData = (dsOrdersOrderDetails)_cache["dsOrdersOrderDetails"]; 
      }        

      return(OrdersData);       
    } 

    public dsProducts RetrieveProducts() 
    { 
      if (Offline.IsOnline) 
      { 
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        dsProducts ProductsData = cnBl.RetrieveProducts(); 
        _cache.Add("dsProducts", ProductsData); 

        return(ProductsData);     
      } 
      else 
      { 
        return((dsProducts)_cache["dsProducts"]); 
      } 
    }

    public dsRegionTerritoryEmployeeCustomer RetrieveRegionTerritoryEmployeeCustomer() 
    {
      dsRegionTerritoryEmployeeCustomer ds = null; 
              
      if (Offline.IsOnline)
      {        
        // Get instance of NorthwindBusinessLogicLayers via the Default Constructor        
        NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
        ds = cnBl.RetrieveRegionTerritoryEmployeeCustomer(); 
        _cache.Add("dsRegionTerritoryEmployeeCustomer", ds); 
      } 
      else 
      { 
        ds = (dsRegionTerritoryEmployeeCustomer)_cache["dsRegionTerritoryEmployeeCustomer"]; 
      } 

      return(ds); 
    } 
    #endregion 

    #region Update Methods 
 
    /// <summary>
    /// Update methods always go to the business layer, with no online check, and never change the
    /// cache.
    /// </summary>
    public void UpdateCustomers(dsCustomers custs) 
    { 
      // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
      NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
      cnBl.UpdateCustomers(custs); 
    } 
 
    public void UpdateEmployees(dsEmployees emps) 
    { 
      // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
      NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
      cnBl.UpdateEmployees(emps); 
    } 

    public void UpdateOrdersOrderDetails(dsOrdersOrderDetails orders) 
    { 
      // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
      NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
      cnBl.UpdateOrdersOrderDetails(orders); 
    } 
 
    public void UpdateProducts(dsProducts Products) 
    { 
      // Get instance of NorthwindBusinessLogicLayers via the Default Constructor                
      NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer cnBl = new NorthwindBusinessLogicLayer.NorthwindBusinessLogicLayer(); 
      cnBl.UpdateProducts(Products); 
    }    
    #endregion 

    #region Offline Cache Methods 
    /// <summary>
    /// Does nothing offline. The background thread does not keep the process alive, and
    /// below-normal priority leaves the UI responsive.
    /// </summary>
    public void RefreshCache() 
    { 
      if (Offline.IsOnline) 
      { 
        Thread RefreshThread = new Thread(new ThreadStart(AsynchRefreshCache)); 
        RefreshThread.IsBackground = true; 
        RefreshThread.Priority = ThreadPriority.BelowNormal; 
        RefreshThread.Start(); 
      }       
    } 
 
    /// <summary>
    /// Every retrieve call here runs the online branch, refilling its cache key. Committing once at
    /// the end means the file holds all keys together.
    /// </summary>
    private void AsynchRefreshCache() 
    { 
      try 
      { 
        RetrieveCustomers(); 
        RetrieveCustomerCountryList(); 
        RetrieveCustomerList(); 
        RetrieveCustomerRegionList(); 
        RetrieveEmployees(); 
        RetrieveOrdersOrderDetails(); 
        RetrieveProducts(); 
        RetrieveRegionTerritoryEmployeeCustomer(); 
        _cache.CommitCache(); 
      } 
      catch (Exception ex) 
      { 
        // Routes the failure to the main UI handler through delegate BeginInvoke, which runs it on
        // a thread-pool thread instead of ending the refresh thread.
        ThreadExceptionEventHandler exceptionHandler = new ThreadExceptionEventHandler(MainClass.MainUIThreadExceptionHandler); 
        exceptionHandler.BeginInvoke(this, new System.Threading.ThreadExceptionEventArgs(ex), null, null); 
      } 
    } 
 
    public void Dispose() 
    { 
      Dispose(false); 
      GC.SuppressFinalize(this); 
    } 
     
    public void Dispose(Boolean Disposing) 
    { 
      // The cache is disposed at most once, whatever Disposing holds.
      if(!isDisposed) 
      { 
        _cache.Dispose(); 
      }       
      isDisposed = true; 
    }     
    #endregion 

    #region Cache 
    /// <summary>
    /// Keeps keyed objects in a Hashtable that BinaryFormatter saves to OfflineCache.bin. A dirty
    /// flag tracks changes not yet written to the file.
    /// </summary>
    private class Cache : IDisposable 
    { 
      private Hashtable _Cache = new Hashtable(); 
      /// <summary>
      /// Static, so every cache instance in the process shares this lock, as they all use the same
      /// file.
      /// </summary>
      private static object _locker = new object(); 
      /// <summary>
      /// Set by every change and cleared only by CommitCache.
      /// </summary>
      private bool _isDirty = false; 
      public bool IsDirty 
      { 
        get { return _isDirty; } 
      } 
      private bool isDisposed = false; 
      public bool IsCacheAvailable 
      { 
        get 
        { 
          return(File.Exists(this.GetFileName())); 
        } 
      } 

      public Cache() 
      { 
        string fileName = this.GetFileName(); 
 
        // With no file, the cache starts with an empty table.
        if (File.Exists(fileName)) 
        { 
          lock(_locker) 
          { 
            FileStream fstream = new FileStream(fileName, System.IO.FileMode.Open,System.IO.FileAccess.Read); 
            BinaryFormatter formatter = new BinaryFormatter(); 
            _Cache = (Hashtable)formatter.Deserialize(fstream); 
            fstream.Close(); 
          } 
        } 
      } 
      ~Cache() 
      { 
        Dispose(false); 
      } 

      private string GetFileName()
      {
        // Uses the entry assembly's folder, so every process started from that folder shares one
        // cache file.
        string targetDirectory = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location); 
        string fileName = System.IO.Path.Combine(targetDirectory, "OfflineCache.bin");     
        return(fileName); 
      }
       
      public bool Contains(string Key) 
      { 
        return(_Cache.Contains(Key)); 
      }

      // The refresh thread adds while the facade's owner may be saving the cache on its own thread.
      public void Add(string Key, object Item) 
      { 
        lock(_locker) 
        { 
          // Hashtable.Add throws on a duplicate key, so an existing key is overwritten, which lets
          // repeated refreshes replace old data.
          if(Contains(Key)) 
          { 
            this.UpdateItem(Key, Item); 
          } 
          else 
          { 
            _Cache.Add(Key, Item); 
          } 
          _isDirty = true; 
        } 
      }

      public object this[string Key] 
      { 
        get 
        { 
          // The Hashtable indexer returns null for a key that was never added.
          return(_Cache[Key]); 
        } 
      }

      public void Remove(string Key) 
      { 
        _Cache.Remove(Key); 
        _isDirty = true; 
      }
       
      public void UpdateItem(string Key, object Item) 
      { 
        _Cache[Key] = Item; 
        _isDirty = true; 
      } 

      /// <summary>
      /// Empties memory and deletes the file. Marking the cache dirty means a later commit sees an
      /// empty table and deletes the file again.
      /// </summary>
      public void PurgeCache() 
      { 
        _Cache.Clear(); 
        this.DeleteCache(); 
        _isDirty = true; 
      } 
 
      private void DeleteCache() 
      { 
                  
        string fileName = this.GetFileName();               
        if (File.Exists(fileName)) 
        { 
          lock(_locker) 
          { 
            File.Delete(fileName); 
          }             
        } 
      }  

      /// <summary>
      /// Writes only when there are unsaved changes.
      /// </summary>
      public void CommitCache() 
      { 
        if(IsDirty) 
        { 
          string fileName = this.GetFileName();                       
          // An empty table deletes the file instead of writing one, which makes IsCacheAvailable
          // return false.
          if(_Cache.Count > 0) 
          { 
            lock(_locker) 
            { 
              // FileMode.Create replaces any earlier file, so the file holds exactly the current
              // table.
              FileStream fstream = new FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite); 
              BinaryFormatter formatter = new BinaryFormatter(); 
              formatter.Serialize(fstream, _Cache); 
              fstream.Close(); 
            }  
          } 
          else 
          { 
            this.DeleteCache(); 
          } 
          // Cleared after either outcome, so a second commit with no changes in between does no
          // file work.
          _isDirty = false; 
        } 
      }
 
      public void Dispose() 
      { 
        Dispose(true); 
        GC.SuppressFinalize(this); 
      } 
 
      private void Dispose(Boolean Disposing) 
      {       
        if(!isDisposed) 
        { 
          // Only an explicit Dispose with unsaved changes touches the file. The finalizer path
          // passes false and skips all I/O.
          if(Disposing && IsDirty)
          { 
            if(_Cache.Count > 0) 
            { 
              // Monitor locks are reentrant, so CommitCache taking the same lock on this thread
              // does not deadlock.
              lock(_locker) 
              { 
                this.CommitCache(); 
                // Clearing after the commit drops the objects from memory while the file keeps
                // them.
                _Cache.Clear(); 
              } 
            } 
            else 
            { 
              this.DeleteCache(); 
            }            
          } 
        } 
        // Set even when nothing was written, so later Dispose calls do nothing.
        isDisposed = true; 
      } 
    } 
    #endregion 
  } 
} 
