using System;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// The exception raised by a results provider.
    /// </summary>
    public class ResultsProviderException : Exception
    {
        IResultsProvider provider;

        /// <summary>
        /// The provider instance that raised the exception.
        /// </summary>
        public IResultsProvider Provider
        {
            get { return provider; }
        }

        /// <summary>
        /// Instantiates a new <see cref="ResultsProviderException" /> .
        /// </summary>
        /// <param name="provider">The provider instance that raised the exception.</param>
        /// <param name="message">The exception message.</param>
        public ResultsProviderException(IResultsProvider provider, string message) : base(message)
        {
            // Kept so handlers can tell which provider failed. The message goes to Exception
            // unchanged.
            this.provider = provider;
        }
    }
}
