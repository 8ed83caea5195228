/*
 * Declares read-write properties describing one seat's license state, user, host, key and
 * requested features, with no behavior of its own.
 */
using System.Collections.ObjectModel;
using PrideZa.License.Seat;

namespace App.Licensing
{
    public interface ISeatSettings
    {
        bool IsLicensed { get; set; }

        bool IsTrial { get; set; }

        bool IsHidden { get; set; }

        bool IsReadOnly { get; set; }

        string UserName { get; set; }

        string HostName { get; set; }

        bool IsOffline { get; set; }

        string SeatId { get; set; }

        string LicenseKey { get; set; }

        string ProductName { get; set; }

        string Edition { get; set; }

        /// <summary>
        /// Assigning a new collection leaves any CollectionChanged handlers attached to the old
        /// instance, so they stop seeing changes.
        /// </summary>
        ObservableCollection<IRequestedFeature> RequestedFeatures { get; set; }
    }
}
