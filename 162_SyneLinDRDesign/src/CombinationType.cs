namespace SyneLin.DRDesign
{
    /// <summary>
    /// The design situation of a calculation case or a physical parameter: ultimate or
    /// serviceability limit state, or not set yet.
    /// </summary>
    public enum CombinationType
    {
        NotDefined,
        ULS,
        SLS,
    }
}
