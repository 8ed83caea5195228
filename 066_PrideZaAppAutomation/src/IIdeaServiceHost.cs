/*
 * Contract for a host started by id with a cancellation token, optionally serving a supplied
 * singleton instance of the service interface.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.AppAutomation
{
	public interface IIdeaServiceHost<InterfaceType>
		where InterfaceType : class
	{
		Task RunAsync(string id, CancellationToken cancelToken);

		Task RunAsync(string id, CancellationToken cancelToken, InterfaceType singletonService);
	}
}
