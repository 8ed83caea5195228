using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Common.HttpCorrelationId
{
	/// <summary>
	/// Handler which adds a default specific heading to a http request if it doesn't contain one.
	/// </summary>
	public class CorrelationIdDelegatingHandler : DelegatingHandler
	{
		/// <summary>
		/// Adds a trace header only if the request lacks one; caller-supplied ids are kept.
		/// </summary>
		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			request.EnrichWithUniqueCorrelationId();
			return await base.SendAsync(request, cancellationToken);
		}
	}
}
