namespace SyneLin.Connections.Data
{
    public enum PlacementDefinitionType
    {
        /// <summary>
        /// None is 0, so an unset field holds None.
        /// </summary>
        None = 0,
        DirectionVector = 1,
        RotationsOfX = 2,
        Lcs = 3,

        // Values that files of another version name (SegmentLibCmd): appended, so stored numbers keep theirs.
        Rotations = 4,
        Vector = 5,
        AxisLcs = 6,
        // Values that 101's first-commit ConnectionEditorWr names (its copy of a member's operation): appended, so stored numbers keep theirs.
        ReferenceLine1 = 7,
        ChangeLength = 8
    }
}
