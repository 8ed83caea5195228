using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using PrideZa.Common.Tools;
using PrideZa.Diagnostics.Internal;
using PrideZa.License.Tools;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using Xunit;

namespace Tests
{
	public class LicenceTests
	{
		// The starts that check the seat through LicenseObjectFactory's ISeatStatusProvider
		// (SettingsInitializer, TendonDesigner, the steel check window, the Advance Steel and
		// connection links): with no seat reserved the check gives the refusal's message, and the
		// embedded checks (DRD, connection analysis) get no seat status. The factory's container
		// is AddLicenseServices; here it is given the user that Windows would give it.
		[Fact]
		public void SeatStatusCheckRefuses()
		{
			ISeatStatusProvider seatStatusProvider = new ServiceCollection().AddLicenseServices(new TestUser()).BuildServiceProvider().GetRequiredService<ISeatStatusProvider>();

			Assert.Equal("Seat was not reserved.", seatStatusProvider.GetSeatReservationErrorMessage());
			Assert.Equal("Seat was not reserved.", seatStatusProvider.GetStatus().Message);
			Assert.Null(seatStatusProvider.GetSeatStatus(EmbeddedOperationMode.EmbeddedMode));
		}

		// A start that finds a seat token kept from an earlier run (the seat storage's v2 entry)
		// checks its signature before it uses it. The server's key is not in the tree, so a token
		// signed with another key, and an unsigned one, are refused and dropped from the store,
		// although the signed-in user, the machine and the times all match. Neither gives a seat
		// status or a licence flag (the trial's 874). The program reads the machine's id through
		// WMI, which Mono lacks, so the test's machine gives the id in place of that lookup.
		[Fact]
		public void StoredSeatTokenNotSignedByTheServerIsRefused()
		{
			ServiceProvider services = new ServiceCollection().AddLicenseServices(new TestUser())
				.AddSingleton<IHardwareIdGetter, TestMachine>().BuildServiceProvider();
			IAuthenticationStorage authenticationStorage = services.GetRequiredService<IAuthenticationStorage>();
			ISeatStorage seatStorage = services.GetRequiredService<ISeatStorage>();
			string hardwareId = services.GetRequiredService<IHardwareIdGetter>().GetHardwareIdAsync().Result;

			var handler = new JwtSecurityTokenHandler();
			var claims = new ClaimsIdentity(new[] { new Claim("sub", "account-1"), new Claim("jti", "seat-1"), new Claim("nonce", "1"), new Claim("hardwareId", hardwareId), new Claim("res", "Trial") });
			DateTime now = DateTime.UtcNow;
			var ownKey = new SigningCredentials(new RsaSecurityKey(new RSACryptoServiceProvider(2048)), SecurityAlgorithms.RsaSha256);
			string signedWithOwnKey = handler.CreateEncodedJwt(null, null, claims, now, now.AddHours(1), now, ownKey);
			string unsigned = handler.CreateEncodedJwt(null, null, claims, now, now.AddHours(1), now, null);

			authenticationStorage.SaveAuthenticatedUserStatus(new AuthenticatedUserStatus
			{
				UserInformation = new AuthenticatedUserInformation { Username = "engineer", UserAccountId = "account-1" },
				AccessToken = new AccessToken(unsigned),
			});
			try
			{
				foreach (string token in new[] { signedWithOwnKey, unsigned })
				{
					seatStorage.SaveSeatTokenV2(new SeatToken(token));

					Assert.Null(services.GetRequiredService<ISeatStatusProvider>().GetSeatStatus(EmbeddedOperationMode.StandaloneMode));
					Assert.Null(seatStorage.LoadSeatTokenV2());
				}
			}
			finally
			{
				seatStorage.SaveSeatTokenV2(null);
				authenticationStorage.SaveAuthenticatedUserStatus(null);
			}
			Assert.False(CI.Common.DE.Instance.Data.ContainsKey(874));
		}

		// The licence path keeps a user's sign-in in the credential store through the storage that
		// AddLicenseServices registers; saving no credentials deletes the entry.
		[Fact]
		public void SignInIsKeptInTheCredentialStoreUntilSavedAsNone()
		{
			IAuthenticationStorage storage = new ServiceCollection().AddLicenseServices(new TestUser()).BuildServiceProvider().GetRequiredService<IAuthenticationStorage>();

			storage.SaveStoredUserCredentials(new WindowsCredentialManagerUserCredentials { Username = "engineer", Password = "s3cret" });
			WindowsCredentialManagerUserCredentials loaded = storage.LoadStoredUserCredentials();
			storage.SaveStoredUserCredentials(null);

			Assert.Equal("engineer", loaded.Username);
			Assert.Equal("s3cret", loaded.Password);
			Assert.Null(storage.LoadStoredUserCredentials());
		}

