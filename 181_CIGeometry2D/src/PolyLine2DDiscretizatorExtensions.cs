using System.Collections.Generic;

namespace CI.Geometry2D
{
	/// <summary>
	/// <see cref="PolyLine2DDiscretizator.Discretize"/> in the form that 056's opening view models
	/// call it: the polygon comes out new.
	/// </summary>
	public static class PolyLine2DDiscretizatorExtensions
	{
		public static void Discretize(this PolyLine2DDiscretizator discretizator, IPolyLine2D polyline, out IPolygon2D polygon, IList<int> indices = null)
		{
			polygon = null;
			discretizator.Discretize(polyline, ref polygon, indices);
		}
	}
}
