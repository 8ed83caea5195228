using System;
using System.Collections.Generic;

namespace DRDModeler.DRDPlugIn
{
    public enum LabelValueType
    {
        No,
        Section,
        MemberExtrem,
        LocalExtreme,
        GlobalExtreme,
    }

    public enum NetReinforcementResult
    {
        No,
        Dir1,
        Dir2
    }

    public enum NonCurrentLoadTypePresentation
    {
        /// <summary>
        /// Current load type is not displayed at all.
        /// </summary>
        NoDraw,
        /// <summary>
        /// Current load type is displayed in gray.
        /// </summary>
        Shadow,
        /// <summary>
        /// Current load type is displayed in standard way.
        /// </summary>
        Standard
    }

    public enum ReinforcementModelType
    {
        TensionStiffening,
        CrackWidth
    }

    public enum ReinforcementRatioResultType
    {
        Effective,
        Geometric
    }

    public enum ReinforcementUlsResultType
    {
        CheckStrain,
        CheckStress,
        CheckYieldStress,
        StressX,
        EpsX,
    }

    public enum SLSDeflectionType
    {
        Immediate,
        LongTerm,
        Total,
        Increment
    }

    public enum SLSModelType
    {
        Extreme,
        LongShort,
        ShortShort
    }

    public static class SpecialDRDesignParams
    {
        public const string IsActiveParamId = "IsActive";
        public const string ReinfDiameterObjParamId = "ReinfDiameterObj";
        public const string LongReinfEndTypeObjParamId = "LongReinfEndTypeObj";
        public const string StirrupEndTypeObjParamId = "StirrupEndTypeObj";
        /// <summary>
        /// The value starts with a space, so it only matches a key that carries the same leading
        /// space; trimming it changes which entries are found.
        /// </summary>
        public const string StirrupCutNumberObjParamId = " StirrupCutNumberObj";
        public const string ConcreteDiagramTypeObjParamId = "ConcreteDiagramTypeObj";
        public const string ReinfDiagramTypeObjParamId = "ReinfDiagramTypeObj";
        public const string DiameterOfMandrelObjParamId = "DiameterOfMandrelObj";
    }


    public enum StressLimitationResultType
    {
        CheckValue,
        Sigma
    }

    public enum SummaryResultType
    {
        Overall,
        StrutAndTie,
        ReactionLoadsSummary
    }

    /// <summary>
    /// The trailing numbers note each member's implicit integer value; inserting a member before
    /// the end shifts every later value.
    /// </summary>
    public enum TaskIdent
    {
        /// <summary>
        /// Project main task.
        /// </summary>
        mDRDGeometry, // 0
        mDRDLoads, // 1
        mDRDReinfor, // 2
        mDRDCheck, // 3
        mDRDReport, // 4
        mDRDBOM, // 5
        mDRDMemberData, //6
        mDRMaterialData,//7
        mDRDParameters,//8
        // The tasks that the editor's files of other versions name (DRDDrawingSetupWr's fallback
        // Tasks, the view model's pieces and its task view models); their numbers follow.
        Tasks,
        Calcul,
        CbFEM,
        Check,
        CheckTask,
        Checking,
        Design,
        GeneralDrd,
        Geometry,
        KeepAlive,
        Loading,
        Loads,
        Nothing,
        OBJ_CHECK,
        OBJ_GEOMETRY,
        OBJ_LOADS,
        OBJ_REINFORCEMENT,
        PictureGallery,
        PointDrd,
        Refresh,
        Reinforcement,
        ReinforcementTask,
        ResCheck,
        Result,
        Results,
        RunAway,
        SectionDrd,
        ShearStud,
        ShearStud3d,
        StressStrainUlsDesign,
        StressStrainUlsReinforcement,
        TASK_ACTION,
        TASK_ANALYSIS,
        TASK_GEOMETRY,
        TASK_GRAPHICS,
        TASK_RENDER,
        TASK_SELECTION,
        TASK_SETTING,
        tidReport
    }

    /// <summary>
    /// Implicit values 0, 1 and 2 follow declaration order; new shapes belong at the end to keep
    /// existing numbers.
    /// </summary>
    public enum TopoCssFormcode
    {
        /// <summary>
        /// "T" cross section shape with fixed sizes.
        /// </summary>
        ShapeT, // 0
        /// <summary>
        /// "T" cross section shape for topology optimization (Beta testinR).
        /// </summary>
        ShapeTTopFlangeHaunch, // 1
        Rectangle // 2
    }