		// 161's licence loader reads the licensing library's folder and file names from its text
		// table, which is not in the tree (each entry gives its key): the loader's Assembly.LoadFrom
		// finds no library file under those names, so no licence call goes through.
		[Fact]
		public void LicenceLoaderFindsNoLibraryWithoutItsTable()
		{
			Assert.Throws<System.IO.FileNotFoundException>(() => App.Licensing.AssemblyInvoker.InvokeNoArgs());
		}

		// The seat request names the product's major version as ProductVersionGetter gives it: V21
		// (the enum's other name, ProductMajorVersion21, is not what the request sends). The server
		// here refuses, as a licence server's stand-in does.
		[Fact]
		public async Task SeatRequestSendsTheProductVersionV21()
		{
			var server = new RefusingServer();
			var client = new Licensing.SeatApiClient(new System.Net.Http.HttpClient(server) { BaseAddress = new Uri("http://localhost/") });
			await Assert.ThrowsAnyAsync<Exception>(() => client.ReserveSeatAsync(new System.Collections.Generic.List<IFeature>(), new PrideZa.Common.ProductVersionGetter().ProductMajorVersion, "machine-1", System.Threading.CancellationToken.None));
			Assert.Contains("\"productVersion\":\"V21\"", server.Body);
		}

		// A licence request refused once as Unauthorized, without the Forbidden headers, is sent
		// again with the token that the identity server gives anew.
		[Fact]
		public async Task UnauthorizedRequestIsSentAgainWithTheNewToken()
		{
			var tokens = new TokenSource();
			var server = new UnauthorizedOnceServer();
			var client = new System.Net.Http.HttpClient(new Licensing.TokenRefreshHandler(tokens) { InnerHandler = server });
			var response = await client.PostAsync("http://localhost/", new System.Net.Http.StringContent("{}"));
			Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
			Assert.Equal(new[] { tokens.Old, tokens.New }, server.Tokens);
		}

		private class TokenSource : IAccessTokenProvider
		{
			public readonly string Old = Token("old"), New = Token("new");
			private string current;

			public TokenSource() => current = Old;

			private static string Token(string sub) => new JwtSecurityTokenHandler().CreateEncodedJwt(null, null, new ClaimsIdentity(new[] { new Claim("sub", sub) }), null, null, null, null);

			public Task<AccessToken> GetAccessTokenAsync(System.Threading.CancellationToken cancellationToken) => Task.FromResult(new AccessToken(current));

			public async Task<AccessToken> RegenerateAccessTokenAsync(System.Threading.CancellationToken cancellationToken)
			{
				await Task.Delay(200);
				current = New;
				return new AccessToken(current);
			}

			public Task ClearCachedAccessTokenAsync(System.Threading.CancellationToken cancellationToken) => Task.CompletedTask;
		}

		private class UnauthorizedOnceServer : System.Net.Http.HttpMessageHandler
		{
			public System.Collections.Generic.List<string> Tokens { get; } = new System.Collections.Generic.List<string>();

			protected override Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
			{
				Tokens.Add(request.Headers.Authorization.Parameter);
				return Task.FromResult(new System.Net.Http.HttpResponseMessage(Tokens.Count == 1 ? System.Net.HttpStatusCode.Unauthorized : System.Net.HttpStatusCode.OK) { RequestMessage = request });
			}
		}

		private class RefusingServer : System.Net.Http.HttpMessageHandler
		{
			public string Body { get; private set; }

			protected override async Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
			{
				Body = await request.Content.ReadAsStringAsync();
				return new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.Forbidden);
			}
		}

		private class TestUser : IIdeaCurrentUserInformationGetter
		{
			public UserInformation GetCurrentUserInformation() => new UserInformation(Environment.UserName, Environment.MachineName, null);
		}

		private class TestMachine : IHardwareIdGetter
		{
			public Task<string> GetHardwareIdAsync() => Task.FromResult("machine-1");
		}
	}
}
