using System.Runtime.Serialization;
using SyneLin.DRDesignPresenter;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// What the DRD editor draws and how: the active task, the item shown, the result kinds of each
    /// task, scales and labels. The client keeps the same values by name (DRDDrawingSetupWr).
    /// </summary>
    [DataContract]
    public class DRDDrawingSetup
    {
        /// <summary>Actual task identificator</summary>
        [DataMember]
        public TaskIdent ActualTaskID { get; set; }

        /// <summary>Transparency level of the deformed 3D shape</summary>
        [DataMember]
        public eDRDesignTransparency Transparency { get; set; }

        /// <summary>Controls the level of rotation speed for the 3D poly viewer, where higher values enable smoother rotation of the 3D viewer</summary>
        [DataMember]
        public eDRDesignOptimization Optimization { get; set; }

        /// <summary>Eyeshot control used to render 3D model</summary>
        [DataMember]
        public bool EyeshotDrawing { get; set; }

        /// <summary>Draw surface model of the structure as beam geometry when it is necessary.</summary>
        [DataMember]
        public bool Full3DMember1DDrawing { get; set; }

        /// <summary>Show member local coordinate system (LCS)</summary>
        [DataMember]
        public bool DrawBeamLCS { get; set; }

        /// <summary>Show member cross-section system (CSS)</summary>
        [DataMember]
        public bool DrawBeamCss { get; set; }

        /// <summary>Show analysis model deformed</summary>
        [DataMember]
        public bool AnalysisModelDeformed { get; set; }

        /// <summary>Show analysis model (FE mesh)</summary>
        [DataMember]
        public bool DrawMesh { get; set; }

        /// <summary>Show reinforcement in the analysis model (FE mesh)</summary>
        [DataMember]
        public bool DrawMeshReinf { get; set; }

        /// <summary>Displays the label of the analysis model (FE mesh)</summary>
        [DataMember]
        public bool DrawMeshMemberLabel { get; set; }

        /// <summary>Displays the label of the analysis model (FE mesh) for reinforcement</summary>
        [DataMember]
        public bool DrawMeshReinfMemberLabel { get; set; }

        /// <summary>Displays the node label in the analysis model (FE mesh)</summary>
        [DataMember]
        public bool DrawMeshNodeLabel { get; set; }

        /// <summary>Displays the node label in the analysis model (FE mesh) for reinforcement</summary>
        [DataMember]
        public bool DrawMeshReinfNodeLabel { get; set; }

        /// <summary>Indicator whether analysis results are prepared</summary>
        [DataMember]
        public bool AnalysisResultsReady { get; set; }

        /// <summary>Indicator whether reinforcement design is prepared</summary>
        [DataMember]
        public bool ReinforcementDesignReady { get; set; }

        /// <summary>Indicator whether reinforcement design topology is prepared</summary>
        [DataMember]
        public bool ReinforcementDesignTopologyReady { get; set; }

        /// <summary>Deformation Increase value for displaying the calculated deflection of the structure in 3D mode</summary>
        [DataMember]
        public double DeformationIncrease { get; set; }

        /// <summary>Nodes and elements of the analysis model (FE mesh)</summary>
        [DataMember]
        public eResultNodesElements ResultNodesElements { get; set; }

        /// <summary>The collection of labels (average and individual nodal CSS) in the middle of particular FE.</summary>
        [DataMember]
        public bool MemberAvg2 { get; set; }

        /// <summary>The collection of labels (average and individual nodal CSS) in the middle of particular FE.</summary>
        [DataMember]
        public double MemberAvg2Radius { get; set; }

        /// <summary>Result description of the average value of FE (in the middle of FE)</summary>
        [DataMember]
        public double MemberAvg2MinRatio { get; set; }

        /// <summary>The view of the member in the scene</summary>
        [DataMember]
        public eSceneView SceneView { get; set; }

        /// <summary>Sets the projection settings of scene at Perspective or Orthogonal</summary>
        [DataMember]
        public bool PerspectiveProjection { get; set; }

        /// <summary>Switch to show the loads</summary>
        [DataMember]
        public bool DisplayLoad { get; set; }

        /// <summary>ID of the currently displayed load case</summary>
        [DataMember]
        public int ActualIdLoadCase { get; set; }

        /// <summary>Currently displayed load effect</summary>
        [DataMember]
        public int ActualIdOfLoadEffect { get; set; }

        /// <summary>ID of internal forces displayed in the scene view</summary>
        [DataMember]
        public int ActualIdOfInternalForce { get; set; }

        /// <summary>ID of actual OP command in the drawing showing the results in the scene</summary>
        [DataMember]
        public int ActualIdOfOPCommand { get; set; }

        /// <summary>Current selected member part of result dependent on selected intermediate analysis and current load effect</summary>
        [DataMember]
        public int ActualMemberPartId { get; set; }

        /// <summary>Currently selected reinforcement</summary>
        [DataMember]
        public int ActualReinforcementId { get; set; }

        /// <summary>Displays the member label</summary>
        [DataMember]
        public bool DisplayMemberLabel { get; set; }

        /// <summary>Displays the numbers of member edges</summary>
        [DataMember]
        public bool DisplayMemberEdgeIndexLabel { get; set; }

        /// <summary>Displays the numbers of member vertices</summary>
        [DataMember]
        public bool DisplayMemberVertexIndexLabel { get; set; }

        /// <summary>Determine the status of the mouse scene action</summary>
        [DataMember]
        public eSceneAction SceneAction { get; set; }

        /// <summary>Draw grid lines with scale bar size</summary>
        [DataMember]
        public bool DrawGrid { get; set; }

        /// <summary>Draw dimension lines of geometry</summary>
        [DataMember]
        public bool DrawDimensionLines { get; set; }

        /// <summary>Dimension line dependent on result type</summary>
        [DataMember]
        public eDimensionLineType DimensionLinesType { get; set; }

        /// <summary>Draw reinforcement in the main scene of the structure</summary>
        [DataMember]
        public bool DrawReinfocement { get; set; }

        /// <summary>Draw the input loads in the scene</summary>
        [DataMember]
        public bool DrawInputLoad { get; set; }

        /// <summary>Type of summary result</summary>
        [DataMember]
        public SummaryResultType SummaryResultType { get; set; }

        /// <summary>Selects the result from the list of values for concrete stresses.</summary>
        [DataMember]
        public ConcreteUlsResultType ConcreteUlsResultType { get; set; }

        /// <summary>
        /// Selects the value of the concrete results shown along a cut. Not a data member:
        /// TypeValueCut names no kind, and a data contract can't write an unnamed value (the setup
        /// failed to serialize); the default the editor sets is what a read-back setup holds.
        /// </summary>
        public TypeValueCut ConcreteUlsResultCutType { get; set; }

        /// <summary>Selects the result from the list of values for reinforcement stresses.</summary>
        [DataMember]
        public ReinforcementUlsResultType ReinforcementUlsResultType { get; set; }

        /// <summary>Type of normal reinforcement results</summary>
        [DataMember]
        public NetReinforcementResult NetReinforcementResult { get; set; }

        /// <summary>Switch whether to generate the extreme label for a single bar</summary>
        [DataMember]
        public bool ReinforcementExtremeLabelSingleBar { get; set; }

        /// <summary>Setting parameters to retrieve results of slip in connection between reinforcement and concrete</summary>
        [DataMember]
        public BondModelResultType BondModelResultType { get; set; }

        /// <summary>Type of stress limitation result</summary>
        [DataMember]
        public StressLimitationResultType StressLimitationResultType { get; set; }

        /// <summary>Crack width result type</summary>
        [DataMember]
        public CrackWidthResultType CrackWidthResultType { get; set; }

        /// <summary>Evaluation of crack widths also in unrenforced zones</summary>
        [DataMember]
        public bool CrackWidthUnrenforcedZone { get; set; }

        /// <summary>Displacement and slope check type</summary>
        [DataMember]
        public DeflectionCheckResultType DeflectionCheckResultType { get; set; }

        /// <summary>Consider deformation for more precise results</summary>
        [DataMember]
        public bool DeflectionCheckDeformedStructure { get; set; }

        /// <summary>Specified duration of the load in serviceability limit state - Short, Long</summary>
        [DataMember]
        public SLSDeflectionType SLSDeflectionType { get; set; }

        /// <summary>Average of results in particle element</summary>
        [DataMember]
        public bool AverageValueBond { get; set; }

        /// <summary>Type of displacement/slope result</summary>
        [DataMember]
        public DeflectionResultType DeflectionResultType { get; set; }

        /// <summary>Rebar details geometrical results type</summary>
        [DataMember]
        public AuxiliaryResultType AuxiliaryResultType { get; set; }

        /// <summary>Reinforcement ratio plane results</summary>
        [DataMember]
        public ReinforcementRatioResultType ReinforcementRatioResultType { get; set; }

        /// <summary>Shows a list of reinforcement representations</summary>
        [DataMember]
        public ReinforcementModelType ReinforcementModelType { get; set; }

        /// <summary>Scale of 3D shape displaying deflection</summary>
        [DataMember]
        public double DeflectionScale { get; set; }

        /// <summary>Specifies the variable that defines the size of the reaction forces in the scene</summary>
        [DataMember]
        public double LoadReactionScale { get; set; }

        /// <summary>Specifies the ratio of each one to the sum of all the reaction vectors in the scene</summary>
        [DataMember]
        public double LoadReactionWeight { get; set; }

        /// <summary>Selects which load or reaction items are drawn</summary>
        [DataMember]
        public eLoadReactionDrawItem LoadReactionDrawItem { get; set; }

        /// <summary>Specifies the setting of a scene if all load vectors are drawn with a scale from the smallest to the full value</summary>
        [DataMember]
        public bool OneScaleAllLoads { get; set; }

        /// <summary>Sets the application to show the internal forces or not</summary>
        [DataMember]
        public bool InternalForcesPresentation { get; set; }

        /// <summary>Redraw axial force</summary>
        [DataMember]
        public bool InternalForcePresentationN { get; set; }

        /// <summary>Redraw shear force</summary>
        [DataMember]
        public bool InternalForcePresentationVz { get; set; }

        /// <summary>Redraw bending moment</summary>
        [DataMember]
        public bool InternalForcePresentationMy { get; set; }

        /// <summary>Type of values displayed in labels</summary>
        [DataMember]
        public LabelValueType LabelValueType { get; set; }

        /// <summary>Sets the presentation of the non-current load types</summary>
        [DataMember]
        public NonCurrentLoadTypePresentation NonCurrentLoadTypePresentation { get; set; }

        /// <summary>Sets the color spectrum of results in the current design</summary>
        [DataMember]
        public PaletteType PaletteType { get; set; }

        /// <summary>Whether results are drawn on each segment part rather than over the whole part.</summary>
        [DataMember]
        public bool DrawResultOnSegmentPart { get; set; }

        /// <summary>Sets the variable that magnifies the vertical axis, which amplifies the results that are over concrete strength or reinforcement steel ultimate value by a factor for the displayed results</summary>
        [DataMember]
        public double ExceededScaleZ { get; set; }

        /// <summary>Sets the scaling variable that determines the display range of the section or the entire resulting apparatus</summary>
        [DataMember]
        public double AreaOptimizationScale { get; set; }

        /// <summary>Marks a point in the geometry in the 3D scene</summary>
        [DataMember]
        public bool DrawMarkSelectedPoint { get; set; }

        /// <summary>X Coordinates of the selected point in the 3D scene</summary>
        [DataMember]
        public double MarkSelectedPointCoordinatesX { get; set; }

        /// <summary>Y Coordinates of the selected point in the 3D scene</summary>
        [DataMember]
        public double MarkSelectedPointCoordinatesY { get; set; }
    }
}
