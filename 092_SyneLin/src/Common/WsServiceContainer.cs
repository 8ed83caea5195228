using System;
using System.Collections.Generic;
using Unity;

namespace SyneLin.Common
{
	public class WsServiceContainer : IDisposable
	{
        private bool isDisposed;

		public WsServiceContainer(IUnityContainer container = null)
		{
			if (container == null)
				container = new UnityContainer();

			Container = container;			
			myInterfaces = new Dictionary<Guid, Type>();
			myModules = new List<Type>();
		}

		public IUnityContainer Container { get; private set; }

		/// <summary>
		/// The id a client calls an interface by: its GUID, or where the runtime gives none (Mono
		/// without a GuidAttribute) one made from its full name, as the containers' ids are made.
		/// </summary>
		public static Guid InterfaceId(Type _interface)
		{
			return CI.DataModel.ContainerStorage.GetContainerId(_interface);
		}

		#region "Registrace SINGLETON"
		private void RegistreInterface(System.Type _interface, Object instance, string name = null)
		{
			
			if (!myInterfaces.ContainsKey(InterfaceId(_interface)))
				myInterfaces.Add(InterfaceId(_interface), _interface);
			Container.RegisterInstance(_interface, name, instance);
		}

		/// <summary>
		/// Registrace jedine instance objektu - singleton
		/// </summary>
		/// <typeparam name="I"></typeparam>
		/// <param name="instance"></param>
		public void RegisterInstance<I>(I instance, string name = null)
		{
			RegistreInterface(typeof(I), instance, name);
		}

		public void RegisterWsServiceInstance<I>(I instance, string name = null)
		{
			Type _interface = typeof(I);
			if (!myInterfaces.ContainsKey(InterfaceId(_interface)))
				myInterfaces.Add(InterfaceId(_interface), _interface);

			Container.RegisterInstance(_interface, name, instance, new Unity.Lifetime.ExternallyControlledLifetimeManager());
		}

		private void RegistreInterface(Type _interface, Type _object, string name = null)
		{
			if (!myInterfaces.ContainsKey(InterfaceId(_interface)))
				myInterfaces.Add(InterfaceId(_interface), _interface);
			Container.RegisterType(_interface, _object, name, new Unity.Lifetime.ContainerControlledLifetimeManager());

		}

        /// <summary>
        /// Registrace
        /// </summary>
        /// <typeparam name="I"></typeparam>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
		public void RegisterType<I, T>(string name = null)
		{
			RegistreInterface(typeof(I), typeof(T), name);
		}
        #endregion

        /// <summary> 
        /// Nalezeni interface podle ID
        /// </summary>
        /// <param name="_interface"></param>
        /// <returns></returns>
        public Type FindInterface(Guid id)
		{
			Type result = null;
			myInterfaces.TryGetValue(id, out result);

			return result;
		}

		/// <summary> 
		/// Nalezeni registrovane instance podle typu - singleton
		/// </summary>
		/// <param name="_interface"></param>
		/// <returns></returns>
		public object ResolveInstance(Type _interface, string name = null)
		{
			if (!Container.IsRegistered(_interface, name))
				return null;

			return Container.Resolve(_interface, name);
		}

		/// <summary>
		/// Pouziti v sluzbach (WebServicehich) - singleton -> ResolveInterface
		/// </summary>
		/// <typeparam name="I"></typeparam>
		/// <returns></returns>
		public I ResolveInterface<I>(string name = null)
		  where I : class
		{
			return ResolveInstance(typeof(I), name) as I;
		}

		/// <summary>
		/// Je typ registrovany
		/// </summary>
		/// <param name="T"></param>
		/// <returns></returns>
		public bool IsRegistered(Type _interface, string name = null)
		{
			return Container.IsRegistered(_interface, name);
		}

		public bool IsRegistered<I>(string name = null)
		{
			return IsRegistered(typeof(I), name);
		}

		/// <summary>
		/// Je module registrovany
		/// </summary>
		/// <param name="T"></param>
		/// <returns></returns>
		public bool IsRegisteredModule(Type module)
		{
			return myModules.Exists(obj => obj == module);
		}

		public bool IsRegisteredModule<T>() where T : IWsServiceModule, new()
		{
			return IsRegisteredModule(typeof(T));
		}

		/// <summary> 
		/// Registrace konkretniho modulu - metoda je volana pro jendotlive moduly podle asembly
		/// </summary>
		/// <param name="module"></param>
		/// <returns></returns>
		public bool RegistreModule(System.Type module)
		{
            if (IsRegisteredModule(module))
                return false;

            if (module != null && !typeof(IWsServiceModule).IsAssignableFrom(module))
                throw new TypeAccessException();

            Object instance = System.Activator.CreateInstance(module) as IWsServiceModule;
			if (instance != null)
			{
				(instance as IWsServiceModule).Registre(this);
				myModules.Add(module);
			}
			else
				throw new TypeAccessException();
			return true;
		}

		public bool RegistreModule<T>() where T : IWsServiceModule, new()
		{
            return RegistreModule(typeof(T));
		}



		#region IDispose
		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			// Dispose of unmanaged resources.
			Dispose(true);
			// Suppress finalization.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose
		/// </summary> 
		protected void Dispose(bool disposing)
		{
            if (!isDisposed)
            {
                if (disposing && (Container != null))
                {
                    Container.Dispose();
                    Container = null;
                }

                isDisposed = true;

            }
        }
		#endregion

		private Dictionary<Guid, Type> myInterfaces;
		/// <summary>
		/// Registrovane instance jendotlivych modulu
		/// </summary>
		private List<Type> myModules;               

	}//WsServiceContainer 
}
