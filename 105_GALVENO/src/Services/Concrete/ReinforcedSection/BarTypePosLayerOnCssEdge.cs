using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Bars spread evenly along one edge of a component's outline, at the layer's cover inside the
	/// edge; where an end is hooked to its neighbour edge the end bar keeps the same cover from it.
	/// </summary>
	public class BarTypePosLayerOnCssEdge : IBarTypePos
	{
		public BarTypePosLayerOnCssEdge(int idComponent, int indexEdge, bool hookBegin, bool hookEnd)
		{
			this.IdComponent = idComponent;
			this.IndexEdge = indexEdge;
			this.HookBegin = hookBegin;
			this.HookEnd = hookEnd;
		}

		public int IdComponent { get; set; }

		/// <summary>Gets or sets the index of the edge (0-based) in the component's outline.</summary>
		public int IndexEdge { get; set; }

		public bool HookBegin { get; set; }

		public bool HookEnd { get; set; }

		public LayerEdgeCover LayerEdgeCover { get; } = new LayerEdgeCover();

		/// <summary>Gets or sets the section whose component the edge belongs to (set by the bars' group).</summary>
		public IReinforcedSection Section { get; set; }

		/// <summary>Gets or sets the diameter of the layer's bars (set by the bars' group).</summary>
		public double BarDiameter { get; set; }

		/// <inheritdoc/>
		public IList<Point> GetBarPositions(int count)
		{
			var component = this.Section?.CrossSection?.Components.FirstOrDefault(c => c.Id == this.IdComponent);
			var outline = component?.Geometry?.Outline;
			var points = new List<Point>(count);
			if (outline == null || this.IndexEdge < 0 || this.IndexEdge >= outline.Segments.Count)
			{
				return Enumerable.Repeat(default(Point), count).ToList();
			}

			var vertices = new List<Point> { outline.StartPoint };
			vertices.AddRange(outline.Segments.Select(s => s.EndPoint));
			double area = 0;
			for (int i = 0; i + 1 < vertices.Count; i++)
			{
				area += vertices[i].X * vertices[i + 1].Y - vertices[i + 1].X * vertices[i].Y;
			}

			Point begin = vertices[this.IndexEdge], end = vertices[this.IndexEdge + 1];
			Vector along = end - begin;
			along.Normalize();
			// Inside is on the left of a counter-clockwise outline, on the right of a clockwise one.
			var inward = area >= 0 ? new Vector(-along.Y, along.X) : new Vector(along.Y, -along.X);
			double offset = this.LayerEdgeCover.AxisDistance(this.BarDiameter);
			begin += inward * offset + (this.HookBegin ? along * offset : new Vector());
			end += inward * offset - (this.HookEnd ? along * offset : new Vector());
			for (int i = 0; i < count; i++)
			{
				double t = count == 1 ? 0.5 : (double)i / (count - 1);
				points.Add(begin + (end - begin) * t);
			}

			return points;
		}
	}
}
