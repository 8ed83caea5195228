using System;
using System.Collections.Generic;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// All Item Non UI part interface
    /// </summary>
    public interface IDRDEditorItem : global::System.IDisposable
    {
        /// <summary>
        /// Can commit indicator
        /// </summary>
        bool CanRefresh { get; set; }

        /// <summary>
        /// Drd Designer Model 2D
        /// </summary>
        global::SyneLin.DRDesign.IDRModel2D DRDesignModel2D { get; }

        /// <summary>
        /// Item owner interface. This item must be owned by IDRDEditor part.
        /// </summary>
        global::DRDModeler.DRDPlugIn.IDRDEditorItemOwner Owner { get; }

        /// <summary>
        /// Parameter service interface
        /// </summary>
        global::SyneLin.Common.Parameters.IParametersService Parameters { get; }

        global::DRDModeler.DRDPlugIn.IDRDSetup DRDesignSetup { get; }

        global::DRDModeler.DRDPlugIn.CodeSetupItem CodeSetupItem { get; }

        global::SyneLin.DRDesignCalculator.IDRDFemSolverService SolverService { get; set; }

        #region Initialize - Refresh - Commit 

        /// <summary>
        /// Initialize directly. It is like Refresh() directlty from DRDEditor. Models and scene
        /// post their own update event.
        /// </summary>
        /// <returns>Return true on success.</returns>
        bool Initialize();

        /// <summary>
        /// Initialize directly. It is like Refresh() directlty from DRDEditor. Models and scene
        /// post their own update event.
        /// </summary>
        /// <param name="data">Data update reuqest.</param>
        void DirectInitialize(global::DRDModeler.DRDPlugIn.DRDDataContract data);

        /// <summary>
        /// Refresh models after update operation. Models and scene
        /// post their own update event.
        /// </summary>
        /// <returns>Return true on success.</returns>
        bool Refresh();

        void DirectRefresh(DRDDataContract data);

        /// <summary>
        /// Commit changes. Leads to an update event.
        /// </summary>
        /// <returns>Retrun true on success.</returns>
        bool Commit();

        #endregion

        #region Nedefinovane metody pre IWsLib.PlugIn.IDesignerCallBack interface

        string ValidateData(string idContract, System.Collections.Generic.List<global::SyneLin.Common.WsDataRecord> data);
        void Write(string idContract, global::SyneLin.Common.WsDataRecorder_WriteType type, System.Collections.Generic.List<global::SyneLin.Common.WsDataRecord> data);
        global::SyneLin.Common.WsDataRecorderCorrectResult WriteCorrect(string idCorrect, System.Collections.Generic.List<global::SyneLin.Common.WsDataRecord> data);


        #endregion

        #region DRDesign actions

        /// <summary>
        /// Performs DRD analysis. 
        /// </summary>
        /// <param name="silent">True if called from Jobs</param>
        /// <returns>Return true on success.</returns>
        bool DRDAnalysis(bool silent);

        /// <summary>
        /// Indicates that we can run DRD analysis.
        /// </summary>
        /// <returns>True if we can run drd analysis.</returns>
        bool CanDRDAnalysis();

        /// <summary>
        /// Return DRD analysis item task
        /// </summary>
        /// <returns>Drd analysis item task</returns>
        global::System.Tuple<global::SyneLin.DRDesign.DRDModelProvider, System.Collections.Generic.IList<Tuple<global::SyneLin.DRDesign.DRCalcCase, System.Collections.Generic.IEnumerable<object>>>> GetDRDAnalysisItemTask();
        /// <summary>
        /// The CSA values come in as parameter wrappers rather than plain values.
        /// </summary>
        bool ExportResultsExcel(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.CheckSetupData checkSetupData,
            global::SyneLin.WsLib.BoolParam useCSA,
            global::SyneLin.WsLib.DoubleParam csaRadius,
            global::SyneLin.WsLib.DoubleParam csaMinRatioRadius);

        bool ExportActualResultsExcel(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.CheckSetupData checkSetupData,
            global::DRDModeler.DRDPlugIn.DRDDrawingSetup drawingSetup,
            global::SyneLin.WsLib.BoolParam useCSA,
            global::SyneLin.WsLib.DoubleParam csaRadius,
            global::SyneLin.WsLib.DoubleParam csaMinRatioRadius);
        bool DRDReinforcementDesign();
        bool DRDReinforcementDesignTopology();
        bool DRDReinforcementDesignNonlinearTopology();
        bool DRDReinforcementDesignArea();

        bool CanZommAll { get; set; }

        /// <summary>
        /// Sets the default view to viewport.
        /// </summary>
        /// <param name="viewport">Viewport</param>
        /// <param name="drawingSetup">Drawing settings</param>
        void SceneSetView(global::CI.GraphicModel.IViewport viewport, DRDDrawingSetup drawingSetup);

        System.Collections.Generic.List<global::SyneLin.Common.WsDataRecord> SelfModif(string idContract, byte[] dataModif);

        #region Change Scene

        /// <summary>
        /// Composes Detailed scene
        /// </summary>
        /// <param name="drawingSetup">Drawing settings</param>
        /// <returns>Composed complex scene</returns>
        global::CI.SceneDrw2D.Scene2D DetailedScene(global::DRDModeler.DRDPlugIn.DRDDrawingSetup drawingSetup);
        /// <summary>
        /// Read-only; callers cannot set the current operation id through this interface.
        /// </summary>
        int CurrentOperationId { get; }

        global::CI.SceneDrw2D.Scene2D GeometryScene(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.GeometrySetupData geometrySetupData,
            DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting);

        global::CI.SceneDrw2D.Scene2D LoadsScene(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.LoadsSetupData setupData,
            DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting);

        global::CI.SceneDrw2D.Scene2D ReinforcementsScene(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.ReinforSetupData setupData,
            DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting);

        global::CI.SceneDrw2D.Scene2D DesignReinforcementLegend(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.ReinforSetupData setupData,
            DRDDrawingSetup dRDDrawingSetup);

        global::System.Tuple<CI.SceneDrw2D.Scene2D, string> DesignReinforcementDetail(global::SyneLin.DRDesign.IDRModel2D model2D,
            ReinforSetupData setupData,
            global::DRDModeler.DRDPlugIn.DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting);

        global::CI.SceneDrw2D.Scene2D CheckResultsScene(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.CheckSetupData setupData,
            DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting,
            global::DRDModeler.DRDPlugIn.CheckResultsData checkResultsData);

        global::CI.SceneDrw2D.Scene2D BillOfMaterialScene(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.BOMSetupData setupData,
            global::DRDModeler.DRDPlugIn.DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting);

        global::CI.SceneDrw2D.Scene2D BillOfMaterialSceneDXF(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::DRDModeler.DRDPlugIn.BOMSetupData setupData,
            global::DRDModeler.DRDPlugIn.DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting);

        /// <summary>
        /// Composes check results detailed scene
        /// </summary>
        /// <returns>Composed complex scene</returns>
        global::CI.SceneDrw2D.Scene2D CheckResultsDetailScene(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            CheckSetupData checkSetupData,
            DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting,
            global::DRDModeler.DRDPlugIn.CheckResultsData checkResultsData);

        /// <summary>
        /// Composes a scene of the check results legend.
        /// </summary>
        global::CI.SceneDrw2D.Scene2D CheckResultsLegendScene();

        global::CI.SceneDrw2D.Scene2D InputResultSectionsScene(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            global::System.Collections.Generic.IList<global::DRDModeler.DRDPlugIn.SectionResultSettings> resultSections,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting);

        #endregion

        /// <summary>
        /// Return commad or suppoirt library default item data associated with operation guid
        /// </summary>
        /// <param name="commandGuid">Operation Guid</param>
        /// <returns>Commad or suppoirt item library data</returns>
        global::SyneLin.WsLib.LibItemData GetDefaultCommandLibData(Guid commandGuid, global::SyneLin.WsLib.StringParam commandName);

        /// <summary>
        /// Return commad or suppoirt library correct item data associated with operation guid
        /// </summary>
        /// <param name="commandGuid">Operation Guid</param>
        /// <returns>Commad or suppoirt library correct item data</returns>
        global::SyneLin.WsLib.LibItemData CorrectDefaultCommandLibData(Guid commandGuid, global::SyneLin.WsLib.IntParam sourceItemId);

        /// <summary>
        /// Returns list of default command data from region
        /// </summary>
        /// <param name="region">Region</param>
        /// <returns>List of default command data</returns>
        System.Collections.Generic.List<global::SyneLin.WsLib.LibItemData> GetDefaultCommandLibDataFromRegion(global::SyneLin.GeometricItems.Region region);

        /// <summary>
        /// Returns the default data for reinforcement bars from the input polyline.
        /// </summary>
        /// <param name="polylineWidth">Polyline and its width.</param>
        /// <returns>Returns the default data for reinforcement bars from the input polyline.</returns>
        global::SyneLin.WsLib.LibItemData GetDefaultReinfBarCommandDataFromPolylines(global::System.Tuple<SyneLin.GeometricItems.Polyline, double> polylineWidth);

        /// <summary>
        /// Returns the default data for tendons from the input polyline.
        /// </summary>
        /// <param name="polylineWidth">Polyline and its width.</param>
        /// <returns>Returns the default data for tendons from the input polyline.</returns>
        global::SyneLin.WsLib.LibItemData GetDefaultTendonCommandDataFromPolylines(global::System.Tuple<SyneLin.GeometricItems.Polyline, double> polylineWidth);        

        /// <summary>
        /// Return operation ids depended on geometry object operation id
        /// </summary>
        /// <param name="checkedItemId">Geometry object operation id</param>
        /// <returns>Operation ids depended on geometry object operation id</returns>
        System.Collections.Generic.List<global::SyneLin.WsLib.IntParam> GetDependentGeomObject(int checkedItemId, bool checkWall);

        /// <summary>
        /// Return reinforcement operation ids depended on geometry object operation ids
        /// </summary>
        /// <param name="checkedItemIds">Geometry object operation ids</param>
        /// <returns>Reinforcement operation ids depended on geometry object operation ids</returns>
        System.Collections.Generic.List<global::SyneLin.WsLib.IntParam> GetDependentReinfOnGeomObject(System.Collections.Generic.List<global::SyneLin.WsLib.IntParam> checkedItemIds);

        /// <summary>
        /// Return load case operation ids depended on geometry object operation ids
        /// </summary>
        /// <param name="checkedItemIds">Geometry object operation ids</param>
        /// <returns>Load case operation ids depended on geometry object operation ids</returns>
        System.Collections.Generic.List<global::SyneLin.WsLib.IntParam> GetDependentLoadCasesOnGeomObject(System.Collections.Generic.List<global::SyneLin.WsLib.IntParam> checkedItemIds);

        /// <summary>
        /// Return support operation id to reconnect internal forces
        /// </summary>
        /// <param name="checkedItemIds">Geometry object operation ids for deleting</param>
        /// <returns>Support operation id to reconnect internal forces</returns>
        global::SyneLin.WsLib.IntParam GetSupportToReconnectIntForces(List<global::SyneLin.WsLib.IntParam> checkedItemIds);

        /// <summary>
        /// This command saves the current image as a template that the user can define later.
        /// </summary>
        /// <param name="viewPort">Viewport where the image is taken.</param>
        /// <param name="addToTemplateMng">Indicates whether the template is added to the template manager.</param>
        /// <param name="paletteSetting">Color settings.</param>
        /// <param name="useEyeshot">If true, a snapshot from C is used.</param>
        /// <returns>GUID of the template.</returns>
        global::SyneLin.WsLib.StringParam CreateTemplate(CI.GraphicModel.IViewport viewPort,
            bool addToTemplateMng,
            SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting,
            bool useEyeshot);

        /// <summary>
        /// This command saves the current image as a template for reinforcement that the user can define later.
        /// </summary>
        /// <param name="viewPort">Viewport where the image is taken.</param>
        /// <param name="addToTemplateMng">Indicates whether the template is added to the template manager.</param>
        /// <param name="paletteSetting">Color settings.</param>
        /// <param name="useEyeshot">If true, a snapshot from C is used.</param>
        /// <returns>GUID of the template.</returns>
        global::SyneLin.WsLib.StringParam CreateReinfTemplate(CI.GraphicModel.IViewport viewPort, bool addToTemplateMng, SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting, bool useEyeshot);

        void OpenTemplateManager(bool reinfTemplete);

        global::SyneLin.WsLib.IntParam GetSelectedGeomItemOperationId(SyneLin.WsLib.IntParam operationId, SyneLin.WsLib.DoubleParam ptX, SyneLin.WsLib.DoubleParam ptY);

        global::SyneLin.WsLib.IntParam GetCountWallEdges(SyneLin.WsLib.IntParam wallId);

        /// <summary>
        /// Returns check result data based on setup.
        /// </summary>
        /// <param name="setup">Check setup.</param>
        /// <param name="summaryInfo">Indicates whether SummaryCheckResultsData should be filled in.</param>
        global::DRDModeler.DRDPlugIn.CheckResultsData GetCheckResultsData(CheckSetupData setup, bool summaryInfo);

        void SetFlagClearResultItem();

        /// <summary>
        /// Returns results of calculation of resultant force in a point.
        /// </summary>
        global::DRDModeler.DRDPlugIn.CheckResultsData GetLoadResultant(DRDDrawingSetup drawingSetup, int refPointOperationId);

        /// <summary>
        /// Returns results of reinforcement design on base of input data.
        /// </summary>
        /// <param name="setup">Data for reinforcement design from the user.</param>
        /// <param name="resultType">Result Type</param>
        global::DRDModeler.DRDPlugIn.CheckResultsData GetDesingResultsData(CheckSetupData setup, eDRDesignOptimization resultType);

        global::SyneLin.WsLib.BoolParam DRDesignResultsReady(SyneLin.WsLib.IntParam calcCaseId);

        global::SyneLin.WsLib.BoolParam DRDReinforcementDesignReady();

        global::SyneLin.WsLib.BoolParam DRDReinforcementDesignTopologyReady();

        global::SyneLin.WsLib.BoolParam DRDReinforcementDesignNonlinearTopologyReady();

        global::SyneLin.WsLib.BoolParam DRDReinforcementDesignAreaReady();

        void ClearTopologyDrawingResults();

        void ClearAreaOptimizationResults();

        /// <summary>
        /// Result increments are keyed first by an int id and then by sub-case type, each holding a
        /// list of float values.
        /// </summary>
        global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.Dictionary<global::SyneLin.DRDesign.SubCaseType, System.Collections.Generic.List<float>>> DRDResultsIncrements(CheckSetupData checkSetupData);

        global::DRDModeler.DRDPlugIn.IDRDSetup GetDrdSetup();

        SyneLin.WsLib.LibItemData GetDefaultConcreteSetupData(SyneLin.WsLib.GuidParam codeType);

        DRDDataContract DataWs { get; }

        global::SyneLin.WsLib.BoolParam IsPointLoadPosEnabled(int operationId);

        global::SyneLin.WsLib.BoolParam IsLineLoadPosEnabled(int operationId);

        global::SyneLin.WsLib.StringParam GetCommandParam(System.Guid commandGuid, SyneLin.WsLib.IntParam operationId, SyneLin.WsLib.StringParam param);

        int GetChangedActiveMemberOnFrameJoint(
            global::SyneLin.WsLib.LibItemData oldData,
            global::SyneLin.WsLib.LibItemData newData);

        System.Collections.Generic.List<global::SyneLin.WsLib.IntParam> AvailableCssForHaunch(int actualCss);

        void DeleteResults(bool deleteDesignResult);

        void ClearResultSceneRepository();

        DataContract.DRDEntityInfo GetDRDEntityInfo(object entity);

        SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities GetModelNonconformities();

        /// <summary>
        /// Returns Picture Gallery controller
        /// </summary>
        global::SyneLin.PictureGallery.IPictureGalleryController GetPictureGalleryController();

        /// <summary>
        /// Add new display tpye into Picture Gallery
        /// </summary>
        /// <param name="viewport">Repared viewport</param>
        SyneLin.WsLib.StringParam AddPictureIntoGallery(
            CI.GraphicModel.IViewport viewport, // prepared viewport (snapshot)
            global::DRDModeler.DRDPlugIn.DRDDrawingSetup drawingSetup,
            GeometrySetupData geomSetup,
            LoadsSetupData loadsSetup,
            ReinforSetupData reinfSetup,
            global::DRDModeler.DRDPlugIn.CheckSetupData checkSetup,
            global::SyneLin.PictureGallery.eGallerySceneType sceneType);

        /// <summary>
        /// Returns all combination rules of Load Combinations library
        /// </summary>
        List<global::SyneLin.DRDesign.Data.CombinationData> GetCombinationRules();


        /// <summary>
        /// Sets selected combination rule to LoadCombinationcommand
        /// </summary>
        /// <param name="data">Combination rule with Items filled with numbers</param>
        global::SyneLin.WsLib.LibItemData SetCombinationRule(global::SyneLin.DRDesign.Data.CombinationData data);


        /// <summary>
        /// Returns all calc case which should be visible in combination rule according to table type.
        /// </summary>
        /// <param name="table">Table type</param>
        /// <returns>List<int></returns>

        List<int> GetAvailableCalcCase(global::DRDModeler.DRDPlugIn.CheckSetupData.TypeTable table, SyneLin.WsLib.StringParam advancedParam);

        /// <summary>
        /// Indicates whether there is an available member which can be inclinedBar
        /// </summary>
        /// <returns>True or false</returns>
        bool GetInclinedBarAvailableMember();

        /// <summary>
        /// Returns Prestressing load cases operation IDs
        /// </summary>
        /// <returns>List of IDs</returns>
        System.Collections.Generic.IList<int> GetPrestressingLoadCases();

        /// <summary>
        /// Indicates whether we can display internal forces for selected check type.
        /// </summary>
        bool IsResultOfTypeAvailible(SummaryCheckResData.SummaryCheckType checkType);

        /// <summary>
        /// Corrects the settings of the given model so it is allowed.
        /// </summary>
        /// <param name="drdesignSetup">Model to be corrected.</param>
        void CorrectDRDesignSetup(global::DRDModeler.DRDPlugIn.IDRDSetup drdesignSetup);

        /// <summary>
        /// Run analysis for selected combination
        /// Return last calculation case result id Or zero on fail
        /// </summary>
        /// <returns>Last calculation case result id</returns>
        SyneLin.WsLib.BoolParam OpenRE();


        bool ExportModelIOM(SyneLin.DRDesign.IDRModel2D model2D);
        bool ExportModelBimPlus(SyneLin.DRDesign.IDRModel2D model2D);
        IEnumerable<object> GetCheckValuesData(global::SyneLin.DRDesign.DRCalcCase calcCase);
        bool IsDeflectionCheckAvailable();
        bool RecalculateCheck(Data.CheckSLSType checkType);

        #region Alternative external forces

        /// <summary>
        /// Returns list of data contract (with equilibrium check) for Setup for all load cases (items load case).
        /// </summary>
        /// <param name="calcCaseId">Calc case id of selected load combination</param>
        /// <returns>List of data contract for Setup for all load cases (items load case)</returns>
        List<InternalForcesData> GetEquilibriumForce(int calcCaseId);

        /// <summary>
        /// Returns data contract for Setup of selected frame joint.
        /// </summary>
        /// <param name="calcCaseId">Calc case id of selected load combination</param>
        /// <returns>Data contract for Setup of selected frame joint</returns>
        InternalForcesData GetEquilibriumForceFrameJoint(int calcCaseId);

        #endregion

        SyneLin.DRDesignPresenter.Graph.ResultTooltipData GetResultTooltip(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            DRDModeler.DRDPlugIn.CheckSetupData setupData,
            global::DRDModeler.DRDPlugIn.DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting,
            DRDModeler.DRDPlugIn.CheckResultsData checkResultsData,
            double x,
            double z);

        SyneLin.DRDesignPresenter.Graph.ResultChartData GetResultChartData(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            DRDModeler.DRDPlugIn.CheckSetupData setupData,
            global::DRDModeler.DRDPlugIn.DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting,
            DRDModeler.DRDPlugIn.CheckResultsData checkResultsData,
            double x,
            double z);

        bool ResultDataAvailable(
            global::SyneLin.DRDesign.IDRModel2D model2D,
            DRDModeler.DRDPlugIn.CheckSetupData setupData,
            global::DRDModeler.DRDPlugIn.DRDDrawingSetup dRDDrawingSetup,
            global::SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting,
            DRDModeler.DRDPlugIn.CheckResultsData checkResultsData);

        #endregion
    }
}
namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Item owner interface. It is implemented in DRDEditor class. It provides
    /// some own functionality for the item..
    /// </summary>
    public interface IDRDEditorItemOwner
    {
        /// <summary>
        /// Unity dependency injection container.
        /// </summary>
        global::Unity.IUnityContainer Container { get; }

        /// <summary>
        /// Unit provider.
        /// </summary>
        global::SyneLin.Common.IUnitsProvider UnitsProvider { get; }

        /// <summary>
        /// Fabric for items with general data.
        /// </summary>
        LibDataFactory LibDataFactory { get; }

        /// <summary>
        /// Fabric for items with general material.
        /// </summary>
        DRDMaterialFactory DRDMaterialFactory { get; }

        /// <summary>
        /// Manager of loading and saving.
        /// </summary>
        IDRDesignIO InputOutputManager { get; }

        /// <summary>
        /// DRD service controller
        /// </summary>
        global::SyneLin.DRDesign.DRDCalculationController CalcController { get; }
    }
}
namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// DRD material item
    /// </summary>
    public interface IDRDMaterialItem : global::SyneLin.WsLib.PlugIn.IWsLibItem, global::System.IDisposable
    {
        void Initialize(global::DRDModeler.DRDPlugIn.DRDMaterialFactory factory);

        /// <summary>
        /// Return item data created from DRDesign object
        /// </summary>
        /// <param name="externData">DRDesign data object</param>
        /// <param name="context">Editor context</param>
        /// <returns>Item data created from DRDesign object</returns>
        global::SyneLin.WsLib.LibItemData FromDRD(global::SyneLin.DRDesign.Data.IDRDesignCmdData externData, IDRDEditorContext context = null);

        /// <summary>
        /// The context parameter defaults to null, so callers may omit it.
        /// </summary>
        void UpdateLibItemData(global::SyneLin.WsLib.LibItemData libItemData, SyneLin.DRDesign.Data.IDRDesignCmdData commandData, global::DRDModeler.DRDPlugIn.IDRDEditorContext context = null);

        /// <summary>
        /// Return DRDesign data created from item data
        /// </summary>
        /// <param name="libData">Item data</param>
        /// <param name="context">Editor context</param>
        /// <returns>DRDesign data</returns>
        global::SyneLin.DRDesign.Data.DRDesignCmdData ToDRD(global::SyneLin.WsLib.LibItemData libData, IDRDEditorContext context = null);

        /// <summary>
        /// Return library default item data
        /// </summary>
        /// <returns>Library default item data</returns>
        global::SyneLin.WsLib.LibItemData GetDefaultLibData();

        /// <summary>
        /// Return default DRDesign object
        /// </summary>
        /// <returns>Default DRDesign object</returns>
        global::SyneLin.DRDesign.Data.IDRDesignCmdData GetDefaultDRDesignData();

        /// <summary>
        /// REturn command guid
        /// </summary>
        /// <returns>Guid command</returns>
        System.Guid GetCommandGuid();

        /// <summary>
        /// globalVersion and updateToVersion are passed as plain integers; the method works on
        /// libData in place and returns nothing.
        /// </summary>
        void VersionUpdate(global::SyneLin.WsLib.LibItemData libData, int globalVersion, int updateToVersion);
    }
}
namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interface for input/output of drdesign task.
    /// </summary>
    public interface IDRDesignDataRepository
    {
        /// <summary>
        /// Operations host for drdesign task.
        /// </summary>
        global::SyneLin.DRDesignService.IDRDesignOperations DRDesignOperations { get; }

        global::DRDModeler.DRDPlugIn.DRDDataContract DataWs { get; }

        /// <summary>
        /// Creates model from operations with given filter.
        /// </summary>
        /// <param name="operationsfilter">Filter.</param>
        global::SyneLin.DRDesign.IDRModel2D CreateDRDesignModel2D(System.Collections.Generic.List<int> operationsfilter, global::DRDModeler.DRDPlugIn.DRDDrawingSetup drawSetup);
    }
}
namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interface for item using to input and output data.
    /// </summary>
    public interface IDRDesignIO
    {
        /// <summary>
        /// Task identifier.
        /// </summary>
        System.Guid DRDesignID { get; }

        /// <summary>
        /// Indicates whether stored state differ from the loaded one.
        /// </summary>
        bool IsChanged { get; }

        /// <summary>
        /// Lodaed data.
        /// </summary>
        /// <returns>Loaded data.</returns>
        DRDModeler.DRDPlugIn.DRDDataContract ReadData();

        /// <summary>
        /// Process and stores data.
        /// </summary>
        /// <param name="newData">Data to be stored.</param>
        /// <param name="changeInfo">Info about user input.</param>
        /// <returns>True on sucess.</returns>
        bool CommitData(global::DRDModeler.DRDPlugIn.DRDDataContract newData, global::SyneLin.Common.WsDataRecorderInfo changeInfo);
    }
}
namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interface for libdata item
    /// </summary>
    public interface ILibDataItem : global::SyneLin.WsLib.PlugIn.IWsLibItem, global::System.IDisposable
    {
        void Initialize(global::DRDModeler.DRDPlugIn.LibDataFactory factory);

        /// <summary>
        /// Return libdata created according to external data.
        /// </summary>
        /// <param name="externData">External data</param>
        /// <param name="context">Context</param>
        /// <returns>Lib data</returns>
        global::SyneLin.WsLib.LibItemData FromDRD(global::SyneLin.DRDesign.Data.IDRDesignCmdData externData, global::DRDModeler.DRDPlugIn.IDRDEditorContext context = null);

        /// <summary>
        /// The context parameter defaults to null, so callers may omit it.
        /// </summary>
        void UpdateLibItemData(global::SyneLin.WsLib.LibItemData libItemData, global::SyneLin.DRDesign.Data.IDRDesignCmdData commandData, global::DRDModeler.DRDPlugIn.IDRDEditorContext context = null);

        global::SyneLin.WsLib.LibItemData GetDefaultLibData();

        global::SyneLin.DRDesign.Data.DRDesignCmdData ToDRD(global::SyneLin.WsLib.LibItemData libData, global::DRDModeler.DRDPlugIn.IDRDEditorContext context = null);

        global::SyneLin.DRDesign.Data.IDRDesignCmdData GetDefaultDRDesignData();

        /// <summary>
        /// Unlike FromDRD and ToDRD, context has no default here and must be passed.
        /// </summary>
        System.Collections.Generic.IList<global::DRDModeler.DRDPlugIn.ExternalRefData> GetExternalRefs(global::SyneLin.WsLib.LibItemData libData, IDRDEditorContext context);

        void VersionUpdate(global::SyneLin.WsLib.LibItemData libData, int globalVersion, int updateToVersion);

        int GetOperationID(global::SyneLin.WsLib.LibItemData libData);
        void SetOperationID(int id, SyneLin.WsLib.LibItemData libData);

        string GetPropertyShortName(int propertyId);
    }

    public interface ISelectOpCmdProp
    {
        int ActualId { get; set; }
    }
}
