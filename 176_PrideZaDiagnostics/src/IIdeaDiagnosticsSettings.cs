namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The diagnostics settings of the running program.
    /// </summary>
    public interface IIdeaDiagnosticsSettings
    {
        /// <summary>
        /// Whether the program asked for the detailed (exposed) log when it set up its diagnostics.
        /// </summary>
        bool ExposedLogEnabled { get; }
    }
}
