namespace DRDModeler.DRDPlugIn
{
    /// <summary>Result kind of the deflection check.</summary>
    public enum DeflectionCheckResultType
    {
        CheckValue,
        Deformation,
        DeltaUCheck,
        Infl,
        Auto,
        FullProcedure
    }
}