    /// <summary>
    /// Members take implicit values 0 to 17 as noted; inserting or reordering members changes the
    /// integers of all that follow.
    /// </summary>
    public enum TypeIdent
    {
        /// <summary>
        /// Code setup.
        /// </summary>
        drdCodeSetup, // 0

        /// <summary>
        /// Material.
        /// </summary>
        Material, // 1

        /// <summary>
        /// Cross section.
        /// </summary>
        drdCss, // 2

        /// <summary>
        /// Geometry.
        /// </summary>
        drdGeom, // 3

        /// <summary>
        /// Loads  
        /// </summary>
        drdLoads, // 4

        /// <summary>
        /// Internal forces.
        /// </summary>
        drdIForces, // 5

        /// <summary>
        /// Load impulses.
        /// </summary>
        drdLoadImpulses, // 6

        drdReinforcement, // 7

        /// <summary>
        /// Report setup.
        /// </summary>
        drdReportSetup, // 8

        drdHeader, // 9

        drdMemberData, // 10

        /// <summary>
        /// Results
        /// </summary>
        drdResults, // 11
        drdMaterialData, // 12

        drdResultSection, // 13

        // Projektove data
        drdProjectData, // 14

        drdCheckSetting, // 15

        drdParameters, // 16

        drdParamModelLinks // 17
    }

    /// <summary>
    /// Flags enum: values are powers of two so several optimization kinds can be combined in one
    /// value and tested with HasFlag or a bitwise AND. None is zero and therefore matches every
    /// HasFlag test, so test against a nonzero member.
    /// </summary>
    [Flags]
    public enum eDRDesignOptimization
    {
        None = 0,
        Linear = 1,
        Topology = 2,
        Area = 4,

        /// <summary>
        /// Eight is the next free bit after Area; a new kind must take sixteen or higher so it does
        /// not overlap an existing flag.
        /// </summary>
        NonlinearTopology = 8
    }

    public enum eDRDesignTransparency
    {
        AllSolid,
        AllTransparent,
        WireFrame
    }

    /// <summary>
    /// None is zero, so a default-initialized field reads as no reinforcement mode.
    /// </summary>
    public enum eDRReinforcementMode
    {
        None = 0,
        Reinforcement = 1,
        Design = 2
    }

    /// <summary>
    /// Optimization draw type.
    /// </summary>
    [Flags]
    public enum eDRSettingsOptimizationDraw
    {
        None = 0,
        Compression = 1,
        Tension = 2,
        Both = 3
    }

    public enum eDimensionLineType
    {
        /// <summary>
        /// Display only selected dimensions.
        /// </summary>
        selected,

        /// <summary>
        /// Display all dimensions.
        /// </summary>
        all
    }

    /// <summary>
    /// Display 
    /// </summary>
    public enum eResultNodesElements
    {
        /// <summary>
        /// Numeric values are fixed explicitly; when values are stored or compared as integers,
        /// reordering members must keep these numbers.
        /// </summary>
        eNodes = 0, // average value of nodes
        eElements = 1, // average value of elements
        eNodesMax = 2,
        eElementsMax = 3,
        eNodesMin = 4,
        eElementsMin = 5,
        eElementsCSA = 6,
        eBase = 7
    }

    /// <summary>
    /// defaultAction is declared last, so its implicit value is the highest of the set.
    /// </summary>
    public enum eSceneAction
    {
        displayLoad,
        displayReinforcementForces,
        deformationScale,
        /// <summary>
        /// Only this member carries a note of its use, namely the Display settings.
        /// </summary>
        displayLabels, // for Display
        selectedItem,
        defaultAction
    }

    /// <summary>
    /// Predefined views.
    /// </summary>
    public enum eSceneView
    {
        /// <summary>
        /// Implicit values run 0 to 5 in declaration order.
        /// </summary>
        viewZ,
        viewY,
        viewX,
        zoomAll,
        zoomW,
        axo
    }
}
namespace DRDModeler.DRDPlugIn.DataContract
{
    /// <summary>
    /// Type of explanation table
    /// </summary>
    public enum ExplanationTableType
    {
        /// <summary>
        /// Code explanation table
        /// </summary>
        Separated,

        /// <summary>
        /// Summary explanation
        /// </summary>
        Summary
    }
}
namespace DRDModeler.DRDPlugIn.Service.Scene3D
{
    /// <summary>
    /// M is the source model and S the setup; a task writes into target and may reuse items held in
    /// cache between runs.
    /// </summary>
    interface ISceneBuilderTask<M, S>
    {
        void ExecuteTask(M source, S setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache);
    }

