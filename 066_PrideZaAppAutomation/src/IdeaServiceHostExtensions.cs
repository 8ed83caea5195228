using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// <see cref="IIdeaServiceHost{InterfaceType}.RunAsync(string, CancellationToken, InterfaceType)"/>
	/// under the name the checkbot's start calls it by.
	/// </summary>
	public static class IdeaServiceHostExtensions
	{
		public static Task Start<TInterface>(this IIdeaServiceHost<TInterface> host, string id, CancellationToken cancelToken, TInterface singletonService)
			where TInterface : class
		{
			return host.RunAsync(id, cancelToken, singletonService);
		}
	}
}
