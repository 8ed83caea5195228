using System.Collections.Generic;

namespace CI.Geometry2D
{
	/// <summary>
	/// A 2D region: the closed outline and the closed outlines of its openings.
	/// </summary>
	public interface IRegion2D
	{
		IPolyLine2D Outline { get; set; }

		IList<IPolyLine2D> Openings { get; set; }

		void AddOpening(IPolyLine2D opening);

		/// <summary>
		/// A copy of the region with copies of its outlines.
		/// </summary>
		IRegion2D Clone();
	}
}
