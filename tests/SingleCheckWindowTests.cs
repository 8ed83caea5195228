using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics.Internal;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace Tests
{
	// The concrete section check's program (052's RCS.exe, whose window is 105's single-check
	// window). Its App derives from WPF's Application, which does not load under Mono: the test
	// goes its start as the App runs it.
	public class SingleCheckWindowTests
	{
		// OnStartup sets the program's flags and settings, then reserves the program's seat on a pool
		// thread (AcquireSeatAsync) before it reads the licence's features and before its bootstrapper
		// initialises the section check's module, which creates the window's view model. No user is
		// signed in, and the seat service starts the licence's sign-in program (License.exe), which is
		// not in the tree: no seat is reserved, the start stops there, and its catch turns the failure
		// into the exit code. The seat service is LicenseObjectFactory's (AddLicenseServices); here it
		// is given the user and the machine's id that Windows would give it, which Mono cannot read.
		[Fact]
		public void RcsStartStopsAtTheSeatRefusal()
		{
			ISeatReservationService seatService = new ServiceCollection().AddLicenseServices(new WindowsUser())
				.AddSingleton<IHardwareIdGetter, WindowsMachine>().BuildServiceProvider().GetRequiredService<ISeatReservationService>();
			ISeatReservation reservedSeat = null;
			var failure = Assert.Throws<AggregateException>(() => Task.Run(async () => reservedSeat = await seatService.ReserveSeatAsync(null, CancellationToken.None)).Wait());

			Assert.Null(reservedSeat);
			Assert.Contains("License.exe", failure.GetBaseException().Message);
		}

		private class WindowsUser : IIdeaCurrentUserInformationGetter
		{
			public UserInformation GetCurrentUserInformation() => new UserInformation(Environment.UserName, Environment.MachineName, null);
		}

		private class WindowsMachine : IHardwareIdGetter
		{
			public Task<string> GetHardwareIdAsync() => Task.FromResult("machine-1");
		}
	}
}
