/*
 * Lists the states of the concrete service presentation, each with an explicit integer value
 * running from 0 to 68 with no gaps. Because every value is written out, reordering the members
 * does not change their numbers, and a new member needs the next unused number, 69.
 */
namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// States of the concrete service presentation
    /// </summary>
    public enum ConcServicePresentStateEnum
    {
        None = 0,
        PreviousSection = 1,
        NextSection = 2,
        PreviousExtreme = 3,
        NextExtreme = 4,
        Sections = 5,
        CssShape = 6,
        CssReinforcement = 7,
        CssTendon = 8,
        MemberData = 9,
        ColumnData = 10,
        BeamData = 11,
        TimeAxis = 12,
        ActionStages = 13,
        SectionLoad = 14,
        ColumnLoads = 15,
        BeamLoads = 16,
        CalcSetup = 17,
        SectionCheck = 18,
        UlsCheck = 19,
        UlsCheckDiagram = 20,
        UlsCheckResponse = 21,
        UlsCheckShear = 22,
        UlsCheckTorsion = 23,
        UlsCheckInteraction = 24,
        UlsCheckLateralShear = 25,
        SlsCheck = 26,
        SlsCheckStressLimitation = 27,
        SlsCheckCrackWidth = 28,
        SlsCheckStiffness = 29,
        SlsCheckDeflections = 30,
        SlsCheckBrittleFailure = 31,
        CheckFatigue = 32,
        UlsDetailing = 33,
        AdvancedAnalysis = 34,
        MNKappaDiagram = 35,
        CrossSectionCharacteristics = 36,
        ConcreteCover = 37,
        CreepAndShrinkage = 38,
        LinearStress = 39,
        LongTermLosses = 40,
        StateOfCrossSection = 41,
        Initials = 42,
        Redistribution = 43,
        InitialStateOfCrossSection = 44,
        DesignReinforcement = 45,
        ProtocolSetting = 46,
        SummaryDocument = 47,
        DetailedDocument = 48,
        ForcesToIdealCssGroupBox = 49,
        BriefDocument = 50,
        BriefDocumentAll = 51,
        SummaryDocumentAll = 52,
        DetailedDocumentAll = 53,
        CheckAll = 54,
        RebuildProject = 55,
        SectionCheckDiagram = 56,
        DesignMembers = 57,
        Materials = 58,
        ReinforcedCrossSections = 59,
        DesignMember = 60,
        DataFireResistance = 61,
        FireResistance = 62,
        AllResults = 63,
        Result = 64,
        AllResultsStrain = 65,
        ResultStrain = 66,
        /// <summary>
        /// Undefined is an alias of None, so both names compare equal and converting the value 0 to
        /// text may give either name.
        /// </summary>
        Undefined = None,
        /// <summary>
        /// The alias does not take a number, so the numbering goes on at 67 right after
        /// ResultStrain's 66.
        /// </summary>
        eFixProject = 67,
        FireResciStandSecDt2Flex = 68,
    }
}
