namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Begin is 0, so an uninitialised value reads as Begin.
    /// </summary>
    public enum CutPart
    {
        Begin = 0,
        End = 1,

        // Values that files of another version name (CutBeamLibCmd): appended, so stored numbers keep theirs.
        KeepPositive = 2,
        KeepNegative = 3
    }
}
