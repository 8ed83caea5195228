/*
 * COM interface for concrete frame design. It sets and reads the design code and design sections,
 * runs StartDesign, and returns beam, column and joint summaries plus rebar preferences. Four
 * read-only properties hand out the code-specific interfaces defined alongside it, each with the
 * same overwrite and preference calls. As in composite beam design, GetResultsAvailable is the one
 * member that returns a bool.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("7b5742bc-ccdf-470b-9902-63c6e870cad3")]
    public interface cDesignConcrete {
        /// <summary>
        /// These are getter-only properties: code settings are reached through the returned
        /// interface rather than through methods on this one.
        /// </summary>
        [DispId(5)]
        cDCoACI318_08_IBC2009 ACI318_08_IBC2009 { get; }
        [DispId(16)]
        cDCoEurocode_2_2004 Eurocode_2_2004 { get; }
        [DispId(17)]
        int GetCode(ref string CodeName);
        [DispId(19)]
        int GetDesignSection(string Name, ref string PropName);
        [DispId(48)]
        bool GetResultsAvailable();
        /// <summary>
        /// The beam, column and joint summaries share one shape: a Name, a NumberItems count,
        /// by-ref result arrays ending in ErrorSummary and WarningSummary, and an ItemType that
        /// defaults to eItemType.Objects.
        /// </summary>
        [DispId(20)]
        int GetSummaryResultsBeam(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Location, ref string[] TopCombo, ref double[] TopArea, ref string[] BotCombo, ref double[] BotArea, ref string[] VMajorCombo, ref double[] VMajorArea, ref string[] TLCombo, ref double[] TLArea, ref string[] TTCombo, ref double[] TTArea, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects);
        [DispId(21)]
        int GetSummaryResultsColumn(string Name, ref int NumberItems, ref string[] FrameName, ref int[] MyOption, ref double[] Location, ref string[] PMMCombo, ref double[] PMMArea, ref double[] PMMRatio, ref string[] VMajorCombo, ref double[] AVMajor, ref string[] VMinorCombo, ref double[] AVMinor, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects);
        [DispId(22)]
        int GetSummaryResultsJoint(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LCJSRatioMajor, ref double[] JSRatioMajor, ref string[] LCJSRatioMinor, ref double[] JSRatioMinor, ref string[] LCBCCRatioMajor, ref double[] BCCRatioMajor, ref string[] LCBCCRatioMinor, ref double[] BCCRatioMinor, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects);
        [DispId(30)]
        int SetCode(string CodeName);
        [DispId(32)]
        int SetDesignSection(string Name, string PropName, bool LastAnalysis, eItemType ItemType = eItemType.Objects);
        [DispId(34)]
        int StartDesign();
        [DispId(51)]
        cDCoSP63133302011 SP63_13330_2012 { get; }
        [DispId(11)]
        cDCoChinese_2010 Chinese_2010 { get; }
        [DispId(49)]
        int GetRebarPrefsBeam(int Item, ref string Value);
        [DispId(50)]
        int GetRebarPrefsColumn(int Item, ref string Value);
    }
}
