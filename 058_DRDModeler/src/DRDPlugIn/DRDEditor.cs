/*
 * Serves as the front end for a set of open design items, each an IDRDEditorItem keyed by a design
 * Guid, and forwards nearly every request to the item that is currently actual. ReadData and
 * DirectSetDRDesignItem are the only places that choose, create or refresh the actual item, so
 * they must run before the forwarding members, which index the item dictionary directly. Beside
 * the forwarding, the class builds its own 2D scenes for general shapes, polylines and material
 * diagrams and fills default material command data. It also owns a lazily created 3D scene
 * controller and a calculation controller, and disposes them together with the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using GALVENO.StructModel.Libraries;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.Common.Parameters;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.DRDesign.Data;
using CI.SceneDrw2D;
using DRDModeler.DRDPlugIn.Services;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Graph;
using DRDModeler.DRDPlugIn.Service.Scene3D.Data;
using DRDModeler.DRDPlugIn.Service.Scene3D;
using CI.Geometry2D;
using SyneLin.GeometricItems;
using CI.GraphicModel;
using GALVENO.Services.Setup;
using Unity;
using Unity.Resolution;
using Region = SyneLin.GeometricItems.Region;
using Polyline = SyneLin.GeometricItems.Polyline;
using DRDModeler.Properties;
using SyneLin.TemplateFileManagerUI;
using SyneLin.Templates;
using DRDModeler.DRDPlugIn.DataContract;
using SyneLin.DRDesignCalculator.Solver;
using SyneLin.DRDesignCalculator.IfcConvert;
using SyneLin.DRDesignCalculator.XmlConvert;
using SyneLin.DRDesignCalculator.Report;
using SyneLin.DRDesignCalculator.CSA;
using CI.DataModel;
using SyneLin.WsBasicTypes;
using SyneLin.DRDesignDRModel2DClearSript;
using IdeaDiag = PrideZa.Diagnostics;
using CI.Loading;
using DRDModeler.Data;
using Concrete = GALVENO.Services.Setup.Concrete;
using DRDModeler.DynamicXmlSerialization;
using SyneLin.PictureGalleryUI;

namespace DRDModeler.DRDPlugIn
  {
  /// <summary>
  /// Palette settings and the 3D controller are shared across items, while geometry, results and
  /// parameters live in the per-item objects. Any member that reads myItems [myActualItem] throws
  /// KeyNotFoundException while myActualItem is Guid.Empty or names an id that was never added, and
  /// throws NullReferenceException after Dispose has set myItems to null. ActualItem, ActualContext
  /// and GetItem return null in some of these cases instead.
  /// </summary>
  public class DRDEditor : WsDataRecorderBase<DRDDataContract.TypeTable>,
                          IDRDEditor,
                          IParametersService,
                          IDRDEditorItemOwner,
                          IDRDEditorContextProvider,
                          IDisposable
    {
    /// <summary>
    /// Shared logger for all editor instances; here it only records a failed region conversion at
    /// debug level.
    /// </summary>
    static IdeaDiag.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger ("drdmodeler.drdplugin.drdeditor");
    IUnitsProvider myUnitsProvider;
    IUnityContainer myContainer;
    IDRDDataManagerProvider myDataManagerProvider;
    LibDataFactory myLibDataFactory;
    DRDMaterialFactory myDRDMaterialFactory;
    /// <summary>
    /// Handed to every newly resolved DRDEditorItem through a "wsCallBack" parameter override.
    /// DRDAnalysisAll resolves its own callback from the container instead of using this one.
    /// </summary>
    IWsCallback wsCallBack = null;
    /// <summary>
    /// Kept here so that a 3D controller created later by AssignViewportToController starts with
    /// the last palette set; it is also passed into the 2D scene builders.
    /// </summary>
    PaletteSettingData paletteSettings = null;

    /// <summary>
    /// Null until the first AssignViewportToController call, and every SceneRegenerate method does
    /// nothing while it is null.
    /// </summary>
    Scene3DController myScene3DController;
    DRDCalculationController calcController;

    /// <summary>
    /// Open items keyed by design id. An entry is added the first time ReadData or
    /// DirectSetDRDesignItem meets an id, and entries are only released in Dispose.
    /// </summary>
    Dictionary<Guid, IDRDEditorItem> myItems;
    /// <summary>
    /// Guid.Empty until the first ReadData or DirectSetDRDesignItem call.
    /// </summary>
    Guid myActualItem;

    public DRDEditor (IUnityContainer container, IUnitsProvider units, IDRDDataManagerProvider dataManagerPr, LibDataFactory dataFactory, DRDMaterialFactory drdMaterialFactory, IWsCallback wsCallBack)
      : base ()
      {
      myUnitsProvider = units;
      myContainer = container;
      myDataManagerProvider = dataManagerPr;
      myLibDataFactory = dataFactory;
      myDRDMaterialFactory = drdMaterialFactory;
      myItems = new Dictionary<Guid, IDRDEditorItem> (0);
      myActualItem = Guid.Empty;
      // Registering the editor in the shared container makes it resolvable as
      // IDRDEditorContextProvider by anything resolved from that container afterwards, including
      // the editor items created in ReadData.
      container.RegisterInstance<IDRDEditorContextProvider> (this);
      // The calculation controller is created during construction, reading its working directory
      // from the container.
      InitCalcControler ();
      this.wsCallBack = wsCallBack;
      }

    public ParameterTypes GetAllParamTypes ()
      {
      return GetParamService ().GetAllParamTypes ();
      }

    public ParameterData CreateDefaultParam (ParameterTypeData paramType)
      {
      return GetParamService ().CreateDefaultParam (paramType);
      }

    public BoolParam SaveParams ()
      {
      return GetParamService ().SaveParams ();
      }

    public ModelPropDescriptor[] GetModelProperties ()
      {
      return GetParamService ().GetModelProperties ();
      }

    public ObjectWithParamsDesc[] GetObjectsWithParams ()
      {
      return GetParamService ().GetObjectsWithParams ();
      }

    IParametersService GetParamService ()
      {
      // Parameter calls go to the actual item's Parameters, so each IParametersService member
      // above works on one design at a time and fails with KeyNotFoundException until an item has
      // been made actual.
      IDRDEditorItem item = myItems [myActualItem];
      return item.Parameters;
      }

    public IUnityContainer Container
      {
      get
        {
        return myContainer;
        }
      }

    public IDRDEditorItem ActualItem
      {
      get
        {
        // Only Guid.Empty gives null; an actual id without a dictionary entry still throws
        // KeyNotFoundException.
        if (myActualItem == Guid.Empty)
          return null;
        return myItems [myActualItem];
        }
      }

    public IDRDEditorItem GetItem (Guid id)
      {
      // Unlike ActualItem, an unknown id gives null rather than an exception.
      if (!myItems.ContainsKey (id))
        return null;
      return myItems [id];
      }

    public Guid ActualItemId
      {
      get
        {
        return myActualItem;
        }
      }

    public IUnitsProvider UnitsProvider
      {
      get
        {
        return myUnitsProvider;
        }
      }

    public LibDataFactory LibDataFactory
      {
      get
        {
        return myLibDataFactory;
        }
      }

    public DRDMaterialFactory DRDMaterialFactory
      {
      get
        {
        return myDRDMaterialFactory;
        }
      }

    public IDRDesignIO InputOutputManager
      {
      get
        {
        // Reflects the provider's current manager, which can name a different design than
        // myActualItem until the next ReadData brings them together.
        return myDataManagerProvider.ActualManager;
        }
      }

    public DRDCalculationController CalcController
      {
      get
        {
        return calcController;
        }
      }

    public IDRDEditorContext ActualContext
      {
      get
        {
        if (myActualItem == Guid.Empty)
          return null;
        // Direct cast: an item that does not implement IDRDEditorContext makes this throw
        // InvalidCastException rather than return null.
        return (IDRDEditorContext)myItems [myActualItem];
        }
      }

    Guid ProviderDRDesignID
      {
      get
        {
        // The design id that ReadData uses to decide which item becomes actual.
        return myDataManagerProvider.ActualManager.DRDesignID;
        }
      }

    public PaletteSettingData PaletteSettings
      {
      get
        {
        return paletteSettings;
        }
      }
    #region DRDesignFileAccess
    /// <summary>
    /// Reads the design data
    /// </summary>
    public DRDDataContract ReadData ()
      {
      // The actual item follows the data manager provider. A changed id switches the actual item,
      // creating and initializing it when it is new and refreshing it when it already exists. An
      // unchanged id just refreshes it.
      Guid idNew = ProviderDRDesignID;
      if (myActualItem != idNew)
        {
        // myActualItem is set before the item is resolved, so if Resolve throws, the id stays
        // actual without a dictionary entry and later lookups throw KeyNotFoundException.
        myActualItem = idNew;
        if (!myItems.ContainsKey (idNew))
          {
          // Unity builds the item and injects this editor as "context" and the stored callback as
          // "wsCallBack" through parameter overrides.
          DRDEditorItem item = myContainer.Resolve<DRDEditorItem> (new ParameterOverrides {
            {"context", this},
            {"wsCallBack", wsCallBack},
          }.OnType<DRDEditorItem> ());
          // The script execution context is repointed on every switch of the actual item; for a
          // new item this happens before it is added and initialized.
          myContainer.Resolve<IScriptExecutionContextProvider> ().Context = item;
          myItems.Add (idNew, item);
          item.Initialize ();
          }
        else
          {
          myContainer.Resolve<IScriptExecutionContextProvider> ().Context = myItems [idNew];
          myItems [idNew].Refresh ();
          }
        }
      else
        {
        // With the same id as before there is no context switch, only a refresh.
        myItems [myActualItem].Refresh ();
        }
      // An item that is not an IDRDesignDataRepository yields null data rather than an exception.
      IDRDesignDataRepository model = myItems [myActualItem] as IDRDesignDataRepository;
      if (model == null)
        {
        return null;
        }
      return model.DataWs;
      }

    /// <summary>
    /// Writes the design data
    /// </summary>
    public BoolParam SaveData (DRDDataContract data)
      {
      // Saving commits the actual item and wraps its success flag.
      bool result = myItems [myActualItem].Commit ();
      return new BoolParam () { Value = result };
      }

    protected override List<WsDataRecord> SelfModif (string idContract, byte [] dataModif)
      {
      // Incremental modifications coming from the base recorder are always applied to the actual
      // item.
      return myItems [myActualItem].SelfModif (idContract, dataModif);
      }
    #endregion DRDesignFileAccess

    /// <summary>
    /// Method to set the whole DRDEditor item.
    /// </summary>
    /// <param name="idIO">the guid of editor item</param>
    /// <param name="data">the data</param>
    /// <returns>true</returns>
    public bool DirectSetDRDesignItem (Guid idIO, DRDDataContract data)
      {
      // Works like ReadData, but the actual item is chosen by idIO instead of the data manager
      // provider. Items are filled from the given data with DirectInitialize when new or
      // DirectRefresh when already open. Returns true whenever no exception is thrown.
      if (myActualItem != idIO)
        {
        myActualItem = idIO;
        if (!myItems.ContainsKey (idIO))
          {
          DRDEditorItem item = myContainer.Resolve<DRDEditorItem> (new ParameterOverrides {
            {"context", this},
            {"wsCallBack", wsCallBack},
          }.OnType<DRDEditorItem> ());
          myContainer.Resolve<IScriptExecutionContextProvider> ().Context = item;
          myItems.Add (idIO, item);
          item.DirectInitialize (data);
          }
        else
          {
          myContainer.Resolve<IScriptExecutionContextProvider> ().Context = myItems [idIO];
          myItems [idIO].DirectRefresh (data);
          }
        }
      else
        {
        myItems [myActualItem].DirectRefresh (data);
        }
      return true;
      }

    public BoolParam DRDAnalysisAll (BoolParam silent, List<Guid> calcIds)
      {
      bool result = true;

      // Each entry pairs a model provider with its calculation cases and their objects, as
      // supplied by an item's GetDRDAnalysisItemTask.
      List<Tuple<DRDModelProvider, IList<Tuple<DRCalcCase, IEnumerable<object>>>>> targetItems = new List<Tuple<DRDModelProvider, IList<Tuple<DRCalcCase, IEnumerable<object>>>>> ();

      // Only open items whose key appears in calcIds contribute, and calcIds must not be null. Ids
      // in calcIds without an open item are skipped, and items that return a null task are left
      // out.
      foreach (KeyValuePair<Guid, IDRDEditorItem> item in myItems)
        {
        if (calcIds.Any (c => c == item.Key))
          {
          var task = item.Value.GetDRDAnalysisItemTask ();
          if (task != null)
            {
            targetItems.Add (task);
            }
          }
        }
      // With no collected task nothing is calculated and the result stays true. Otherwise all
      // tasks run together through the calculation controller with the actual item's solver
      // service, so some item must be actual even when it is not among the calculated ones.
      if (targetItems.Count > 0)
        {
        IWsCallback callback = null;
        // The callback comes from the container when one is registered there, and stays null
        // otherwise.
        if (myContainer.IsRegistered<IWsCallback> ())
          callback = myContainer.Resolve<IWsCallback> ();
        result = CalcController.Calculate (targetItems, myItems [myActualItem].SolverService, callback);
        }
      return new BoolParam { Value = result };
      }

    public BoolParam DRDAnalysis (BoolParam silent)
      {
      bool result = myItems [myActualItem].DRDAnalysis (silent.Value);
      return new BoolParam { Value = result };
      }

    public BoolParam CanDRDAnalysis ()
      {
      return new BoolParam { Value = myItems [myActualItem].CanDRDAnalysis () };
      }

    public BoolParam DRDReinforcementDesign (IntParam type)
      {
      bool result = false;      
      // The integer is cast to eDRDesignOptimization. The four known values each pick one design
      // routine of the actual item, and any other value throws NotImplementedException.
      switch ((eDRDesignOptimization)type.Value)
        {
        case eDRDesignOptimization.Linear:
          result = myItems [myActualItem].DRDReinforcementDesign ();
          break;
        case eDRDesignOptimization.Topology:
          result = myItems [myActualItem].DRDReinforcementDesignTopology ();
          break;
        case eDRDesignOptimization.NonlinearTopology:
          result = myItems [myActualItem].DRDReinforcementDesignNonlinearTopology ();
          break;
        case eDRDesignOptimization.Area:
          result = myItems [myActualItem].DRDReinforcementDesignArea ();
          break;
        default:
          throw new NotImplementedException ("DRDReinforcementDesign");
        }
      return new BoolParam { Value = result };
      }      

    public IntParam GetCountWallEdges (IntParam wallId)
      {
      return myItems [myActualItem].GetCountWallEdges (wallId);
      }

    public CheckResultsData GetCheckResultsData (CheckSetupData setup, BoolParam summaryInfo)
      {
      return myItems [myActualItem].GetCheckResultsData (setup, summaryInfo.Value);
      }

    public BoolParam SetFlagClearResultItem ()
      {
      myItems [myActualItem].SetFlagClearResultItem ();
      return new BoolParam { Value = true };
      }

    public CheckResultsData GetLoadResultant (DRDDrawingSetup drawingSetup, IntParam refPointOperationId)
      {
      // A null refPointOperationId is passed on as 0.
      return myItems [myActualItem].GetLoadResultant (drawingSetup, refPointOperationId != null ? refPointOperationId.Value : 0);
      }

    public BoolParam DRDesignResultsReady (IntParam calcCaseId)
      {
      return myItems [myActualItem].DRDesignResultsReady (calcCaseId);
      }

    public BoolParam DRDReinforcementDesignReady (IntParam type)
      {
      // Uses the same mapping as DRDReinforcementDesign, but asks whether the results of the
      // chosen optimization are ready.
      switch ((eDRDesignOptimization)type.Value)
        {
        case eDRDesignOptimization.Linear:
          return myItems [myActualItem].DRDReinforcementDesignReady ();
        case eDRDesignOptimization.Topology:
          return myItems [myActualItem].DRDReinforcementDesignTopologyReady ();
        case eDRDesignOptimization.NonlinearTopology:
          return myItems [myActualItem].DRDReinforcementDesignNonlinearTopologyReady ();
        case eDRDesignOptimization.Area:
          return myItems [myActualItem].DRDReinforcementDesignAreaReady ();
        default:
          throw new NotImplementedException ("DRDReinforcementDesignReady");
        }
      }

    public BoolParam IsReinforcementDispersed (IntParam uniqueId)
      {
      // Stays false when there is no 2D model, no reinforcement with the given UniqueId, or no
      // group that both carries an IReinforcementNetParam attribute and contains that
      // reinforcement.
      bool disperssed = false;
      IDRModel2D model = myItems [myActualItem].DRDesignModel2D;
      if (model != null)
        {
        Reinforcement2D reinf = myItems [myActualItem].DRDesignModel2D.Member.Reinforcements.FirstOrDefault (it => it.UniqueId == uniqueId.Value);
        if (reinf != null)
          {
          // The first matching group wins, and within it the first IReinforcementNetParam
          // attribute supplies the Dispersed flag.
          Model2DGroup dispGroup = model.Member.Groups.FirstOrDefault (g => g.HasAttribute<IReinforcementNetParam> () && g.Members.Contains (reinf));
          if (dispGroup != null)
            {
            disperssed = dispGroup.GetAttributesOfType<IReinforcementNetParam> ().FirstOrDefault ().Dispersed;
            }
          }
        }
      return new BoolParam { Value = disperssed };
      }

    [WsServiceMethodAttribute]
    public BoolParam ClearTopologyDrawingResults ()
      {
      myItems [myActualItem].ClearTopologyDrawingResults ();
      return new BoolParam { Value = true };
      }

    [WsServiceMethodAttribute]
    public BoolParam ClearAreaOptimizationResults ()
      {
      myItems [myActualItem].ClearAreaOptimizationResults ();
      return new BoolParam { Value = true };
      }

    public Dictionary<int, Dictionary<SubCaseType, List<float>>> DRDResultsIncrements (CheckSetupData checkSetupData)
      {
      return myItems [myActualItem].DRDResultsIncrements (checkSetupData);
      }

    public List<CombinationData> GetCombinationRules ()
      {
      return myItems [myActualItem].GetCombinationRules ();
      }

    public LibItemData SetCombinationRule (CombinationData data)
      {
      return myItems [myActualItem].SetCombinationRule (data);
      }

    public List<int> GetAvailableCalcCase (CheckSetupData.TypeTable table, StringParam advancedParam)
      {
      return myItems [myActualItem].GetAvailableCalcCase (table, advancedParam);
      }

    public IDRDSetup GetDrdSetup ()
      {
      return myItems [myActualItem].GetDrdSetup ();
      }

    public LibItemData GetDefaultConcreteSetupData (GuidParam codeType)
      {
      return myItems [myActualItem].GetDefaultConcreteSetupData (codeType);
      }

    public BoolParam ItemDataChanged (List<Guid> selItemChanged)
      {
      return DeleteAllResults (selItemChanged);
      }

    public BoolParam ActualItemDataChanged (BoolParam deleteDesignResult)
      {
      // A null flag counts as true, so design results are deleted as well.
      myItems [myActualItem].DeleteResults (deleteDesignResult == null ? true : deleteDesignResult.Value);
      return new BoolParam { Value = true };

      }

    public BoolParam DeleteAllResults (List<Guid> selItemChanged)
      {
      foreach (KeyValuePair<Guid, IDRDEditorItem> item in myItems)
        {
        // A null or empty list selects every open item. Otherwise only items whose key equals one
        // of the listed ids are cleared, and listed ids without an open item are ignored.
        if (selItemChanged == null || selItemChanged.Count == 0 || selItemChanged.Any (c => c.CompareTo (item.Key) == 0))
          {
          item.Value.DeleteResults (true);
          }
        }
      return new BoolParam { Value = true };
      }

    public BoolParam OnUnitSetingsChanged ()
      {
      // Runs over all open items, not just the actual one.
      foreach (KeyValuePair<Guid, IDRDEditorItem> item in myItems)
        {
        item.Value.ClearResultSceneRepository ();
        }
      return new BoolParam { Value = true };
      }

    public BoolParam RemoveModelProvider (Guid removeItem)
      {
      // Returns false only when no calculation controller exists. The removal itself is delegated
      // with its second argument set to true.
      if (CalcController != null)
        {
        CalcController.RemoveModelProvider (removeItem, true);
        return new BoolParam { Value = true };
        }
      return new BoolParam { Value = false };
      }

    public List<Guid> GetNotOpenItems (List<Guid> checkItems)
      {
      var result = new List<Guid> ();
      // After Dispose, myItems is null and the result is an empty list. Otherwise the ids in
      // checkItems that have no open item are returned in input order, duplicates included.
      if (myItems != null)
        {
        foreach (Guid item in checkItems)
          {
          if (!myItems.Any (c => c.Key.CompareTo (item) == 0))
            {
            result.Add (item);
            }
          }
        }
      return result;
      }

    public DRDEntityInfo GetDRDEntityInfo (object entity)
      {
      return myItems [myActualItem].GetDRDEntityInfo (entity);
      }

    public DRModel2DNonConformities GetModelNonconformities ()
      {
      return myItems [myActualItem].GetModelNonconformities ();
      }

    public BoolParam IsPointLoadPosEnabled (IntParam operationId)
      {
      return myItems [myActualItem].IsPointLoadPosEnabled (operationId.Value);
      }

    public BoolParam IsLineLoadPosEnabled (IntParam operationId)
      {
      return myItems [myActualItem].IsLineLoadPosEnabled (operationId.Value);
      }

    public StringParam GetCommandParam (Guid commandGuid, IntParam operationId, StringParam param)
      {
      return myItems [myActualItem].GetCommandParam (commandGuid, operationId, param);
      }

    public IntParam GetChangedActiveMemberOnFrameJoint (LibItemData oldData, LibItemData newData)
      {
      return new IntParam { Value = myItems [myActualItem].GetChangedActiveMemberOnFrameJoint (oldData, newData) };
      }

    public void RaiseChangeData (List<StringParam> changedProperties)
      {
      }

    #region Member
    public BoolParam OpenRE ()
      {
      return myItems [myActualItem].OpenRE ();
      }
    #endregion Member

    #region WsDataRecorderBase
    protected override List<WsDataRecord> ReadData (string idRead)
      {
      // Reads are left to the base recorder, while writes, corrections and validation below go to
      // the actual item.
      return base.ReadData (idRead);
      }

    protected override void WriteData (string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
      {
      myItems [myActualItem].Write (idContract, type, data);
      }

    protected override WsDataRecorderCorrectResult CorrectData (string idCorrect, List<WsDataRecord> data)
      {
      return myItems [myActualItem].WriteCorrect (idCorrect, data);
      }

    protected override string ValidateData (string idContract, List<WsDataRecord> data)
      {
      return myItems [myActualItem].ValidateData (idContract, data);
      }
    #endregion WsDataRecorderBase

    #region Scene3D
    public Scene3DController SceneController
      {
      get
        {
        return myScene3DController;
        }
      }

    public void SetPaletteSetting (PaletteSettingData palette)
      {
      // The palette is stored even when no 3D controller exists yet, and is pushed into the
      // controller's presentation setup when one does.
      paletteSettings = palette;
      if (myScene3DController != null)
        myScene3DController.PresentationSetup.PaletteSetting = palette;
      }

    public void AssignViewportToController (IViewport viewport)
      {
      // Only the first call creates the controller, bound to the viewport given then; later calls
      // with any viewport change nothing.
      if (myScene3DController == null)
        {
        myScene3DController = new Scene3DController (viewport);
        myScene3DController.PresentationSetup.PaletteSetting = paletteSettings;
        }
      }

    public void SceneRegenerateGeometry (IViewport viewport, GeometrySetupData setup, DRDDrawingSetup drawingSetup)
      {
      // The repository is taken with an as cast, so an item that is not an IDRDesignDataRepository
      // reaches the controller as null.
      if (myScene3DController != null)
        myScene3DController.DrawGeometryView (myItems [myActualItem] as IDRDesignDataRepository, drawingSetup, false, false);
      }

    public void SceneRegenerateLoads (IViewport viewport, LoadsSetupData loadsSetup, DRDDrawingSetup drawingSetup)
      {
      if (myScene3DController != null)
        myScene3DController.DrawLoadsView (myItems [myActualItem] as IDRDesignDataRepository, drawingSetup, loadsSetup, false);
      }

    public void SceneRegenerateReinforcement (IViewport viewport, ReinforSetupData setup, DRDDrawingSetup drawingSetup)
      {
      if (myScene3DController != null)
        myScene3DController.DrawReinforcementView (myItems [myActualItem] as IDRDesignDataRepository, drawingSetup, false, false);
      }

    public void SceneRegenerateCheckResults (IViewport viewport, CheckSetupData setup, DRDDrawingSetup drawingSetup)
      {
      if (myScene3DController != null)
        {
        // Check results are drawn through the reinforcement view with the item's CanZommAll flag,
        // as the full model and bill of material views do, whereas geometry and reinforcement
        // regeneration pass false.
        myScene3DController.DrawReinforcementView (myItems [myActualItem] as IDRDesignDataRepository, drawingSetup, myItems[myActualItem].CanZommAll, false);
        }
      }

    public void SceneRegenerateFull3DModel (IViewport viewport, DRDDrawingSetup drawingSetup)
      {
      if (myScene3DController != null)
        {
        myScene3DController.SceneRegenerateFull3DModel(myItems[myActualItem] as IDRDesignDataRepository, drawingSetup, myItems[myActualItem].CanZommAll, false);
        }
      }

    public void SceneRegenerateBOM(IViewport viewport, BOMSetupData setup, DRDDrawingSetup drawingSetup)
      {
      if (myScene3DController != null)
        myScene3DController.DrawBillOfMaterialView(myItems[myActualItem] as IDRDesignDataRepository, drawingSetup, myItems[myActualItem].CanZommAll, false);
      }

    public void SceneSetView(IViewport viewport, DRDDrawingSetup drawingSetup)
      {
      // Unlike the regeneration methods, this goes to the item directly and does not need the 3D
      // controller.
      myItems[myActualItem].SceneSetView(viewport, drawingSetup);
      }
    #endregion Scene3D

    #region Scene2D
    public Scene2D DetailedScene (DRDDrawingSetup drawingSetup)
      {
      return myItems [myActualItem].DetailedScene (drawingSetup);
      }

    public Scene2D GeometryScene (GeometrySetupData geometrySetupData, DRDDrawingSetup dRDDrawingSetup)
      {
      // The 2D scenes read the model from the item's DRDesignOperations. The direct cast throws
      // InvalidCastException for an item that is not an IDRDesignDataRepository.
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].GeometryScene (model, geometrySetupData, dRDDrawingSetup, PaletteSettings);
      }

    public Scene2D LoadsScene (LoadsSetupData setupData, DRDDrawingSetup dRDDrawingSetup)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].LoadsScene (model, setupData, dRDDrawingSetup, PaletteSettings);
      }

    public Scene2D ReinforcementsScene (ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].ReinforcementsScene (model, setupData, dRDDrawingSetup, PaletteSettings);
      }

    public Scene2D DesignReinforcementLegend (ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].DesignReinforcementLegend (model, setupData, dRDDrawingSetup);
      }

    public Tuple<Scene2D, string> DesignReinforcementDetail (ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].DesignReinforcementDetail (model, setupData, dRDDrawingSetup, PaletteSettings);
      }

    public Scene2D CheckResultsScene (CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].CheckResultsScene (model, setupData, dRDDrawingSetup, PaletteSettings, checkResultsData);
      }

    public Scene2D BillOfMaterialScene (BOMSetupData setupData, DRDDrawingSetup dRDDrawingSetup)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].BillOfMaterialScene (model, setupData, dRDDrawingSetup, PaletteSettings);
      }

    public Scene2D BillOfMaterialSceneDXF(BOMSetupData setupData, DRDDrawingSetup dRDDrawingSetup)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems[myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems[myActualItem].BillOfMaterialSceneDXF(model, setupData, dRDDrawingSetup, PaletteSettings);
      }

    public Scene2D CheckResultsDetailScene (CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].CheckResultsDetailScene (model, setupData, dRDDrawingSetup, PaletteSettings, checkResultsData);
      }

    public Scene2D CheckResultsLegendScene ()
      {
      return myItems [myActualItem].CheckResultsLegendScene ();
      }

    public Scene2D InputResultSectionsScene (IList<SectionResultSettings> resultSections)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].InputResultSectionsScene (model, resultSections, PaletteSettings);
      }
    
    public byte [] DetailedPicture (DRDDrawingSetup drawingSetup, IntParam width, IntParam height)
    {
        // The picture is produced by WsServicePicture.CreateOutput at the requested size from the
        // scene that DetailedScene returns for the setup.
        return SyneLin.WsBase.WsServicePicture.CreateOutput (width.Value, height.Value, () =>
        {
            return DetailedScene (drawingSetup);
        });
    }
    #endregion Scene2D    

    #region Library
    public LibItemData GetDefaultCommandLibData (Guid commandGuid, StringParam commandName)
      {
      return myItems [myActualItem].GetDefaultCommandLibData (commandGuid, commandName);
      }

    public SyneLin.WsLib.LibItemData CorrectDefaultCommandLibData (Guid commandGuid, IntParam sourceItemId)
      {
      return myItems [myActualItem].CorrectDefaultCommandLibData (commandGuid, sourceItemId);
      }

    public LibItemData GetDefaultDRDMaterialLibData (Guid commandGuid)
      {
      // Returns null when no material factory was supplied. Otherwise the material item created
      // from commandGuid yields command data, which gets type-specific default values before being
      // converted back to library data with FromDRD.
      if (DRDMaterialFactory != null)
        {
        IDRDMaterialItem item = DRDMaterialFactory.CreateType (commandGuid);
        DRDesignCmdData drdItem = DRDMaterialFactory.DRDesignCommandFactory.CreateCommandData (item.GetCommandGuid ());
        if (drdItem != null)
          {
          // The command data types are tried in the order concrete, reinforcement, prestressing.
          // The first successful cast decides the defaults, and data of any other type is
          // converted unchanged.
          var conc = drdItem as ConcreteMaterialDiagramData;
          if (conc != null)
            {
            // Concrete defaults switch on the user softening diagram built from the LibCmdTools
            // polyline. MaterialGraphScene2D then plots those points instead of the curve computed
            // from the three softening coefficients.
            conc.UserSofteningDiagramPoints = true;
            conc.CoeffSoftening1 = 0.95;
            conc.CoeffSoftening2 = 75;
            conc.CoeffSoftening3 = 1;
            conc.SofteningPoints = LibCmdTools.GetDefaultConcreteSofteningPolyline ();
            conc.DiagramParamRc = 0.0001;
            conc.DiagramParamRt = 0.0001;
            conc.DiagramParamRs = 0.001;
            conc.EpsCu2 = 0.05;
            conc.EpsCu3 = 0.05;
            conc.EpsCt = 0.07;
            conc.CreepCoefficient = 2.5;
            }
          else
            {
            var steel = drdItem as MaterialDiagramData;
            if (steel != null)
              {
              // The reinforcement diagram has five vertices, symmetric about the origin and
              // passing through it; vertex indexes count from 0 at the start point.
              PolyLine2D polyline = new PolyLine2D ()
                {
                StartPoint = new Point (-0.05, -540E6)
                };
              polyline.Segments.Add (new LineSegment2D (new Point (-0.0025, -500E6)));
              polyline.Segments.Add (new LineSegment2D (new Point (0, 0)));
              polyline.Segments.Add (new LineSegment2D (new Point (0.0025, 500E6)));
              polyline.Segments.Add (new LineSegment2D (new Point (0.05, 540E6)));
              steel.DiagramPolyline = Geometry2DConvertor.Convert (polyline, null);
              // Pressure yield index 1 and tension yield index 3 mark the second and fourth
              // vertices, the two next to the origin.
              steel.YieldPointInxPressure = 1;
              steel.YieldPointInxTension = 3;
              steel.UserDiagramPolyline = false;
              }
            else
              {
              var prestressSteel = drdItem as MaterialPrestressingDiagramData;
              if (prestressSteel != null)
                {
                // The prestressing diagram is a five-vertex polyline through the origin that is
                // not symmetric. Only a tension yield index is set, 3, which marks the vertex
                // after the origin.
                PolyLine2D polyline = new PolyLine2D ()
                    {
                    StartPoint = new Point (-0.06, -820108800.000)
                    };
                polyline.Segments.Add (new LineSegment2D (new Point (-0.004205128205128205128205128205, -820000000.000)));
                polyline.Segments.Add (new LineSegment2D (new Point (0, 0)));
                polyline.Segments.Add (new LineSegment2D (new Point (0.00841025641025641026, 1640000000.0)));
                polyline.Segments.Add (new LineSegment2D (new Point (0.05, 1860000000.0)));
                prestressSteel.DiagramPolyline = Geometry2DConvertor.Convert (polyline, null);
                prestressSteel.YieldPointInxTension = 3;
                prestressSteel.UserDiagramPolyline = false;
                }
              }
            }
          }
        // A null drdItem is passed to FromDRD as it is.
        return item.FromDRD (drdItem, null);
        }
      return null;
      }
    #endregion

    public List<IntParam> GetDependentGeomObject (IntParam checkedItemId, BoolParam checkWall)
      {
      return myItems [myActualItem].GetDependentGeomObject (checkedItemId.Value, checkWall.Value);
      }

    public List<IntParam> GetDependentReinfOnGeomObject (List<IntParam> checkedItemIds)
      {
      return myItems [myActualItem].GetDependentReinfOnGeomObject (checkedItemIds);
      }

    public List<IntParam> GetDependentLoadCasesOnGeomObject (List<IntParam> checkedItemIds)
      {
      return myItems [myActualItem].GetDependentLoadCasesOnGeomObject (checkedItemIds);
      }

    public IntParam GetSupportToReconnectIntForces (List<IntParam> checkedItemIds)
      {
      return myItems [myActualItem].GetSupportToReconnectIntForces (checkedItemIds);
      }

    public List<LibItemData> GetDefaultCommandLibDataFromRegion (Region region)
      {

      return myItems [myActualItem].GetDefaultCommandLibDataFromRegion (region);
      }

    public LibItemData GetDefaultReinfBarCommandDataFromPolylines (Tuple<Polyline, double> polylineWidth)
      {
      return myItems [myActualItem].GetDefaultReinfBarCommandDataFromPolylines(polylineWidth);
      }    

    public LibItemData GetDefaultTendonCommandDataFromPolylines (Tuple<Polyline, double> polylineWidth)
      {
      return myItems [myActualItem].GetDefaultTendonCommandDataFromPolylines (polylineWidth);
      }
    public List<IntParam> AvailableCssForHaunch (IntParam actualCss)
      {
      return myItems [myActualItem].AvailableCssForHaunch (actualCss.Value);
      }

    public BoolParam GetInclinedBarAvailableMember ()      
      {
      return new BoolParam { Value = myItems [myActualItem].GetInclinedBarAvailableMember () };
      }

    public IList<int> GetPrestressingLoadCases ()
      {
      return myItems [myActualItem].GetPrestressingLoadCases ();
      }

    public BoolParam ExportResultsExcel (CheckSetupData setupData, BoolParam useCSA,  DoubleParam csaRadius, DoubleParam csaMinRatioRadius)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return new BoolParam () { Value = myItems [myActualItem].ExportResultsExcel (model, setupData, useCSA, csaRadius, csaMinRatioRadius) };
      }

    public BoolParam ExportActualResultsExcel (CheckSetupData setupData, DRDDrawingSetup drawingSetup, BoolParam useCSA, DoubleParam csaRadius, DoubleParam csaMinRatioRadius)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return new BoolParam () { Value = myItems [myActualItem].ExportActualResultsExcel (model, setupData, drawingSetup, useCSA, csaRadius, csaMinRatioRadius) };
      }

    public BoolParam ExportModelIOM ()
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return new BoolParam () { Value = myItems [myActualItem].ExportModelIOM (model) };
      }

    public BoolParam ExportModelBimPlus ()
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return new BoolParam () { Value = myItems [myActualItem].ExportModelBimPlus (model) };
      }

    public BoolParam IsDeflectionCheckAvailable ()
      {
      return new BoolParam () { Value = myItems [myActualItem].IsDeflectionCheckAvailable () };
      }

    public BoolParam RecalculateCheck (CheckSLSType checkType)
      {
      return new BoolParam () { Value = myItems [myActualItem].RecalculateCheck (checkType) };
      }

    public List<InternalForcesData> GetEquilibriumForce (IntParam calcCaseId)
      {
      return myItems [myActualItem].GetEquilibriumForce (calcCaseId.Value);
      }

    public InternalForcesData GetEquilibriumForceFrameJoint (IntParam calcCaseId)
      {
      return myItems [myActualItem].GetEquilibriumForceFrameJoint (calcCaseId.Value);
      }

    public ResultTooltipData GetResultTooltip (CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, double x, double z)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].GetResultTooltip (model, setupData, dRDDrawingSetup, PaletteSettings, checkResultsData, x, z);
      }

    public ResultChartData GetResultChartData (CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData, double x, double z)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].GetResultChartData (model, setupData, dRDDrawingSetup, PaletteSettings, checkResultsData, x, z);
      }

    public bool ResultDataAvailable (CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, CheckResultsData checkResultsData)
      {
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      return myItems [myActualItem].ResultDataAvailable (model, setupData, dRDDrawingSetup, PaletteSettings, checkResultsData);
      }

    public void Dispose ()
      {
      Dispose (true);
      GC.SuppressFinalize (this);
      }

    bool disposed = false;

    protected virtual void Dispose (bool disposing)
      {
      // Owned objects are released at most once, and only when Dispose is called explicitly; the
      // path with disposing false does nothing.
      if (!disposed)
        {
        if (disposing)
          {
          if (myItems != null)
            {
            foreach (IDRDEditorItem item in myItems.Values)
              {
              item.Dispose ();
              }
            // With myItems null, GetNotOpenItems returns an empty list and every member that
            // indexes the items throws.
            myItems = null;
            }
          if (myScene3DController != null)
            {
            if (myScene3DController != null)
              myScene3DController.Dispose ();
            }
          CalcController.Dispose ();
          // disposed is set only on the disposing path.
          disposed = true;
          }
        }
      }

    #region GeneralScene2D
    public IntParam GetSelectedGeomItemOperationId (IntParam operationId, DoubleParam ptX, DoubleParam ptY)
      {
      return myItems [myActualItem].GetSelectedGeomItemOperationId (operationId, ptX, ptY);
      }

    public void SceneClean (IViewport viewport)
      {
      // The viewport is invalidated before it is cleared.
      viewport.Invalidate ();
      viewport.Clear ();
      }

    public Scene2D GeneralShapeScene2D (GeneralShapeData data, GeneralShapeDrwSetup drawingSetup)
      {
      Scene2D tmpScene = new Scene2D ();

      // The outline comes back closed from GetRegion. DrawRegion fills the region itself;
      // otherwise DrawOpeningInclRegion shades the area around the outline and leaves its inside
      // clear.
      var region = GetRegion (data);
      if (drawingSetup.DrawRegion)
        DrawRegion (tmpScene, region);
      else
        DrawOpeningInclRegion (tmpScene, region.Outline);
      if (drawingSetup.DrawGrid)
        {
        // The grid spans the outline's bounding box with a fixed size parameter of 1 and is
        // inserted as one block at the scene origin.
        double diagSizew = 1;

        var tmpLegend = DRModel2DPresenter.GridScene (new Matrix (), region.Outline.Bounds.TopLeft, region.Outline.Bounds.BottomRight, diagSizew);
        if (tmpLegend != null)
          tmpScene.AddBlockInsert (tmpLegend, 1, 0, new Point (), "", null);
        }
      // Each boundary path is converted back to a polyline, and its vertices are numbered in red.
      // The last segment is dropped first, so its end point gets no number of its own; this relies
      // on every path having at least one segment.
      foreach (var path in ConvertorGeometry2DToPath2D.Convert (region, false))
        {
        var polyLine = ConvertorGeometry2DToPath2D.ConvertBack (path);
        polyLine.Segments.RemoveAt (polyLine.Segments.Count - 1);
        DrawPolylinePoints (tmpScene, polyLine, Colors.Red);
        }
      return tmpScene;
      }

    public Scene2D GeneralPolylineScene2D (GeneralPolylineData data, GeneralShapeDrwSetup drawingSetup)
      {

      Scene2D tmpScene = new Scene2D ();
      IPolyLine2D polyline = GetPolyLine (data);
      // With a 2D model the polyline is drawn over the model's geometry scene; without one it is
      // drawn on its own with an optional grid. The direct cast throws InvalidCastException for an
      // item that is not an IDRDesignDataRepository.
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      if (model != null)
        {
        // The geometry background always draws its grid and solver data, with no supports and no
        // fill. It leaves out the item being edited, whose OperatioId and CommandId come from the
        // data. The caller's DrawGrid flag is not consulted in this branch.
        var geometrySetup = new GeometrySetupData () { DrawGrid = true, DrawSupports = false, DrawSolverData = true, ActualItemId = data.OperatioId, ActualItemCommandId = data.CommandId, ActualItemDrawingType = ActualItemDrawingType.NotDraw, FillRegion = false };
        // ActualMemberPartId -1 together with DrawReinfocement false keeps member parts and
        // reinforcement out of the background.
        var drawingSetups = new DRDDrawingSetup () { ActualMemberPartId = -1, DrawReinfocement = false };
        tmpScene = myItems [myActualItem].GeometryScene (model, geometrySetup, drawingSetups, PaletteSettings);

        // The highlight colour is the palette's current colour, or red when no palette is set.
        var color = PaletteSettings != null ? PaletteSettings.Current : Colors.Red;

        // The drawing setup's command id chooses the overlay. Line supports and line loads go
        // through the model presenter, single bars are shifted to their anchor, and anything else
        // is drawn as a plain red polyline.
        if (drawingSetup.CommandId.CompareTo (DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0)
          {
          DRModel2DPresenter.PresentSupportLine (new Matrix (), tmpScene, model, polyline, data.OperatioId, color, true);
          }
        else if (drawingSetup.CommandId.CompareTo (DRDesignCmdTypes.CreateSingleReinfBarCommandGuid) == 0)
          {
          // draw Bar component on position or master component
          IPolyLine2D newPolyline = null;
          // The bar is looked up as a single bar first, then as the bar of a reinforcement group
          // with that operation id. It is null when neither exists.
          var item = model.Member.GetSingleBarByOperationId (data.OperatioId) ?? (model.Member.GetGroupReinfBarsByOperationId (data.OperatioId)?.ReinforcementBar as ISingleReinfBarParam);
          if (item != null)
            {
            // The bar's begin point is resolved against the model and used as the move vector.
            // Without input vertex data the vector is zero, so the polyline keeps its position.
            Point component = item.LineVertexesInputData != null ? Member2DHelper.GetPoint (model, item.LineVertexesInputData.LineBegPoint) : new Point ();
            newPolyline = polyline != null ? GeomTools2D.MovePolyline (polyline, new Vector (component.X, component.Y), true) : null;
            }

          DrawPolyLine (tmpScene, newPolyline ?? polyline, Colors.Red);
          }
        else if (drawingSetup.CommandId.CompareTo (DRDesignCmdTypes.CreateLineLoadCommandGuid) == 0)
          {
          // When the presenter reports that it could not draw the load, the polyline is drawn in
          // plain red instead.
          if (!DRModel2DPresenter.PresentLineLoad (tmpScene, model, polyline, data.OperatioId, color))
            DrawPolyLine (tmpScene, polyline, Colors.Red);
          }
        else
          {
          DrawPolyLine (tmpScene, polyline, Colors.Red);
          }
        // Vertex numbers go at the input polyline's vertices in the highlight colour, not at the
        // shifted bar polyline.
        DrawPolylinePoints (tmpScene, polyline, color);
        return tmpScene;
        }

      DrawPolyLine (tmpScene, polyline, Colors.Red);
      if (drawingSetup.DrawGrid)
        {
        double diagSize = 1;

        // Without a model the grid follows the polyline's bounds and is drawn only when the caller
        // asks for it.
        var tmpLegend = DRModel2DPresenter.GridScene (new Matrix (), polyline.Bounds.TopLeft, polyline.Bounds.BottomRight, diagSize);
        if (tmpLegend != null)
          tmpScene.AddBlockInsert (tmpLegend, 1, 0, new Point (), "", null);
        }
      DrawPolylinePoints (tmpScene, polyline, Colors.Red);
      return tmpScene;
      }

    public StringParam GeneralPolylineRelatedString (GeneralPolylineData data)
      {
      // Returns null unless a 2D model exists, the command is the single bar command, the bar is
      // found and it has a begin point.
      IDRModel2D model = ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D;
      if (model != null)
        {
        if (data.CommandId.CompareTo (DRDesignCmdTypes.CreateSingleReinfBarCommandGuid) == 0)
          {
          var item = model.Member.GetSingleBarByOperationId (data.OperatioId) ?? (model.Member.GetGroupReinfBarsByOperationId (data.OperatioId)?.ReinforcementBar as ISingleReinfBarParam);
          if (item != null && item.LineVertexesInputData?.LineBegPoint != null)
            {
            var rel = item.LineVertexesInputData.LineBegPoint;
            CI.Common.UnitConverters.GLConverter converter = new CI.Common.UnitConverters.GLConverter ();
            // Both distances go through GLConverter with the "default" parameter. A value of 1
            // converted with "signOnly" is passed twice as a format argument, once after each
            // distance.
            var distX = converter.Convert (rel.DistanceX, typeof (double), "default", null);
            var distZ = converter.Convert (rel.DistanceZ, typeof (double), "default", null);
            var distSign = converter.Convert (1.0, typeof (double), "signOnly", null);

            string component = null;
            // A master component takes precedence over a master opening. With neither, the point
            // is relative to the origin, and a zero offset in both directions yields null.
            if (rel.MasterComponent != null)
              component = rel.MasterComponent.Name;
            else if (rel.MasterOpening != null)
              component = rel.MasterOpening.Name;
            else if (GALVENO.Extension.IsZero (rel.DistanceX) && GALVENO.Extension.IsZero (rel.DistanceZ))
              return null; // equal to origin point - return nothing

            // Origin-relative points use a four-argument format, while master-relative ones add
            // the master's name and the vertex index in front.
            string desc = (component == null) ?
                string.Format (Resources.GeneralPolylineBarRelatedOriginExpl, distX, distSign, distZ, distSign)
                : string.Format (Resources.GeneralPolylineBarRelatedMasterExpl, component, rel.VertexInx, distX, distSign, distZ, distSign);
            return new StringParam () { Value = desc };
            }
          }
        }
      return null;
      }
    IPolyLine2D GetPolyLine (GeneralPolylineData data)
    {
        var polyline =  GetPolyLine(data.Polyline);
        return polyline;
    }
    #endregion GeneralScene2D

    #region Bar GeneralShape
    public Scene2D BarGeneralShape3DScene2D (ReinfBarShapeData data, BarGeneralShapeDrwSetup drawingSetup)
      {
      // The bar shape is drawn by the isometric presenter from the actual item's 2D model, using
      // the two view angles, the flag for drawing the model and the flag for point labels.
      Scene2D tmpScene = SyneLin.DRDesignPresenter.DRModel2DPresenterIzo.BarGeneralShapeScene (
          ((IDRDesignDataRepository)myItems [myActualItem]).DRDesignOperations.DRDesignModel2D, data, drawingSetup.Angle3DX,
          drawingSetup.Angle3DY, drawingSetup.DrawModel2D, drawingSetup.LabelPoints);
      return tmpScene;
      }
    #endregion Bar GeneralShape

    #region GeneralShape
    public Region ResultDataGeneralShape (GeneralShapeData data)
      {
      // The request region is cleaned before conversion: its outline is closed, and openings are
      // either closed or removed.
      Region polyline = data.Region;
      polyline.Outline.Close (); // the input polyline does not define the region - it must devide plane into 2 parts :) - so make a polygon 
      if (polyline.Openings != null)
        {
        // Openings are scanned from the last index down, so removing one does not shift the
        // openings not yet visited.
        for (int i = polyline.Openings.Count - 1; i >= 0; i--)
          {
          var opening = polyline.Openings [i];
          // Openings that fail IsValidForCss are removed rather than closed.
          if (!opening.IsValidForCss ())
            polyline.Openings.RemoveAt (i);
          else
            opening.Close ();
          }
        }

      // The cleaned region is converted to IRegion2D and back. If the back conversion throws, the
      // exception is logged at debug level and the cleaned request region is returned instead.
      var region = GetRegion (data);
      try
        {
        polyline = Geometry2DConvertor.Convert (region, null);
        }
      catch (Exception ex)
        {
        ideaLogger.LogDebug ("Converting IRegion2D to Region failed", ex);
        }
      return polyline;
      }

    CI.Geometry2D.IRegion2D GetRegion (GeneralShapeData data)
      {
      // GeneralShapeScene2D and ResultDataGeneralShape both take their region from here, so both
      // work with a closed outline.
      var region = Geometry2DConvertor.Convert (data.Region);
      region.Outline.Close (); // the input polyline does not define the region - it must devide plane into 2 parts :) - so make a polygon 
      return region;
      }
    #endregion GeneralShape

    #region GeneralScene2D
    public Polyline ResultDataGeneralPolyline (GeneralPolylineData data)
      {
      // Returns the polyline's Clone rather than the request's own instance.
      return data.Polyline.Clone ();
      }

    IPolyLine2D GetPolyLine (SyneLin.GeometricItems.Polyline polyline)
      {
      var convPolyline = Geometry2DConvertor.Convert (polyline);
      return convPolyline;
      }

    void DrawRegion (Scene2D scene, IRegion2D region)
      {
      // Filled light yellow and outlined with the default pen.
      var brush = new Scene2D.Brush (Colors.LightYellow);
      scene.AddRegion (ConvertorGeometry2DToPath2D.Convert (region, false), Scene2D.Pen.Default, brush, null);
      }

    void DrawPolyLine (Scene2D scene, IPolyLine2D polyline, Color color)
      {
      // The pen has width 0 and there is no brush, so the polyline is stroked only.
      var pen = new Scene2D.Pen (color, 0);
      scene.AddRegion (ConvertorGeometry2DToPath2D.Convert (polyline, false), pen, null);
      }

    void DrawPolylinePoints (Scene2D scene, IPolyLine2D polyline, Color color)
      {
      // Labels start at 1 for the start point and count up by one for each segment end point, so a
      // polyline with three segments gets labels 1 to 4.
      int pointIndex = 1;
      Scene2D.FontPattern font = new Scene2D.FontPattern ();
      font.BackgroundColor = Colors.White;
      AddPoint (polyline.StartPoint);
      pointIndex++;
      foreach (var segment in polyline.Segments)
        {
        AddPoint (segment.EndPoint);
        pointIndex++;
        }

      // The local function reads pointIndex as it is at each call, which is why the counter is
      // incremented after each call.
      void AddPoint (Point position)
        {
        // The label is shifted diagonally by a twentieth of the scene height at that moment, for
        // example 0.2 for a scene 4 high. The shift can change from point to point as the scene
        // grows.
        double offset = scene.Bounds.Height / 2 / 10;
        var textPosition = new Point (position.X + offset, position.Y + offset);
        scene.AddText (pointIndex.ToString (), -0.003, textPosition, 0, default (Scene2D.TextAlign), font, null);
        scene.AddMark (position, Scene2D.MarkShape.Circle, -0.00185, color, null);
        }
      }

    void DrawOpeningInclRegion (Scene2D scene, IPolyLine2D polyline)
      {
      Rect bounds = polyline.Bounds;
      // The frame is the polyline's bounding box widened on every side by a fifth of its larger
      // dimension. Bounds of 10 by 4 give a margin of 2 and a frame of 14 by 8.
      double margin = Math.Max (bounds.Width, bounds.Height) / 5;
      PolyLine2D outline = new PolyLine2D ();
      outline.StartPoint = new Point (bounds.Left - margin, bounds.Top - margin);
      outline.Segments.Add (new LineSegment2D (new Point (bounds.Right + margin, bounds.Top - margin)));
      outline.Segments.Add (new LineSegment2D (new Point (bounds.Right + margin, bounds.Bottom + margin)));
      outline.Segments.Add (new LineSegment2D (new Point (bounds.Left - margin, bounds.Bottom + margin)));
      outline.Segments.Add (new LineSegment2D (new Point (bounds.Left - margin, bounds.Top - margin)));
      // The polyline becomes an opening in the frame, so the gray fill covers only the area
      // outside it. The polyline itself is then outlined with the default pen.
      Region2D region = new Region2D (outline);
      region.AddOpening (polyline);
      var pen = new Scene2D.Pen (Colors.LightGray, 0);
      var brush = new Scene2D.Brush (Colors.LightGray);
      scene.AddRegion (ConvertorGeometry2DToPath2D.Convert (region, false), pen, brush, null);
      scene.AddRegion (ConvertorGeometry2DToPath2D.Convert (polyline, false), Scene2D.Pen.Default, null);
      }
    #endregion GeneralScene2D

    #region GraphShape

    public Scene2D GraphScene2D (GeneralPolylineData data, GraphShapeDrwSetup drawingSetup, bool revertPolyline)
      {
      // A null polyline yields an empty scene. Otherwise its points are densified with density 10,
      // and when revertPolyline is set their Y values are inverted before the graph is drawn with
      // the caller's axis converters and names.
      IPolyLine2D polyline = GetPolyLine (data);
      if (polyline != null)
        {
        IList<Point> values = null;
        IList<Point> depictValues = null;
        int density = 10;
        GetGraphConcreteSofteningPoints (polyline, density, revertPolyline, out values, out depictValues);

        var graphSetting = new GALVENO.UI.Presentation2D.GraphSetting ();
        graphSetting.ConvertorX = drawingSetup.AxisXConverter;
        graphSetting.ConvertorY = drawingSetup.AxisYConverter;
        graphSetting.DepictAxisX = drawingSetup.AxisXName;
        graphSetting.DepictAxisY = drawingSetup.AxisYName;
        return DRDGraphPresenter.PresentGraph (values, depictValues, graphSetting, drawingSetup.LabelPoints, null);
        }
      else
        return new Scene2D ();
      }

    static void GetGraphConcreteSofteningPoints (IPolyLine2D polyline, int density, bool revertPolyline, out IList<Point> graphPoints, out IList<Point> labelPoints)
      {
      // Revert mode inverts each Y value and leaves zero as 0, so a point (0.01, 2) becomes (0.01,
      // 0.5). Label points are the inverted polyline vertices. Graph points are the inverted
      // densified points, or a copy of the labels when densifying returns null.
      if (revertPolyline)
        {
        var polylinePoints = GetDensityPoints (polyline, density);
        labelPoints = new List<Point>
          {
          new Point (polyline.StartPoint.X, GALVENO.Extension.IsZero (polyline.StartPoint.Y) ? 0 : 1 / polyline.StartPoint.Y)
          };
        foreach (var item in polyline.Segments)
          {
          labelPoints.Add (new Point (item.EndPoint.X, GALVENO.Extension.IsZero (item.EndPoint.Y) ? 0 : 1 / item.EndPoint.Y));
          }
        if (polylinePoints != null)
          {
          graphPoints = new List<Point> ();
          foreach (var pt in polylinePoints)
            {
            graphPoints.Add (new Point (pt.X, GALVENO.Extension.IsZero (pt.Y) ? 0 : 1 / pt.Y));
            }
          }
        else
          {
          graphPoints = new List<Point> (labelPoints);
          }
        }
      else
        {
        // Without revert both lists hold the polyline vertices unchanged, starting with the start
        // point; GetDensityPoints is not called on this path.
        graphPoints = new Polygon2D ();
        graphPoints.Add (polyline.StartPoint);
        foreach (var item in polyline.Segments)
          {
          graphPoints.Add (item.EndPoint);
          }
        labelPoints = new List<Point> (graphPoints);
        }
      }

    static IList<Point> GetDensityPoints (IPolyLine2D polyline, int density)
      {
      // Returns null when density is 1 or less, or when every segment keeps its Y value so that no
      // extent is found.
      IList<Point> densityPoints = null;
      if (density > 1)
        {
        // minDist is replaced whenever a segment whose Y changes has a larger X extent, so it ends
        // as the largest such extent.
        double minDist = double.NaN;
        Point point = polyline.StartPoint;
        foreach (var item in polyline.Segments)
          {
          if (!GALVENO.Extension.IsEqual (item.EndPoint.Y, point.Y))
            {
            if (double.IsNaN (minDist) || GALVENO.Extension.IsGreater (Math.Abs (item.EndPoint.X - point.X), minDist, 1e-10))
              {
              minDist = Math.Abs (item.EndPoint.X - point.X);
              }
            }
          point = item.EndPoint;
          }
        if (!double.IsNaN (minDist) && GALVENO.Extension.IsGreater (minDist, 0))
          {
          // The step is that extent divided by density. For vertices (0,0), (5,1), (8,1), (18,0)
          // the extents are 5 and 10, so density 10 gives a step of 1. The first segment then gets
          // 6 points, the flat one 1 and the last 11, which with the start point makes 19 in all.
          double tmpDist = minDist / density;
          point = polyline.StartPoint;
          densityPoints = new List<Point> { point };
          foreach (var item in polyline.Segments)
            {
            double tmpDist2 = Math.Abs (item.EndPoint.X - point.X);
            // Segments with no X extent add no points, and the next segment starts from their end.
            if (GALVENO.Extension.IsGreater (tmpDist2, 0))
              {
              // A flat segment adds only its end point. Any other segment adds (int)(extent /
              // step) + 1 evenly spaced points, the last of which is the segment's end point.
              var tmpNumber = GALVENO.Extension.IsEqual (item.EndPoint.Y, point.Y) ? 1 : (int)(tmpDist2 / tmpDist) + 1;
              var tmpVector = (Vector)CI.GiCL2D.Funcs2D.UnitVector (point, item.EndPoint);
              for (int i = 1; i <= tmpNumber; i++)
                {
                // Points are placed along the segment direction at equal fractions of its full
                // length, not of its X extent.
                densityPoints.Add (point + i * CI.GiCL2D.Funcs2D.Distance (item.EndPoint, point) / tmpNumber * tmpVector);
                }
              }
            point = item.EndPoint;
            }
          }
        }
      return densityPoints;
      }

    public Scene2D UserDiagramSceneScene2D (UserDiagramReinforcementData data, GraphShapeDrwSetup drawingSetup)
      {
      IPolyLine2D polyline = GetPolyLine (data.Polyline);

      var graphSetting = new GALVENO.UI.Presentation2D.GraphSetting ();
      graphSetting.ConvertorX = drawingSetup.AxisXConverter;
      graphSetting.ConvertorY = drawingSetup.AxisYConverter;
      graphSetting.DepictAxisX = drawingSetup.AxisXName;
      graphSetting.DepictAxisY = drawingSetup.AxisYName;

      // Yield point indexes below 0 mean none is marked. When neither is set, null is passed
      // instead of an empty list.
      var points = new List<int> ();
      if (data.YieldPointInxPressure > -1)
        points.Add (data.YieldPointInxPressure);
      if (data.YieldPointInxTension > -1)
        points.Add (data.YieldPointInxTension);

      return DRDGraphPresenter.PresentGraph (polyline, graphSetting, drawingSetup.LabelPoints, points.Count > 0 ? points : null);
      }
    #endregion GraphShape

    #region MaterialDiagram
    public IMaterial GetMaterialSM (IntParam materialId)
      {
      // Null when there is no actual item or no material with the given id. The conversion adapter
      // is built over the item's whole material table; if TryGetSMMaterial finds nothing, mat
      // stays null and so does the result.
      var concMatData = ActualItem?.DataWs.Materials.Values.FirstOrDefault (m => m.Id == materialId.Value);
      if (concMatData == null)
        return null;
      ConversionTableAdapter conversionAdapter = new ConversionTableAdapter (ActualItem.DataWs.Materials as IDictionary<int, MaterialData>);
      conversionAdapter.TryGetSMMaterial (concMatData.Id, out IMaterial mat);
      return mat;
      }

    public DRDesignCmdData GetDRDMaterialData (IntParam materialId)
      {
      var matData = ActualItem?.DataWs.Materials.Values.FirstOrDefault (m => m.Id == materialId.Value);
      if (matData == null)
        return null;
      // The DRD command data is the first entry whose MaterialId list contains the material's id;
      // entries with a null list never match.
      var commandData = ActualItem?.DataWs.DRDMaterialData.Values.FirstOrDefault (s =>
      {
        return s.MaterialId?.Contains (matData.Id) == true;
        });
      // Null when no command data matches or the factory returns no material item for its type.
      var drdData = commandData != null ? DRDMaterialFactory.CreateType (commandData.TypeId) : null;
      if (drdData == null)
        return null;
      return drdData.ToDRD (commandData.LibData, null);
      }

    public Scene2D MaterialGraphScene2D (IntParam materialId, BoolParam ethParameter, IntParam graphIndex)
      {
      var matData = ActualItem?.DataWs.Materials.Values.FirstOrDefault (m => m.Id == materialId.Value);
      if (matData == null)
        return new Scene2D ();
      // Only the first code setup entry is used. Without one, or without the material, an empty
      // scene is returned.
      var codeSetupData = ActualItem?.DataWs.CodeSetup.Values.FirstOrDefault ();
      if (codeSetupData == null)
        return new Scene2D ();
      var setupItem = Container.Resolve<CodeSetupFactory> ().CreateType (codeSetupData.TypeId);
      DRDSetup setup = new DRDSetup ();
      // The concrete setup type follows the header's design code, and only EC and ACI are handled.
      // Any other code throws NotImplementedException before anything is drawn.
      switch (ActualItem.DataWs.HeaderData.DesignCode)
        {
        case CodeType. EC:
          setup.ConcreteSetup = new GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2 ();
          break;
        case CodeType.ACI:
          setup.ConcreteSetup = new Concrete.ACI.ConcSetupACI ();
          break;
        default:
          throw new NotImplementedException ("MaterialGraphScene2D");
        }      
      // The code setup data is written into the fresh DRDSetup, whose concrete setup is then
      // passed to the diagram presenters as ICalculationSetup.
      setupItem.ToSM (setup, codeSetupData.LibData);
      ConversionTableAdapter conversionAdapter = new ConversionTableAdapter (ActualItem.DataWs.Materials as IDictionary<int, MaterialData>);
      conversionAdapter.TryGetSMMaterial (matData.Id, out IMaterial mat);
      if (mat == null)
        return new Scene2D ();
      // ethParameter true turns useEpsFyd off.
      bool useEpsFyd = !ethParameter.Value;
      IDRDMaterialItem drdItem = null;

      var commandData = ActualItem?.DataWs.DRDMaterialData.Values.FirstOrDefault (s =>
      {
        return s.MaterialId?.Contains (matData.Id) == true;
        });        
      // A material without DRD command data gives an empty scene, even when its structural
      // material was found.
      if (commandData == null)
        return new Scene2D ();
      drdItem = commandData != null ? DRDMaterialFactory.CreateType (commandData.TypeId) : null;
      // The material kind and graphIndex choose the picture, and a null graphIndex counts as 0.
      // Combinations without a branch below, including structural steel, return null rather than
      // an empty scene.
      if (mat is IMatConcrete)
        {
        var drdData = drdItem != null ? drdItem.ToDRD (commandData.LibData, null) as ConcreteMaterialDiagramData : null;
        // Without concrete diagram data, useEpsFyd is forced back to true. Axis titles are passed
        // only while it is true.
        useEpsFyd = drdData == null ? true : useEpsFyd;
        if (graphIndex == null || graphIndex.Value == 0)
          {
          string epsAxis = (useEpsFyd ? Resources.UniaxialCompression : null);
          string valueAxis = (useEpsFyd ? Resources.CompressionSoftening : null);
          return DRDGraphPresenter.PresentMaterialDiagram (mat, drdData, setup.ConcreteSetup as ICalculationSetup, useEpsFyd, true, epsAxis, valueAxis);
          }
        else if (drdData != null)
          {
          IList<Point> values = null;
          IList<Point> depictValues = null;
          // Without user points, the softening factor at each fixed strain is the reciprocal of
          // CoeffSoftening1 + CoeffSoftening2 * strain, capped at CoeffSoftening3, and 1.0 when
          // the sum is zero. With coefficients 0.95, 75 and 1, strain 0 gives min (1.053, 1) = 1,
          // strain 0.004 gives 0.8 and strain 0.4 gives about 0.032.
          if (!drdData.UserSofteningDiagramPoints)
            {
            IPolyLine2D polyLine = null;
            foreach (double item in new List<double> { 0.0, 0.0006, 0.001, 0.002, 0.004, 0.006, 0.008, 0.012, 0.018, 0.024, 0.04, 0.08, 0.1, 0.2, 0.4 })
              {              
              double val = drdData.CoeffSoftening1 + drdData.CoeffSoftening2 * item;
              val = GALVENO.Extension.IsZero (val) ? 1.0 : Math.Min (1 / val, drdData.CoeffSoftening3);
              if (polyLine == null)
                polyLine = new PolyLine2D () { StartPoint = new Point (item, val) };
              else
                polyLine.Segments.Add (new LineSegment2D (new Point (item, val)));
              }
            // Density 1 without revert, so the computed vertices are plotted as they are.
            GetGraphConcreteSofteningPoints (polyLine, 1, false, out values, out depictValues);
            }
          else
            {
            int density = 10;
            // User softening points are inverted in Y and densified with density 10, the same
            // handling GraphScene2D applies with revertPolyline set.
            GetGraphConcreteSofteningPoints (Geometry2DConvertor.Convert (drdData.SofteningPoints), density, true, out values, out depictValues);
            }          
          var graphSetting = new GALVENO.UI.Presentation2D.GraphSetting ();
          graphSetting.ConvertorX = new CI.Common.UnitConverters.StrainConverter ();
          graphSetting.ConvertorY = new CI.Common.UnitConverters.CoeffConverter ();
          // The axes are fixed here and do not depend on the caller's drawing setup.
          graphSetting.DepictAxisX = "ε1";
          graphSetting.DepictAxisY = "kc2";
          bool depictLabels = true;
          return DRDGraphPresenter.PresentGraph (values, depictValues, graphSetting, depictLabels, null);
          }
        }
      else if (mat is IMatReinforcement)
        {
        var drdData = drdItem != null ? drdItem.ToDRD (commandData.LibData, null) as MaterialDiagramData : null;
        // The user diagram is used only when its flag is set and its polyline exists; otherwise
        // the presenter draws the computed material diagram.
        bool userPolyline = drdData?.UserDiagramPolyline == true && drdData?.DiagramPolyline != null;
        if (graphIndex == null || graphIndex.Value == 0)
          {
          if (!userPolyline)
            {
            bool depictLabels = true;
            return DRDGraphPresenter.PresentMaterialDiagram (mat, drdData, setup.ConcreteSetup as ICalculationSetup, true, depictLabels);
            }
          else
            {
            var polyline = Geometry2DConvertor.Convert (drdData.DiagramPolyline);
            var graphSetting = new GALVENO.UI.Presentation2D.GraphSetting ();
            graphSetting.ConvertorX = new CI.Common.UnitConverters.StrainConverter ();
            graphSetting.ConvertorY = new CI.Common.UnitConverters.StressConverter ();
            graphSetting.DepictAxisX = char.ConvertFromUtf32 (0x3B5);
            graphSetting.DepictAxisY = char.ConvertFromUtf32 (0x3C3);
            bool depictLabels = true;
            var points = new List<int> ();
            if (drdData.YieldPointInxPressure > -1)
              points.Add (drdData.YieldPointInxPressure);
            if (drdData.YieldPointInxTension > -1)
              points.Add (drdData.YieldPointInxTension);
            return DRDGraphPresenter.PresentGraph (polyline, graphSetting, depictLabels, points.Count > 0 ? points : null);
            }
          }
        else if (graphIndex.Value == 1 && !userPolyline)
          {
          // The tension stiffening graph is offered only for index 1 and only without a user
          // diagram; other indexes fall through to null.
          return DRDGraphPresenter.PresentReinfTensionStiffeningDiagram (mat, drdData, setup.ConcreteSetup as ICalculationSetup, true, Resources.NakedBar, Resources.RebarEmbeded);
          }
        }
      else if (mat is IMatSteel)
        {
        return null;
        }
      else if (mat is IMatPrestressSteel)
        {
        var drdData = drdItem != null ? drdItem.ToDRD (commandData.LibData, null) as MaterialPrestressingDiagramData : null;
        bool userPolyline = drdData?.UserDiagramPolyline == true && drdData?.DiagramPolyline != null;
        if (graphIndex == null || graphIndex.Value == 0)
          {
          if (!userPolyline)
            {
            bool depictLabels = true;
            return DRDGraphPresenter.PresentMaterialDiagram (mat, drdData, setup.ConcreteSetup as ICalculationSetup, true, depictLabels);
            }
          else
            {
            var polyline = Geometry2DConvertor.Convert (drdData.DiagramPolyline);
            var graphSetting = new GALVENO.UI.Presentation2D.GraphSetting ();
            graphSetting.ConvertorX = new CI.Common.UnitConverters.StrainConverter ();
            graphSetting.ConvertorY = new CI.Common.UnitConverters.StressConverter ();
            graphSetting.DepictAxisX = char.ConvertFromUtf32 (0x3B5);
            graphSetting.DepictAxisY = char.ConvertFromUtf32 (0x3C3);
            bool depictLabels = true;
            var points = new List<int> ();
            // Prestressing steel marks only the tension yield index, never a pressure one.
            if (drdData.YieldPointInxTension > -1)
              points.Add (drdData.YieldPointInxTension);
            return DRDGraphPresenter.PresentGraph (polyline, graphSetting, depictLabels, points.Count > 0 ? points : null);
            }
          }
        else if (graphIndex.Value == 1 && !userPolyline)
          {
          return DRDGraphPresenter.PresentReinfTensionStiffeningDiagram (mat, drdData, setup.ConcreteSetup as ICalculationSetup, true, Resources.NakedBar, Resources.RebarEmbeded);
          }
        }
      return null;
      }
    #endregion MaterialDiagram
    #region CrossSection
    public StringParam CreateTemplate (IViewport viewport, bool addToTemplateMng, bool useEyeshot)
      {
      return myItems [myActualItem].CreateTemplate (viewport, addToTemplateMng, PaletteSettings, useEyeshot);
      }

    public StringParam CreateReinfTemplate (IViewport viewport, bool addToTemplateMng, bool useEyeshot)
      {
      return myItems [myActualItem].CreateReinfTemplate (viewport, addToTemplateMng, PaletteSettings, useEyeshot);
      }

    public void OpenTemplateManager (bool reinfTemplete)
      {
      myItems [myActualItem].OpenTemplateManager (reinfTemplete);
      }
    #endregion CrossSection

    void InitCalcControler ()
      {
      // The working directory is read from the container as a string registered under the name
      // "ProjectWorkingDir"; the constructor calls this before it stores the callback.
      string workingDir = myContainer.Resolve<string> ("ProjectWorkingDir");
      calcController = new DRDCalculationController (workingDir);
      }
    
    #region Tools

    public StringParam AddPictureIntoGallery(IViewport viewport, DRDDrawingSetup drawingSetup,
              GeometrySetupData geomSetup, LoadsSetupData loadsSetup, ReinforSetupData reinfSetup, CheckSetupData checkSetup, SyneLin.PictureGallery.eGallerySceneType sceneType)
    {
        return myItems[myActualItem].AddPictureIntoGallery(viewport, drawingSetup, geomSetup, loadsSetup, reinfSetup, checkSetup, sceneType);
    }
    public void OpenGallery()
    {
        // The "*" filter with an empty request comes first. It is followed by one filter per
        // project item, pairing the item's name with a query made of "DRD AND " and the item key
        // in the 32-digit form without hyphens.
        List<Tuple<string, ITemplateRequest>> fileFilter = new List<Tuple<string, ITemplateRequest>>();
		fileFilter.Add(new Tuple<string, ITemplateRequest>("*", new SimpleStringRequest("")));

        foreach (var prj in ((IDRDesignDataRepository)myItems[myActualItem]).DataWs.ItemsInProject)
        {
            Tuple<string, ITemplateRequest> tmp = new Tuple<string, ITemplateRequest>(prj.Value, new SimpleStringRequest("DRD AND " + prj.Key.ToString("N")));
            fileFilter.Add(tmp);
        }

        // The dialog is owned by the WPF application's main window, so it needs a running
        // Application with a main window.
        myItems[myActualItem].GetPictureGalleryController().ShowGalleryDialog(fileFilter, System.Windows.Application.Current.MainWindow);
    }
    #endregion Tools

    }
  }
