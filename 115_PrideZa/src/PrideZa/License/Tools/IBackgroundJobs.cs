using System;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// The licence jobs that run in the background while a program holds its seat (token updates,
	/// seat refreshes). Disposing stops them.
	/// </summary>
	public interface IBackgroundJobs : IDisposable
	{
	}
}
