/*
 * Prism module that registers this service's view model, views and controls in the Unity container
 * when Prism calls RegisterTypes. Registrations go to the injected IUnityContainer, not to the
 * IContainerRegistry argument. Most of them are named, so consumers resolve a control by its
 * string key; for several controls that key is the full name of the view model the control
 * presents.
 */
using System.Windows.Controls;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace GALVENO.UI.Services.ServiceOne
{
	public class Module : IModule
	{
		private readonly IUnityContainer container;
		private readonly IRegionManager regionManager;

		public Module(IUnityContainer container, IRegionManager regionManager)
		{
			this.container = container;
			this.regionManager = regionManager;
		}

		/// <summary>
		/// Nothing happens after initialization; all setup is done in RegisterTypes.
		/// </summary>
		public void OnInitialized(IContainerProvider containerProvider)
		{
		}

		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			RegisterViewsAndServices();
		}

		protected void RegisterViewsAndServices()
		{
			// ContainerControlledLifetimeManager makes the view model a singleton within the
			// container, so every resolve of IServiceViewModel returns the same instance. The
			// named registrations below use Unity's default lifetime, so each resolve creates a
			// new instance.
			container.RegisterType<GALVENO.UI.Common.IServiceViewModel, SteelServiceOneViewModel>(new ContainerControlledLifetimeManager());
			container.RegisterType<Control, GALVENO.ServiceOnePresentation.StatusBar.StatusBarControl>("ConcServicePointStatusBar");
			container.RegisterType<UserControl, RibbonControl>("ServiceOneToolBar");
			container.RegisterType<UserControl, GALVENO.UI.NavigatorServiceOneSWCCSteel>("ServiceOneNavigator");
			container.RegisterType<DataGrid, GALVENO.Results.ResultsBasicDataItemPresent>("GALVENO.Results.SteelBasicDataItemPresent");
			container.RegisterType<UserControl, GALVENO.ServiceOnePresentation.SteelDataPropInfoControl>("GALVENO.UI.StructModel.SteelStructureModelView.SteelDataPropVM");
			container.RegisterType<UserControl, AppServiceOneSettingControl>("AppServiceOneSettingControl");
			container.RegisterType<Control, GALVENO.ServiceOnePresentation.SteelCodeValuesPresenter>("GALVENO.Services.Setup.Steel.ECEN.SteelSetupECEN");
			container.RegisterType<Control, GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditView.LTBRestraintPointNewEditView>("GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditVM.LTBRestraintPointNewEditVM");
			container.RegisterType<Control, GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditView.LTBRestraintLineNewEditView>("GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditVM.LTBRestraintLineNewEditVM");
			container.RegisterType<Control, GALVENO.UI.Services.ServiceOne.LTBRestraints.TableView.LTBRestrainsDataView>("LTBRestrainsDataView");
			container.RegisterType<Control, GALVENO.Services.Common.ServiceOne.SystemLengthSetValueControl>("GALVENO.Services.Common.ServiceOne.SystemLengthSetValueVM");
			container.RegisterType<Control, GALVENO.UI.Services.ServiceOne.ServiceOneView.MessageControl>("MessageControl");
		}
	}
}
