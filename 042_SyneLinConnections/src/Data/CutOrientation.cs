namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Numbering starts at 1, so an unset field holds 0, which matches no member.
    /// </summary>
    public enum CutOrientation
    {
        Parallel = 1 ,
        Perpendicular = 2,

        // Values that files of another version name (CutBeamByBeamLibCmd, CutBeamLibCmd): appended, so stored numbers keep theirs.
        Ortogonally = 3,
        ByBeamSection = 4,
        Web = 5,
        Both = 6
    }
}
