/*
 * Three enums shared by report code. TableType separates a main table from a design-data table and
 * is the type of IColumnHeader.TableType. ConnectorType tells bolts, anchors and welds apart.
 * ExplanationTableItem lists the quantities an explanation table can hold, grouped under per-code
 * section comments; lists of it are what IReportGenerator.GenerateReport and
 * ICodeDependentReport.CreateDetailedReport receive. Because item numbers follow declaration
 * order, a member's position is part of its value.
 */
using SyneLin.OpenModel;

namespace ConModeler.Report.HtmlReport {
    /// <summary>
    /// default(TableType) is MainTable, value 0.
    /// </summary>
    public enum TableType
    {
        MainTable,
        DesignData
    }


    /// <summary>
    /// Type of the argument to ICodeObjFactory.GetDetailingCodeReference; Bolt is 0 and therefore
    /// the default.
    /// </summary>
    public enum ConnectorType
    {
        Bolt,
        Anchor,
        Weld
    }


    /// <summary>
    /// Numbers are implicit and count up from 0 in declaration order: EpsPl is 0, Kj 35, Ned 36,
    /// FtRd_Asd 46, and ShearStressFAT, the last implicit member, 234. That is why the explicit
    /// Weld_RnASD = 235 follows without a gap or an overlap. Adding, removing or moving a member
    /// shifts every number after it.
    /// </summary>
    public enum ExplanationTableItem
    {
        EpsPl,

        /// <summary>
        /// Identifiers such as γov and Φom use non-Latin letters, which C# allows; references to
        /// them have to repeat the same characters.
        /// </summary>
        γov,

        Φom,

        MatOverstrengthFactor_Ry,

        DissItem,

        SigmaEd,

        FtRd,

        BpRd,

        FtEd,

        V,

        FvRd,

        Vrds,

        FbRd,

        Nrck,

        Utt,

        Uts,

        Utts,

        Vrdcp,

        Vrdc,

        SigWEd,

        SigWRd,

        SigT,

        SigwRd09,

        BetaW,

        Ut,

        Aeff,

        Sigma,

        SigmaPlate,

        Fjd,

        Vrdy,

        Vrdz,

        Vy,

        Vz,

        Stf,

        Cbr,

        Kj,

        // EN1993
        Ned,

        Ved,

        Med,

        EN_Vrdcp,

        EN_Vrdc,

        EN_Nrds,

        EN_Vrds,

        EN_Vrds_LeverArm,

        EN_NrdComp,

        EN_Mrdc,

        // CISC
        FtRd_Asd,
        FtRd_Lrfd,
        Ft,
        FvRd_Asd,
        FvRd_Lrfd,
        FsRd_Lrfd,
        FsRd_Asd,
        FbRd_Lrfd,
        FbRd_Asd,
        FbRd_Lrfd_Bolt,
        FbRd_Asd_Bolt,

        // HK
        Nsa,
        Vsa,
        Ncbg,
        Np,
        Nsb,
        Vcbg,
        Vcp,
        Utts_AISC,

        // AISC
        Fn,
        Wr_Lrfd,
        Wr_Asd,
        Xu,
        Th,
        L,
        SlipCoeff,
        Pbr,
        Vcb,
        Fc,
        Pnt,
        Pnc,
        Mn,
        Vn,

        // EN1993D8
        EN_Nrdc,
        EN_Nrdp,
        EN_Nrdcb,

        // EN1993D6
        Taux,
        Tauy,
        Mjrd,
        Sjini,
        Sjs,
        Fi,
        Njrd,
        St,
        Dx,
        Sjr,
        Sjp,
        Fic,
        FsRd,
        Utc,
        Fpc,

        //IS 800
        A1,
        A2,
        Fp,
        Nf,
        Tf,
        Vf,
        Nsar,
        Ncbr,
        Ncpr,
        Nsbr,
        Vsar,
        Vcbr,
        Vcpr,
        Cf,
        Cr,
        M,
        Mr,
        Utb,
        Utcb,
        Tr,
        Vr,
        //IS 800 2007,
        Br,
        Trbs,
        Vs,
        UttsCAN,
        Length,
        Ls,
        Lc,
        Fw,
        Vrw,
        CISC_A1,
        CISC_A2,
        CISC_Fp,
        BaseV,
        Fy,
        SigmaLim,
        Ntf,
        NtfRes,
        VfAus,
        Vb,
        Vsf,
        VsfRes,
        Fuw,
        VwForce,
        VwRes,
        Nrkc,
        Nrkp,
        Nrkcb,
        Vrkc,
        Vrkcp,
        NtfAUS,
        Vrks,
        Asl,
        Avc,
        VAUS,
        ShearLugForceAUS,
        NcAUS,
        VrAUS,
        mu,
        Fb,
        UttsSteel,
        UttsConcrete,
        EN_UttsSteel,
        EN_UttsConcrete,

        // CHN50011 
        Pb,
        WldLegSize,
        WldLen,
        WldLenWe,
        WldN,
        Utwm,
        Utbm,
        Ry,
        Nsd,
        Rbloc,
        Abloc,
        Nc,

        // AS4100
        BaseShearV,
        FrictionFactor,
        NcSNIP,
        Ntb,
        Nvb,
        Ncb,

        //CHN&HK
        PreloadedForceCHN,
        muCHN,
        heCHN,
        WldLenCHN,
        WldLenElemCHN,
        SigmaWldCHN,
        WldFtwCHN,
        AlnCHN,
        AlCHN,
        FyDesign,

        // Gb50017
        Gammash,

        IS_Vdpb,
        IS_Tdb,
        IS_Vdsb,
        IS_Tb,
        IS_Vsb,
        IS_Tf,
        IS_Vsf,
        IS_Utts,
        IS_Tdf,
        IS_Vdsf,
        IS_SlipCoeff,
        IS_F0,
        IS_WeldTh,
        IS_WeldLj,
        IS_WeldLje,
        IS_WeldFe,
        IS_weldFwd,
        IS_OffsetC,
        IS_Nc,
        IS_Aeff,
        IS_SigmaC,

        IS_CrtBearResW,

        // HK Added because of Unified report
        HK_FsBolt,
        HK_FtotBolt,
        HK_Pbs,
        HK_PtBolt,
        HK_PsBolt,
        HK_PbbBolt,
        HK_Utts,
        HK_P0PreBolt,
        HK_PslPreBolt,
        HK_ThWeld,
        HK_LenWeld,
        HK_FwWeld,
        HK_PwWeld,
        HK_FlWeld,
        HK_FtWeld,
        HK_PlWeld,
        HK_PtWeld,

        // weld
        NormalStress,
        ShearStress,

        // member
        MaxNormalStress,
        MaxShearStress,
        NormalStressFAT,
        /// <summary>
        /// Last implicitly numbered member, at 234. One more member inserted above it pushes this
        /// to 235, the value of Weld_RnASD, and C# accepts duplicate enum values without error, so
        /// a stored 235 would no longer map to one name.
        /// </summary>
        ShearStressFAT,

        // Values that files of another version name (WeldReportBuilderAISC): appended, so stored numbers keep theirs.
        Weld_RnASD = 235,
        /// <summary>
        /// A member appended after this one would get 237.
        /// </summary>
        Weld_RnLRFD = 236
    }
}
