namespace SyneLin.DRDesign
{
    /// <summary>
    /// Which part of an edge a line on the edge takes: the whole length, a part, from the centre, the outer edge...
    /// </summary>
    public enum TypeEdgePosition
    {
        WholeLength,
        PartEdge,
        Center,
        TypeExternallyEdge,
        None,
    }
}
