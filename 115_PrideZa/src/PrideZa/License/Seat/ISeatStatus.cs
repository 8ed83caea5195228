namespace PrideZa.License.Seat
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Immutable object of HW lock status
	/// </summary>
	public interface ISeatStatus
	{
		/// <summary>
		/// When the lock license becomes effective
		/// </summary>
		DateTime ValidFrom { get; }

		/// <summary>
		/// When the lock license expires
		/// </summary>
		DateTime ValidTo { get; }

		/// <summary>
		/// List of reserved features
		/// </summary>
		List<IFeature> ReservedFeatures { get; }
	}
}
