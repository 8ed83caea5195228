namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// Where a point lies against a directed line: on it, or to its left or right (the side
    /// the cross product of the line's direction and the point's offset gives).
    /// </summary>
    public enum PointRelatedToLine
    {
        OnLine,
        Left,
        Right
    }
}
