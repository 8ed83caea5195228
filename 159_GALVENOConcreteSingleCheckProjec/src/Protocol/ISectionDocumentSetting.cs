using GALVENO.UI.Services.Protocol.Concrete;

namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
    /// <summary>
    /// A named setting of what the report of a section check holds: which chapters and checks are
    /// written, and how each check is written; the project keeps its settings in a container, and a
    /// section's report takes one of them.
    /// </summary>
    public interface ISectionDocumentSetting
    {
        /// <summary>Gets or sets the name of the setting, unique in the project.</summary>
        string SectDocSettingDescription { get; set; }

        /// <summary>Gets or sets which results of a section are written: its extremes, its points ...</summary>
        TypePresentResult TypePresentCurrentResult { get; set; }

        // Whether a chapter or check is written.
        bool LoadsEx { get; set; }
        bool LossesEx { get; set; }
        bool ActionStagesEx { get; set; }
        bool AllPicturesEx { get; set; }
        bool AllExplanationsEx { get; set; }
        bool OnlyCriticalExtremeEx { get; set; }
        bool ExtremeTwoWaySlabEx { get; set; }
        bool ResultDiagramCapacityEx { get; set; }
        bool ResULSCheckResponseEC2_1_1Ex { get; set; }
        bool ResULSCheckShearECENEx { get; set; }
        bool ResULSCheckLateralShearECENEx { get; set; }
        bool ResULSCheckTorsionECENEx { get; set; }
        bool ResULSCheckInteractionECENEx { get; set; }
        bool ResULSCheckDetailingECENEx { get; set; }
        bool ResULSCheckFatigue { get; set; }
        bool ResSLSStressLimitationECENEx { get; set; }
        bool ResSLSStressLimitationECENExS { get; set; }
        bool ResSLSStressLimitationECENExL { get; set; }
        bool ResSLSCheckCrackWidthEC2_1_1Ex { get; set; }
        bool ResSLSCheckCrackWidthEC2_1_1ExS { get; set; }
        bool ResSLSCheckCrackWidthEC2_1_1ExL { get; set; }
        bool ResSLSStiffnessECENEx { get; set; }
        bool ResSLSDeflectionECENEx { get; set; }
        bool ResSLSBrittleFailureECENEx { get; set; }
        bool ResAdvancedCheckMNKappaECENEx { get; set; }
        bool ResCheckFireResistance { get; set; }

        // How each check is written.
        SectionCheckReportSetting ResultDiagramCapacitySet { get; set; }
        SectionCheckReportSetting ResULSCheckResponseSet { get; set; }
        SectionCheckReportSetting ResULSCheckShearSet { get; set; }
        SectionCheckReportSetting ResULSCheckLateralShearSet { get; set; }
        SectionCheckReportSetting ResULSCheckTorsionSet { get; set; }
        SectionCheckReportSetting ResULSCheckInteractionSet { get; set; }
        SectionCheckReportSetting ResULSCheckFatigueSet { get; set; }
        SectionCheckReportSetting ResSLSStressLimitationSet { get; set; }
        SectionCheckReportSetting ResSLSCheckCrackWidthSet { get; set; }
        SectionCheckReportSetting ResSLSStiffnessSet { get; set; }
        SectionCheckReportSetting ResSLSDeflectionSet { get; set; }
        SectionCheckReportSetting ResDetailingSet { get; set; }
        SectionCheckReportSetting ResFireResistanceSet { get; set; }
        SectionCheckReportSetting ResSLSBrittleFailureSet { get; set; }
        SectionCheckReportSetting ResLossesSet { get; set; }
        SectionCheckReportSetting ResMNKappaSet { get; set; }

        /// <summary>Gets whether a picture of the presenter is written for the check.</summary>
        bool AddPicture(ReinfSectScene2DPresenters presenterType, ISectionCheckReportSetting checkSetting);

        /// <summary>Gets whether the explanation table of the check is written.</summary>
        bool AddExplanationTable(ISectionCheckReportSetting checkSetting);

        /// <summary>Gets whether the nonconformity table of the check is written.</summary>
        bool AddNonconfTable(ISectionCheckReportSetting checkSetting);

        /// <summary>Takes over the settings of another setting (read from a file); the name stays.</summary>
        void CopyData(ISectionDocumentSetting source);
    }
}
