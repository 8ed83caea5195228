namespace PrideZa.Structure.Presentation
{
    /// <summary>
    /// Section result component
    /// </summary>
    public enum SectionResultComponent
    {
        /// <summary>
        /// concrete component
        /// </summary>
        Concrete,

        /// <summary>
        /// reinforcement component
        /// </summary>
        Reinforcement
    }
}
