namespace DRDModeler.DRDPlugIn
{
    /// <summary>Result kind of the crack width check.</summary>
    public enum CrackWidthResultType
    {
        CheckValue,
        W,
        CrackWidthMax,
        CrackWidthX,
        CrackWidthZ,
        Sr,
        UnrenforcedZone
    }
}
