/*
 * Registers the tendon designer's view model, ribbon, status bar, navigator and detail presenters
 * with Unity when Prism asks the module to register types. Prism builds the module with the shared
 * container and region manager, then calls RegisterTypes, which hands off to
 * RegisterViewsAndServices. That method writes into the injected Unity container rather than the
 * containerRegistry argument. Most presenters are named registrations keyed by a view model's full
 * type name, so other code can resolve a Control by name from the type of the object it must show.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.Common;
using GALVENO.UI.Concrete.Presenters.CheckLimitStatePresentation;
using GALVENO.UI.Concrete.Presenters.CheckLimitStatePresentation.CheckLimitStateLinearVM;
using GALVENO.UI.Concrete.Presenters.SingleClickPresentation.ConcreteVMs;
using GALVENO.UI.Services.Prestress.Presenters;
using GALVENO.UI.Services.Prestress.StatusBar;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.Settings.ProtokolSetting;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using System.Windows.Controls;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
  /// <summary>
  /// Module registering the views and services of the tendon designer.
  /// </summary>
  public class TendonDesignerModule : IModule
  {
    /// <summary>
    /// Unity container injected by Prism; every registration below is made on it.
    /// </summary>
    private readonly IUnityContainer container;
    private readonly IRegionManager regionManager;

    #region Methods

    public TendonDesignerModule(IUnityContainer container, IRegionManager regionManager)
    {
      this.container = container;
      this.regionManager = regionManager;
    }

    /// <inheritdoc />
    public void OnInitialized(IContainerProvider containerProvider)
    {
    }

    /// <summary>
    /// Called by Prism before OnInitialized; the containerRegistry argument is not used, because
    /// registrations go through the stored container instead.
    /// </summary>
    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
      RegisterViewsAndServices();
    }

    protected void RegisterViewsAndServices()
    {
      // Unnamed mapping, so resolving IServiceViewModel without a name yields a
      // TendonDesignerViewModel; RegisterType without a lifetime manager is transient in Unity, so
      // every resolve here creates a fresh instance.
      container.RegisterType<IServiceViewModel, TendonDesignerViewModel>();

      // Ribbon for commands 
      container.RegisterType<Fluent.Ribbon, RibbonControl>("ServiceOneToolBar");

      // Keys such as ServiceOneStatusBar and ServiceOneNavigator are plain strings, so a resolve
      // of Control or UserControl must pass exactly the same text.
      container.RegisterType<Control, StatusBarControl>("ServiceOneStatusBar");

      container.RegisterType<UserControl, TendonDesignerNavigator>("ServiceOneNavigator");

      container.RegisterType<UserControl, TendonLosses>("TendonLosses");

      //info control
      container.RegisterType<UserControl, TendonDesignerInfoControl>("InfoControl");

      // bonded tendon presenter
      container.RegisterType<Control, BondedTendonPresenter>(typeof(BondedTendonDetailViewModel).ToString());

      // beam construction stages presenter control
      container.RegisterType<Control, BeamConstrStagesPresenter>
          (typeof(DesignMemberConstrStagesViewModel).ToString());


      container.RegisterType<Control, PretensionedTendonGroupDetailPresenter>
          (typeof(PretensionedTendonGroupDetailViewModel).ToString());

      // These keys are string literals spelling type names, so renaming or moving the matching
      // view model class does not update them, and a lookup by the new type name would then find
      // nothing.
      container.RegisterType<Control, ToolBar.Ribbon.Common.TendonDimGridSet>("GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common.TendonDimGridSetVM");
      container.RegisterType<Control, ToolBar.Ribbon.Common.TendonSpacerPropertyDlg>("GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common.TendonSpacerPropertyVM");

      container.RegisterType<Control, Presenters.TendonSourceGeometrySpanPointPresenter>(typeof(TendonSourceGeometrySpanPointViewModel).ToString());
      container.RegisterType<Control, Presenters.TendonSourceGeometrySpanPointHorizontalLengthPresenter>(typeof(TendonSourceGeometrySpanPointHorizontalLengthViewModel).ToString());
      container.RegisterType<Control, Presenters.TendonSourceGeometrySpanPointRadiusPresenter>(typeof(TendonSourceGeometrySpanPointRadiusViewModel).ToString());
      // Keyed by a geometry type rather than a view model, so a FergusonControlPoint object itself
      // is matched to its presenter by its full type name.
      container.RegisterType<Control, Presenters.FergusonControlPointPresenter>(typeof(CI.Geometry2D.FergusonControlPoint).ToString());

      // Protocol chapters are keyed by Type.Name, the short class name without namespace, unlike
      // the ToString full-name keys used elsewhere; code resolving a chapter must build its key
      // the same way.
      container.RegisterType<HtmlProtocolChapter, ChapterTendonResultEc2>(typeof(TendonResultViewModelEc2).Name);
      container.RegisterType<HtmlProtocolChapter, ChapterTendonResultSIA>(typeof(TendonResultViewModelSIA).Name);

      container.RegisterType<Control, ItemSelectorPresenter>(typeof(ItemSelectorData).ToString());
      container.RegisterType<Control, Presenters.LoadBalancingTabPresenter>("GALVENO.UI.Services.Prestress.TendonResultCollection");

      // Common Tools - Tools / Options settings

      container.RegisterType<SettingsPagePresenter, GALVENO.UI.Services.Prestress.Presenters.BeamPresentationView>(typeof(StructuralModelPresenter.Presenter2D.BeamPresentationSettings).ToString());
      // Each settings page is keyed by the full name of the settings class it edits, e.g. the full
      // name of LoadPresentationSettings resolves to LoadPresentationView.
      container.RegisterType<SettingsPagePresenter, GALVENO.UI.Services.Prestress.Presenters.LoadPresentationView>(typeof(Settings.LoadPresentationSettings).ToString());
      container.RegisterType<SettingsPagePresenter, GALVENO.UI.Services.Prestress.Presenters.ResultPresentationView>(typeof(Settings.ResultPresentationSettings).ToString());
      container.RegisterType<SettingsPagePresenter, GALVENO.UI.Services.Prestress.Presenters.TendonPresentationView>(typeof(Settings.TendonPresentationSettings).ToString());
      container.RegisterType<SettingsPagePresenter, GALVENO.UI.Services.Prestress.Presenters.UncoiledViewPresentationView>(typeof(Settings.UncoiledViewPresentationSettings).ToString());

      container.RegisterType<Control, SliceGenerationControl>(typeof(CheckPositionGenerationViewModel).ToString());
      container.RegisterType<Control, SliceCreateControl>(typeof(CheckPositionCreateViewModel).ToString());
      container.RegisterType<Control, MoveCopyControl>(typeof(MoveCopyViewModel).ToString());
      container.RegisterType<Control, SettingPositionOfPolylineControl>(typeof(SettingPositionOfPolylineViewModel).ToString());
      container.RegisterType<Control, PointsTableControl>(typeof(PointsTableViewModel).ToString());

      container.RegisterType<Control, FEMCalcErrorPresenter>(typeof(FEMCalcErrorVM).ToString());

      // Construction stages presenter control
      container.RegisterType<Control, ConstrStagesPresenter>(typeof(ConstrStagesViewModel).ToString());

      // Protocolsetting item control
      container.RegisterType<Control, ProtocolSettingsItemControl>("GALVENO.Services.Prestress.ProtocolSettingsItem");

      // Project setting
      container.RegisterType<Control, GALVENO.ConcServicePresentation.ProjectSettingControl>("GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation.ProjectDataViewModel");

      // Concrete setting
      container.RegisterType<Control, GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.ConcreteCodeValuesPresenter>("GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2");
      // EC2 and SIA concrete setups each get their own presenter, chosen by the full name of the
      // setup class.
      container.RegisterType<Control, GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.ConcreteCodeValuesSIAPresenter>("GALVENO.Services.Setup.Concrete.SIA.ConcSetupSIA");

    }

    #endregion
  }
}
