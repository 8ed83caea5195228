using System.Collections.Generic;
using CI.Geometry3D;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// The blow-out areas of the anchors near the edges of the concrete block, per edge.
	/// </summary>
	public interface IBlowOutGeometryData
	{
		IDictionary<ISegment3D, BlowOutAnchorsData> BlowOutAnchorsData { get; set; }

		IList<int> ListOfBlowOutAnchorIDs { get; set; }
	}
}
