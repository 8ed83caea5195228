namespace SyneLin.Connections.Data
{
    /// <summary>
    /// EdgeToSurface is 0 and therefore the default placement.
    /// </summary>
    public enum GeneralWeldPlacement
    {
        EdgeToSurface =0,
        EdgeToEdge=1,

        // Values that files of another version name (SceneBuilderTasks): appended, so stored numbers keep theirs.
        Surface = 2,

        // Values that files of another version name (GeneralWeldLibCmd, LibCmdDefines): appended, so stored numbers keep theirs.
        EdgeSurface = 3,
        EdgeEdge = 4,
        AroundProfile = 5,
        LineWeld = 6
    }
}
