namespace SyneLin.DRDesign
{
    /// <summary>
    /// The orientation of a 1D member: as defined, or opposite (the internal force command takes
    /// a member's forces at its start group as opposite and at its end group as basic).
    /// </summary>
    public enum OrientationType
    {
        Basic,
        Opposite,
    }
}
