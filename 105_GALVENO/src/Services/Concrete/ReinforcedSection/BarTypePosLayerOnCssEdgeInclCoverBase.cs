using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Bars spread evenly along one edge of a component's outline, at the edge cover inside the
	/// edge and at the left and right covers from its begin and end; each cover is to the bars'
	/// surface. The layer on the section's edge and the one on the component's own (pure) outline
	/// lay their bars alike.
	/// </summary>
	public abstract class BarTypePosLayerOnCssEdgeInclCoverBase : IBarTypePos
	{
		protected BarTypePosLayerOnCssEdgeInclCoverBase(int idComponent, int indexEdge, double edgeCover, double leftCover, double rightCover, bool hookBegin, bool hookEnd)
		{
			this.IdComponent = idComponent;
			this.IndexEdge = indexEdge;
			this.EdgeCover = edgeCover;
			this.LeftCover = leftCover;
			this.RightCover = rightCover;
			this.HookBegin = hookBegin;
			this.HookEnd = hookEnd;
		}

		public int IdComponent { get; set; }

		/// <summary>Gets or sets the index of the edge (0-based) in the component's outline.</summary>
		public int IndexEdge { get; set; }

		public double EdgeCover { get; set; }

		public double LeftCover { get; set; }

		public double RightCover { get; set; }

		public bool HookBegin { get; set; }

		public bool HookEnd { get; set; }

		/// <summary>Gets or sets the section whose component the edge belongs to (set by the bars' group).</summary>
		public IReinforcedSection Section { get; set; }

		/// <summary>Gets or sets the diameter of the layer's bars (set by the bars' group).</summary>
		public double BarDiameter { get; set; }

		/// <inheritdoc/>
		public IList<Point> GetBarPositions(int count)
		{
			double r = this.BarDiameter / 2.0;
			return LayOnEdge(this.Section, this.IdComponent, this.IndexEdge, this.EdgeCover + r, this.LeftCover + r, this.RightCover + r, count);
		}

		/// <summary>
		/// The centres of bars spread evenly along an edge (straight or arced) of a component's
		/// outline: at the given distance inside the edge, from the given distance past its begin to
		/// the given distance before its end.
		/// </summary>
		internal static IList<Point> LayOnEdge(IReinforcedSection section, int idComponent, int indexEdge, double inside, double fromBegin, double fromEnd, int count)
		{
			var component = section?.CrossSection?.Components.FirstOrDefault(c => c.Id == idComponent);
			var outline = component?.Geometry?.Outline;
			if (outline == null || indexEdge < 0 || indexEdge >= outline.Segments.Count)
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

			var edge = outline.Segments[indexEdge];
			Point begin = vertices[indexEdge];
			double length = edge.GetLength(ref begin);
			var points = new List<Point>(count);
			for (int i = 0; i < count; i++)
			{
				double t = count == 1 ? 0.5 : (double)i / (count - 1);
				double relative = length > 0 ? (fromBegin + (length - fromBegin - fromEnd) * t) / length : t;
				Point onEdge = edge.GetPointOnSegment(ref begin, relative);
				Vector along = edge.GetTangentOnSegment(ref begin, relative);
				// Inside is on the left of a counter-clockwise outline, on the right of a clockwise one.
				var inward = area >= 0 ? new Vector(-along.Y, along.X) : new Vector(along.Y, -along.X);
				points.Add(onEdge + inward * inside);
			}

			return points;
		}
	}
}
