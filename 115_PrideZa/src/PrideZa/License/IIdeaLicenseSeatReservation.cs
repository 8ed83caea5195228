/*
 * Disposable seat reservation whose reserved features, keyed by FeatureId, are changed by passing
 * a requested list.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.License
{
	public interface IIdeaLicenseSeatReservation : IDisposable
	{
		Dictionary<FeatureId, IIdeaLicenseFeature> ReservedFeatures
		{
			get;
		}

		void ChangeReservedFeatures(List<FeatureId> requestedFeatures);
	}
}
