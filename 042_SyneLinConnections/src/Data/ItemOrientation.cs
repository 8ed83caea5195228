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
        Perp = Perpendicular,
    }
}
