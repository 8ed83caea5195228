namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// DRD setup
    /// </summary>
    public interface IDRDSetup
    {
        bool StopAtLimitStrain { get; set; }
        double MaxMassiveElementSize { get; set; }
        int MinNumMassiveElement { get; set; }
        double MeshDensity { get; set; }
        bool MeshAdvancedRestriction { get; set; }
        bool UseNonEquidistantIncrements { get; set; }

        int NumberOfIncrementPrestressing { get; set; }
        int NumberOfIncrement { get; set; }
        int NumberOfIncrementVariable { get; set; }

        System.Collections.Generic.List<double> NonEquidistantIncrementPrestressing { get; set; }
        System.Collections.Generic.List<double> NonEquidistantIncrement { get; set; }
        System.Collections.Generic.List<double> NonEquidistantIncrementVariable { get; set; }

        bool UseBondModel { get; set; }
        double BondCoeffKg { get; set; }
        double BondCoeffRf { get; set; }
        double BondFbdCoeff { get; set; }
        double BondStrainLimitCoeff { get; set; }
        double AlphaBondStrainLimitCoeff { get; set; }
        double BarEndKSNCoeff { get; set; }
        double BarEndStrainLimitCoeff { get; set; }
        double BondTndCoeffKg { get; set; }
        double BondTndCoeffRf { get; set; }
        double BondTndFbdCoeff { get; set; }
        double BondTndStrainLimitCoeff { get; set; }
        double AlphaBondTndStrainLimitCoeff { get; set; }
        double BondTndCoeffTL { get; set; }
        double BondTndCoeffTL2 { get; set; }
        double ReinfRationCircleDiam { get; set; }
        double ReinfRationMinOverlapping { get; set; }
        bool ReinfRatioUseGroupAveraging { get; set; }
        double ReinfRatioDiameterForGroup { get; set; }
        double ReinfRatioOverallWeightForOtherReinfInGroup { get; set; }
        double ReinfRatioGroupMaxDistance { get; set; }

        double TopoMinVolumeFraction { get; set; }
        int TopoLevelsOfVolumeFraction { get; set; }
        double TopoMinElementVolumeFraction { get; set; }
        double TopoMaxElementVolumeFraction { get; set; }

        double TopoNlStartVolumeFraction { get; set; }
        double TopoNlMinVolumeFraction { get; set; }
        int TopoNlLevelsOfVolumeFraction { get; set; }
        double TopoNlMinElementVolumeFraction { get; set; }
        double TopoNlMaxElementVolumeFraction { get; set; }
        int TopoNlNumberDirection { get; set; }

        CI.DataModel.IModelItem ConcreteSetup { get; set; }
        double TensionStiffeningLambda { get; set; }
        double TensionStiffeningNs { get; set; }
        double CrackSpacingLambda { get; set; }
        bool CrackEpsCm { get; set; }
        System.Collections.Generic.IDictionary<SyneLin.DRDesign.LongReinfEndType, double> BarEndCoeffs { get; set; }
        System.Collections.Generic.IDictionary<SyneLin.DRDesign.StirrupEndType, double> StirrupEndCoeffs { get; set; }
        bool UseEtaFc { get; set; }
        double MultipleFlangeDepth { get; set; }
        double MaxAngleDicretization { get; set; }
        bool UseAveragingOnConcreteStrain { get; set; }
        bool UseAveragingOnConcreteSoftening { get; set; }
        double AbsoluteCircleDiameter { get; set; }
        double AbsoluteEllipseRadiusA { get; set; }
        double MinRelativeEllipseRatiusB { get; set; }
        double MinRelativeCircleDiameter { get; set; }
        double MaxRelativeCircleDiameter { get; set; }

        SyneLin.DRDesign.Data.SolverCalculationMethod SolverCalculationMethod { get; set; }
        double StartingArcLengthPrestressing { get; set; }
        double MaxChangeArcLengthPrestressing { get; set; }
        double StartingArcLengthPermanent { get; set; }
        double MaxChangeArcLengthPermanent { get; set; }
        double StartingArcLengthVariable { get; set; }
        double MaxChangeArcLengthVariable { get; set; }
        int MaximumNumberOfIteration { get; set; }
        bool CrackNonAutomaticTensStiff { get; set; }
        int MaximumDivergedNewtonIteration { get; set; }
        bool UseConcreteSoftening { get; set; }
    }
}
