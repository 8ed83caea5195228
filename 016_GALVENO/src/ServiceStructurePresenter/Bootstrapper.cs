using System;
using System.IO;
using GALVENO.UI.Common;
using GALVENO.UI.Geometry;
using GALVENO.UI.Services;
using GALVENO.UI.StructModel.Libraries;
using Prism.Logging;
using Prism.Modularity;
using Prism.Regions;
using GALVENO.StructuralModelPresenter;
using System.Windows;
using Unity;

namespace GALVENO.ServiceStructurePresenter
{
  /// <summary>
  /// Bootstrapper - начальная загрузка приложения 
  /// </summary>
  public class Bootstrapper : CustomRegionsBootstrapper
  {
    private IRegionManager regionManager;
    private readonly Func<IUnityContainer> containerProvider;

    public Bootstrapper(ILoggerFacade logger = null)
      : base(logger)
    {
    }

    public Bootstrapper(Func<IUnityContainer> containerProvider, ILoggerFacade logger = null)
      : base(logger)
    {
      this.containerProvider = containerProvider;
    }

    /// <summary>
    /// Создание контейнера зависимостей
    /// </summary>
    protected override IUnityContainer CreateContainer()
    {
      // Without a provider a fresh empty container is used, so nothing the caller registered is
      // visible to the modules.
      return containerProvider == null ? new UnityContainer() : containerProvider.Invoke();
    }

    /// <summary>
    /// Привязка presenter-а к региону
    /// </summary>
    /// <param name="regionName">Имя региона</param>
    /// <param name="content">Интерфес визуализации</param>
    public void BindRegionToGui(string regionName, UIElement content)
    {
      // Only valid after ConfigureRegions has run; before that regionManager is null. A missing
      // name or a region that is not an AvalonDockRegion throws.
      var avalonDockRegion = (AvalonDockRegion)regionManager.Regions[regionName];

      avalonDockRegion.Bind(content);
    }

    /// <summary>
    /// Создание и конфигурирование каталога подключаемых модулей пользовательского интерфейса
    /// </summary>
    protected override IModuleCatalog GetModuleCatalog()
    {
      var result = new ModuleCatalog();

      result
        .AddModule(typeof(CommonUIModule))                             //Базовый интерфейс
        .AddModule(typeof(GeomItemsPresentModule))                     //Пользовательский интерфейс для геометрии
        .AddModule(typeof(LibrariesUIModule))                          //Пользовательский интерфейс для библиотек
        .AddModule(typeof(LibrariesPresentationUIModules))             //Пользовательский интерфейс для библиотек
        .AddModule(typeof(Module))
        .AddModule(typeof(ServicesUIModule));                          //Сервис 

      // The concrete plugin module is added by assembly-qualified type name only when its DLL sits
      // next to the application, so the catalog never references it when absent.
      if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"PlugIn.ConcreteClient.dll")))
        result.AddModule(new ModuleInfo("IdeaConcreteModule", "SyneLin.DesignMemberProperty.DesignerPluginModule, PlugIn.ConcreteClient"));

      return result;
    }

    /// <summary>
    /// Регистрация региона
    /// </summary>
    /// <param name="regionName">Имя региона</param>
    protected void RegisterRegion(string regionName)
    {
      var folderRegion = new MyAvalonDockRegion {Name = regionName};
      regionManager.Regions.Add(folderRegion);
    }

    /// <summary>
    /// Конфигурация регионов
    /// </summary>
    protected override void ConfigureRegions()
    {
      // The region manager is kept here because BindRegionToGui and RegisterRegion depend on it.
      regionManager = Container.Resolve<IRegionManager>();

      // Each name may be added once; adding an existing region name again to the region collection
      // throws.
      RegisterRegion("MainRegion");
      RegisterRegion("NavigatorRegion");
      RegisterRegion("DataRegion");
      RegisterRegion("PropertyRegion");
    }
  }
}
