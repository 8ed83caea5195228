namespace SyneLin.DRDesign
{
    /// <summary>
    /// The kind of an inclined (bent) reinforcement bar.
    /// </summary>
    public enum InclinedReinfBarType
    {
        BendUp,
        BentUpMember,
        Standard,
        Corner,
        U,
        Staple,
        Hanger,
        Worker1,
        Worker2,
        IsUDetail,
        IsDiagonalLine,
    }
}
