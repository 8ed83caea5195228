using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Common.Proxy;

/// <summary>
/// Turns a response that is no success into an <see cref="HttpRequestException"/> naming its status
/// and address, so that the client's callers (and a retry policy outside it) see the failure.
/// </summary>
public class HttpErrorHandler : DelegatingHandler
{
	protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
		if (!response.IsSuccessStatusCode)
		{
			string message = $"HTTP request {request.Method} '{request.RequestUri}' failed with {(int)response.StatusCode} ({response.StatusCode}).";
			response.Dispose();
			throw new HttpRequestException(message);
		}

		return response;
	}
}
