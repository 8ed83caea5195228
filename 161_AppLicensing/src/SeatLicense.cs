/*
 * Holds a seat license's flags, user and host names, identifiers, product details and requested
 * features as a plain settings object that implements ISeatSettings, with each property reading
 * and writing its own backing field and no validation or cross-checks between values.
 */
using PrideZa.License.Seat;
using System.Collections.ObjectModel;

namespace App.Licensing {
    /// <summary>
    /// Holds the settings of a seat license.
    /// </summary>
    public sealed class SeatLicense : ISeatSettings {
        /// <summary>
        /// Nothing here is initialized, so every flag starts false and every string starts null
        /// until a caller sets it.
        /// </summary>
        private bool isLicensed;
        private bool isTrial;
        private bool isHidden;
        private bool isReadOnly;
        private string userName;
        private string hostName;
        private bool isOffline;
        private string seatId;
        private string licenseKey;
        private string productName;
        private string edition;
        /// <summary>
        /// This stays null after construction, so callers must assign a collection before adding
        /// any features.
        /// </summary>
        private ObservableCollection<global::PrideZa.License.Seat.IRequestedFeature> requestedFeatures;

        public SeatLicense() { }

        /// <summary>
        /// Flags are stored independently, so IsLicensed and IsTrial can both be true at once.
        /// </summary>
        public bool IsLicensed {
            get { return isLicensed; }
            set { isLicensed = value; }
        }
        public bool IsTrial {
            get { return isTrial; }
            set { isTrial = value; }
        }
        public bool IsHidden {
            get { return isHidden; }
            set { isHidden = value; }
        }
        public bool IsReadOnly {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }
        public string UserName {
            get { return userName; }
            set { userName = value; }
        }
        public string HostName {
            get { return hostName; }
            set { hostName = value; }
        }
        public bool IsOffline {
            get { return isOffline; }
            set { isOffline = value; }
        }
        public string SeatId {
            get { return seatId; }
            set { seatId = value; }
        }
        public string LicenseKey {
            get { return licenseKey; }
            set { licenseKey = value; }
        }
        public string ProductName {
            get { return productName; }
            set { productName = value; }
        }
        public string Edition {
            get { return edition; }
            set { edition = value; }
        }

        /// <summary>
        /// This is an explicit interface implementation, so it can only be reached through an
        /// ISeatSettings reference, and the setter stores the given collection reference in place
        /// of the current one.
        /// </summary>
        ObservableCollection<IRequestedFeature> ISeatSettings.RequestedFeatures {
            get { return requestedFeatures; }
            set { requestedFeatures = value; }
        }
    }
}
