namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the segments of a polyline.</summary>
	internal static class PolyLineSegments
	{
		internal static System.Collections.Generic.IList<CI.Geometry3D.ISegment3D> Invoke(CI.Geometry3D.IPolyLine3D polyLine)
		{
			return polyLine.Segments;
		}
	}
}
