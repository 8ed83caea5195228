/*
 * Drives the reinforcement task of the editor: it shows the owner's stirrup, looped-bar, vertex,
 * layer and material lists, and keeps a setup data object whose change events run through
 * Setup_OnChanged. Most setup changes mark the owner modified and redraw. Enter and Leave attach
 * and detach a mouse-hit handler on the 2D scene, so they must be called in pairs. OnDataChanged
 * maps change records to command and GUI refreshes. AddRibbonControls copies member setup values
 * into the data before it builds the ribbon groups.
 */
using CI.ControlLibraryWpf;
using CI.SceneDrw2D;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.PlugIn.Framework;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using SyneLin.WsLibBlock2DService;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Grcs;
using PrideZa.Diagnostics;

namespace SyneLin.Grcs;

public partial class TaskReinforcementVM : VMControllerChild<GrcsEditorVM, ReinforcementSetupDataWr, IGrcsEditorDAL>,
  ITaskReinforcement
{
  /// <summary>
  /// When true, the next OnDataChanged call also resets menus and view items, then clears the flag
  /// whether or not any record matched.
  /// </summary>
  private bool templateAction;
  /// <summary>
  /// Holds the same list object that was last passed to AddRibbonControls.
  /// </summary>
  private List<Control> ribbonControls;
  private IList<LabelCssPointSource> currentLabelCssPoint;
  private Scene2D myScene;

  public TaskReinforcementVM( GrcsEditorVM owner )
    : base( owner )
  {
  }

  public DiViewModelList<GrcsStirrupVM> Stirrups => Owner.Stirrups;

  public DiViewModelList<GrcsLoopedBarsVM> LoopedBars => Owner.LoopedBars;

  public DiViewModelList<GrcsStirrupVertexVM> StirrupVertexes => Owner.StirrupVertexes;

  public DiViewModelList<GrcsLongReinfLayerVM> ReinfLayers => Owner.ReinfLayers;

  public GrcsProjectDataWr GrcsProjectDataWrapper => Owner.Project.GrcsProjectDataWrapper;

  public DiViewModelList<MaterialVM> Material => Owner.Material;

  public int SelectedTabIndex
  {
    get => Data.SelectedTabIndex;
    set
    {
      // Equal values are skipped, so re-selecting the current tab writes nothing. The setter
      // raises no notification of its own.
      if (value == Data.SelectedTabIndex)
        return;
      Data.SelectedTabIndex = value;
    }
  }

  public TypeIdent ActualTypeIdent
  {
    get => Data.ActualTypeIdent;
    // There is no equality check, so every assignment raises notifications for both
    // ActualTypeIdent and SelectedTabIndex.
    set
    {
      Data.ActualTypeIdent = value;
      NotifyPropertyChanged( "ActualTypeIdent" );
      NotifyPropertyChanged( "SelectedTabIndex" );
    }
  }

  public bool SingleBarLayer
  {
    get
    {
      // A missing LongReinforcement counts as false, not as an error.
      var longReinforcement = LongReinfICompToViewItem.LongReinforcement;
      return longReinforcement != null && longReinforcement.SingleBarLayer;
    }
  }


  protected override ReinforcementSetupDataWr CreateSetup( Unity.IUnityContainer unityContainer,
    IUrService urService )
  {
    ReinforcementSetupDataWr reinforcementSetupDataWr = new ReinforcementSetupDataWr();
    // The wrapper is registered with the service before the tab index is set and the handler is
    // attached.
    urService.Register( reinforcementSetupDataWr );
    reinforcementSetupDataWr.SelectedTabIndex = 0;
    reinforcementSetupDataWr.OnChanged +=Setup_OnChanged;
    return reinforcementSetupDataWr;
  }

  private void Setup_OnChanged( object sender, string propName, Type propType, object oldValue, object newValue )
  {
    switch ( propName )
    {
      case "ExecChangeLongitudinalBarsType":
        NotifyPropertyChanged( "SelectedTabTitle" );
        return;
      case "LongRebarDefinition":
      case "ExecChangeTransverseType":
      case "SingleBarLayer":
        Owner.SetModified();
        Owner.RefreshDrawing();
        return;
      case "SelectedTabIndex":
        Owner.SetModified();
        Owner.RefreshDrawing();
        return;
      case "SelectedTabTitle":
        // newValue is cast to int. For example, 0 selects barDefinition. With the longitudinal
        // type, 1 selects line and 2 selects transverseReinforcementPoints. Without it, 1 selects
        // transverseReinforcementPoints and any other value selects line.
        if ( ( int )newValue == 0 )
          SelectedTab = TypeIdent.barDefinition;
        else if ( IsLongitudinalBarsType )
          SelectedTab = (int) newValue != 1 ? TypeIdent.transverseReinforcementPoints : TypeIdent.line;
        else
          SelectedTab = (int) newValue == 1 ? TypeIdent.transverseReinforcementPoints : TypeIdent.line;
        NotifyAll();
        NotifyPropertyChanged( "SelectedTab" );
        Owner.SetModified();
        Owner.RefreshDrawing();
        ChangeLongitudinalBarsTypeCommand.RaiseCanExecuteChanged();
        return;
      case "UseConcreteEnvelope":
        // The flag goes to the service with an empty callback, and unlike most cases this one does
        // not call SetModified.
        myService.SetUseConcreteEnvelope( ( bool ) newValue, res => {} );
        NotifyPropertyChanged( "UseConcreteEnvelope" );
        return;
      case "Inclined":
        myService.SetInclined( ( bool ) newValue, res => {} );
        NotifyPropertyChanged( "Inclined" );
        return;
      default:
        Owner.SetModified();
        // Unlike the named cases, this calls the task's own RefreshDrawing rather than
        // Owner.RefreshDrawing.
        RefreshDrawing();
        return;
    }
  }

  public override void InitializeVM( bool bStart )
  {
    // With longitudinal management on, having no longitudinal materials selects the default tab
    // with false; having materials leaves the tab unchanged.
    if ( LongReinfManagement )
    {
      if ( LongitudinalMaterials.Items.Count < 1 )
      {
        SelectDefaultTab( false );
        return;
      }
    }

    // Because && binds tighter than ||, the tab is also kept when management is off, there is at
    // least one transverse material and UseConcreteEnvelope is set. Every other case selects the
    // default tab with true.
    if ( LongReinfManagement ||
         TransverseMaterials.Items.Count >= 1 && UseConcreteEnvelope )
      return;
    SelectDefaultTab( true );
  }

  public override void CleanVM()
  {
  }

  public override void Enter()
  {
    // The handler is attached only when the owner's control is a Drawing2DControl. Leave uses the
    // same test so it removes exactly what Enter added.
    if ( Owner == null || !(Owner.mViewModelControl is Drawing2DControl mViewModelControl) )
      return;
    mViewModelControl.Scene.Presenter.HitMouse += OnHitMouseInScene;
  }

  public override void Leave()
  {
    if ( Owner == null || !(Owner.mViewModelControl is Drawing2DControl mViewModelControl) )
      return;
    mViewModelControl.Scene.Presenter.HitMouse -= OnHitMouseInScene;
  }

  public override void OnDataChanged( DataChangedEventArg arg )
  {
    // Records any matching record kind, so that the editor refresh at the end runs once at most
    // per call.
    bool flag = false;
    DataChangedEventArg.Rec rec = arg.GetParams( TypeIdent.transverseReinforcementPoints.ToString() );
    if ( !rec.IsEmpty )
    {
      ChangeLongitudinalBarsTypeCommand.RaiseCanExecuteChanged();
      if ( templateAction )
      {
        ViewDrawingLayout.SetMenus();
        ViewDrawingLayout.myViewModelControl = null;
      }

      flag = true;
    }

    rec = arg.GetParams( TypeIdent.layout.ToString() );
    if ( !rec.IsEmpty )
    {
      if ( templateAction )
      {
        LongReinfICompToViewItem.UpdateGui();
        LongReinfICompToViewItem.DeleteViewItem = null;
      }

      flag = true;
    }

    rec = arg.GetParams( TypeIdent.line.ToString() );
    if ( !rec.IsEmpty )
      flag = true;
    rec = arg.GetParams( TypeIdent.loopedBars.ToString() );
    if ( !rec.IsEmpty )
      flag = true;
    rec = arg.GetParams( TypeIdent.barDefinition.ToString() );
    if ( !rec.IsEmpty )
    {
      ChangeLongitudinalBarsTypeCommand.RaiseCanExecuteChanged();
      if ( LongReinfManagement )
        NotifyPropertyChanged( "SelectedTabTitle" );
      flag = true;
    }

    // The flag is cleared after the first data change, so the template handling above applies only
    // once.
    if ( templateAction )
      templateAction = false;
    // Manage and NotifyAll run only when at least one of the five record kinds was non-empty.
    if (!flag )
      return;
    RVCEditor.Manage( true );
    Owner.NotifyAll();
  }

  public override void AddRibbonControls( List<Control> controls, TypeRibbon typeRibbon )
  {
    if ( Owner.Project.GrcsProjectDataWrapper != null )
    {
      if ( Owner.Project.GrcsProjectDataWrapper.MemberSetup != null )
      {
        GrcsSetupPresenter memberSetup = Owner.Project.GrcsProjectDataWrapper.MemberSetup;
        // Member setup values are copied before the base call, so the ribbon controls created
        // below read the current entry, exit, length and bend values.
        Data.EntryPoint = memberSetup.EntryPoint;
        Data.ExitPoint = memberSetup.ExitPoint;
        Data.Length = memberSetup.Length;
        Data.BendRadiusInner = memberSetup.BendRadiusInner;
        Data.Callout1 = Owner.Project.GrcsProjectDataWrapper.Callout1;
        Data.Callout2 = Owner.Project.GrcsProjectDataWrapper.Callout2;
        Data.IsUseForCalculation = IsUseForCalculation;
      }
    }

    base.AddRibbonControls( controls, typeRibbon );
    controls.Add( CreateRibbonAction() );
    // The view-drawing group appears when longitudinal management is on, or otherwise only for
    // tabs 0 and 1.
    if ( Owner.ProjectDataWrapper.LongReinfManagement || SelectedTabIndex < 2 )
      controls.Add( CreateRibbonViewDrawing() );

    controls.Add( CreateRibbonViewLayout() );
    if ( Owner.Project.GrcsProjectDataWrapper?.LongReinfManagement == true )
    {
      // The side drawing is added only when the project enables longitudinal management and
      // TransvReinforcementManagement is 0.
      if ( TransvReinforcementManagement == 0 )
        controls.Add( Owner.CreateRibbonViewSideDrawing() );
    }

    var groupCrossSectionPoints = new GroupCrossSectionPoints();
    groupCrossSectionPoints.DataContext = this;
    controls.Add( groupCrossSectionPoints );
    var groupCoverDrawing = new GroupCoverDrawing();
    groupCoverDrawing.DataContext = this;
    controls.Add( groupCoverDrawing );
    if ( CalculatedMode )
      controls.Add( new GroupCalculation() { DataContext = Owner } );
    // The list is kept by reference, so controls added to it later by the caller are also seen
    // here.
    ribbonControls = controls;
    NotifyAll();
  }

  public override Control GetDataControl() => GrcsGui;
}
