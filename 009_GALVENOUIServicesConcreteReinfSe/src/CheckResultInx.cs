namespace GALVENO.UI.Services.Concrete.Results
{
    /// <summary>
    /// Which concrete check result a results view, scene or table shows: the overall views
    /// (Member, Rcs, Summary, LoadCases), the checks, and each check's force, stress and capacity
    /// tabs. The views and galleries store it by name.
    /// </summary>
    public enum CheckResultInx
    {
        Unknown,
        NotSet,
        Member,
        Rcs,
        Summary,
        LoadCases,
        Index1,
        OwnerCsAbsMax,
        Unity,
        ForceAction,
        Asx,

        Capacity,
        Response,
        Shear,
        Torsion,
        Interaction,
        StressLimitation,
        CrackWidth,
        Fatigue,
        XRTableResistance,

        SlsEquivalentForce,
        SlsRequiredForce,
        SlsQuasipermanentForce,
        SlsDisplacement,
        SlsStressForce,
        SlsStressConcrete,
        SlsStressRebar,
        SlsStressHighCycle,
        SlsStressTendon,

        AdmBrittleFailureForce,
        AdmBrittleFailureStress,
        AdmBrittleFailureConnection,
        AdmShearForce,
        AdmShearStirrups,
        AdmShearTopRebar,
        AdmShearBottomRebar,
        AdmTorsionForce,
        AdmTorsionStirrups,
        AdmTorsionLongBars,
        AdmInteraction,
        AdmInteractionAdm,
        AdmInteractionX,
        AdmStressCompressionConcrete,
        AdmStressCompressionRebar,
        AdmCrackingMoment,
        AdmDetailingRebar,

        CrackingWidth,
        CrackingForce,
        CrackingStress,
        CrackingForceCritical,
        CrackingSigmaCritical,
        FatigueForce,
    }
}
