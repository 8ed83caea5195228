using PrideZa.Store.Model;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Dispatched to replace library data with the given storage.
    /// </summary>
    public class RefreshDataFromLibraryRepositoryAction : IAction
    {
        public ContainerStorageImmutable Storage { get; set; }
    }
}
