using System;
using Microsoft.Extensions.DependencyInjection;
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

		private class TestUser : IIdeaCurrentUserInformationGetter
		{
			public UserInformation GetCurrentUserInformation() => new UserInformation(Environment.UserName, Environment.MachineName, null);
		}
	}
}
