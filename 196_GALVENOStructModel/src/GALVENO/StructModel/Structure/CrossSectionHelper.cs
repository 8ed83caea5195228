using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// What the presenters of a member read from the cross-sections of its elements.
	/// </summary>
	public static class CrossSectionHelper
	{
		/// <summary>
		/// The outlines and openings of the components of the member's cross-sections (the sections
		/// at the begin and at the end of each element), in the plane z = 0 with the section's own X
		/// and Y, their coordinates multiplied by the scale.
		/// </summary>
		public static IList<IPolyLine3D> ConvertCrosssection2Dto3D(IList<IElement1D> elements1D, double scale)
		{
			var polylines = new List<IPolyLine3D>();
			foreach (IElement1D element in elements1D ?? new List<IElement1D>())
			{
				foreach (ICrossSection crossSection in new[] { element.CrossSectionBegin, element.CrossSectionEnd })
				{
					if (crossSection?.Components == null)
					{
						continue;
					}

					foreach (ICssComponent component in crossSection.Components)
					{
						if (component?.Geometry?.Outline == null)
						{
							continue;
						}

						polylines.Add(GeomOperation.ConvertTo3D(Scale(component.Geometry.Outline, scale)));
						foreach (IPolyLine2D opening in component.Geometry.Openings ?? new List<IPolyLine2D>())
						{
							polylines.Add(GeomOperation.ConvertTo3D(Scale(opening, scale)));
						}
					}
				}
			}

			return polylines;
		}

		private static IPolyLine2D Scale(IPolyLine2D polyline, double scale)
		{
			var result = new PolyLine2D(polyline.Segments.Count);
			result.StartPoint = new System.Windows.Point(polyline.StartPoint.X * scale, polyline.StartPoint.Y * scale);
			foreach (ISegment2D segment in polyline.Segments)
			{
				var end = new System.Windows.Point(segment.EndPoint.X * scale, segment.EndPoint.Y * scale);
				result.Segments.Add(segment is CircularArcSegment2D arc
					? new CircularArcSegment2D(end, new System.Windows.Point(arc.Point.X * scale, arc.Point.Y * scale))
					: new LineSegment2D(end));
			}

			return result;
		}

		/// <summary>
		/// The lowest and the highest points of the member's cross-sections (the sections at the begin
		/// and at the end of each element), in the sections' own plane: their Y is the section's
		/// extent below and above its origin. Both stay as given when no element has a section.
		/// </summary>
		public static void GetCrossectionBoundPoints(IList<IElement1D> elements1D, ref IPoint3D downPoint, ref IPoint3D upPoint)
		{
			bool found = false;
			double bottom = 0.0;
			double top = 0.0;
			foreach (IElement1D element in elements1D ?? new List<IElement1D>())
			{
				foreach (ICrossSection crossSection in new[] { element.CrossSectionBegin, element.CrossSectionEnd })
				{
					if (crossSection == null || crossSection.Bounds.IsEmpty)
					{
						continue;
					}

					if (!found || crossSection.Bounds.Top < bottom)
					{
						bottom = crossSection.Bounds.Top;
					}

					if (!found || crossSection.Bounds.Bottom > top)
					{
						top = crossSection.Bounds.Bottom;
					}

					found = true;
				}
			}

			if (found)
			{
				downPoint = new Point3D(0.0, bottom, 0.0);
				upPoint = new Point3D(0.0, top, 0.0);
			}
		}
	}
}
