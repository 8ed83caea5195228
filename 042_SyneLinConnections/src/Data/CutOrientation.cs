namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Numbering starts at 1, so an unset field holds 0, which matches no member.
    /// </summary>
    public enum CutOrientation
    {
        Parallel = 1 ,
        Perpendicular = 2,
    }
}
