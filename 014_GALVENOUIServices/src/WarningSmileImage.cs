namespace GALVENO.UI.Services
{
    /// <summary>
    /// Image shown for a check's outcome.
    /// </summary>
    public enum WarningSmileImage
    {
        Passed,
        PassedWarning,

        /// <summary>
        /// Warning image - Exclamation
        /// </summary>
        Exclamation
     }
}
