namespace SyneLin.DRDesign
{
    /// <summary>
    /// The shape of a concrete diagram of the DR design.
    /// </summary>
    public enum ConcrDiagramType
    {
        Bilinear,
        BilinearAlt,
        Parabolic,
        Rectangle,
        StandardPreAnnexA,
        NonLinear,
    }
}
