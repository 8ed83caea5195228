namespace SyneLin.DRDesign
{
    /// <summary>
    /// How a bar on an edge is extended past its end: not at all, or by a constant distance.
    /// </summary>
    public enum BarEndExtendType
    {
        No,
        Constant,
    }
}
