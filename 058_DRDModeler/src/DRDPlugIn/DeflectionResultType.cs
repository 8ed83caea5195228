namespace DRDModeler.DRDPlugIn
{
    /// <summary>Result kind of the deformation presentation.</summary>
    public enum DeflectionResultType
    {
        None,
        Ux,
        Uy,
        Fiz,
        Deformed,
        DeformedCurve,
        DeformedIsoBands
    }
}
