using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// A section line of the fatigue check: the lines, each with the id of the plate it lies on,
	/// along which the nominal stresses are integrated, the side of the plate and the names the
	/// results show.
	/// </summary>
	public class FatigueSectionLine
	{
		public FatigueSectionLine()
		{
		}

		/// <summary>A section line of one polyline on the plate with the id.</summary>
		public FatigueSectionLine(int plateId, IPolyLine3D line)
		{
			SectionLines.Add(new Tuple<int, IPolyLine3D>(plateId, line));
		}

		public IList<Tuple<int, IPolyLine3D>> SectionLines { get; } = new List<Tuple<int, IPolyLine3D>>();

		public bool PositiveSide { get; set; }

		public string StructuralName { get; set; }

		/// <summary>The id of the plate or connection area the results refer to.</summary>
		public int ReferencedUID { get; set; }
	}
}
