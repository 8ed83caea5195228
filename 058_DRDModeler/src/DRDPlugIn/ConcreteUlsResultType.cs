namespace DRDModeler.DRDPlugIn
{
    /// <summary>Result kind of the ultimate limit state check of concrete.</summary>
    public enum ConcreteUlsResultType
    {
        CheckStress,
        CheckStrain,
        StressX,
        StressY,
        StressXY,
        Stress1,
        Stress2,
        StressEq,
        StrainX,
        StrainY,
        StrainXY,
        Strain1,
        Strain2,
        StrainEq,
        Strain2Eq,
        Sigma1,
        Sigma2,
        Directions,
        Neutral,
        Average,
        Mean,
        CoeffKc,
        SlabCoeff,
        MuVed,
        CrackWidth,
        StressLimitation,
        DistcutnError
    }
}
