namespace DRDModeler.DRDPlugIn
{
    /// <summary>Result kind shown in the auxiliary results task (parsed from its name by the drawing setup).</summary>
    public enum AuxiliaryResultType
    {
        None,
        LoadCase,
        Combination,
        Stage,
        StageStep,
        EnvelopeDesign,
        QuasiPermanent,
        Deflection,
        DeflectedShape,
        Strain,
        TensileStrain,
        Stress,
        TensorConcrete,
        ReinforcementRatio,
        ReinforcementModel,
        ReinforcementModelTypes,
        CreateSectionsReport,
        CreateFormatReport
    }
}
