using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A tendon's source geometry given as spans in the beam's XY and XZ projections; the tendon's
	/// path in each projection is its spans' curves one after the other.
	/// </summary>
	[Serializable]
	public class TendonSourceGeometry2DSpans : ElementBase, ITendonSourceGeometry2DSpans
	{
		/// <inheritdoc/>
		public IList<ITendonSourceGeometrySpan> SpansXY { get; } = new List<ITendonSourceGeometrySpan>();

		/// <inheritdoc/>
		public IList<ITendonSourceGeometrySpan> SpansXZ { get; } = new List<ITendonSourceGeometrySpan>();

		/// <inheritdoc/>
		public Projection2D PrimaryGeometry { get; set; }

		/// <summary>Gets the path of the tendon in the XY projection: the curves of its XY spans.</summary>
		public IPolyLine2D CurveXY => Join(this.SpansXY);

		/// <summary>Gets the path of the tendon in the XZ projection: the curves of its XZ spans.</summary>
		public IPolyLine2D CurveXZ => Join(this.SpansXZ);

		/// <inheritdoc/>
		public int LockedXY { get; set; }

		/// <inheritdoc/>
		public int LockedXZ { get; set; }

		/// <summary>
		/// Copies the spans (with points of their own, the spans that meet sharing their point
		/// as here), the primary projection and the locks onto another span source geometry, laid
		/// along the given reference geometry.
		/// </summary>
		public void CopyTo(ITendonSourceGeometry target, ITendonReferenceGeometry referenceGeometry)
		{
			if (!(target is ITendonSourceGeometry2DSpans spans) || ReferenceEquals(target, this))
			{
				return;
			}

			spans.PrimaryGeometry = this.PrimaryGeometry;
			target.LockedXY = this.LockedXY;
			target.LockedXZ = this.LockedXZ;
			var points = new Dictionary<ITendonSourceGeometrySpanPointBase, ITendonSourceGeometrySpanPointBase>();
			Copy(this.SpansXY, spans.SpansXY, referenceGeometry, points);
			Copy(this.SpansXZ, spans.SpansXZ, referenceGeometry, points);
		}

		private static void Copy(IList<ITendonSourceGeometrySpan> source, IList<ITendonSourceGeometrySpan> target, ITendonReferenceGeometry referenceGeometry, IDictionary<ITendonSourceGeometrySpanPointBase, ITendonSourceGeometrySpanPointBase> points)
		{
			target.Clear();
			foreach (ITendonSourceGeometrySpan span in source)
			{
				var copy = new TendonSourceGeometrySpan(span.SpanType)
				{
					Projection = span.Projection,
					StartPoint = CopyPoint(span.StartPoint, points),
					EndPoint = CopyPoint(span.EndPoint, points),
					MidPoint = CopyPoint((span as TendonSourceGeometrySpan)?.MidPoint, points),
					TopLine = span.TopLine?.Clone(),
					BottomLine = span.BottomLine?.Clone(),
					ReferenceGeometry = referenceGeometry,
				};
				target.Add(copy);
			}
		}

		private static ITendonSourceGeometrySpanPointBase CopyPoint(ITendonSourceGeometrySpanPointBase point, IDictionary<ITendonSourceGeometrySpanPointBase, ITendonSourceGeometrySpanPointBase> points)
		{
			if (point == null)
			{
				return null;
			}

			if (!points.TryGetValue(point, out ITendonSourceGeometrySpanPointBase copy))
			{
				copy = (ITendonSourceGeometrySpanPointBase)((ElementBase)point).GetShallowCopy();
				points.Add(point, copy);
			}

			return copy;
		}

		private static IPolyLine2D Join(IEnumerable<ITendonSourceGeometrySpan> spans)
		{
			var curve = new PolyLine2D();
			bool started = false;
			foreach (IPolyLine2D part in spans.Select(s => s.Curve).Where(c => c != null))
			{
				if (!started)
				{
					curve.StartPoint = part.StartPoint;
					started = true;
				}

				foreach (ISegment2D segment in part.Segments)
				{
					curve.Segments.Add(segment);
				}
			}

			return curve;
		}
	}
}
