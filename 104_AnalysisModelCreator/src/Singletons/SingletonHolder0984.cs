using System.Windows;
using CI.Geometry2D;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): adds a point to the diagram's polygon.</summary>
	internal static class SingletonHolder0984
	{
		internal static void Invoke(IPolygon2D polygon, Point point)
		{
			polygon.AddPoint(point);
		}
	}
}
