namespace SyneLin.DRDesign
{
    /// <summary>
    /// The side or end of an edge a position on it is measured from.
    /// </summary>
    public enum EdgeOrientationType
    {
        FromBegin,
        FromEnd,
        Left,
        Right,
        Inner,
        Outer,
        EDGEORIENTATION_X,
        EDGEORIENTATION_Y,
    }
}
