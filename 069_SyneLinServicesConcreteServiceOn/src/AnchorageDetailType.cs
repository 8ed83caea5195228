namespace SyneLin.Services.Concrete.ServiceOne.Details
{
    /// <summary>
    /// How the bracket's tie bars are anchored.
    /// </summary>
    public enum AnchorageDetailType
    {
        Straight,
        SideCurved
    }
}
