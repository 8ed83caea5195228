/*
 * COM interface in which two read-only properties return code-specific sub-interfaces. Its other
 * members select the design code, pick strength and deflection combinations and groups, assign or
 * read design sections, run and verify the design, and read summary results. Lists come back as a
 * count plus a string array through ref, while each Set call changes one named item with a
 * Selected flag. Every member except GetResultsAvailable returns an int; that one returns a bool
 * directly.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("87BE1711-43E6-4f03-96F1-9D9FB1BCE584")]
    public interface cDesignAluminum
    {
        /// <summary>
        /// Late-bound COM callers invoke members by these dispatch numbers, which do not follow
        /// declaration order. Changing or reusing any of them breaks such callers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        cDAlAA_ASD_2000 AA_ASD_2000
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        cDAlAA_LRFD_2000 AA_LRFD_2000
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
        /// Returns NumberItems along with seven ref arrays that are filled side by side for the
        /// same items. ItemType defaults to Objects.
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
        /// LastAnalysis is a required flag, and ItemType falls back to Objects when left out.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        int SetDesignSection(string Name, string PropName, bool LastAnalysis, SAP2000v19.eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int SetGroup(string Name, bool Selected);
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int StartDesign();
        /// <summary>
        /// Hands back a count, two further integers N1 and N2, and a name array, all through ref.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        int VerifyPassed(ref int NumberItems, ref int N1, ref int N2, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        int VerifySections(ref int NumberItems, ref string[] MyName);
    }
}
