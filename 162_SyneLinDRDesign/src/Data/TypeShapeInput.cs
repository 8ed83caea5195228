namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// How the shape of a reinforcement or tendon is input: a line, a line system, one shape, in
    /// the wall's plane...
    /// </summary>
    public enum TypeShapeInput
    {
        InWallPlane,
        Line,
        LINE_REINFFORCEMENT,
        MesStraightLine,
        ShapeSimple,
        ShapeSingleShape,
        ShapeLineSystem,
    }
}
