using System.Windows;
using SyneLin.PlugIn.Framework;
using Unity;

namespace SlabModeler
{
	/// <summary>
	/// The slab modeler's bootstrapper, as its App starts it: Run builds the container (with the idle
	/// event), the module catalog and the shell, the main page whose docking layout is kept under
	/// "SlabModeler"; the shell is the page's <see cref="IFrameworkLayout"/>. The slab modeler's own module
	/// is not in the tree, so the catalog holds none.
	/// </summary>
	public class Bootstrapper : BootstrapperIdle
	{
		protected override DependencyObject CreateShell()
		{
			var setup = new MainPageSetup
			{
				LayoutID = "SlabModeler",
				ResourceAssembly = typeof(Bootstrapper).Assembly,
			};

			var mainPage = new MainPage(Container, setup);
			Container.RegisterInstance<IFrameworkLayout>(mainPage);
			return mainPage;
		}
	}
}
