using System.Collections.Generic;
using PrideZa.License.Seat;

namespace Licensing
{
	/// <summary>
	/// Reads the seat token's ReservedFeatures: the reserved features.
	/// </summary>
	internal static class Holder017
	{
		internal static List<FeatureId> Get(SeatToken token)
		{
			return token.ReservedFeatures;
		}
	}
}
