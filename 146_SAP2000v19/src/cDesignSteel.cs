/*
 * COM interface whose seventeen read-only properties return code-specific steel sub-interfaces.
 * The cDSt interfaces declared alongside it all share four overwrite and preference members. Other
 * members set the code, select strength and deflection combinations and groups, assign sections,
 * and set or read target displacements and periods. They also run and verify the design and read
 * summary or field-level detailed results. Most outputs come back as a count plus parallel ref
 * arrays.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("12607935-30d0-4a2f-be3c-0396cf520ab2")]
    public interface cDesignSteel
    {
        /// <summary>
        /// Late-bound callers invoke each property by these dispatch numbers, which are neither
        /// contiguous nor in declaration order. They must keep their values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        cDStAISC_ASD89 AISC_ASD89
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        cDStAISC_LRFD93 AISC_LRFD93
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(48)]
        cDStAISC360_10 AISC360_10
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        cDStAISC360_05_IBC2006 AISC360_05_IBC2006
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        cDStAustralian_AS4100_98 Australian_AS4100_98
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        cDStBS5950_2000 BS5950_2000
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        cDStCanadian_S16_09 Canadian_S16_09
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        cDStChinese_2010 Chinese_2010
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        cDStChinese_2002 Chinese_2002
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        cDStEurocode_3_2005 Eurocode_3_2005
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        cDStIndian_IS_800_2007 Indian_IS_800_2007
        {
            get;
        }
        /// <summary>
        /// This property's name differs from its return type, cDStItalianNTC2008S; both stand as
        /// declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(60)]
        cDStItalianNTC2008S Italian_NTC_2008
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        cDStNewZealand_NZS3404_97 NewZealand_NZS3404_97
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(62)]
        cDStNorsok_N0042013 Norsok_N0042013
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        cDStAPI_RP2A_LRFD97 API_RP2A_LRFD97
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        cDStAPI_RP2A_WSD2000 API_RP2A_WSD2000
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        cDStASCE_10_97 ASCE_10_97
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int DeleteResults();
        [System.Runtime.InteropServices.DispIdAttribute(63)]
        int GetComboAutoGenerate(ref bool AutoGenerate);
        /// <summary>
        /// Reads one Field from the numbered Table for the named item and returns FrameName and
        /// Text arrays counted by NumberItems. GetDetailResultsValue takes the same inputs but
        /// returns doubles.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(54)]
        int GetDetailResultsText(string Name, SAP2000v19.eItemType ItemType, int Table, string Field, ref int NumberItems, ref string[] FrameName, ref string[] Text);
        [System.Runtime.InteropServices.DispIdAttribute(55)]
        int GetDetailResultsValue(string Name, SAP2000v19.eItemType ItemType, int Table, string Field, ref int NumberItems, ref string[] FrameName, ref double[] Value);
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        int GetCode(ref string CodeName);
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        int GetComboDeflection(ref int NumberItems, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        int GetComboStrength(ref int NumberItems, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        int GetDesignSection(string Name, ref string PropName);
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        int GetGroup(ref int NumberItems, ref string[] MyName);
        /// <summary>
        /// Returns a bool directly instead of an int status.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(65)]
        bool GetResultsAvailable();
        /// <summary>
        /// Fills seven parallel ref arrays with one entry per result row and returns their count in
        /// NumberItems. ItemType defaults to Objects.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        int GetSummaryResults(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Ratio, ref int[] RatioType, ref double[] Location, ref string[] ComboName, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects);
        /// <summary>
        /// Reads back the target displacements as parallel LoadCase, Point and Displ arrays,
        /// together with a single Active flag for the whole set.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        int GetTargetDispl(ref int NumberItems, ref string[] LoadCase, ref string[] Point, ref double[] Displ, ref bool Active);
        /// <summary>
        /// Returns one ModalCase string shared by all entries, alongside per-entry Mode and Period
        /// arrays.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        int GetTargetPeriod(ref int NumberItems, ref string ModalCase, ref int[] Mode, ref double[] Period, ref bool Active);
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        int ResetOverwrites();
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        int SetAutoSelectNull(string Name, eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(64)]
        int SetComboAutoGenerate(bool AutoGenerate);
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        int SetCode(string CodeName);
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        int SetComboDeflection(string Name, bool Selected);
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        int SetComboStrength(string Name, bool Selected);
        /// <summary>
        /// LastAnalysis is required; ItemType falls back to Objects when omitted.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        int SetDesignSection(string Name, string PropName, bool LastAnalysis, SAP2000v19.eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        int SetGroup(string Name, bool Selected);
        /// <summary>
        /// Unlike the getter, NumberItems is passed in by value rather than returned. Active
        /// defaults to true when the caller leaves it out.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        int SetTargetDispl(int NumberItems, ref string[] LoadCase, ref string[] Point, ref double[] Displ, bool Active = true);
        /// <summary>
        /// One ModalCase applies to every entry in the Mode and Period arrays. Active is true
        /// unless the caller passes false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        int SetTargetPeriod(int NumberItems, string ModalCase, ref int[] Mode, ref double[] Period, bool Active = true);
        [System.Runtime.InteropServices.DispIdAttribute(42)]
        int StartDesign();
        [System.Runtime.InteropServices.DispIdAttribute(45)]
        int VerifyPassed(ref int NumberItems, ref int N1, ref int N2, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(46)]
        int VerifySections(ref int NumberItems, ref string[] MyName);
    }
}
