using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Common;
using PrideZa.Diagnostics;
using Xunit;

namespace Tests
{
	public class DiagnosticsTests
	{
		private static string ReadLog(string path)
		{
			using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

		private sealed class StubServer : HttpMessageHandler
		{
			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				if (request.RequestUri.AbsolutePath.EndsWith("/down"))
				{
					throw new HttpRequestException("no route to host");
				}

				return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK));
			}
		}

		private sealed class VersionServer : HttpMessageHandler
		{
			public string Status;
			public HttpStatusCode Code = HttpStatusCode.OK;
			public string Path;
			public string TraceId;

			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				Path = request.RequestUri.AbsolutePath;
				TraceId = string.Join(",", request.Headers.GetValues("X-Amzn-Trace-Id"));
				var response = new HttpResponseMessage(Code) { Content = new StringContent("{\"status\":\"" + Status + "\"}") };
				response.Headers.Add("X-Amzn-Trace-Id", "Root=1-server");
				return Task.FromResult(response);
			}
		}

		// The update button's version check, its client built as the button builds it: the request
		// asks about this build under a trace id of its own; only "updateAvailable" is an update, and
		// a refused request throws with the server's trace id and status attached.
		[Fact]
		public void VersionCheckAsksAboutThisBuildAndReadsTheServersAnswer()
		{
			var server = new VersionServer { Status = "updateAvailable" };
			IServiceCollection services = new ServiceCollection();
			services.AddHttpClient<SyneLin.WsBase.VersionIndicatorService>(c => c.BaseAddress = new Uri("http://version.test/"))
				.AddCorrelationIdEnricher()
				.ConfigurePrimaryHttpMessageHandler(() => server);
			services.AddCommonServices();

			using (ServiceProvider provider = services.BuildServiceProvider())
			{
				var check = provider.GetRequiredService<SyneLin.WsBase.VersionIndicatorService>();
				Assert.True(check.IsNewVersionAvailableAsync().Result);
				Assert.StartsWith("/api/1.0/version/pridezaexe/", server.Path);
				Assert.StartsWith("Root=1-", server.TraceId);
				server.Status = "upToDate";
				Assert.False(check.IsNewVersionAvailableAsync().Result);

				server.Code = HttpStatusCode.ServiceUnavailable;
				Exception failure = Assert.Throws<AggregateException>(() => check.IsNewVersionAvailableAsync().Result).InnerException;
				Assert.IsType<HttpRequestException>(failure);
				Assert.Equal("Root=1-server", failure.Data["CorrelationId"]);
				Assert.Equal("503", failure.Data["HttpResponseStatusCode"]);
			}
		}

		// The proxy saved in the program's settings (kept in the credential store) is the one the
		// program's HTTP handler sends through, with its user; switched off, a new handler goes direct.
		[Fact]
		public void SavedProxyIsTheOneTheProgramsRequestsGoThrough()
		{
			ServiceProvider provider = PrideZa.Common.Proxy.ProxyServiceCollectionExtensions.AddProxy(new ServiceCollection()).BuildServiceProvider();
			var settings = provider.GetRequiredService<PrideZa.Common.Proxy.IIdeaProxyConfigurationStorage>();
			var target = new Uri("https://version.vendor.example/api");
			try
			{
				settings.SaveProxyConfiguration(o => { o.UseProxy = true; o.ProxyUrl = "http://proxy.test"; o.ProxyPort = 3128; o.ProxyUsername = "engineer"; o.ProxyPassword = "s3cret"; });
				IWebProxy proxy = provider.GetRequiredService<PrideZa.Common.Proxy.ProxyHttpClientHandler>().Proxy;
				Assert.Equal(new Uri("http://proxy.test:3128/"), proxy.GetProxy(target));
				Assert.False(proxy.IsBypassed(target));
				Assert.Equal("engineer", proxy.Credentials.GetCredential(target, "Basic").UserName);
			}
			finally
			{
				settings.SaveProxyConfiguration(o => o.UseProxy = false);
			}

			Assert.True(provider.GetRequiredService<PrideZa.Common.Proxy.ProxyHttpClientHandler>().Proxy.IsBypassed(target));
		}

		// The program's handler reads the proxy settings again on each request: one made while the
		// saved proxy was on goes direct on its next request once the proxy is switched off.
		[Fact]
		public void HandlerGoesDirectOnceTheSavedProxyIsSwitchedOff()
		{
			ServiceProvider provider = PrideZa.Common.Proxy.ProxyServiceCollectionExtensions.AddProxy(new ServiceCollection()).BuildServiceProvider();
			var settings = provider.GetRequiredService<PrideZa.Common.Proxy.IIdeaProxyConfigurationStorage>();
			var target = new Uri("http://127.0.0.1:1/");
			PrideZa.Common.Proxy.ProxyHttpClientHandler handler;
			try
			{
				settings.SaveProxyConfiguration(o => { o.UseProxy = true; o.ProxyUrl = "http://proxy.test"; o.ProxyPort = 3128; });
				handler = provider.GetRequiredService<PrideZa.Common.Proxy.ProxyHttpClientHandler>();
				Assert.False(handler.Proxy.IsBypassed(target));
			}
			finally
			{
				settings.SaveProxyConfiguration(o => o.UseProxy = false);
			}

			// Nothing listens there: the request fails, after the handler has read the settings.
			Assert.ThrowsAny<Exception>(() => new HttpClient(handler).GetAsync(target).Result);
			Assert.True(handler.Proxy.IsBypassed(target));
		}

		// An HTTP client built as the version check builds it logs each request and its response,
		// with the request's values in the message, and logs a failed request before it rethrows.
		[Fact]
		public void HttpClientOfTheVersionCheckLogsItsRequests()
		{
			string path = Path.Combine(Path.GetTempPath(), "diagnostics-test-" + Guid.NewGuid().ToString("N") + ".log");
			IServiceCollection services = new ServiceCollection();
			services.AddHttpClient("version", c => c.BaseAddress = new Uri("http://version.test/"))
				.AddCorrelationIdEnricher()
				.AddRequestLogger("wsbase.version.httprequest")
				.ConfigurePrimaryHttpMessageHandler(() => new StubServer());
			services.AddCommonServices();

			using (IdeaDiagnostics.Init(path))
			using (ServiceProvider provider = services.BuildServiceProvider())
			{
				HttpClient client = provider.GetRequiredService<IHttpClientFactory>().CreateClient("version");
				Assert.Equal(HttpStatusCode.OK, client.GetAsync("api/latest").Result.StatusCode);
				var failure = Assert.Throws<AggregateException>(() => client.GetAsync("api/down").Result);
				Assert.IsType<HttpRequestException>(failure.InnerException);
			}

			string log = ReadLog(path);
			Assert.Contains("DEBUG wsbase.version.httprequest#", log);
			Assert.Contains(": Sending HTTP request GET 'http://version.test/api/latest' with id 'Root=1-", log);
			Assert.Contains(": Received HTTP response 200 (OK) for HTTP request GET 'http://version.test/api/latest' with id '", log);
			Assert.Contains(": Processing of the HTTP request GET 'http://version.test/api/down' with id '", log);
			Assert.Contains("failed with error 'no route to host' (HttpRequestException)", log);
			File.Delete(path);
		}

		private sealed class Held
		{
			public int Size { get; set; } = 3;

			public string Name { get; set; }
		}

		// The member store's difference tool logs a failed comparison (the objects' types differ)
		// through its own logger's Error call, with the exception, and gives no differences.
		[Fact]
		public void FailedObjectDifferenceIsLoggedAsError()
		{
			string path = Path.Combine(Path.GetTempPath(), "diagnostics-test-" + Guid.NewGuid().ToString("N") + ".log");
			PrideZa.SMemberStore.Tools.ObjectDiff diff;
			using (IdeaDiagnostics.Init(path))
			{
				diff = PrideZa.SMemberStore.Tools.ObjectDiffTools.GetDifferences<object>(new Held(), "other");
			}

			Assert.Empty(diff.Differencies);
			string log = ReadLog(path);
			Assert.Contains("ERROR ObjectDiffTools: Error in getting differences." + Environment.NewLine + "System.Reflection.", log);
			File.Delete(path);
		}

		// The store's difference tool records a property that had no value and now has one.
		[Fact]
		public void ObjectDifferenceRecordsAPropertyThatGetsAValue()
		{
			PrideZa.Tools.ObjectDiff diff = PrideZa.Tools.ObjectDiffTools.GetDifferences(new Held(), new Held { Name = "IPE200" });

			Assert.Equal("Name", Assert.Single(diff.Differencies).PropertyName);
		}

		private sealed class StoredStatus : PrideZa.License.Auth.IAuthenticationStorage
		{
			public PrideZa.License.Auth.AuthenticatedUserStatus Status { get; set; }

			public PrideZa.License.Auth.AuthenticatedUserStatus LoadAuthenticatedUserStatus() => Status;

			public void SaveAuthenticatedUserStatus(PrideZa.License.Auth.AuthenticatedUserStatus authenticatedUserStatus) => Status = authenticatedUserStatus;

			public PrideZa.Common.Tools.WindowsCredentialManagerUserCredentials LoadStoredUserCredentials() => null;

			public void SaveStoredUserCredentials(PrideZa.Common.Tools.WindowsCredentialManagerUserCredentials storedUserCredentials)
			{
			}
		}

		// The licence's access token provider hands out the access token it finds in the storage,
		// and writes its first-commit LogEvent lines: a debug line when it is created, trace lines
		// as it reads the storage.
		[Fact]
		public void AccessTokenProviderLogsItsStepsAtTheirLevels()
		{
			string path = Path.Combine(Path.GetTempPath(), "diagnostics-test-" + Guid.NewGuid().ToString("N") + ".log");
			var stored = new PrideZa.License.Auth.AccessToken("eyJhbGciOiJub25lIiwidHlwIjoiSldUIn0.eyJzdWIiOiIxIn0.");
			var storage = new StoredStatus { Status = new PrideZa.License.Auth.AuthenticatedUserStatus { AccessToken = stored } };
			using (IdeaDiagnostics.Init(path))
			{
				var provider = new Licensing.AccessTokenProvider(null, null, storage, null, null, null, null);
				Assert.Same(stored, provider.GetAccessTokenAsync(CancellationToken.None).Result);
			}

			string log = ReadLog(path);
			Assert.Contains("DEBUG Licensing.AccessTokenProvider: AccessTokenProvider() : instance created.", log);
			Assert.Contains("TRACE Licensing.AccessTokenProvider: A.B.C() : Refresh token found in authTokenStorage.", log);
			Assert.Contains("TRACE Licensing.AccessTokenProvider: A.B.C() : accessToken is available.", log);
			File.Delete(path);
		}
	}
}
