namespace SyneLin.SolverController
{
    /// <summary>
    /// Linear is first, so default(CalculationType) and zero both mean Linear.
    /// </summary>
    public enum CalculationType
    {
        /// <summary>
        /// Default calculation type
        /// </summary>
        Linear,

        NLA,

        TA
    }
}
