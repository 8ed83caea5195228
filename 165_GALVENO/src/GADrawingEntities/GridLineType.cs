namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// The kind of a grid line: a full straight line, a free line (an open arc or polyline), or a
    /// whole circle drawn from its half arc.
    /// </summary>
    public enum GridLineType
    {
        Full,
        Free,
        Circle
    }
}
