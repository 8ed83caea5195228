using System;
using System.Collections.Generic;
using Unity;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>
    /// Makes the library items of kind T by the id of their type (ContainerStorage.GetContainerId: its GUID, or one made from its name): a derived
    /// factory registers the types it supports in <see cref="Initialize"/>; each item is made in the
    /// factory's container, so its constructor gets what the container holds.
    /// </summary>
    public abstract class WsLibFactory<T> where T : class, IWsLibItem
    {
        private readonly Dictionary<Guid, Type> myTypes = new Dictionary<Guid, Type>();

        protected WsLibFactory(IUnityContainer container)
        {
            Container = container;
            Initialize();
        }

        public IUnityContainer Container { get; private set; }

        protected abstract void Initialize();

        protected void RegisterType(Type type)
        {
            myTypes[CI.DataModel.ContainerStorage.GetContainerId(type)] = type;
        }

        protected void RegistrationByType(Type type) => RegisterType(type);

        /// <summary>The id of a registered type; Guid.Empty for a type that is not registered.</summary>
        protected Guid GetTypeID(Type type) => myTypes.ContainsKey(CI.DataModel.ContainerStorage.GetContainerId(type)) ? CI.DataModel.ContainerStorage.GetContainerId(type) : Guid.Empty;

        /// <summary>Prepares a new item before it is handed out.</summary>
        protected virtual void InitializeTypeItem(T newItem)
        {
        }

        /// <summary>A new item of the type with the id; null when no such type is registered.</summary>
        public T CreateType(Guid idItem)
        {
            Type type;
            if (!myTypes.TryGetValue(idItem, out type))
                return null;
            T item = (T)(Container != null ? Container.Resolve(type) : Activator.CreateInstance(type));
            InitializeTypeItem(item);
            return item;
        }
    }
}
