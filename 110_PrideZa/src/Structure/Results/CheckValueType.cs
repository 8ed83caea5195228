namespace PrideZa.Structure.Results
{
    /// <summary>
    /// Type of result value
    /// </summary>
    public enum CheckValueType
    {
        /// <summary>
        /// Summary results.
        /// </summary>
        Summary,

        /// <summary>
        /// Stress result was requested.
        /// </summary>
        Stress,

        /// <summary>
        /// Strain result was requested.
        /// </summary>
        Strain,

        /// <summary>
        /// Limit stress results.
        /// </summary>
        LimitStress,

        /// <summary>
        /// Limit strain results.
        /// </summary>
        LimitStrain,

        /// <summary>
        /// Checked stress results.
        /// </summary>
        CheckStress,

        /// <summary>
        /// Checked strain results.
        /// </summary>
        CheckStrain,
        // Named by 051's ResultsDataViewModel, ResultsTools and SummaryNLAResultsViewModel (another version of the concrete results).
        EpsilonL,
        ReinfSigmaS,
        ReinfSigmaSk,
        Uc,
        CoreSigmaC,
        CoreWc,
        ReinfLambda,
        Anchorage,
        B
    }
}
