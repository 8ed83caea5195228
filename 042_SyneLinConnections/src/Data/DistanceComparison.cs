namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Closer is 0 and the default; values follow the declaration order.
    /// </summary>
    public enum DistanceComparison { Closer, Farther, Same,

        // Values that files of another version name (CutBeamByBeamLibCmd, CutBeamLibCmd): appended, so stored numbers keep theirs.
        CloserUseAll = 3,
        Greater = 4,
        OnCurrSide = 5 }
}
