/*
 * COM interface that drives composite beam design. It lets callers choose the code, mark which
 * combinations and groups take part, set design sections and target displacement or period values,
 * run StartDesign, and read summary results and verification lists. Selection setters take a Name
 * and a Selected flag, and the matching getters return the chosen names as a count plus an array.
 * Every member returns an int except GetResultsAvailable, which returns a bool.
 */
using System.Runtime.InteropServices;

namespace ETABSv17 {
[Guid("839a2026-b8d7-4d29-a272-3a531cf40c13")]
    public interface cDesignCompositeBeam {
        [DispId(6)]
        int DeleteResults();
        [DispId(8)]
        int GetCode(ref string CodeName);
        [DispId(9)]
        int GetComboDeflection(ref int NumberItems, ref string[] MyName);
        [DispId(10)]
        int GetComboStrength(ref int NumberItems, ref string[] MyName);
        [DispId(11)]
        int GetDesignSection(string Name, ref string PropName);
        [DispId(12)]
        int GetGroup(ref int NumberItems, ref string[] MyName);
        /// <summary>
        /// Returns a bool, not the int used everywhere else, so it cannot be checked the same way
        /// as the other calls.
        /// </summary>
        [DispId(28)]
        bool GetResultsAvailable();
        /// <summary>
        /// Fills NumberItems and twenty-four result arrays. ItemType defaults to eItemType.Objects
        /// when omitted.
        /// </summary>
        [DispId(13)]
        int GetSummaryResults(string Name, ref int NumberItems, ref string[] DesignSect, ref double[] BeamFy, ref double[] StudDia, ref string[] StudLayout, ref bool[] BeamShored, ref double[] BeamCamber, ref string[] PassFail, ref double[] ReacLeft, ref double[] ReacRt, ref double[] MMaxNeg, ref double[] MMaxPos, ref double[] PCC, ref double[] OverallRatio, ref double[] StudRatio, ref double[] StrPMRat, ref double[] ConstPMRat, ref double[] StrShrRat, ref double[] ConShrRat, ref double[] PCDLDfRat, ref double[] SDLDfRat, ref double[] LLDfRat, ref double[] TotCamDfRat, ref double[] FreqRat, ref double[] MDampRat, eItemType ItemType = eItemType.Objects);
        /// <summary>
        /// Active comes back as a single bool for the whole target set, not as one value per item.
        /// </summary>
        [DispId(14)]
        int GetTargetDispl(ref int NumberItems, ref string[] LoadCase, ref string[] Point, ref double[] Displ, ref bool Active);
        [DispId(15)]
        int GetTargetPeriod(ref int NumberItems, ref string ModalCase, ref int[] Mode, ref double[] Period, ref bool Active);
        [DispId(16)]
        int ResetOverwrites();
        [DispId(17)]
        int SetAutoSelectNull(string Name, eItemType ItemType = eItemType.Objects);
        [DispId(18)]
        int SetCode(string CodeName);
        [DispId(19)]
        int SetComboDeflection(string Name, bool Selected);
        [DispId(20)]
        int SetComboStrength(string Name, bool Selected);
        [DispId(21)]
        int SetDesignSection(string Name, string PropName, bool LastAnalysis, eItemType ItemType = eItemType.Objects);
        [DispId(22)]
        int SetGroup(string Name, bool Selected);
        /// <summary>
        /// NumberItems goes by value while the arrays go by ref. Active defaults to true, so
        /// omitting it passes true.
        /// </summary>
        [DispId(23)]
        int SetTargetDispl(int NumberItems, ref string[] LoadCase, ref string[] Point, ref double[] Displ, bool Active = true);
        [DispId(24)]
        int SetTargetPeriod(int NumberItems, string ModalCase, ref int[] Mode, ref double[] Period, bool Active = true);
        [DispId(25)]
        int StartDesign();
        [DispId(26)]
        int VerifyPassed(ref int NumberItems, ref int N1, ref int N2, ref string[] MyName);
        [DispId(27)]
        int VerifySections(ref int NumberItems, ref string[] MyName);
    }
}