    /// <summary>
    /// Flags composed in the drawing scene, which allows better abstraction.
    /// </summary>
    enum ViewFlag : int
    {
        #region Geometry viewflags

        /// <summary>
        /// Drawing walls.
        /// </summary>
        Walls,

        /// <summary>
        /// Drawing openings and dapped-ends.
        /// </summary>
        OpeningsAndDappedEnds,

        /// <summary>
        /// Drawing reinforcement.
        /// </summary>
        Reinforcement,

        /// <summary>
        /// Drawing reinforcement for the BOM.
        /// </summary>
        ReinforcementBOM,

        /// <summary>
        /// Drawing node partition or connection.
        /// </summary>
        BearingPlate,

        /// <summary>
        /// Drawing point support.
        /// </summary>
        PointSupport,

        /// <summary>
        /// Drawing partially loaded area.
        /// </summary>
        PartiallyLoadedArea,

        /// <summary>
        /// Drawing line support.
        /// </summary>
        LineSupport,

        /// <summary>
        /// Drawing point and line suspension.
        /// </summary>
        Hanging,

        /// <summary>
        /// Drawing the fixing device.
        /// </summary>
        FixingDevice,

        /// <summary>
        /// Drawing the dimensions.
        /// </summary>
        Dimensions,

        /// <summary>
        /// Drawing node and member labels.
        /// </summary>
        NodeAndEdgeLabels,

        /// <summary>
        /// Drawing reinforcement labels for the BOM.
        /// </summary>
        BOMReinforcementLabels,
        #endregion

        #region Transfered loads viewflags
        /// <summary>
        /// Drawing loads.
        /// </summary>
        Loads,

        /// <summary>
        /// Drawing point loads.
        /// </summary>
        PointLoads,

        /// <summary>
        /// Drawing line loads.
        /// </summary>
        LineLoads,
        #endregion

        /// <summary>
        /// Drawing internal forces.
        /// </summary>
        InternalForces,
        /// <summary>
        /// SurfaceLoad is last, so it takes the highest implicit value and adding it left earlier
        /// flags unchanged.
        /// </summary>
        SurfaceLoad
    }
}
namespace DRDModeler.Data
{
    public enum CheckMaterialType
    {
        NotDefined,
        Concrete,
        Reinforcement,
        Tendons
    }

    public enum CheckSLSType
    {
        NotDefined,
        CheckStress,
        CrackWidth,
        Deflection,
        Dekompression
    }

    public enum DataType
    {
        drdCodeSetup,
        Material,
        drdCss,
        drdProject,
        drdDesign,
        drdReportSetup,
        drdMemberData,
        drdMaterialData,
    }

    /// <summary>
    /// Each check combination owns one bit, so a set of combinations fits in one int; for example
    /// C01 | C03 | C09 is 0x1 | 0x4 | 0x100 = 0x105.
    /// </summary>
    public enum PredefinedCheckCombination
    {
        NotDefined = 0,
        C01 = 0x1,
        C02 = 0x2,
        C03 = 0x4,
        C04 = 0x8,
        C05 = 0x10,
        C06 = 0x20,
        C07 = 0x40,
        C08 = 0x80,
        C09 = 0x100,
        C10 = 0x200,
        C11 = 0x400,
        C12 = 0x800,
        C13 = 0x1000,
        C14 = 0x2000,
        C15 = 0x4000,
        C16 = 0x8000,
        /// <summary>
        /// C01 to C08.
        /// </summary>
        ULS = C01 | C02 | C03 | C04 | C05 | C06 | C07 | C08,
        /// <summary>
        /// C09 to C16.
        /// </summary>
        SLS = C09 | C10 | C11 | C12 | C13 | C14 | C15 | C16,
    }

    public enum TaskID
    {
        mainProject,
        mainMaterial,
        mainCrossSection,
        mainItemsList,
        mainMemberDataLibrary
    }

