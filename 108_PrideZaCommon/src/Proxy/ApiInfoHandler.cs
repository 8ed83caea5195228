using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;

namespace PrideZa.Common.Proxy;

/// <summary>
/// Names the sending program on each request: its application name and version as the request's
/// user agent (<see cref="ApplicationInfo"/>, read when the request is sent, so a name set after the
/// client was built is the one sent). A program that set no name sends none.
/// </summary>
public class ApiInfoHandler : DelegatingHandler
{
	protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		string name = ApplicationInfo.ApplicationName;
		if (!string.IsNullOrEmpty(name))
		{
			request.Headers.UserAgent.Add(new ProductInfoHeaderValue(name.Replace(' ', '_'), ApplicationInfo.Version.ToString()));
		}

		return base.SendAsync(request, cancellationToken);
	}
}
