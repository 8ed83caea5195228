/*
 * Creates one shared manager on first use that opens MPRL element storages and keeps one per
 * StorageType. The constructor loads the conversion-table index once, and each storage created
 * later gets that same index. GetStorageByType holds a monitor on padlock, waiting up to 30
 * seconds. It returns the cached storage for the type, or builds one, sets its path and tables,
 * loads it, and caches it only after loading succeeds. CloseAll takes the same lock to close and
 * drop every cached storage, so the next request opens a fresh one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CI.Common.Exceptions;
using SyneLin.MprlService.ConversionTable;
using SyneLin.MprlService.Properties;
using SyneLin.MprlModel;
using System.Reflection;
using PrideZa.Diagnostics;

namespace SyneLin.MprlModel.StorageManager
{
    /// <summary>
    /// Provides top level access to a storage of MPRL elements.
    /// The implementation is singleton.
    /// Type of a storage implementation is defined by cref="DefaultStorageType" or by cref="GetStorageByType"
    /// </summary>
	public class StorageManager
	{

		/// <summary>
		/// Built on the first read of Instance, which runs the private constructor and reads the
		/// conversion tables at that moment.
		/// </summary>
		private static Lazy<StorageManager> storageManagerLazy;

		/// <summary>
		/// Holds at most one storage per type and is guarded by padlock. The first storage stored
		/// for a type is returned on every later request.
		/// </summary>
		private IDictionary<StorageType, IStorage> storageCache;

        /// <summary>
        /// GetStorage reads this at each call. Changing it does not close or replace storages
        /// already cached.
        /// </summary>
        private static StorageType defaultStorageType = StorageType.PERST;

		/// <summary>
		/// Shared by GetStorageByType and CloseAll, so creation, lookup and closing of cached
		/// storages never overlap.
		/// </summary>
		private static readonly object padlock = new object();

		/// <summary>
		/// How long GetStorageByType waits for padlock before it throws TimeoutException.
		/// </summary>
		private static readonly TimeSpan ResponseTimeout = TimeSpan.FromSeconds(30);

		#region Construction / Singleton

		static StorageManager()
		{
			storageManagerLazy = new Lazy<StorageManager>(() =>
			{
				return new StorageManager();
			});
		}

		private StorageManager(){
			ideaLogger = IdeaDiagnostics.GetLogger("mprlmodel.storagemgr", default(LoggerCreationOptions));
			
			storageCache = new Dictionary<StorageType, IStorage>();
			ReadConversionTables();
		}

		/// <summary>
		/// Resolves the ConversionTablesIndex setting against the directory of the assembly that
		/// holds this type, or the AppDomain base directory if no assembly is found. Load returns
		/// an empty index when that file does not exist.
		/// </summary>
		private void ReadConversionTables()
		{
			string convTablesInxFilename = string.Empty;
            Assembly curAssembly = Assembly.GetAssembly(GetType());
            if (curAssembly != null)
            {
                FileInfo asmPath = new FileInfo(curAssembly.Location);
                convTablesInxFilename = System.IO.Path.Combine(asmPath.DirectoryName, Settings.Default.ConversionTablesIndex);
            }
            else
            {
                convTablesInxFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.ConversionTablesIndex);
            }
            this.convTablesInx = MprlConversionTablesIndex.Load(convTablesInxFilename);
		}

		#endregion

		#region Properties

        public static StorageType DefaultStorageType 
        { 
            get { return defaultStorageType; }
            set { defaultStorageType = value; }
        }

		public static StorageManager Instance
		{
			get { return storageManagerLazy.Value; }
		}

		/// <summary>
		/// Opens the storage of the type at the place the connection string names (null: the
		/// type's default place) and keeps it, so that later calls for that type use it.
		/// </summary>
		public static void SetConnectionString(StorageType type, string connectionString)
		{
			// If a storage of this type is already cached, the call returns it and the connection
			// string has no effect.
			Instance.GetStorageByType(type, connectionString);
		}

		#endregion


		#region Methods
		public IStorage GetStorage()
		{
			return GetStorageByType(DefaultStorageType);
		}

		public IMprlConversionTablesIndex GetMprlConversionTables()
		{
			return this.convTablesInx;
        }

		private IMprlConversionTablesIndex convTablesInx;
		private readonly IIdeaLogger ideaLogger;

		/// <summary>
		/// DBFileName null means the type's default path. For the PERST types, customParam may be a
		/// bool meaning "create new". For AXIS, customParam is passed to Initialize. A cache hit
		/// ignores both arguments.
		/// </summary>
		public IStorage GetStorageByType(StorageType type, string DBFileName = null, object customParam = null)
		{
			ideaLogger.LogTrace($"GetStorageByType(type = {type}, DBFileName = {(DBFileName != null ? $"'{DBFileName}'" : "null")}).");

			bool lockTaken = false;

			try
			{
				ideaLogger.LogTrace($"Waiting for the lock...");
				// The ref flag tells the finally block whether this call owns the monitor.
				Monitor.TryEnter(padlock, ResponseTimeout, ref lockTaken);
				if (lockTaken)
				{
					ideaLogger.LogTrace($"Lock acquired.");

					if (storageCache.ContainsKey(type))
					{
						ideaLogger.LogTrace($"GetStorageByType : Storage cache contains key {type}, getting and returning storage...");
						storageCache.TryGetValue(type, out IStorage existingStorage);
						return existingStorage;
					}

					switch (type)
					{
						case StorageType.XAML:
							{
								ideaLogger.LogDebug($"GetStorageByType : Creating XamlStorage...");
								XamlStorage xamlStorage = new XamlStorage();
								// Only this case treats an empty string like null. The other cases
								// use an empty DBFileName as given.
								if (string.IsNullOrEmpty(DBFileName))
								{
									DBFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MprlData.xml");
									ideaLogger.LogDebug($"GetStorageByType : DB filename evaluated to '{DBFileName}'.");
								}
								xamlStorage.Path = DBFileName;
								ideaLogger.LogDebug($"GetStorageByType : Storage path set to '{xamlStorage.Path}'.");
								xamlStorage.ConversionTables = this.convTablesInx;
								// Load runs before Add, so if it throws, nothing is cached and the
								// next call tries again.
								xamlStorage.Load(suglimlKbase: true);
								ideaLogger.LogDebug($"Adding storage to cache.");
								storageCache.Add(type, xamlStorage);
								return xamlStorage;
							}
						case StorageType.XAML_USER_TABLES:
							{
								ideaLogger.LogDebug($"GetStorageByType : Creating user tables XamlStorage...");
								XamlStorage xamlUserStorage = new XamlStorage();
								if (DBFileName != null)
									xamlUserStorage.Path = DBFileName;
								else
								{
									// The default is
									// LocalApplicationData\SYNELIN_MPRL\UserMprlDataV4.xml, taken
									// from the XamlMprlUserTablesFileName setting.
									string pth = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
										"SYNELIN_MPRL",
										Settings.Default.XamlMprlUserTablesFileName);
									ideaLogger.LogDebug($"GetStorageByType : User profile Mprl tables path evaluated to '{pth}'.");
									xamlUserStorage.Path = pth;
								}
								ideaLogger.LogDebug($"GetStorageByType : Storage path set to '{xamlUserStorage.Path}'.");
								xamlUserStorage.ConversionTables = this.convTablesInx;
								// The path is attached to the exception under "filename" and the
								// same exception is rethrown. The storage is not cached.
								try
								{
									xamlUserStorage.Load(suglimlKbase: true);
								}
								catch (Exception e)
								{
									e.Data["filename"] = xamlUserStorage.Path;
									throw;
								}
								ideaLogger.LogDebug($"GetStorageByType : Adding storage '{type}' to cache.");
								storageCache.Add(type, xamlUserStorage);
								return xamlUserStorage;
							}
						case StorageType.PERST:
						case StorageType.PERST_USER_TABLES:
							{
								// user tables use also PERST technology, the difference is in the database file
								bool isUserTables = type == StorageType.PERST_USER_TABLES;

								ideaLogger.LogDebug($"Creating PerstStorage, user tables {isUserTables}...");
								// Both assemblies are loaded by name at run time, and the storage
								// type is created by reflection with ignoreCase true.
								Assembly mprlModelPerstAssembly = Assembly.Load("MprlModelPerst");
								Assembly ciServicesCommonAssembly = Assembly.Load("CI.ServicesCommon");

								IStorage storage1 = (IStorage)mprlModelPerstAssembly.CreateInstance("SyneLin.MprlModel.StorageManager.PerstStorage", true);
								storage1.ConversionTables = this.convTablesInx;

								if (DBFileName != null)
									storage1.Path = DBFileName;
								else
								{
									// The default database file sits beside this assembly, or in
									// the AppDomain base directory if the assembly is not found.
									Assembly curAssembly = Assembly.GetAssembly(this.GetType());
									if (curAssembly != null)
									{
										FileInfo asmPath = new FileInfo(curAssembly.Location);
										storage1.Path = Path.Combine(asmPath.DirectoryName, Settings.Default.PerstDatabaseFile);
										ideaLogger.LogTrace($"Perst DB pat evaluated as relative to the current assembly to '{storage1.Path}'.");
									}
									else
									{
										storage1.Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.PerstDatabaseFile);
										ideaLogger.LogTrace($"Perst DB pat evaluated as relative to the current domain directory to '{storage1.Path}'.");
									}
								}
								ideaLogger.LogDebug($"Storage path set to '{storage1.Path}'.");
								bool bCreateNew = false;
								// Only a boxed bool counts. For example, true requests a new
								// database, while the string "true" or an int leaves bCreateNew
								// false.
								if (customParam != null)
								{
									if (customParam.GetType() == typeof(Boolean))
									{
										bCreateNew = (Boolean)customParam;
										ideaLogger.LogDebug($"Custom param is of a bool type, create new set to '{bCreateNew}'.");
									}
								}


								// An existing file of 0 or 1 bytes is rejected unless a new
								// database is requested. A file that does not exist passes on to
								// Load.
								if (!bCreateNew && File.Exists(storage1.Path) && new FileInfo(storage1.Path).Length < 2)
								{
									ideaLogger.LogCritical("MPRL database file is corrupted! Application can not work properly. file:" + storage1.Path);
									throw new IdeaFatalException(string.Format(Resource.CorruptedDB, storage1.Path));
								}

								(storage1 as IPerstStorage).Load(bCreateNew, !isUserTables);

								ideaLogger.LogTrace($"Adding storage to cache.");
								storageCache.Add(type, storage1);
								return storage1;
							}
						case StorageType.AXIS:
							{
								ideaLogger.LogDebug($"Creating Axis PerstStorage...");
								// Gets or creates the PERST storage through a nested call on the
								// same thread. That thread already holds padlock and Monitor is
								// re-entrant, so this does not wait. DBFileName is not passed on,
								// so PERST uses its own default path unless it is already cached.
								IStorage perstStorage = StorageManager.Instance.GetStorageByType(StorageType.PERST);
								Assembly mprlAxisModelAssembly = Assembly.Load("SyneLin.MprlModelAxisVM");
								IStorage axisStorage = (IStorage)mprlAxisModelAssembly.CreateInstance("SyneLin.MprlModel.StorageManager.AxisCatalogStorage", true);
								(axisStorage as IAxisCatalogStorage).Initialize(perstStorage, customParam);
								axisStorage.ConversionTables = this.convTablesInx;

								ideaLogger.LogTrace($"Adding storage to cache.");
								storageCache.Add(type, axisStorage);
								return axisStorage;
							}
						// Any type not listed above gets an XML storage whose default file comes
						// from the XamlDatabaseFile setting.
						default:
							{
								ideaLogger.LogDebug($"Creating default XamlStorage...");
								XamlStorage xamlStorage = new XamlStorage();
								if (DBFileName != null)
									xamlStorage.Path = DBFileName;
								else
								{
									xamlStorage.Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.XamlDatabaseFile);
									ideaLogger.LogTrace($"Storage path evaluated relative to the curent domain direcotry to '{xamlStorage.Path}'.");
								}

								ideaLogger.LogDebug($"Storage path set to '{xamlStorage.Path}'.");
								xamlStorage.ConversionTables = this.convTablesInx;
								xamlStorage.Load(true);
								ideaLogger.LogTrace($"Adding storage to cache.");
								storageCache.Add(type, xamlStorage);
								return xamlStorage;
							}
					}
				}
				else
				{
					// Reached when padlock stays held by another thread for the full
					// ResponseTimeout.
					throw new TimeoutException("Lock waiting failed with timeout");
				}
			}
			finally
			{
				// Exits only a monitor this call entered, so a timed-out wait does not call Exit.
				if (lockTaken)
				{
					ideaLogger.LogTrace($"Releasing the lock.");
					Monitor.Exit(padlock);
				}
			}
		}

        /// <summary>
        /// Close all open storages.
        /// </summary>
		public void CloseAll()
		{
			// Unlike GetStorageByType, this waits on padlock with no timeout.
			lock (padlock)
			{
				foreach (var s in this.storageCache.Values)
				{
					s.Close();
				}
				// After clearing, each type is rebuilt and reloaded on its next request.
				this.storageCache.Clear();
			}
		}

		#endregion

	}
}
