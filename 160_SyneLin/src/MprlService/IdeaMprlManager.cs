using System.Collections.Generic;
using SyneLin.MPRL;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.MprlService
{
    /// <summary>
    /// Hands out the library (MPRL) manager of a storage type: one manager for each type, made
    /// on the first request and kept for the later ones.
    /// </summary>
    public static class IdeaMprlManager
    {
        private static readonly Dictionary<StorageType, IMprlManager> managers = new Dictionary<StorageType, IMprlManager>();

        public static IMprlManager GetManager(StorageType type)
        {
            lock (managers)
            {
                IMprlManager manager;
                if (!managers.TryGetValue(type, out manager))
                {
                    manager = new SyneLin.MprlManager.MprlManager(type);
                    managers.Add(type, manager);
                }
                return manager;
            }
        }
    }
}
