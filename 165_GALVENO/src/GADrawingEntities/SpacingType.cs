namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// How the spacings of a grid are entered: as distances between neighbouring lines, or as
    /// coordinates from the grid's origin.
    /// </summary>
    public enum SpacingType
    {
        Spacing,
        Coordinate
    }
}
