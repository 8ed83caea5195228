using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.License.Auth;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
	public static class ISeatStatusProviderExtension
	{
		public static ISeatStatus GetSeatStatus(this ISeatStatusProvider seatStatusProvider, EmbeddedOperationMode signInMode)
		{
			// Task.Run moves the await off the caller's synchronization context, so blocking on
			// Result cannot deadlock a UI thread; failures surface wrapped in AggregateException.
			return Task.Run<ISeatStatus>(async () => await seatStatusProvider.GetSeatStatusAsync(signInMode, CancellationToken.None)).Result;
		}

		public static void EnsureSeatReserved(this ISeatStatusProvider seatStatusProvider, FeatureId[] checkedFeatures)
		{
			Task task = Task.Run(async () => await seatStatusProvider.EnsureSeatReservedAsync(checkedFeatures, CancellationToken.None));
			task.Wait();
		}

		/// <summary>
		/// Reserves the seat with no specific features, as <c>EnsureSeatReserved(null)</c> does.
		/// </summary>
		public static void EnsureSeatReserved(this ISeatStatusProvider seatStatusProvider)
		{
			EnsureSeatReserved(seatStatusProvider, null);
		}

		/// <summary>
		/// The status of the seat held, as the embedded connection service reads it: no seat is
		/// reserved for it; the message tells why none is held.
		/// </summary>
		public static SeatProviderStatus GetStatus(this ISeatStatusProvider seatStatusProvider)
		{
			try
			{
				ISeatStatus seatStatus = GetSeatStatus(seatStatusProvider, EmbeddedOperationMode.EmbeddedMode);
				return new SeatProviderStatus(seatStatus, seatStatus == null ? "Seat was not reserved." : null);
			}
			catch (Exception ex)
			{
				return new SeatProviderStatus(null, ex.GetInnermostException().Message);
			}
		}

		public static string GetSeatReservationErrorMessage(this ISeatStatusProvider seatStatusProvider)
		{
			try
			{
				// Null means no specific features; any exception becomes the returned message,
				// null means a seat is held.
				EnsureSeatReserved(seatStatusProvider, null);
				return null;
			}
			catch (Exception ex)
			{
				return ex.GetInnermostException().Message;
			}
		}
	}
}
