/*
 * Enumerations that choose how reinforced-section diagrams, stress-strain plots, time-axis views
 * and report results are drawn or picked. Several enums add names after their own members, some as
 * new distinct values and some as aliases of an existing value, so similar names can differ in
 * value and different names can share one.
 */
using CI.DataModel;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
	public enum TypeDiagramPen
	{
		Standard,
		DifferentColor,
		Black
	}

	/// <summary>
	/// Every member carries an explicit number, 0 through 85 without gaps, so members can be
	/// reordered without changing stored values, and a new member needs a number no other member
	/// uses, such as 86.
	/// </summary>
	public enum TypeOfPresentaionGraphs
	{
		Graph2D = 0,
		Graph3D = 1,
		Graph3DForces = 2,
		GraphStressStrainDiagram = 3,
		GraphCrackInSlab = 4,
		GraphMNKappa = 5,
		SIAGraphStressLimit = 6,
		SIAGraphBetaT0 = 7,
		SIAGraphBetaT_T0 = 8,
		SIAGraphBetaT_Ts = 9,
		SIAGraphFiRH = 10,
		SIAGraphEpscsInf = 11,
		EC2GraphEpsca = 12,
		EC2GraphEpscd = 13,
		EC2GraphEpscs = 14,
		SIAGraphEpsca = 15,
        SIAGraphEpscdInf = 16,
        AllPlanesInOne = 17,
        SigmaTotSia = 18,
        EpsilonTotSia = 19,
        NmSia = 20,
        SigmaInitialSia = 21,
        EpsilonInitialSia = 22,
        StressStrainDiagramSia = 23,
        Creep = 24,
        PhiTChange = 25,
        PhiN = 26,
        Shrinkage = 27,
        MM = 28,
        NORMAL = 29,
        FULL = 30,
        CHECKCALC = 31,
        IniTimeVar = 32,
        Initial = 33,
        Final = 34,
        PresentGenerelGraphs = 35,
        VectorsAndColumnItems = 36,
        ColumnMap = 37,
        NotDefinedYet = 38,
        AllGraphInformation = 39,
        OnlyResultPlaneInformation = 40,
        None = 41,
        WithoutDiagramMN_Kappa = 42,
        Default = 43,
        CreepAndShrinkage = 44,
        Graphs3D = 45,
        VectorDiagram = 46,
        StressStrainDiagram = 47,
        ResultantForcesDiagram = 48,
        CrosssectionOnly = 49,
        RefinedCracksInSubgrade = 50,
        SLS_CrackWidthCEB = 51,
        SLS_XF3B = 52,
        SLS_CrackWidth = 53,
        SLS_CreepCoeficientBetaT0 = 54,
        SLS_CreepCoeficientFiRH = 55,
        SLS_CrackWidthCoeficientBetaTt0 = 56,
        SLS_CrackWidthCoeficientBetatTs = 57,
        SLS_CrackWidthCoeficientEpscsInf = 58,
        SLS_CrackWidthCoeficientEpsca = 59,
        SLS_CrackWidthCoeficientEpscdInf = 60,
        CrackWidth1993Graphs = 61,
        MNKappaGraph = 62,
        GraphEpsca = 63,
        GraphEpscd = 64,
        GraphEpscs = 65,
        Envelope = 66,
        StressDiagram = 67,
        VMyDiagram = 68,
        VMzDiagram = 69,
        MNMyDiagramDesign = 70,
        PCompressionDiagram = 71,
        PDiagram = 72,
        MNMyDiagramShortResult = 73,
        MNMzDiagramShortResult = 74,
        SteelDiagram = 75,
        MNMyDiagramCheck = 76,
        ConcreteStresAt_infDiagram = 77,
        ConcreteStresAt_0Diagram = 78,
        ConcreteStresAt_supDiagram = 79,
        MNMzDiagramDesign = 80,
        MNMzDiagramCheck = 81,
        VMyDiagramShortResult = 82,
        VMzDiagramShortResult = 83,
        CCrackWidthDiagram = 84,
        UnknownNeeded = 85
    }

	/// <summary>
	/// None takes the next implicit value, 3, so it is a separate value from eNoStrainDepict (0),
	/// and a check for one does not match the other.
	/// </summary>
	public enum StrainDepictType
	{
		eNoStrainDepict,
		eExtremeDepict,
		eAllDepict,
		/// <summary>The name the single-check window reads when no project is open.</summary>
		None
	}

	/// <summary>
	/// Filled is 3, a different value from eFill (2).
	/// </summary>
	public enum HatchType
	{
		eNoHatch,
		eHatch,
		eFill,
		/// <summary>The name the single-check window reads when no project is open.</summary>
		Filled
	}

	public enum TypeMoreDiagramPresent
	{
		All,
		Extreme
	}
	#region StressStrainDigram enums

	/// <summary>
	/// StrainsHatch is 3 and NoHatch is 4, so neither shares a value with eHatch (2) or eNoDraw
	/// (0).
	/// </summary>
	public enum PressConcrete
	{
		eNoDraw,
		eLine,
		eHatch,
		/// <summary>The names the single-check window sets from its hatch switch.</summary>
		StrainsHatch,
		NoHatch
	}


	/// <summary>
	/// Points is 3 and No is 4, distinct from eInside, eOutside and eNoDepict.
	/// </summary>
	public enum DepictConcretePoint
	{
		eNoDepict,
		eInside,
		eOutside,
		/// <summary>The names the single-check window and its stirrup editor read.</summary>
		Points,
		No
	}

	#endregion // StressStrainDigram enums

	public enum MNKappaPoints
	{
		Mr,
		Mc,
		Ms,
		Mu
	}


	/// <summary>
	/// Only Uls is numbered explicitly, and the members after it follow as 1 to 5.
	/// </summary>
	public enum MNKappaType
	{
		Uls = 0,
		Short,
		Long,
		ES,
		Design,
		Test
	}

	#region Interaction enums

	/// <summary>
	/// Star is 3 and Circle is 4, so Circle is not the same value as CircleFill (1).
	/// </summary>
	public enum MarkShapePoints
	{
		NoMark,
		CircleFill,
		SquareFill,
		/// <summary>The marks the single-check window sets for extreme points.</summary>
		Star,
		Circle
	}

	#endregion
	/// <summary>
	/// The aliases share the values 0, 1 and 2 with No, Current and All, so for these values
	/// ToString may return either name.
	/// </summary>
	public enum TimeAxisCssModelType
	{
		No,
		Current,
		All,
		/// <summary>The names 105's TimeAxisDataAdvanced uses: no model, the selected time's model, every time's model.</summary>
		NoModel = No,
		StraightLine = Current,
		StressStrainDiag = All
	}

	public enum TimeAxisPointType
	{
		All,
		Phase,
        Prestressing
	}
    #region ActualReport enums

    /// <summary>
    /// All is 0, the same value as Extreme, and without Actual's explicit 5 the next member would
    /// take 1 and collide with Fundamental. In the same way AccidentalCombination is 2, so First
    /// restarts the sequence at 13, and the members run on to Selected at 25, which leaves no
    /// member with the value 12.
    /// </summary>
    public enum ActualResultCombi
    {
        Extreme,
        Fundamental,
        Accidental,
        Fatigue,
        FatigueCyclic,
        All = Extreme,
        Actual = 5,
        MostLoaded,
        SLS,
        OnlySelectedUlsCombination,
        OnlySelectedStrainCombination,
        OnlySelectedStressCombination,
        ULSDiagramMaxUsage,
        Fundametal = Fundamental,
        FundamentalCombination = Fundamental,
        AccidentalCombination = Accidental,
        First = 13,
        Max,
        NoneActual,
        BaseFatigue,
        Cyclic,
        LCombi,
        ACombi,
        ULS,
        OnlyULS,
        OnlySLS,
        TwoResults,
        ThreeResults,
        Selected
    }
    
    /// <summary>
    /// Fatigue here is 0, while ActualResultCombi.Fatigue is 3, so casting one enum to the other by
    /// number does not keep the name.
    /// </summary>
    public enum FatigueCombi
	{
		Fatigue,
		FatigueCyclic,
		CombiULSFatigueStrain
	}
	/// <summary>
	/// Values run from 0 for NoReport to 6 for Layout, and the two aliases reuse 1 and 2.
	/// </summary>
	public enum ActualReportType
    {
        NoReport,
        Brief,
        Standard,
        Detailed,
        LongReport,
        ULS,
        Layout,
        // The names under which the single-check window reads the brief and standard report.
        Short = Brief,
        ShortDet = Standard
    }
    #endregion ActualReport enums
}
