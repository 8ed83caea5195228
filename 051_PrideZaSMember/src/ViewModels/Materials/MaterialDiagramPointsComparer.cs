/*
 * Orders diagram points by ascending Eps.
 */
using System.Collections.Generic;

namespace PrideZa.SMember.ViewModels.Materials
{
	/// <summary>
	/// Comparer for sorting points
	/// </summary>
	public class MaterialDiagramPointsComparer: IComparer<MaterialDiagramPoint>
	{
		public int Compare(MaterialDiagramPoint pt1, MaterialDiagramPoint pt2)
		{
			// Negating pt2-to-pt1 equals pt1.CompareTo(pt2), so equal Eps compare as zero.
			return -pt2.Eps.CompareTo(pt1.Eps);
		}
	}
}
