namespace GALVENO.Services.CheckResults
{
    using CI.Common;
    using CI.DataModel;
    using PrideZa.Diagnostics;
    using Perst;

    /// <summary>
    /// Factory class for check result storages
    /// </summary>
    public static class CheckResultStorageFactory
    {
        /// <summary>
        /// Default parameter for cache size.
        /// </summary>
        public const int DefaultCacheSize = 32;

        /// <summary>
        /// Static, so one logger serves every factory call.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(@"results.checkresultstoragefactory");

        /// <summary>
        /// Creates an instance of check result storage.
        /// </summary>
        /// <param name="storagePathName">Where the file should be stored.</param>
        /// <returns>Result storrage interface</returns>
        public static ICheckResultStorage GetCheckResultStorage(string storagePathName)
        {
            // DefaultCacheSize is 32, so the page pool is 32 MB.
            return GetCheckResultStorage(storagePathName, DefaultCacheSize);
        }

        /// <summary>
        /// Creates an instance of check result storage.
        /// </summary>
        /// <param name="storagePathName">Where the file should be stored.</param>
        /// <param name="cacheSize">Size in MB</param>
        /// <returns>Result storrage interface</returns>
        public static ICheckResultStorage GetCheckResultStorage(string storagePathName, int cacheSize)
        {
            ideaLogger.LogDebug($"GetCheckResultStorage storagePathName = '{storagePathName}'");
            Storage storage = CreateStorage(storagePathName, cacheSize);

            // Root is null for a new file; otherwise it is the root object saved earlier.
            CheckResultStorage assignedRoot = (CheckResultStorage)storage.Root;

            if (assignedRoot == null)
            {
                // Creating the root also creates both indices and stamps the current version.
                assignedRoot = new CheckResultStorage(storage);
                storage.Root = assignedRoot;
            }

            // Set after opening because the file name is not persisted, yet Clear needs it to
            // delete and recreate the file.
            assignedRoot.DbFileName = storagePathName;

            // An outdated file is wiped and recreated here before the storage is handed out.
            assignedRoot.CheckVersion();

            return assignedRoot;
        }

        internal static Perst.Storage CreateStorage(string storagePathName, int cacheSize)
        {
            ideaLogger.LogDebug($"CreateStorage storagePathName = '{storagePathName}'");
            // Converts megabytes to bytes: 32 gives 33,554,432. Values of 2048 or more overflow
            // int.
            int pagePoolSize = cacheSize * 1024 * 1024;
            Storage storage = Perst.StorageFactory.Instance.CreateStorage();

            // Writes are not flushed to disk on each commit; data sent to the operating system may
            // be lost if the machine fails.
            storage.SetProperty("perst.file.noflush", true);
            storage.Open(storagePathName, pagePoolSize);

            return storage;
        }

        /// <summary>
        /// Create result of check result dual element
        /// </summary>
        /// <param name="structuralElement">1D structural element <see cref="IMember1D"/></param>
        /// <param name="loadingElement">Counter part of structural element</param>
        /// <param name="checkType">Check type id</param>
        /// <returns>Interface</returns>
        public static ICheckResult1D CreateResult1D(IModelItem structuralElement, IModelItem loadingElement, System.Type checkType)
        {
            // Type.GUID is the check type key, so the same Type always maps to the same stored
            // entry.
            return new CheckResult1D(CheckResultTools.GetMember1DKey(structuralElement), CheckResultTools.GetLoadingKey(loadingElement), checkType.GUID);
        }

        /// <summary>
        /// Create result of check result dual element
        /// </summary>
        /// <param name="structuralElement">1D structural element <see cref="IMember1D"/></param>
        /// <param name="loadingElement">Counter part of structural element</param>
        /// <returns>Baseinterface <see cref="ICheckResult1DKey"/></returns>
        public static ICheckResult1D CreateResult1D(IModelItem structuralElement, IModelItem loadingElement, System.Guid checkType)
        {
            return new CheckResult1D(CheckResultTools.GetMember1DKey(structuralElement), CheckResultTools.GetLoadingKey(loadingElement), checkType);
        }

        /// <summary>
        /// Create result key for selector
        /// </summary>
        /// <param name="structuralElement">1D structural element<see cref=" IMember1D"/></param>
        /// <param name="loadingElement">Counter part of structural element</param>
        /// <param name="checkType">Check type id</param>
        /// <returns>Result key selector</returns>
        public static ICheckResult1DKey CreateResultKey(IModelItem structuralElement, IModelItem loadingElement, System.Type checkType)
        {
            // Builds a bare key with an empty results list, meant for lookups and removal.
            return new CheckResult1DKey(CheckResultTools.GetMember1DKey(structuralElement), CheckResultTools.GetLoadingKey(loadingElement), checkType.GUID);
        }

        /// <summary>
        /// Create result key for selector
        /// </summary>
        /// <param name="structuralElement">1D structural element<see cref=" ICheckMember"/></param>
        /// <param name="loadingElement">Counter part of structural element</param>
        /// <param name="checkType">Check type id</param>
        /// <returns>Result key selector</returns>
        public static ICheckResult1DKey CreateResultKey(IModelItem structuralElement, IModelItem loadingElement, System.Guid checkType)
        {
            return new CheckResult1DKey(CheckResultTools.GetMember1DKey(structuralElement), CheckResultTools.GetLoadingKey(loadingElement), checkType);
        }
    }
}
