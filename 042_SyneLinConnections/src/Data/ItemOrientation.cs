namespace SyneLin.Connections.Data
{
    public enum ItemOrientation
    {
        /// <summary>
        /// Perpendicular is 0, so it is the default orientation.
        /// </summary>
        Perpendicular = 0,
        Horizontal = 1,
        Vertical = 2,
        Custom = 3,

        // Values that files of another version name (LibCmdDefines): appended, so stored numbers keep theirs.
        Perp = 4
    }
}
