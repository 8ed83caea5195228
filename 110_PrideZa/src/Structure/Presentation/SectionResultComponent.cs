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
        Reinforcement,
        // Named by 051's ResultsDataViewModel (another version of the results' presentation).
        Bending,
        ShearTorsion
    }
}
