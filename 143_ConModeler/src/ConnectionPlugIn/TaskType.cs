namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// These values are ints, so keep them as they are and add new tasks at the end.
    /// </summary>
    public enum TaskIdent
    {
        connGeometry = 0,

        connLoads = 1,

        connDesign = 2,

        connCheck = 3,

        connReport = 4,

        connBOM = 5,

        steelResults = 6,

        connParameters = 7,

        connFeaModel = 8,

        connMaterials = 9,

        connDissipativeItems = 10,

        // The editor's and the service's names of the same tasks (aliases: stored numbers keep their meaning).
        Geometry = connGeometry,
        Geommetry = connGeometry,
        Beams = connGeometry,
        Model = connGeometry,
        Loads = connLoads,
        Load = connLoads,
        LOADS = connLoads,
        LoadEffects = connLoads,
        Definition = connLoads,
        EditLoad = connLoads,
        EDIT = connLoads,
        Header = connLoads,
        Design = connDesign,
        Connection = connDesign,
        Operations = connDesign,
        OpCommand = connDesign,
        WrAccess = connDesign,
        CONNECTION_INPUT = connDesign,
        Check = connCheck,
        Result = connCheck,
        Results = connCheck,
        ResCheck = connCheck,
        Connect = connCheck,
        Report = connReport,
        BOM = connBOM,
        Parameters = connParameters,
        Parameter = connParameters,
        DissipativeItems = connDissipativeItems,
        DissipativeZone = connDissipativeItems,
        CStress = connDissipativeItems,

        // Tasks and views that have no value of their own yet.
        Boltline = 11,
        CheckPlateDeformation = 12,
        EditOperation = 13,
        OperationsPanel = 14,
        BeamByPoints = 15,
        DesignConnection = 16,
        Workshop = 17,
        TagCheckConnection = 18,
        Stiffness = 19,
        DetailEditor = 20,
        IDDConnectionEditor = 21,
        IDDConnectionCheckResult = 22,
        IDDMAModelEditor = 23,
        TASK_ADDCONNECTION = 24
    }

    /// <summary>
    /// Member values are stored by number, so append new types after cnCostEstimationResults.
    /// </summary>
    public enum TypeIdent
    {
        cnCodeSetup = 0,

        Material = 1,

        /// <summary>
        /// Css
        /// </summary>
        cnCss = 2,

        /// <summary>
        /// Beam
        /// </summary>
        cnBeam = 3,

        /// <summary>
        /// Loads
        /// </summary>
        cnLoads = 4,

        /// <summary>
        /// Internal forces
        /// </summary>
        cnIForces = 5,

        /// <summary>
        /// Command Connection – Default command (each connection has default operation)
        /// </summary>
        cnOpCommand = 6,

        /// <summary>
        /// It is used to define comparison values for the report.
        /// Nominal values: m_CutLengths.Nominal, m_Family.Nominal, etc.;
        /// User values: m_CutLengths.Value, m_Family.Value, etc.
        /// </summary>
        cnReportSetup = 7,

        cnBoltAssembly = 8,
        CombiSettingsDataConnection = 9,
        cnHeader = 10,
        cnConParameters = 11,   // For connection model parameters using the new template
        cnParamModelLinks = 12,
        /// <summary>
        /// Dissipative items- slippage nuts and bolts, etc., LibLib2WS (connection,
        /// component, curve, point, beam), DissipativeAssembly
        /// </summary>
        cnDissipativeItem = 13,
        /// <summary>
        /// Clipping box for whole connection operations, component (see ConDataContract.cs)
        /// </summary>
        cnClippingBox = 14,
        /// <summary>
        /// Factors (used by Fixed type)
        /// </summary>
        cnIForcesPercentage = 15,
        /// <summary>
        /// Store (only) the cost estimation results
        /// </summary>
        cnCostEstimationResults = 16,

        // Values that files of another version name (ApplyParametersCommand, ConnEditorItem, ConnectionDataManagerProvider, ConnectionEditorWr, TaskBomVM): appended, so stored numbers keep theirs.
        Analysis = 17,
        Beam = 18,
        BeamData = 19,
        Bolt = 20,
        BoltAssembly = 21,
        BoltAssemblyData = 22,
        CodeSetup = 23,
        ConnectionHeader = 24,
        Connector = 25,
        CrossSection = 26,
        CrossSectionData = 27,
        Css = 28,
        ForceMany = 29,
        Header = 30,
        InternalForces = 31,
        InternalForcesPercentage = 32,
        LoadEffect = 33,
        MaterialData = 34,
        ModelInfo = 35,
        Mprl = 36,
        OpCmd = 37,
        OpCommand = 38,
        OpCommandData = 39,
        OperationCommand = 40,
        Parameter = 41,
        ParameterModelLink = 42,
        Platemat = 43,
        ProtocolSetup = 44,
        StructMember = 45,
        Update = 46
    }
}
