using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>
	/// A plane region of the 3D space with openings; a model item, as the handlers store it.
	/// </summary>
	public class Region3D : CI.DataModel.ElementBase, IRegion3D
	{
		private readonly List<IPolyLine3D> openings = new List<IPolyLine3D>();

		/// <summary>
		/// A region with an empty outline, which its maker fills segment by segment.
		/// </summary>
		public Region3D()
		{
			Outline = new PolyLine3D();
		}

		public Region3D(IPolyLine3D outline)
		{
			Outline = outline;
		}

		public Region3D(IPolyLine3D outline, IEnumerable<IPolyLine3D> openings)
		{
			Outline = outline;
			this.openings.AddRange(openings);
		}

		public Region3D(IRegion3D source)
			: this(GeomOperation.Clone(source.Outline), System.Linq.Enumerable.Select(source.Openings, GeomOperation.Clone))
		{
		}

		public IPolyLine3D Outline { get; set; }

		public IList<IPolyLine3D> Openings => openings;

		public void AddOpening(IPolyLine3D opening)
		{
			openings.Add(opening);
		}
	}
}
