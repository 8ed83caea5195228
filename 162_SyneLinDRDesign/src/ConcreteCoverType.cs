namespace SyneLin.DRDesign
{
    /// <summary>
    /// Where the concrete cover of a reinforcement comes from: the member's data or the user.
    /// </summary>
    public enum ConcreteCoverType
    {
        FromMemberData,
        USER,
    }
}
