namespace PrideZa.Diagnostics
{
    using System;

    /// <summary>
    /// The diagnostics of a running program: disposing it closes the log it opened.
    /// </summary>
    public interface IIdeaDiagnostics : IDisposable
    {
        /// <summary>
        /// The full path of the log file.
        /// </summary>
        string LogFilePath { get; }
    }
}
