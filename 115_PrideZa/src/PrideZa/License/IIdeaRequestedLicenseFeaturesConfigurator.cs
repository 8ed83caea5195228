/*
 * Disposable map of requestable features keyed by FeatureId, finished by calling Commit.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.License
{
	public interface IIdeaRequestedLicenseFeaturesConfigurator : IDisposable
	{
		Dictionary<FeatureId, IIdeaRequestedLicenseFeature> Features
		{
			get;
		}

		void Commit();
	}
}
