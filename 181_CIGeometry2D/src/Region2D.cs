using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
	/// <summary>
	/// A 2D region with openings; its openings are an observable list, so that an editor showing
	/// them hears when one is added or removed.
	/// </summary>
	public class Region2D : IRegion2D
	{
		public Region2D()
		{
		}

		public Region2D(IPolyLine2D outline)
		{
			Outline = outline;
		}

		public Region2D(IPolyLine2D outline, IEnumerable<IPolyLine2D> openings)
		{
			Outline = outline;
			Openings = new ObservableList<IPolyLine2D>(openings);
		}

		public IPolyLine2D Outline { get; set; }

		public IList<IPolyLine2D> Openings { get; set; } = new ObservableList<IPolyLine2D>();

		public void AddOpening(IPolyLine2D opening)
		{
			Openings.Add(opening);
		}

		/// <summary>
		/// A copy of the region of its own kind and dimensions (a shape's editor works on it), with
		/// copies of the outline and the openings.
		/// </summary>
		public IRegion2D Clone()
		{
			var copy = (Region2D)MemberwiseClone();
			copy.Outline = Outline?.Clone();
			copy.Openings = new ObservableList<IPolyLine2D>(Openings.Select(o => o.Clone()));
			return copy;
		}
	}
}
