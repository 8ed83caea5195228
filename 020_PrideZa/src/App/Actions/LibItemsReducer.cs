namespace App.Actions
{
    using PrideZa.Store.Actions;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.States;
    using Redux;

    /// <summary>
    /// Reloads the library items (materials, cross-sections and bolt assemblies) of the storage
    /// given as context from the ReloadLibItemsAction's repository.
    /// </summary>
    internal sealed class LibItemsReducer : IActionApplier
    {
        private static LibItemsReducer instance;

        private LibItemsReducer()
        {
        }

        internal static LibItemsReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LibItemsReducer();
                }

                return instance;
            }
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var storage = context as ContainerStorageImmutable;
            ContainerStorageImmutable reloaded = (action as ReloadLibItemsAction).ReloadLibraryItems(storage);
            storage.Materials = reloaded.Materials;
            storage.CrossSections = reloaded.CrossSections;
            storage.BoltAssemblies = reloaded.BoltAssemblies;
        }
    }
}
