/*
 * Keeps at most one license seat reservation in static state, using a service built once by the
 * static constructor. ReserveSeat blocks until a five-minute reservation finishes, and a
 * LicenseException is shown in a dialog and leaves the held value unchanged. ReserveSeatIfInvalid
 * reserves only when nothing is held, and ReleaseSeat hands the seat back and clears it.
 */
using System;
using System.Runtime;
using System.Threading.Tasks;
using PrideZa.License.Exceptions;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.ViewModels.Dialogs;

namespace PrideZa
{
    public static class SeatController
    {
        private static ISeatReservation reservedSeat;
        private static readonly ISeatReservationService seatReservationService;

        static SeatController()
        {
            seatReservationService = LicenseObjectFactory.CreateInstance<ISeatReservationService>();
        }

        public static void ReserveSeat()
        {
            // Other exceptions surface from Wait wrapped in an AggregateException.
            Task.Run(async () =>
            {
                try
                {
                    reservedSeat = await seatReservationService.ReserveSeat(TimeSpan.FromMinutes(5));
                }
                catch (LicenseException ex)
                {
                    DialogHelpers.LicenseErrorDialog(ex);
                }
            }).Wait();
        }

        public static void ReserveSeatIfInvalid()
        {
            // Only a null reference counts as invalid, and a held reservation is not checked for
            // expiry.
            if (reservedSeat == null)
            {
                ReserveSeat();
            }
        }

        public static void ReleaseSeat()
        {
            if (reservedSeat != null)
            {
                seatReservationService.ReleaseSeat(reservedSeat);
                reservedSeat = null;
            }
        }
    }
}
