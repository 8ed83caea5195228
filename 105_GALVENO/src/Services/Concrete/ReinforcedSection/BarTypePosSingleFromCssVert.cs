using System.Collections.Generic;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One bar given from a vertex of a component's outline (IdOpening below 1) or of one of its
	/// openings (its number, from 1): Y and Z are the bar's offset from that vertex.
	/// </summary>
	public class BarTypePosSingleFromCssVert : IBarTypePos
	{
		public int IdComponent { get; set; }

		public int IdOpening { get; set; }

		public int IndexVertex { get; set; }

		/// <summary>Gets or sets the offset from the vertex.</summary>
		public double Y { get; set; }

		public double Z { get; set; }

		/// <summary>Gets or sets the section whose vertex the bar is tied to (set by the bars' group).</summary>
		public IReinforcedSection Section { get; set; }

		/// <inheritdoc/>
		public IList<Point> GetBarPositions(int count)
		{
			var vertex = new ReinfSectPointCssVert(this.IdComponent, this.IdOpening, this.IndexVertex, new Point(this.Y, this.Z)) { Section = this.Section };
			return new BarTypePosSingleYZ(vertex.OutPoint.X, vertex.OutPoint.Y).GetBarPositions(count);
		}
	}
}
