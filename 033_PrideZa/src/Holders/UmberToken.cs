using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Holders
{
	/// <summary>
	/// Sets the cutting planes of a connected beam. A holder of the Tekla link's beam data (BeamConnectionData).
	/// </summary>
	internal static class UmberToken
	{
		internal static void SetFittings(BeamConnectionData data, List<GeometricPlane> fittings)
		{
			data.Fittings = fittings;
		}
	}
}
