using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.StructModel.Structure.Prestress.Tools
{
	/// <summary>Works out whether the members of a prestressed beam follow each other as one line, and its spans.</summary>
	public static class BeamDecomposer
	{
		private const double Tolerance = 1e-6;

		/// <summary>
		/// Tells whether <paramref name="members"/>, in their order, form one continuous beam: each member begins
		/// where the one before ends, or a link of <paramref name="links"/> joins the two ends.
		/// </summary>
		/// <param name="members">The members in the order along the beam.</param>
		/// <param name="decomposition">For each member, its direction along the beam: 1 where it joins the member before (the first one too), -1 where it does not.</param>
		/// <param name="links">Members (rigid links) that may bridge a gap between two members, or null.</param>
		/// <returns>False when there is no member or a member has no geometry.</returns>
		public static bool IsValidBeam(IEnumerable<IMember1D> members, out IList<int> decomposition, IEnumerable<IMember1D> links = null)
		{
			decomposition = new List<int>();
			var list = members?.ToList() ?? new List<IMember1D>();
			if (list.Count == 0 || list.Any(m => m?.Geometry == null || m.Geometry.Count == 0))
			{
				return false;
			}

			IPoint3D previousEnd = null;
			for (int i = 0; i < list.Count; i++)
			{
				IPolyLine3D geometry = list[i].Geometry;
				IPoint3D begin = geometry[0].StartPoint;
				bool joined = previousEnd == null || begin.Distance(previousEnd) < Tolerance || IsLinked(previousEnd, begin, links);
				decomposition.Add(joined ? 1 : -1);
				previousEnd = geometry[geometry.Count - 1].EndPoint;
			}

			return true;
		}

		/// <summary>
		/// Puts <paramref name="members"/> in their order along one continuous beam: it begins with the member whose begin
		/// no other member ends at, and each next member begins where the one before ends.
		/// </summary>
		/// <param name="beams">The members in their order along the beam; those that could be chained where there is no single beam.</param>
		/// <returns>False when there is no member, a member has no geometry, or the members do not form one chain.</returns>
		public static bool SortBeam(IList<IMember1D> members, out IList<IMember1D> beams)
		{
			beams = new List<IMember1D>();
			var rest = members?.Where(m => m != null).ToList() ?? new List<IMember1D>();
			if (rest.Count == 0 || rest.Any(m => m.Geometry == null || m.Geometry.Count == 0))
			{
				return false;
			}

			IPoint3D Begin(IMember1D m) => m.Geometry[0].StartPoint;
			IPoint3D End(IMember1D m) => m.Geometry[m.Geometry.Count - 1].EndPoint;
			IMember1D current = rest.FirstOrDefault(m => !rest.Any(o => o != m && End(o).Distance(Begin(m)) < Tolerance)) ?? rest[0];
			while (current != null)
			{
				beams.Add(current);
				rest.Remove(current);
				IPoint3D end = End(current);
				current = rest.FirstOrDefault(m => Begin(m).Distance(end) < Tolerance);
			}

			return rest.Count == 0;
		}

		/// <summary>
		/// Splits the beam made of <paramref name="members"/> (in their order) into its spans between the point supports of
		/// <paramref name="model"/> that lie on it and hold it in the projection's vertical direction (Z; Y for XY).
		/// </summary>
		/// <param name="stage">The stage the spans are read in; the model keeps no list of supports by stage, so every support counts.</param>
		/// <param name="ignoreInnerSupports">One span over the whole beam: only the supports at its ends count.</param>
		/// <param name="withoutCantilevers">A free end's span is left out; the span next to it then begins (ends) on its support.</param>
		/// <param name="endsSupported">A free beam end counts as supported.</param>
		/// <returns>The spans from the beam's begin to its end; none when the members have no geometry.</returns>
		public static IList<BeamSpan> GetSpans(IList<IMember1D> members, Projection2D projection, IStructuralModel model, IConstructionStage stage, bool ignoreInnerSupports = false, bool withoutCantilevers = false, bool endsSupported = false)
		{
			var spans = new List<BeamSpan>();
			var parts = new List<Tuple<IMember1D, int, double>>();
			double length = 0;
			foreach (IMember1D member in (members ?? new List<IMember1D>()).Where(m => m?.Geometry != null))
			{
				for (int i = 0; i < member.Geometry.Count; i++)
				{
					parts.Add(Tuple.Create(member, i, length));
					length += member.Geometry[i].GetLength();
				}
			}

			if (parts.Count == 0)
			{
				return spans;
			}

			var supports = new List<double>();
			IContainer<IPointSupportNode> nodes = null;
			if (model?.ContainerStorage != null && model.ContainerStorage.TryGetContainer(out nodes))
			{
				foreach (IPointSupportNode node in nodes.Where(n => n?.GeoPoint != null && IsHeld(n as ISupportGeneral, projection)))
				{
					if (TryGetPosition(parts, node.GeoPoint, out double dx))
					{
						supports.Add(dx);
					}
				}
			}

			bool beginHeld = endsSupported || supports.Any(dx => Math.Abs(dx) < SupportTolerance);
			bool endHeld = endsSupported || supports.Any(dx => Math.Abs(dx - length) < SupportTolerance);
			var stations = new List<double> { 0 };
			if (!ignoreInnerSupports)
			{
				stations.AddRange(supports.Where(dx => dx > SupportTolerance && dx < length - SupportTolerance).OrderBy(dx => dx));
			}

			stations.Add(length);
			for (int i = 1; i < stations.Count; i++)
			{
				if (stations[i] - stations[i - 1] < SupportTolerance)
				{
					continue;
				}

				var span = new BeamSpan
				{
					BeginDx = stations[i - 1],
					EndDx = stations[i],
					BeginSupport = i == 1 ? (beginHeld ? SupportTypeInDirrection.Support : SupportTypeInDirrection.Free) : SupportTypeInDirrection.ContinuousOrFree,
					EndSupport = i == stations.Count - 1 ? (endHeld ? SupportTypeInDirrection.Support : SupportTypeInDirrection.Free) : SupportTypeInDirrection.ContinuousOrFree,
					BeginProjectionPoint = GetSectionExtent(parts, stations[i - 1], true, projection),
					EndProjectionPoint = GetSectionExtent(parts, stations[i], false, projection),
				};
				span.BeginBottom = span.BeginProjectionPoint[0];
				span.BeginTop = span.BeginProjectionPoint[span.BeginProjectionPoint.Count - 1];
				span.EndBottom = span.EndProjectionPoint[0];
				span.EndTop = span.EndProjectionPoint[span.EndProjectionPoint.Count - 1];
				spans.Add(span);
			}

			if (withoutCantilevers && spans.Count > 1 && spans[0].BeginSupport == SupportTypeInDirrection.Free)
			{
				spans.RemoveAt(0);
				spans[0].BeginSupport = SupportTypeInDirrection.Support;
			}

			if (withoutCantilevers && spans.Count > 1 && spans[spans.Count - 1].EndSupport == SupportTypeInDirrection.Free)
			{
				spans.RemoveAt(spans.Count - 1);
				spans[spans.Count - 1].EndSupport = SupportTypeInDirrection.Support;
			}

			return spans;
		}

		private const double SupportTolerance = 1e-4;

		private static bool IsHeld(ISupportGeneral support, Projection2D projection)
		{
			SupportTypeInDirrection held = support == null ? SupportTypeInDirrection.Free : projection == Projection2D.XY ? support.SupportTypeY : support.SupportTypeZ;
			return held != SupportTypeInDirrection.Free && held != SupportTypeInDirrection.Nothing;
		}

		/// <summary>The distance along the beam of <paramref name="point"/>, when it lies on one of the segments (taken as chords).</summary>
		private static bool TryGetPosition(IList<Tuple<IMember1D, int, double>> parts, IPoint3D point, out double dx)
		{
			foreach (var part in parts)
			{
				ISegment3D segment = part.Item1.Geometry[part.Item2];
				IPoint3D a = segment.StartPoint;
				IPoint3D b = segment.EndPoint;
				double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z;
				double chord2 = (ux * ux) + (uy * uy) + (uz * uz);
				if (chord2 < Tolerance)
				{
					continue;
				}

				double t = (((point.X - a.X) * ux) + ((point.Y - a.Y) * uy) + ((point.Z - a.Z) * uz)) / chord2;
				double ex = a.X + (t * ux) - point.X, ey = a.Y + (t * uy) - point.Y, ez = a.Z + (t * uz) - point.Z;
				if (t > -SupportTolerance && t < 1 + SupportTolerance && Math.Sqrt((ex * ex) + (ey * ey) + (ez * ez)) < SupportTolerance)
				{
					dx = part.Item3 + (Math.Min(1, Math.Max(0, t)) * segment.GetLength());
					return true;
				}
			}

			dx = 0;
			return false;
		}

		/// <summary>
		/// The lowest and highest coordinate, in the projection's vertical direction, of the cross-section at
		/// <paramref name="dx"/>: the section beginning there, or ending there; both 0 where the member has none.
		/// </summary>
		private static IList<double> GetSectionExtent(IList<Tuple<IMember1D, int, double>> parts, double dx, bool begin, Projection2D projection)
		{
			var part = begin ? parts.LastOrDefault(p => p.Item3 <= dx + SupportTolerance) ?? parts[0] : parts.FirstOrDefault(p => p.Item3 + p.Item1.Geometry[p.Item2].GetLength() >= dx - SupportTolerance) ?? parts[parts.Count - 1];
			IList<IElement1D> elements = part.Item1.Elements1D;
			IElement1D element = elements == null || elements.Count == 0 ? null : elements.Count == part.Item1.Geometry.Count ? elements[part.Item2] : begin ? elements[0] : elements[elements.Count - 1];
			var css = begin ? element?.CrossSectionBegin : element?.CrossSectionEnd;
			if (css == null || css.Bounds.IsEmpty)
			{
				return new List<double> { 0, 0 };
			}

			var bounds = css.Bounds;
			if (projection == Projection2D.XY)
			{
				double eccentricityY = begin ? element.EccentricityBeginY : element.EccentricityEndY;
				return new List<double> { bounds.Left + eccentricityY, bounds.Right + eccentricityY };
			}

			double eccentricityZ = begin ? element.EccentricityBeginZ : element.EccentricityEndZ;
			return new List<double> { bounds.Top + eccentricityZ, bounds.Bottom + eccentricityZ };
		}

		private static bool IsLinked(IPoint3D end, IPoint3D begin, IEnumerable<IMember1D> links)
		{
			return links != null && links.Where(l => l?.Geometry != null && l.Geometry.Count > 0).Any(l =>
			{
				IPoint3D a = l.Geometry[0].StartPoint;
				IPoint3D b = l.Geometry[l.Geometry.Count - 1].EndPoint;
				return (a.Distance(end) < Tolerance && b.Distance(begin) < Tolerance) || (b.Distance(end) < Tolerance && a.Distance(begin) < Tolerance);
			});
		}
	}
}
