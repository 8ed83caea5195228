/*
 * Turns the Unity container passed in as the input parameter into a structural model presenter. It
 * registers a plugin manager, runs the bootstrapper on that same container, then registers a dock
 * controller and the main view model as shared instances.
 */
using System;
using System.Threading;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.ServiceStructurePresenter;
using GALVENO.UI.Common;
using SyneLin.Common.PlugIn;
using Unity;
using GALVENO.StructuralModelPresenter;
using Unity.Lifetime;
 
namespace GALVENO.Services
{
  public class ServiceEntryPoint : IServiceEntryPoint
  {
    
    #region IServiceEntryPoint Members

    public ServiceEntryPoint()
    {
     
    }

    /// <inheritdoc />
    public IModel GetModel(object serviceInputParam, Action<double, string> progress = null, CancellationTokenSource cancellationTokenSrc = null,
      object data = null)
    {
      // The direct cast throws InvalidCastException if the parameter is not a Unity container.
      var container = (IUnityContainer) serviceInputParam;

      var inputData = container.Resolve<IServiceInputParam>();
      if (container == null || inputData == null)
      {
        throw new ArgumentException($"Can not run SMV - invalid input parameters");
      }

      var pluginManager = new WsPluginManager(container);
      container.RegisterInstance<IWsPluginManager>(pluginManager);

      var smModel = new StructModelPresenterModel(inputData);
      // The provider lambda makes the bootstrapper reuse this container, so the plugin manager
      // registered above is visible to the modules it loads.
      var smBoot = new Bootstrapper(() => container);

      smBoot.Run();

      //Получение контроллера панелей
      var dockController = new DockController();
      container.RegisterInstance(dockController, new ContainerControlledLifetimeManager());

      //Создание главного VM SMV
      var vm = container.Resolve<StructuralModelPresenterVM>();
      // Registering the resolved instance makes later resolutions of this view model type return
      // this same object.
      container.RegisterInstance(vm); //Регистрация, как синглтон
      IModel resModel;

      resModel = smModel;

      return resModel;
    }

    /// <inheritdoc />
    public void ShowModel(IModel model, object parentWindow = null, Action<object> action = null)
    {
    }

    /// <inheritdoc />
    public object Container { get; }

    #endregion
  }
}
