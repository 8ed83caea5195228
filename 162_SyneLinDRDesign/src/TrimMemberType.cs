namespace SyneLin.DRDesign
{
    /// <summary>
    /// Which ends of a 1D member are trimmed where it meets the wall: none, the beginning, the end
    /// or both (the names the editor's parameters store and the internal force command tests).
    /// </summary>
    public enum TrimMemberType
    {
        No,
        Begin,
        End,
        Both,
    }
}
