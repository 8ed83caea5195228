using System;
using PrideZa.License.Tools;

namespace Licensing
{
    /// <summary>
    /// Provider of current time
    /// </summary>
	internal class SystemTimeProvider : ITimeProvider
	{
		/// <summary>
		/// Always UTC, so comparisons with token expiry times ignore the local time zone.
		/// </summary>
		public DateTime UtcNow => DateTime.UtcNow;
	}
}
