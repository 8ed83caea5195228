namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: a segment's start point.</summary>
	internal static class Holder144
	{
		internal static CI.Geometry3D.IPoint3D Invoke(CI.Geometry3D.ISegment3D segment)
		{
			return segment.StartPoint;
		}
	}
}
