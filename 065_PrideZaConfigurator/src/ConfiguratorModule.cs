using Prism.Ioc;
using Prism.Modularity;

namespace PrideZa.Configurator
{
	/// <summary>
	/// The configurator's module as the checkbot's App adds it. Its view model (MainViewModel) is
	/// pending, so it registers nothing yet.
	/// </summary>
	public sealed class ConfiguratorModule : IModule
	{
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
		}

		public void OnInitialized(IContainerProvider containerProvider)
		{
		}
	}
}
