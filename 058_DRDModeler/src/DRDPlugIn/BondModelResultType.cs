namespace DRDModeler.DRDPlugIn
{
    /// <summary>Result kind of the bond model of the reinforcement.</summary>
    public enum BondModelResultType
    {
        None,
        Forces,
        Stress,
        Eps,
        Slip,
        SlippingStrain,
        SlippingStrainDiff,
        BondForce,
        BondStress1,
        BondStress2,
        BondStress3,
        CheckBondForce,
        CheckStress,
        CheckStrain,
        EndsN
    }
}
