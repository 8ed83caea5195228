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

        /// <summary>The storage, under the name 051's ContainerStorageService sets it by (ReducerRegistry reads Storage).</summary>
        public ContainerStorageImmutable ContainerStorageModel { get => Storage; set => Storage = value; }
    }
}
