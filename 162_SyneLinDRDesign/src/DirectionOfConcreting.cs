namespace SyneLin.DRDesign
{
    /// <summary>
    /// The direction in which a member is concreted, as its member data offers it: from the top
    /// down, from the bottom up, or either of them on the opposite side.
    /// </summary>
    public enum DirectionOfConcreting
    {
        TopDown,
        BottomUp,
        Opposite_TopDown,
        Opposite_BottomUp
    }
}
