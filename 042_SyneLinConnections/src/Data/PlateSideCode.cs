namespace SyneLin.Connections.Data
{
    public enum PlateSideCode
    {
        Default = 0,
        LowerSide = 1,
        UpperSide = 2,
        /// <summary>
        /// No Flags attribute, yet 3 equals LowerSide plus UpperSide numerically.
        /// </summary>
        BothSides = 3,
        Center = 4,

        // Values that files of another version name (CutPlateCmd, LibCmdDefines, SegmentLibCmd, SpliceLibCmd, StiffenerLibCmd): appended, so stored numbers keep theirs.
        Lower = 5,
        Upper = 6,
        Both = 7,
        PlusSide = 8,
        CenterLine = 9,
        Right = 10,
        ClankWise = 11,

        // Values that files of another version name (ConnectorGridCmd): appended, so stored numbers keep theirs.
        Top = 12,
        // Values that 101's first-commit ConnectionEditorWr names (its copy of a member's operation): appended, so stored numbers keep theirs.
        INTERNAL = 13
    }
}
