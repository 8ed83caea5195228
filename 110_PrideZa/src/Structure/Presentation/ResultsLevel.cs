namespace PrideZa.Structure.Presentation
{
    /// <summary>
    /// Results at Member/Section level
    /// </summary>
    public enum ResultsLevel
    {
        /// <summary>
        /// Results at Member Level
        /// </summary>
        Member,

        /// <summary>
        /// Results at Section Level
        /// </summary>
        Section,
        // Named by 051's ResultsDataViewModel (another version of the results' presentation).
        None,
        // Named by 020's CalculateActionCreator (the concrete frame NLA's results).
        Concrete
    }
}
