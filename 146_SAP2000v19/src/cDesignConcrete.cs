/*
 * COM interface whose sixteen read-only properties each return a code-specific concrete
 * sub-interface. Its other members set the code, select strength combinations, assign design
 * sections, run and verify the design, and read results. Summary results are split into separate
 * beam, column and joint queries, each returning a count and a set of parallel ref arrays. Unlike
 * the steel, aluminum and cold-formed interfaces declared alongside it, this interface has no
 * deflection-combination or group members.
 */
namespace SAP2000v19
{
    [System.Runtime.InteropServices.GuidAttribute("CFC78705-3222-42C6-A47E-132AC2CBBAC6")]
    public interface cDesignConcrete
    {
        /// <summary>
        /// Dispatch IDs for these properties run out of order and with gaps. Callers bind to each
        /// number, so none may be renumbered or reused.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        cDCoACI318_08_IBC2009 ACI318_08_IBC2009
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        cDCoCSA_A23_3_04 CSA_A23_3_04
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        cDCoEurocode_2_2004 Eurocode_2_2004
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        cDCoACI318_11 ACI318_11
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        cDCoChinese_2002 Chinese_2002
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        cDCoChinese_2010 Chinese_2010
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        cDCoHong_Kong_CP_2013 Hong_Kong_CP_2013
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        cDCoIndian_IS_456_2000 Indian_IS_456_2000
        {
            get;
        }
        /// <summary>
        /// The return type is cDCoItalianNTC2008C even though the property is named
        /// Italian_NTC_2008.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        cDCoItalianNTC2008C Italian_NTC_2008
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        cDCoKCI_1999 KCI_1999
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(41)]
        cDCoMexican_RCDF_2004 Mexican_RCDF_2004
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(42)]
        cDCoNZS_3101_2006 NZS_3101_2006
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        cDCoSingapore_CP_65_99 Singapore_CP_65_99
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(43)]
        cDCoTS_500_2000 TS_500_2000
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        cDCoBS8110_97 BS8110_97
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        cDCoAS_3600_09 AS_3600_09
        {
            get;
        }
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int DeleteResults();
        [System.Runtime.InteropServices.DispIdAttribute(46)]
        int GetComboAutoGenerate(ref bool AutoGenerate);
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int GetCode(ref string CodeName);
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        int GetComboStrength(ref int NumberItems, ref string[] MyName);
        /// <summary>
        /// Returns a bool directly, unlike the int-returning methods around it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(48)]
        bool GetResultsAvailable();
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        int GetDesignSection(string Name, ref string PropName);
        /// <summary>
        /// For each row it gives a location plus a combination name paired with an area for Top,
        /// Bot, VMajor, TL and TT. Error and warning text are also returned, and every array is
        /// counted by NumberItems.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        int GetSummaryResultsBeam(string Name, ref int NumberItems, ref string[] FrameName, ref double[] Location, ref string[] TopCombo, ref double[] TopArea, ref string[] BotCombo, ref double[] BotArea, ref string[] VMajorCombo, ref double[] VMajorArea, ref string[] TLCombo, ref double[] TLArea, ref string[] TTCombo, ref double[] TTArea, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects);
        /// <summary>
        /// Column rows add an int MyOption and a PMMRatio beside the PMM combination and area. They
        /// also report VMajor and VMinor combinations with their AVMajor and AVMinor values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        int GetSummaryResultsColumn(string Name, ref int NumberItems, ref string[] FrameName, ref int[] MyOption, ref double[] Location, ref string[] PMMCombo, ref double[] PMMArea, ref double[] PMMRatio, ref string[] VMajorCombo, ref double[] AVMajor, ref string[] VMinorCombo, ref double[] AVMinor, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects);
        /// <summary>
        /// Joint rows pair each ratio array with a combination-name array, major and minor, for
        /// both the JS and the BCC ratios.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        int GetSummaryResultsJoint(string Name, ref int NumberItems, ref string[] FrameName, ref string[] LCJSRatioMajor, ref double[] JSRatioMajor, ref string[] LCJSRatioMinor, ref double[] JSRatioMinor, ref string[] LCBCCRatioMajor, ref double[] BCCRatioMajor, ref string[] LCBCCRatioMinor, ref double[] BCCRatioMinor, ref string[] ErrorSummary, ref string[] WarningSummary, eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        int ResetOverwrites();
        [System.Runtime.InteropServices.DispIdAttribute(47)]
        int SetComboAutoGenerate(bool AutoGenerate);
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        int SetCode(string CodeName);
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        int SetComboStrength(string Name, bool Selected);
        /// <summary>
        /// LastAnalysis must be supplied, while ItemType defaults to Objects.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        int SetDesignSection(string Name, string PropName, bool LastAnalysis, SAP2000v19.eItemType ItemType = eItemType.Objects);
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        int StartDesign();
        /// <summary>
        /// Fills NumberItems, N1, N2 and MyName through ref in one call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        int VerifyPassed(ref int NumberItems, ref int N1, ref int N2, ref string[] MyName);
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        int VerifySections(ref int NumberItems, ref string[] MyName);
    }
}
