using System;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// The data wrapper of a plug-in's data contract D: its wrapper collections by ID, in a container
    /// of their own, and one event for each change of their items.
    /// </summary>
    public interface IWrController<D> where D : class
    {
        IUnityContainer Container { get; }

        D Data { get; }

        IUrService UndoRedo { get; }

        /// <summary>Takes the data contract and fills the collections from it.</summary>
        void InitializeData(D data);

        /// <summary>The collection registered under the ID, or null.</summary>
        IDiWrapperCollection GetChild(string id);

        /// <summary>Raised with the changed items of the collections, by collection ID.</summary>
        event Action<object, DataChangedEventArg> OnChangedData;
    }
}
