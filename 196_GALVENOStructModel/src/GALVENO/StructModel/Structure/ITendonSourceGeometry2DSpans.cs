using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A tendon's source geometry given as spans in the beam's XY and XZ projections.</summary>
	public interface ITendonSourceGeometry2DSpans : ITendonSourceGeometry2DProjection
	{
		/// <summary>Gets the spans in the XY projection, in their order along the beam.</summary>
		IList<ITendonSourceGeometrySpan> SpansXY { get; }

		/// <summary>Gets the spans in the XZ projection, in their order along the beam.</summary>
		IList<ITendonSourceGeometrySpan> SpansXZ { get; }
	}
}
