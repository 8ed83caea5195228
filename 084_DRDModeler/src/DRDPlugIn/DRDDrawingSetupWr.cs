using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Support datset operations.
    /// </summary>   
    public class DRDDrawingSetupWr : UrClientComplex<DRDDrawingSetup>
    {

        #region 770: DRD ver 21.1 property grouping
        /// <summary>
        /// The wrapper registers as UrClientType.TopTypeItem. Every property below reads and writes
        /// named keys on that shared data record rather than keeping its own fields.
        /// </summary>
        public DRDDrawingSetupWr() : base(UrClientType.TopTypeItem) { }

        #region Task
        /// <summary>
        /// Actual task identificator
        /// </summary>
        public TaskIdent ActualTaskID
        {
            get
            {
                // The key carries the "UrProcess:" prefix, unlike every other key in this class.
                // Code that reads or writes the active task by raw key has to use the same
                // prefixed string, or it will see a different value.
                if (this.IsPropertyMissing("UrProcess:ActualTaskID"))
                { return TaskIdent.Tasks; }
                // The key is checked for absence first, so this read only runs when a value has
                // been stored.
                return GetProperty<TaskIdent>("UrProcess:ActualTaskID");
            }
            // No missing check is needed on write. Setting the value stores it under the prefixed
            // key, and later reads then stop falling back to TaskIdent.Tasks.
            set { SetProperty<TaskIdent>("UrProcess:ActualTaskID", value); }
        }

        #endregion // Task

        #region TransparencyOptimization
        /// <summary>
        /// Transparency level of the deformed 3D shape
        /// </summary>
        public eDRDesignTransparency Transparency
        {
            get { return GetProperty<eDRDesignTransparency>("Transparency"); }
            set { SetProperty<eDRDesignTransparency>("Transparency", value); }
        }

        /// <summary>
        /// Controls the level of rotation speed for the 3D poly viewer, where higher values enable smoother rotation of the 3D viewer
        /// </summary>
        public eDRDesignOptimization Optimization
        {
            // The stored key is "DesignOptimization", not the property name. Renaming either side
            // alone would split the value across two keys.
            get { return GetProperty<eDRDesignOptimization>("DesignOptimization"); }
            // This must use the same key string as the getter, or a written value would never be
            // read back.
            set { SetProperty<eDRDesignOptimization>("DesignOptimization", value); }
        }

        #endregion TransparencyOptimization

        #region GeometryDrawing

        /// <summary>
        /// Eyeshot control used to render 3D model
        /// </summary>
        public bool EyeshotDrawing
        {
            get { return GetProperty<bool>("EyeshotDrawing"); }
            set { SetProperty<bool>("EyeshotDrawing", value); }
        }

        /// <summary>
        /// Draw surface model of the structure as beam geometry when it is necessary.
        /// </summary>
        public bool Full3DMember1DDrawing
        {
            get { return GetProperty<bool>("Full3DMember1DDrawing"); }
            set { SetProperty<bool>("Full3DMember1DDrawing", value); }
        }

        /// <summary>
        /// Show member local coordinate system (LCS)
        /// </summary>
        public bool DrawBeamLCS
        {
            get { return GetProperty<bool>("DrawBeamLCS"); }
            set { SetProperty<bool>("DrawBeamLCS", value); }
        }

        /// <summary>
        /// Show member cross-section system (CSS)
        /// </summary>
        public bool DrawBeamCss
        {
            get { return GetProperty<bool>("DrawBeamCss"); }
            set { SetProperty<bool>("DrawBeamCss", value); }
        }

        /// <summary>
        /// Show analysis model deformed
        /// </summary>
        public bool AnalysisModelDeformed
        {
            get { return GetProperty<bool>("AnalysisModelDeformed"); }
            set { SetProperty<bool>("AnalysisModelDeformed", value); }
        }

        /// <summary>
        /// Show analysis model (FE mesh)
        /// </summary>
        public bool DrawMesh
        {
            // The stored key is "ShowMesh", while the property is named DrawMesh. Keep this getter
            // and the setter below on the same string.
            get { return GetProperty<bool>("ShowMesh"); }
            set { SetProperty<bool>("ShowMesh", value); }
        }

        /// <summary>
        /// Show reinforcement in the analysis model (FE mesh)
        /// </summary>
        public bool DrawMeshReinf
        {
            get { return GetProperty<bool>("DrawMeshReinf"); }
            set { SetProperty<bool>("DrawMeshReinf", value); }
        }

        /// <summary>
        /// Displays the label of the analysis model (FE mesh)
        /// </summary>
        public bool DrawMeshMemberLabel
        {
            // The stored key is "ShowMeshMemberLabel". Its reinforcement counterpart,
            // DrawMeshReinfMemberLabel, is stored under its own property name, so the two naming
            // styles differ on purpose of lookup and must not be unified on one side only.
            get { return GetProperty<bool>("ShowMeshMemberLabel"); }
            set { SetProperty<bool>("ShowMeshMemberLabel", value); }
        }

        /// <summary>
        /// Displays the label of the analysis model (FE mesh) for reinforcement
        /// </summary>
        public bool DrawMeshReinfMemberLabel
        {
            get { return GetProperty<bool>("DrawMeshReinfMemberLabel"); }
            set { SetProperty<bool>("DrawMeshReinfMemberLabel", value); }
        }

        /// <summary>
        /// Displays the node label in the analysis model (FE mesh)
        /// </summary>
        public bool DrawMeshNodeLabel
        {
            // The stored key is "ShowMeshNodeLabel", which differs from the property name
            // DrawMeshNodeLabel. Renaming the property must leave this string unchanged to keep
            // reading existing records.
            get { return GetProperty<bool>("ShowMeshNodeLabel"); }
            set { SetProperty<bool>("ShowMeshNodeLabel", value); }
        }

        /// <summary>
        /// Displays the node label in the analysis model (FE mesh) for reinforcement
        /// </summary>
        public bool DrawMeshReinfNodeLabel
        {
            get { return GetProperty<bool>("DrawMeshReinfNodeLabel"); }
            set { SetProperty<bool>("DrawMeshReinfNodeLabel", value); }
        }

        /// <summary>
        /// Indicator whether analysis results are prepared
        /// </summary>
        public bool AnalysisResultsReady
        {
            // This flag only records that analysis results exist. Setting it does not produce
            // results, so callers keep it in step with the actual analysis state.
            get { return GetProperty<bool>("AnalysisResultsReady"); }
            set { SetProperty<bool>("AnalysisResultsReady", value); }
        }

        /// <summary>
        /// Indicator whether reinforcement design is prepared
        /// </summary>
        public bool ReinforcementDesignReady
        {
            // This is a readiness flag kept in the shared record, separate from
            // AnalysisResultsReady and ReinforcementDesignTopologyReady. Each flag is set
            // independently of the others.
            get { return GetProperty<bool>("ReinforcementDesignReady"); }
            set { SetProperty<bool>("ReinforcementDesignReady", value); }
        }

        /// <summary>
        /// Indicator whether reinforcement design topology is prepared
        /// </summary>
        public bool ReinforcementDesignTopologyReady
        {
            // Topology readiness is stored apart from ReinforcementDesignReady, so one flag can be
            // true while the other is false.
            get { return GetProperty<bool>("ReinforcementDesignTopologyReady"); }
            set { SetProperty<bool>("ReinforcementDesignTopologyReady", value); }
        }

        /// <summary>
        /// Deformation Increase value for displaying the calculated deflection of the structure in 3D mode
        /// </summary>
        public double DeformationIncrease
        {
            // This is a plain double stored as given. No range is enforced here, so zero or
            // negative values reach the drawing code unchanged.
            get { return GetProperty<double>("DeformationIncrease"); }
            set { SetProperty<double>("DeformationIncrease", value); }
        }

        /// <summary>
        /// Nodes and elements of the analysis model (FE mesh)
        /// </summary>
        public eResultNodesElements ResultNodesElements
        {
            get { return GetProperty<eResultNodesElements>("ResultNodesElements"); }
            set { SetProperty<eResultNodesElements>("ResultNodesElements", value); }
        }
        /// <summary>
        /// The collection of labels (average and individual nodal CSS) in the middle of particular FE. 
        /// </summary>
        public bool MemberAvg2
        {
            // The setter body has no side effects beyond storing the value. It behaves like the
            // single-line setters elsewhere in this class.
            get { return GetProperty<bool>("MemberAvg2"); }
            set
            {
                SetProperty<bool>("MemberAvg2", value);
            }
        }

        /// <summary>
        /// The collection of labels (average and individual nodal CSS) in the middle of particular FE.
        /// </summary>
        public double MemberAvg2Radius
        {
            // The radius is stored as given, and no bound is checked here.
            get { return GetProperty<double>("MemberAvg2Radius"); }
            set { SetProperty<double>("MemberAvg2Radius", value); }
        }

        /// <summary>
        /// Result description of the average value of FE (in the middle of FE)
        /// </summary>
        public double MemberAvg2MinRatio
        {
            // The ratio is stored without validation. Any limit on it has to be applied by the
            // code that reads it.
            get { return GetProperty<double>("MemberAvg2MinRatio"); }
            set { SetProperty<double>("MemberAvg2MinRatio", value); }
        }

        /// <summary>
        /// The view of the member in the scene
        /// XY, XZ, YZ, 3D
        /// </summary>
        public eSceneView SceneView
        {
            // The scene view is stored as given. PerspectiveProjection is kept separately and is
            // not changed when the view changes.
            get { return GetProperty<eSceneView>("SceneView"); }
            set { SetProperty<eSceneView>("SceneView", value); }
        }

        /// <summary>
        /// Sets the projection settings of scene at Perspective or Orthogonal
        /// </summary>
        public bool PerspectiveProjection
        {
            get { return GetProperty<bool>("PerspectiveProjection"); }
            set { SetProperty<bool>("PerspectiveProjection", value); }
        }

        /// <summary>
        /// Switch to show the loads
        /// </summary>
        public bool DisplayLoad
        {
            get { return GetProperty<bool>("DisplayLoad"); }
            set { SetProperty<bool>("DisplayLoad", value); }
        }

        /// <summary>
        /// ID of the currently displayed load case
        /// </summary>
        public int ActualIdLoadCase
        {
            // This is an identifier into the model's load cases. The wrapper does not check that
            // the case exists, so a stale id stays stored until it is overwritten.
            get { return GetProperty<int>("ActualIdLoadCase"); }
            set { SetProperty<int>("ActualIdLoadCase", value); }
        }

        /// <summary>
        /// Currently displayed load effect
        /// </summary>
        public int ActualIdOfLoadEffect
        {
            // The load effect id is stored independently of ActualIdLoadCase. Changing one does
            // not reset the other.
            get { return GetProperty<int>("ActualIdOfLoadEffect"); }
            set { SetProperty<int>("ActualIdOfLoadEffect", value); }
        }

        /// <summary>
        /// ID of internal forces displayed in the scene view
        /// </summary>
        public int ActualIdOfInternalForce
        {
            // This is stored without any check against the current load case or effect.
            get { return GetProperty<int>("ActualIdOfInternalForce"); }
            set { SetProperty<int>("ActualIdOfInternalForce", value); }
        }

        /// <summary>
        /// ID of actual OP command in the drawing showing the results in the scene
        /// </summary>
        public int ActualIdOfOPCommand
        {
            // Like the other Actual* ids, this is a plain int with no validation in this class.
            get { return GetProperty<int>("ActualIdOfOPCommand"); }
            set { SetProperty<int>("ActualIdOfOPCommand", value); }
        }

        /// <summary>
        /// Current selected member part of result dependent on selected intermediate analysis and current load effect
        /// </summary>
        public int ActualMemberPartId
        {
            // The selected member part depends on the analysis and load effect, but nothing here
            // clears it when those change. Callers that switch either of them have to update it as
            // well.
            get { return GetProperty<int>("ActualMemberPartId"); }
            set { SetProperty<int>("ActualMemberPartId", value); }
        }

        /// <summary>
        /// Currently selected reinforcement
        /// </summary>
        public int ActualReinforcementId
        {
            // The value is stored unchecked. A removed reinforcement can leave this id pointing at
            // nothing.
            get { return GetProperty<int>("ActualReinforcementId"); }
            set { SetProperty<int>("ActualReinforcementId", value); }
        }

        /// <summary>
        /// Displays the member label
        /// </summary>
        public bool DisplayMemberLabel
        {
            get { return GetProperty<bool>("DisplayMemberLabel"); }
            set { SetProperty<bool>("DisplayMemberLabel", value); }
        }

        /// <summary>
        /// Displays the numbers of member edges
        /// </summary>
        public bool DisplayMemberEdgeIndexLabel
        {
            get { return GetProperty<bool>("DisplayMemberEdgeIndexLabel"); }
            set { SetProperty<bool>("DisplayMemberEdgeIndexLabel", value); }
        }

        /// <summary>
        /// Displays the numbers of member vertices
        /// </summary>
        public bool DisplayMemberVertexIndexLabel
        {
            get { return GetProperty<bool>("DisplayMemberVertexIndexLabel"); }
            set { SetProperty<bool>("DisplayMemberVertexIndexLabel", value); }
        }

        /// <summary>
        /// Determine the status of the mouse scene action
        /// </summary>
        public eSceneAction SceneAction
        {
            // The mouse action state is persisted in the shared record like every other display
            // setting, so it is stored along with the rest of the drawing state.
            get { return GetProperty<eSceneAction>("SceneAction"); }
            set { SetProperty<eSceneAction>("SceneAction", value); }
        }

        /// <summary>
        /// Draw grid lines with scale bar size
        /// </summary>
        public bool DrawGrid
        {
            get { return GetProperty<bool>("DrawGrid"); }
            set { SetProperty<bool>("DrawGrid", value); }
        }

        /// <summary>
        /// Draw dimension lines of geometry
        /// </summary>
        public bool DrawDimensionLines
        {
            get { return GetProperty<bool>("DrawDimensionLines"); }
            set { SetProperty<bool>("DrawDimensionLines", value); }
        }

        /// <summary>
        /// Dimension line dependent on result type
        /// </summary>
        public eDimensionLineType DimensionLinesType
        {
            get { return GetProperty<eDimensionLineType>("DimensionLinesType"); }
            set { SetProperty<eDimensionLineType>("DimensionLinesType", value); }
        }

        /// <summary>
        /// Draw reinforcement in the main scene of the structure
        /// </summary>
        public bool DrawReinfocement
        {
            // Both the key string and the property name are spelled "DrawReinfocement". Correcting
            // the spelling in only one place would stop existing stored values from being read.
            get { return GetProperty<bool>("DrawReinfocement"); }
            set { SetProperty<bool>("DrawReinfocement", value); }
        }

        /// <summary>
        /// Draw the input loads in the scene
        /// </summary>
        public bool DrawInputLoad
        {
            get { return GetProperty<bool>("DrawInputLoad"); }
            set { SetProperty<bool>("DrawInputLoad", value); }
        }
        #endregion GeometryDrawing

        #region AnalysisDrawing

        #region Results

        /// <summary>
        /// Type of summary result
        /// </summary>
        public SummaryResultType SummaryResultType
        {
            get { return GetProperty<SummaryResultType>("SummaryResultType"); }
            set { SetProperty<SummaryResultType>("SummaryResultType", value); }
        }

        /// <summary> 
        /// Selects the result from the list of values for concrete stresses.
        /// </summary>
        public ConcreteUlsResultType ConcreteUlsResultType
        {
            get { return GetProperty<ConcreteUlsResultType>("ConcreteUlsResultType"); }
            set { SetProperty<ConcreteUlsResultType>("ConcreteUlsResultType", value); }
        }

        /// <summary>
        /// Selects the axis of analysis result cut
        /// </summary>
        public TypeValueCut ConcreteUlsResultCutType
        {
            get { return GetProperty<TypeValueCut>("ConcreteUlsResultCutType"); }
            set { SetProperty<TypeValueCut>("ConcreteUlsResultCutType", value); }
        }

        /// <summary>
        /// Selects the result from the list of values for reinforcement stresses.
        /// </summary>
        public ReinforcementUlsResultType ReinforcementUlsResultType
        {
            get { return GetProperty<ReinforcementUlsResultType>("ReinforcementUlsResultType"); }
            set { SetProperty<ReinforcementUlsResultType>("ReinforcementUlsResultType", value); }
        }

        /// <summary>
        /// Type of normal reinforcement results
        /// </summary>
        public NetReinforcementResult NetReinforcementResult
        {
            get { return GetProperty<NetReinforcementResult>("NetReinforcementResult"); }
            set { SetProperty<NetReinforcementResult>("NetReinforcementResult", value); }
        }

        /// <summary>
        /// Switch whether to generate the extreme label for a single bar
        /// </summary>
        public bool ReinforcementExtremeLabelSingleBar
        {
            get { return GetProperty<bool>("ReinforcementExtremeLabelSingleBar"); }
            set { SetProperty<bool>("ReinforcementExtremeLabelSingleBar", value); }
        }

        /// <summary>
        /// Setting parameters to retrieve results of slip in connection between reinforcement and concrete
        /// Utilization, actual stress in steel or actual slip
        /// </summary>
        public BondModelResultType BondModelResultType
        {
            get { return GetProperty<BondModelResultType>("BondModelResultType"); }
            set { SetProperty<BondModelResultType>("BondModelResultType", value); }
        }

        /// <summary>
        /// Type of stress limitation result
        /// </summary>
        public StressLimitationResultType StressLimitationResultType
        {
            get { return GetProperty<StressLimitationResultType>("StressLimitationResultType"); }
            set { SetProperty<StressLimitationResultType>("StressLimitationResultType", value); }
        }

        /// <summary>
        /// Crack width result type
        /// </summary>
        public CrackWidthResultType CrackWidthResultType
        {
            get { return GetProperty<CrackWidthResultType>("CrackWidthResultType"); }
            set { SetProperty<CrackWidthResultType>("CrackWidthResultType", value); }
        }

        /// <summary>
        /// Evaluation of crack widths also in unrenforced zones
        /// </summary>
        public bool CrackWidthUnrenforcedZone
        {
            // The key is spelled "CrackWidthUnrenforcedZone". The property name and the stored key
            // have to stay identical for records that are already saved.
            get { return GetProperty<bool>("CrackWidthUnrenforcedZone"); }
            set { SetProperty<bool>("CrackWidthUnrenforcedZone", value); }
        }

        /// <summary>
        /// Displacement and slope check type
        /// </summary>
        public DeflectionCheckResultType DeflectionCheckResultType
        {
            get { return GetProperty<DeflectionCheckResultType>("DeflectionCheckResultType"); }
            set { SetProperty<DeflectionCheckResultType>("DeflectionCheckResultType", value); }
        }

        /// <summary>
        /// Consider deformation for more precise results
        /// </summary>
        public bool DeflectionCheckDeformedStructure
        {
            get { return GetProperty<bool>("DeflectionCheckDeformedStructure"); }
            set { SetProperty<bool>("DeflectionCheckDeformedStructure", value); }
        }

        /// <summary>
        /// Specified duration of the load in serviceability limit state - Short, Long
        /// </summary>
        public SLSDeflectionType SLSDeflectionType
        {
            get { return GetProperty<SLSDeflectionType>("SLSDeflectionType"); }
            set { SetProperty<SLSDeflectionType>("SLSDeflectionType", value); }
        }

        /// <summary>
        /// Average of results in particle element
        /// </summary>
        public bool AverageValueBond
        {
            get { return GetProperty<bool>("AverageValueBond"); }
            set { SetProperty<bool>("AverageValueBond", value); }
        }

        /// <summary>
        /// Type of displacement/slope result
        /// </summary>
        public DeflectionResultType DeflectionResultType
        {
            get { return GetProperty<DeflectionResultType>("DeflectionResultType"); }
            set { SetProperty<DeflectionResultType>("DeflectionResultType", value); }
        }

        /// <summary>
        /// Rebar details geometrical results type
        /// </summary>
        public AuxiliaryResultType AuxiliaryResultType
        {
            get { return GetProperty<AuxiliaryResultType>("AuxiliaryResultType"); }
            set { SetProperty<AuxiliaryResultType>("AuxiliaryResultType", value); }
        }

        /// <summary>
        /// Reinforcement ratio plane results
        /// </summary>
        public ReinforcementRatioResultType ReinforcementRatioResultType
        {
            get { return GetProperty<ReinforcementRatioResultType>("ReinforcementRatioResultType"); }
            set { SetProperty<ReinforcementRatioResultType>("ReinforcementRatioResultType", value); }
        }

        /// <summary>
        /// Shows a list of reinforcement representations
        /// </summary>
        public ReinforcementModelType ReinforcementModelType
        {
            // The stored key ends in "Wr", so it does not match the property name
            // ReinforcementModelType. Any other code that touches this value by raw key must use
            // "ReinforcementModelTypeWr".
            get { return GetProperty<ReinforcementModelType>("ReinforcementModelTypeWr"); }
            set { SetProperty<ReinforcementModelType>("ReinforcementModelTypeWr", value); }
        }

        /// <summary>
        /// Scale of 3D shape displaying deflection
        /// </summary>
        public double DeflectionScale
        {
            // The deflection scale is stored as given, with no range check here.
            get { return GetProperty<double>("DeflectionScale"); }
            set { SetProperty<double>("DeflectionScale", value); }
        }

        /// <summary>
        /// Specifies the variable that defines the size of the reaction forces in the scene
        /// </summary>
        public double LoadReactionScale
        {
            // The reaction scale is stored unchecked, and zero or negative values are not rejected
            // by the wrapper.
            get { return GetProperty<double>("LoadReactionScale"); }
            set { SetProperty<double>("LoadReactionScale", value); }
        }

        /// <summary>
        /// Specifies the ratio of each one to the sum of all the reaction vectors in the scene
        /// </summary>
        public double LoadReactionWeight
        {
            // The weight is stored as a raw double, and no normalisation happens here.
            get { return GetProperty<double>("LoadReactionWeight"); }
            set { SetProperty<double>("LoadReactionWeight", value); }
        }

        /// <summary>
        /// Selects which load or reaction items are drawn
        /// </summary>
        public eLoadReactionDrawItem LoadReactionDrawItem
        {
            // The stored key has a "DRD" prefix that the property name lacks. The getter and the
            // setter must both keep that prefix.
            get { return GetProperty<eLoadReactionDrawItem>("DRDLoadReactionDrawItem"); }
            set { SetProperty<eLoadReactionDrawItem>("DRDLoadReactionDrawItem", value); }
        }

        /// <summary>
        /// Specifies the setting of a scene if all load vectors are drawn with a scale from the smallest to the full value
        /// </summary>
        public bool OneScaleAllLoads
        {
            // This is stored independently of LoadReactionScale and LoadReactionWeight. The
            // wrapper does not reconcile them.
            get { return GetProperty<bool>("OneScaleAllLoads"); }
            set { SetProperty<bool>("OneScaleAllLoads", value); }
        }

        /// <summary>
        /// Sets the application to show the internal forces or not
        /// </summary>
        public bool InternalForcesPresentation
        {
            // The master switch is stored separately from the N, Vz and My switches below.
            // Clearing it does not clear those three.
            get { return GetProperty<bool>("InternalForcesPresentation"); }
            set { SetProperty<bool>("InternalForcesPresentation", value); }
        }

        /// <summary>
        /// Redraw axial force
        /// </summary>
        public bool InternalForcePresentationN
        {
            get { return GetProperty<bool>("InternalForcePresentationN"); }
            set { SetProperty<bool>("InternalForcePresentationN", value); }
        }

        /// <summary>
        /// Redraw shear force
        /// </summary>
        public bool InternalForcePresentationVz
        {
            get { return GetProperty<bool>("InternalForcePresentationVz"); }
            set { SetProperty<bool>("InternalForcePresentationVz", value); }
        }

        /// <summary>
        /// Redraw bending moment
        /// </summary>
        public bool InternalForcePresentationMy
        {
            get { return GetProperty<bool>("InternalForcePresentationMy"); }
            set { SetProperty<bool>("InternalForcePresentationMy", value); }
        }
    
        /// <summary>
        /// Type of values displayed in labels
        /// </summary>
        public LabelValueType LabelValueType
        {
            get { return GetProperty<LabelValueType>("LabelValueType"); }
            set { SetProperty<LabelValueType>("LabelValueType", value); }
        }

        /// <summary>
        /// Sets the presentation of the non-current load types
        /// </summary>
        public NonCurrentLoadTypePresentation NonCurrentLoadTypePresentation
        {
            get { return GetProperty<NonCurrentLoadTypePresentation>("NonCurrentLoadTypePresentation"); }
            set { SetProperty<NonCurrentLoadTypePresentation>("NonCurrentLoadTypePresentation", value); }
        }

        /// <summary>
        /// Sets the color spectrum of results in the current design
        /// </summary>
        public PaletteType PaletteType
        {
            get { return GetProperty<PaletteType>("PaletteType"); }
            set { SetProperty<PaletteType>("PaletteType", value); }
        }

        /// <summary>
        /// Sets the variable that magnifies the vertical axis, which amplifies the results that are over concrete strength or reinforcement steel ultimate value by a factor for the displayed results
        /// </summary>
        public double ExceededScaleZ
        {
            // The factor is stored without any range check. A value of 1 or less is not prevented
            // here.
            get { return GetProperty<double>("ExceededScaleZ"); }
            set { SetProperty<double>("ExceededScaleZ", value); }
        }

        /// <summary>
        /// Sets the scaling variable that determines the display range of the section or the entire resulting apparatus
        /// </summary>
        public double AreaOptimizationScale
        {
            // The scale is stored as given, with no bound check here.
            get { return GetProperty<double>("AreaOptimizationScale"); }
            set { SetProperty<double>("AreaOptimizationScale", value); }
        }

        /// <summary>
        /// Marks a point in the geometry in the 3D scene
        /// </summary>
        public bool DrawMarkSelectedPoint
        {
            // The mark flag and the X and Y coordinates are separate keys, so turning the mark off
            // keeps the last coordinates.
            get { return GetProperty<bool>("DrawMarkSelectedPoint"); }
            set { SetProperty<bool>("DrawMarkSelectedPoint", value); }
        }

        /// <summary>
        /// X Coordinates of the selected point in the 3D scene
        /// </summary>
        public double MarkSelectedPointCoordinatesX
        {
            // The X coordinate is stored on its own, so writing X and Y together is not atomic.
            get { return GetProperty<double>("MarkSelectedPointCoordinatesX"); }
            set { SetProperty<double>("MarkSelectedPointCoordinatesX", value); }
        }

        /// <summary>
        /// Y Coordinates of the selected point in the 3D scene
        /// </summary>
        public double MarkSelectedPointCoordinatesY
        {
            // Only X and Y are kept for the selected point. No Z coordinate is stored in this
            // class.
            get { return GetProperty<double>("MarkSelectedPointCoordinatesY"); }
            set { SetProperty<double>("MarkSelectedPointCoordinatesY", value); }
        }


        #endregion Results

        #endregion // AnalysisDrawing


        #endregion 770: DRD ver 21.1 property grouping

        #region Public_Functions

        public void Initialize()
        {
            return;
        }

        #endregion

    }
}
