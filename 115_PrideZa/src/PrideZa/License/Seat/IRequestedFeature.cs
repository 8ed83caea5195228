using System.ComponentModel;

namespace PrideZa.License.Seat
{
	/// <summary>
	/// Defines feature requested by UI <see cref="IRequestedFeaturesConfigurator"/>
	/// </summary>
	public interface IRequestedFeature : IFeature
    {
        /// <summary>
        /// Feature available on account and can be reserved
        /// </summary>
        bool Available { get; }

        /// <summary>
        /// User wants to use the feature
        /// </summary>
        bool Requested { get; set; }

		/// <summary>
		/// Raised when Requested changes, so a bound UI can follow the user's selection of features
		/// it may reserve.
		/// </summary>
		event PropertyChangedEventHandler PropertyChanged;
	}
}
