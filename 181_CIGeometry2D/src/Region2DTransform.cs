using System.Windows.Media;

namespace CI.Geometry2D
{
	/// <summary>
	/// Maps a region by a 2D affine matrix (rotation, translation, ...).
	/// </summary>
	public static class Region2DTransform
	{
		/// <summary>
		/// A copy of the region whose outline and openings have every point mapped by the matrix; the
		/// region given is left as it is. An arc keeps its kind, its middle point mapped with its ends.
		/// </summary>
		public static IRegion2D Transform(IRegion2D region, ref Matrix matrix)
		{
			IRegion2D result = region.Clone();
			Transform(result.Outline, ref matrix);
			foreach (IPolyLine2D opening in result.Openings)
			{
				Transform(opening, ref matrix);
			}
			return result;
		}

		private static void Transform(IPolyLine2D polyline, ref Matrix matrix)
		{
			PolyLine2DTransform.TransformInPlace(polyline, ref matrix);
		}
	}
}
