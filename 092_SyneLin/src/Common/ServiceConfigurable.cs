using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsLib;
using Unity;
using Unity.Lifetime;

namespace SyneLin.Common
{
	/// <summary>
	/// Client side of a <see cref="WsServiceConfigurable"/>: the service is opened with the modules
	/// the client names ("Namespace.Type,Assembly"), and the client may register more services in it.
	/// </summary>
	public class ServiceConfigurable : WsPipe<IWsServiceConfigurable>, IWsServiceCallback
	{
		private WsServiceConfigurable service;

		protected ServiceConfigurable() : base(null)
		{
			InitializeServiceProvider(() => service = new WsServiceConfigurable(this));
		}

		/// <summary>
		/// Opens a service with the modules and hands it to the configure action when it is open.
		/// A module that no loaded assembly holds is not sent.
		/// </summary>
		public static ServiceConfigurable Open(string[] modules, Action<ServiceConfigurable> configure)
		{
			List<string> names = (modules ?? new string[0]).Select(FindType).Where(t => t != null).Select(t => t.AssemblyQualifiedName).ToList();
			ServiceConfigurable pipe = new ServiceConfigurable();
			BoolParam opened = pipe.OpenService<List<string>, BoolParam>(names);
			if (opened == null || !opened.Value)
			{
				pipe.Dispose();
				return null;
			}
			configure?.Invoke(pipe);
			return pipe;
		}

		/// <summary>
		/// Registers the type under the interface in the open service's container; nothing is
		/// registered when either name is of no loaded type.
		/// </summary>
		public void RegisterModelService(string typeName, string interfaceName, ITypeLifetimeManager lifetimeManager)
		{
			Type type = FindType(typeName);
			Type _interface = FindType(interfaceName);
			IUnityContainer container = service?.GetContainer();
			if (type == null || _interface == null || container == null)
			{
				return;
			}
			container.RegisterType(_interface, type, null, lifetimeManager);
		}

		/// <summary>
		/// The type of a "Namespace.Type,Assembly" name, else the type of that full name in the
		/// loaded assemblies (the suite's parts build into one assembly).
		/// </summary>
		private static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			Type type = Type.GetType(name, false);
			if (type != null)
			{
				return type;
			}
			string fullName = name.Split(',')[0].Trim();
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName, false)).FirstOrDefault(t => t != null);
		}
	}
}
