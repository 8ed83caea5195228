using System;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Provides an access to time for abstraction its retrieval.
    /// This allows simple testing of time dependent behaviour.
    /// </summary>
    public interface ITimeProvider
    {
        /// <summary>
        /// Current date and time in UTC timezone
        /// </summary>
        DateTime UtcNow { get; }
    }
}
