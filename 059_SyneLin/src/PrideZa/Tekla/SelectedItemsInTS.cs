using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace PrideZa.Tekla
{
	/// <summary>
	/// One joint picked in Tekla Structures: the connection point, the connected beams, the other
	/// parts of the connection and the design code, with the id under which the link stores it and
	/// whether the recommended welds come with it into the open model.
	/// </summary>
	public class SelectedItemsInTS
	{
		public int Id { get; set; }

		public int DesignCode { get; set; }

		public Point ConnectionPoint { get; set; }

		public IList<Beam> SelectedBeams { get; set; } = new List<Beam>();

		public IList<Part> ConnectionParts { get; set; } = new List<Part>();

		public bool ImportRecommendedWelds { get; set; }
	}
}
