using System.Collections.CI.Common;
using System.Collections.Generic;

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

		public IRegion2D Clone()
		{
			var openings = new List<IPolyLine2D>();
			foreach (IPolyLine2D opening in Openings)
			{
				openings.Add(opening.Clone());
			}

			return new Region2D(Outline?.Clone(), openings);
		}
	}
}
