/*
 * A Prism module whose RegisterTypes phase registers named Control mappings in the Unity container
 * supplied through its constructor, rather than in the registry Prism passes in; OnInitialized
 * does no work.
 */
using GALVENO.ServiceOnePresentation;
using GALVENO.ServiceTypes;
using GALVENO.UI.Common;
using GALVENO.UI.Services;
using Prism.Ioc;
using Prism.Modularity;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace GALVENO.UI.StructModel
{
    public class ServiceOnePresentaionModule : IModule
    {
        private readonly IUnityContainer container;

        public ServiceOnePresentaionModule(IUnityContainer container)
        {
            this.container = container;
        }

        public void OnInitialized(IContainerProvider containerProvider)
        { }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            RegisterViewsAndServices();
        }

        protected void RegisterViewsAndServices()
        {

            //Register Model DataViews
            this.container.RegisterType<Control, DesignOptionSteelSWCCDataVM>("DesignOptionSteelSWCCDataVM");
            // Each view is keyed by a string name under the Control type and resolved by that
            // name; registering the same name again replaces the earlier mapping.
            this.container.RegisterType<Control, ProtocolSettingsSteelSectionControl>("ProtocolSettingsSteelSectionControl");

        }
    }
}
