using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>
	/// A plane region of the 3D space: its closed outline and the closed outlines of its openings.
	/// </summary>
	public interface IRegion3D
	{
		IPolyLine3D Outline { get; set; }

		IList<IPolyLine3D> Openings { get; }
	}
}
