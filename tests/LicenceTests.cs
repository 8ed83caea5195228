using System.Reflection;
using System.Threading.Tasks;
using PrideZa.License.Exceptions;
using PrideZa.License.Seat;
using Xunit;

namespace Tests
{
	public class LicenceTests
	{
		// WsApp and ApplicationBase start by reserving a seat through 086's LicenseClient; no
		// licence server grants one, so the start is refused with the message that its error
		// handler shows before the program exits.
		[Fact]
		public async Task StartSeatReservationIsRefused()
		{
			MethodInfo reserveSeat = typeof(ISeatReservation).Assembly.GetType("SyneLin.WsBase.LicenseClient").GetMethod("ReserveSeat");

			var refusal = await Assert.ThrowsAsync<LicenseException>(() => (Task)reserveSeat.Invoke(null, null));

			Assert.Equal("Seat was not reserved.", refusal.Message);
		}
	}
}
