namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// How the line of a reinforcement or tendon is given: by two points, a general polyline, on
    /// an edge...
    /// </summary>
    public enum LineReinfTypeInput
    {
        TwoPoints,
        GeneralPolyline,
        SegmentLine,
        InputDataGivenByLine,
        BEGEND,
        RectSize,
        PolyLineGeomObject,
        PolyLine2D,
        Point,
        ParabolicLine,
        OnEdge,
        ONEDGE = OnEdge,
        LineOnEdgeBoundary,
        Line,
        AngularLine,
    }
}