    /// <summary>
    /// Flags enum: bits can be combined, so a value holding both DeleteResults and SwitchVersion10
    /// is 0x3.
    /// </summary>
    [Flags]
    public enum VersionFlags
    {
        /// <summary>
        /// No flags.
        /// </summary>
        Nothing = 0,
        /// <summary>
        /// It is necessary to delete results. 
        /// </summary>
        DeleteResults = 0x1,
        /// <summary>
        /// Obsolete.
        /// </summary>
        SwitchVersion10=0x2
    }
}
namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Explicit values start at 1, so a zero-initialized field matches none of the members.
    /// </summary>
    internal enum ActionStream : uint
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Certificate = 5
    }

    internal sealed class ActivatorConverter
    {
        /// <summary>
        /// This field is always null, as its initializer shows.
        /// </summary>
        protected internal static readonly ActivatorConverter childWrapper = null;
    }

    internal sealed class ActivatorHelper
    {
        protected internal static readonly ActivatorHelper childWrapper = null;

        internal static System.Reflection.MethodInfo RegisterBitmap(System.Type type, string name, System.Reflection.BindingFlags flags) => type.GetMethod(name, flags);
    }

    internal sealed class ActivatorInfo
    {
        internal static readonly ActivatorInfo childWrapper = null;
    }

    internal sealed class AspectSet
    {
        internal static readonly AspectSet childWrapper = null;

        internal static string RegisterBitmap(string str0, string str1, string str2) => string.Concat(str0, str1, str2);
    }

    internal sealed class AssistantDesigner
    {
        internal static readonly AssistantDesigner childWrapper = null;

        internal static string RegisterBitmap(string path1, string path2, string path3, string path4) => System.IO.Path.Combine(path1, path2, path3, path4);
    }

    internal sealed class AssistantType
    {
        internal static readonly AssistantType childWrapper = null;
    }

    internal sealed class BitmapSite
    {
        protected internal static readonly BitmapSite childWrapper = null;

        internal static System.Text.StringBuilder RegisterBitmap(System.Text.StringBuilder builder, string value) => builder.Append(value);
    }

    internal sealed class BookmarkAttribute
    {
        internal static readonly BookmarkAttribute childWrapper = null;
    }

    internal sealed class BookmarkConverter
    {
        internal static readonly BookmarkConverter childWrapper = null;
    }

    internal sealed class BuilderSettings
    {
        protected internal static readonly BuilderSettings childWrapper = null;

        internal static System.Reflection.PropertyInfo RegisterBitmap(System.Type type, string name, System.Reflection.BindingFlags flags) => type.GetProperty(name, flags);
    }

    internal sealed class ClientDesigner
    {
        protected internal static readonly ClientDesigner childWrapper = null;
    }

    internal sealed class ClientSettings
    {
        protected internal static readonly ClientSettings childWrapper = null;
    }

    internal sealed class CommandAttribute
    {
        protected internal static readonly CommandAttribute childWrapper = null;
    }

    internal sealed class ComponentResolver
    {
        internal static readonly ComponentResolver childWrapper = null;

        internal static string RegisterBitmap(string path) => System.Uri.UnescapeDataString(path);
    }

    /// <summary>
    /// Flags enum: the members are single bits and are meant to be ORed together; None-like zero is
    /// not defined, so an empty set is just 0.
    /// </summary>
    [Flags]
    internal enum ConditionEditor : uint
    {
        UseIe4TrustFlag = 0x00000001,
        NoIe4ChainFlag = 0x00000002,
        NoPolicyUsageFlag = 0x00000004,
        RevocationCheckNone = 0x00000010,
        RevocationCheckEndCert = 0x00000020,
        RevocationCheckChain = 0x00000040,
        RevocationCheckChainExcludeRoot = 0x00000080,
        SaferFlag = 0x00000100,
        HashOnlyFlag = 0x00000200,
        UseDefaultOsverCheck = 0x00000400,
        LifetimeSigningFlag = 0x00000800,
        CacheOnlyUrlRetrieval = 0x00001000,
        DisableMD2andMD4 = 0x00002000,
    }

    internal sealed class ConditionScope
    {
        protected internal static readonly ConditionScope childWrapper = null;
    }

    internal sealed class ConfigSite
    {
        internal static readonly ConfigSite childWrapper = null;
    }

    internal sealed class ConnectionDictionary
    {
        internal static readonly ConnectionDictionary childWrapper = null;

        internal static void RegisterBitmap(object obj, ref bool lockTaken) => System.Threading.Monitor.Enter(obj, ref lockTaken);
    }

    internal sealed class ConnectionLoader
    {
        protected internal static readonly ConnectionLoader childWrapper = null;
    }

    internal sealed class ContextScope
    {
        internal static readonly ContextScope childWrapper = null;

        internal static System.UriBuilder RegisterBitmap(string uri) => new System.UriBuilder(uri);
    }

    internal sealed class ContextSerializer
    {
        internal static readonly ContextSerializer childWrapper = null;
    }

    internal sealed class ContextService
    {
        protected internal static readonly ContextService childWrapper = null;
    }

    internal sealed class ControlAttribute
    {
        internal static readonly ControlAttribute childWrapper = null;
    }

    internal sealed class ControlContext
    {
        internal static readonly ControlContext childWrapper = null;
    }
}
