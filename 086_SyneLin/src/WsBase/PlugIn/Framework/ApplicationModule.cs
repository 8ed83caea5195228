using System.Windows;
using Prism.Unity;
using Unity;

namespace SyneLin.WsBase.PlugIn.Framework
{
	/// <summary>
	/// The running application as its modules see it (051's SMemberModule registers the store's
	/// factory and the material library in it): the Unity container of the application's start.
	/// </summary>
	public sealed class ApplicationModule
	{
		private static readonly ApplicationModule instance = new ApplicationModule();

		private ApplicationModule()
		{
		}

		public static ApplicationModule GetInstance() => instance;

		/// <summary>
		/// The container the running application created at its start; null before that or when no
		/// such application runs.
		/// </summary>
		public IUnityContainer UnityContainer => (Application.Current as PrismApplication)?.Container?.GetContainer();
	}
}
