/*
 * COM interface in which two read-only properties return code-specific sub-interfaces. The rest of
 * the members set or read the design code, select strength and deflection combinations and groups,
 * assign design sections, start and verify the design, and fetch summary results. Getters return a
 * count and an array through ref parameters, and setters change one named entry per call.
 * GetResultsAvailable is the only member that returns a bool instead of an int.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("98C03ABC-3014-4099-833D-C9D9836BA20D")]
    public interface cDesignColdFormed
    {
        /// <summary>
        /// Each member is reached by its DispId rather than its position, so the out-of-order
        /// numbers must stay as declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        cDCdAISI_ASD96 AISI_ASD96
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        cDCdAISI_LRFD96 AISI_LRFD96
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int DeleteResults();
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int GetCode(ref string CodeName);
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        int GetComboAutoGenerate(ref bool AutoGenerate);
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int GetComboDeflection(ref int NumberItems, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int GetComboStrength(ref int NumberItems, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int GetDesignSection(string Name, ref string PropName);
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        int GetGroup(ref int NumberItems, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        bool GetResultsAvailable();
        /// <summary>
        /// NumberItems gives the count for the seven ref arrays, which are returned together for
        /// the same items. If omitted, ItemType is Objects.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        int GetSummaryResults(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Ratio, ref int[] RatioType, ref double[] Location, ref string[] ComboName, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int ResetOverwrites();
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int SetAutoSelectNull(string Name, eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int SetCode(string CodeName);
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        int SetComboAutoGenerate(bool AutoGenerate);
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        int SetComboDeflection(string Name, bool Selected);
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int SetComboStrength(string Name, bool Selected);
        /// <summary>
        /// ItemType defaults to Objects, but LastAnalysis has no default and must be passed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        int SetDesignSection(string Name, string PropName, bool LastAnalysis, SAP2000v19.eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int SetGroup(string Name, bool Selected);
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int StartDesign();
        /// <summary>
        /// Returns NumberItems, N1, N2 and the MyName array, all by ref.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        int VerifyPassed(ref int NumberItems, ref int N1, ref int N2, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        int VerifySections(ref int NumberItems, ref string[] MyName);
    }
}
