namespace SyneLin.DRDesign
{
    /// <summary>
    /// Where a member's haunch is aligned: to its bottom edge, its axis or its top edge (the names
    /// the editor's parameters store).
    /// </summary>
    public enum HaunchAlignment
    {
        Bottom,
        Axis,
        Top,
    }
}
