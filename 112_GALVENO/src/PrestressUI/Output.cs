/*
 * Declares a set of empty sealed classes that each hold a single static instance of themselves,
 * followed by enums and interfaces for prestress UI services. The enums cover edit commands, force
 * component flags, navigator targets, result scopes and report or drawing settings. The interfaces
 * describe a lockable 2D projection and the per-stage stress results of a tendon. Nothing here has
 * behaviour beyond the static field initializers.
 */
using System;
using System.Collections.Generic;
using CI.Geometry2D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Has no members besides one static readonly instance of its own type, which the runtime
    /// creates once when the type is first initialized. Each class down to WindowLayout follows
    /// this pattern and differs only in whether the field is internal or protected internal.
    /// </summary>
    internal sealed class ServerTree
    {
        protected internal static readonly ServerTree outputMap = new ServerTree();
    }
    internal sealed class SolutionDictionary
    {        
        internal static readonly SolutionDictionary outputMap = new SolutionDictionary();
    }
    internal sealed class SolutionSettings
    {        
        internal static readonly SolutionSettings outputMap = new SolutionSettings();
    }
    internal sealed class Store
    {        
        protected internal static readonly Store outputMap = new Store();
    }
    internal sealed class StoreStream
    {        
        protected internal static readonly StoreStream outputMap = new StoreStream();
    }
    internal sealed class StreamList
    {        
        protected internal static readonly StreamList outputMap = new StreamList();
    }
    internal sealed class StreamService
    {        
        internal static readonly StreamService outputMap = new StreamService();
    }
    internal sealed class SymbolHelper
    {        
        protected internal static readonly SymbolHelper outputMap = new SymbolHelper();
    }
    internal sealed class TemplateAttribute
    {        
        protected internal static readonly TemplateAttribute outputMap = new TemplateAttribute();
    }
    internal sealed class TemplateHelper
    {        
        internal static readonly TemplateHelper outputMap = new TemplateHelper();
    }
    internal sealed class VectorProvider
    {        
        internal static readonly VectorProvider outputMap = new VectorProvider();
    }
    internal sealed class ViewQueue
    {        
        internal static readonly ViewQueue outputMap = new ViewQueue();
    }
    internal sealed class ViewType
    {        
        internal static readonly ViewType outputMap = new ViewType();
    }
    internal sealed class WindowDictionary
    {        
        internal static readonly WindowDictionary outputMap = new WindowDictionary();
    }
    internal sealed class WindowLayout
    {        
        internal static readonly WindowLayout outputMap = new WindowLayout();
    }
}
namespace GALVENO.UI.Services.Prestress
{
    public enum DrapeCommand
    {
        Delete,
        Add
    }
    public enum EquivalentLoadType
    {
        Point,
        Line
    }
    /// <summary>
    /// Each component is a distinct power of two, so components combine with bitwise OR; for
    /// example Fx | Mz gives 0x1 | 0x20 = 0x21.
    /// </summary>
    [Flags]
    public enum ForceType
    {
        Fx = 0x1,
        Fy = 0x2,
        Fz = 0x4,
        Mx = 0x8,
        My = 0x10,
        Mz = 0x20,
        /// <summary>
        /// All sets all sixteen low bits, not only the six defined ones. Combining every named
        /// component gives 0x3F, which is not equal to All, so a value built that way fails an
        /// equality test against All. Testing any single component against All with bitwise AND is
        /// nonzero.
        /// </summary>
        All = 0xFFFF
    }
    /// <summary>
    /// The Obsolete attribute makes the compiler warn wherever this interface is referenced.
    /// </summary>
    [Obsolete]
    internal interface IDesignBeamViewModel
    {
        IDesignBeam DesignBeam { get; set; }

        IStressingBed StressingBed { get; set; }

        void SelectBeams();
    }
    public interface IProjectionDataVM
    {
        bool Locked { get; set; }

        Projection2D Projection { get; }
    }
    public interface ITendonStageResult
    {
        ITendon Tendon { get; }

        IConstructionStage Stage { get; }

        /// <summary>
        /// Each entry pairs a tendon point with a tuple of two doubles. AddStress takes a stress
        /// and an elastic value, which suggests the tuple holds that pair.
        /// </summary>
        IList<Tuple<ITendonPoint3D, Tuple<double, double>>> Stresses { get; }

        double MaxStress { get; }

        double MinStress { get; }

        /// <summary>
        /// When no elastic value is passed, elastic is NaN. Any comparison against NaN is false, so
        /// callers must test with double.IsNaN rather than ==.
        /// </summary>
        void AddStress(ITendonPoint3D point, double stress, double elastic = double.NaN);

        Tuple<double, double> GetStress(double point);

        IList<GALVENO.Services.NonConformity.INonConformity> NonConformity { get; }

        void AddNonconformity(GALVENO.Services.NonConformity.INonConformity nonc);
    }
    public enum NavigatorCommands
    {
        Project,
        ConstrStages,
        BeamDefinition,
        Tendons,
        Spacers,
        Anchors,
        TendonSummary,
        TendonResult,
        View3D,
        View2D,
        BeamInternalForces,
        EquivalentLoad,
        LoadBalancing,
        BeamConstrStages,
        Reinforcement,
        CheckPosition,
        Deflection,
        CheckResults,
        SettingReport,
        StandardReport,
        DetailedReport,
        Undefined,
        StressCalculation,
        /// <summary>
        /// Values are implicit from zero, so Size equals 23, the number of members declared before
        /// it. Inserting a member anywhere above it shifts Size and every value that follows.
        /// </summary>
        Size
    }
    public enum PointCommand
    {
        Delete,
        Insert
    }
    public enum SpanCommand
    {
        Merge,
        Split
    }
    internal enum TendonCreationType
    {
        Spans1,
        Spans2,
        Spans3,
        Polygon1,
        Polygon2,
        Polygon3,
        PretensionedGroupOnEdge,
        PretensionedGroupInLine
    }
    public enum TendonResultType
    {
        Selected,
        Lcp,
        All,
        AllInProject
    }
    public enum TextDepiction
    {
        No,
        Section,
        Extreme,
        LocalExtreme
    }
    [Obsolete]
    public enum TypeDesignBeamNonconformity
    {
        Calculation,
        Pretensioned,
        /// <summary>
        /// Calculation is 0 and Pretensioned is 1 implicitly, so the explicit 2 equals the value
        /// Check would get anyway. It keeps Check at 2 if members above it are reordered or
        /// removed.
        /// </summary>
        Check = 2
    }
    public enum TypeDesignMemberNonconformity
    {
        Calculation,
        Pretensioned,
        Check = 2
    }
}
namespace GALVENO.UI.Services.Prestress.Settings
{
    public enum BeamReportType
    {
        NoReport,
        Brief,
        Standard,
        Detailed,
        RcBeamModeling
    }
    public enum DrawDetailingTendonShape
    {
        NoDraw,
        ActualTendon,
        AllTendons
    }
    public enum LoadPlacement
    {
        AllBelowEach,
        ByViewPlane
    }
}
