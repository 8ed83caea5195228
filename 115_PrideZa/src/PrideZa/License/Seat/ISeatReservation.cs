using System;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// Context class for one reservation.
    /// It should be able to live on one thread on one place (e.g. constructor will fail when called on different thread than the object is created).
    /// It has methods for refreshing the seat and retrying the reservation.
    /// The seat lifetime should be tight to the already created models, so the seat token is saved and kept alive until PPWebApp is starting to shut down.
    /// </summary>
    public interface ISeatReservation: IDisposable
    {
        /// <summary>
        /// Seat status which carries the information in seat storage.
        /// DO NOT MODIFY !!! This information. If there is a change needed, please use extension method to clone it.
        /// </summary>
        ISeatStatus SeatStatus { get; }
    }
}
