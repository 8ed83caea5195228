using System.Diagnostics;
using System.IO;
using CI.Common;
using FrameModeler.Controllers;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using Prism.Ioc;
using Prism.Modularity;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Services;
using SyneLin.WsBase.ReportPlugIn;
using Unity;

namespace FrameModeler
{
	/// <summary>
	/// The frame modeler's module: its data model over the data provider service (run in the
	/// program's own process, its project in a folder of its own), the report plug-in, the project's
	/// plug-ins (the frame registers no module of its own), the check
	/// services' starter, then the main region controller with its results ribbon.
	/// </summary>
	public class ModuleInit : IModule
	{
		private readonly IUnityContainer myContainer;

		public ModuleInit(IUnityContainer container)
		{
			myContainer = container;
		}

		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			Initialize();
		}

		public void OnInitialized(IContainerProvider containerProvider)
		{
		}

		public void Initialize()
		{
			var dalModel = new DalMainModel(myContainer);
			dalModel.ProjectDir = Path.Combine(Path.GetTempPath(), "Frame" + Process.GetCurrentProcess().Id, DefaultFileNames.ProjectDir);
			dalModel.Initialize(callback => new FrameDataProviderService(dalModel));

			myContainer.RegisterInstance<IWsPipe>(dalModel);
			myContainer.RegisterInstance<IDalMainModel>(dalModel);
			myContainer.RegisterInstance<IDalModel<FrameData>>(dalModel);
			myContainer.RegisterInstance<IReportPlugIn>(new ReportPlugIn<ReportEditorVM>(myContainer));
			myContainer.RegisterInstance<IWsPluginManager>(new WsPluginManager());
			myContainer.RegisterInstance(new IdeaServiceClientManager(myContainer, () => dalModel.ProjectDir));

			// The controller registers itself as "MainRegionController" for the shell and the ribbon.
			var controller = myContainer.Resolve<MainRegionController>();
			controller.ToolbarVM = new ToolBarController();
		}
	}
}
