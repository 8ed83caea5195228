/*
 * Starts the application through a Prism/Unity bootstrapper whose module catalog holds a single
 * module and whose shell is a MainPage2 built from a layout setup. The service collection given to
 * the constructor is kept until the shell is created, and is then registered in the container next
 * to the view.
 */
using CI.Common.MainApp.Global;
using CI.Public.Connections.Import;
using ConModeler.ContributionLicense;
using ConModeler.InformationMessages;
using EyeshotStarter;
using SyneLin.Common;
using SyneLin.PlugIn.Framework;
using SyneLin.Selection;
using SyneLin.WsBase;
using Microsoft.Extensions.DependencyInjection;
using Prism.Modularity;
using System.Windows;
using Unity;

namespace ConModeler
{
	public class Bootstrapper : BootstrapperIdle, System.IDisposable
	{
		private readonly IServiceCollection serviceCollection;

		public Bootstrapper(IServiceCollection serviceCollection)
		{
			this.serviceCollection = serviceCollection;
		}

		protected override IModuleCatalog CreateModuleCatalog()
		{
			ModuleCatalog catalog = new ModuleCatalog();
			catalog.AddModule<ModuleInit>();
			return catalog;

		}

        /// <summary>
        /// Create the main shell of the application.
        /// </summary>
        protected override DependencyObject CreateShell()
		{
			MainPageSetup setup = new MainPageSetup();
			setup.LayoutID = SharedAppData.SubApp + "9";
			setup.InitialLayoutAssembly = typeof(MainController).Assembly;
			// The 9 here must stay in step with the "9" appended to LayoutID; the resource is
			// looked up in the assembly that holds MainController.
			setup.InitialLayoutName = string.Format("ConModeler.Main.Layout{0}.xml", 9);

			MainPage2 view = new MainPage2(Container, setup);
			// Both instances are registered only after the view exists, so anything that resolves
			// IFrameworkLayout or IServiceCollection afterwards receives these exact objects.
			Container.RegisterInstance<IFrameworkLayout>(view);
			Container.RegisterInstance<IServiceCollection>(serviceCollection);

			return view;

		}

    }

}
