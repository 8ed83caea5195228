/*
 * Draws only those pieces of each cross-section component's outline that appear in the given
 * exposed-segment list. Matching pieces become lines or circular arcs in a separate scene layer,
 * rotated by presentRotation, and that layer is inserted into the target scene as one block.
 */
namespace GALVENO.UI.Presentation2D.CrossSection
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Media;
	using CI.Geometry2D;
	using CI.SceneDrw2D;
	using GALVENO.StructModel.Libraries.CrossSection;
	using ICircularArcSegment2D = CI.Geometry2D.ICircularArcSegment2D;
	using Scene2D = CI.SceneDrw2D.Scene2D;

	/// <summary>
	/// Presents exposed outline.
	/// </summary>
	public static class ExposedOutlinePresenter
	{
		/// <summary>
		/// Presents exposed outline.
		/// </summary>
		/// <param name="css">Cross-section.</param>
		/// <param name="exposedSegments">Exposed segments list.</param>
		/// <param name="scene">2D scene.</param>
		/// <param name="color">Performer color.</param>
		/// <param name="presentRotation">Present angle.</param>
		public static void PresentExposedPartOfCssOutline(ICrossSection css, IList<ISegment2D> exposedSegments, Scene2D scene, Color color, double presentRotation)
		{
			// Null inputs draw nothing, but an empty exposed list still inserts an empty layer at
			// the end.
			if (exposedSegments == null || css == null)
			{
				return;
			}

			var pen = new Scene2D.Pen(color, -1e-3);
			var exposedOutline = new Scene2D() { LayerName = "Exposed outline" };

			Matrix rotation = new Matrix();
			// The angle arrives in radians and Matrix.Rotate takes degrees, so PI/2 becomes 90; an
			// angle within 1e-10 of zero keeps the identity matrix.
			if (!Extension.IsEqual(presentRotation, 0, 1e-10))
			{
				rotation.Rotate(presentRotation * 180.0 / System.Math.PI);
			}

			foreach (ICssComponent component in css.Components.Items)
			{
				IdaComPoint2D lastPoint = component.Geometry.Outline.StartPoint;
				int count = component.Geometry.Outline.Segments.Count;
				for (int i = 0; i < count; i++)
				{
					ISegment2D seg = component.Geometry.Outline.Segments[i];
					// Matching depends on how the segment objects define equality, and each lookup
					// scans the whole list.
					if (exposedSegments.Contains(seg))
					{
						ICircularArcSegment2D arc = seg as ICircularArcSegment2D;
						if (arc != null)
						{
							// The arc is rebuilt from three rotated points: the previous segment's
							// end as its start, the arc's own Point, and its end point.
							exposedOutline.AddArc(new CI.GiCL2D.Arc2D(rotation.Transform((System.Windows.Point)lastPoint), rotation.Transform(arc.Point), rotation.Transform(seg.EndPoint)), pen);
						}
						else
						{
							exposedOutline.AddLine(rotation.Transform((System.Windows.Point)lastPoint), rotation.Transform(seg.EndPoint), pen);
						}
					}

					// This advances for every segment, exposed or not, because a segment stores
					// only its end and starts where the previous one ended.
					lastPoint = seg.EndPoint;
				}
			}

			scene.AddBlockInsert(exposedOutline, 1.0, 0.0, new System.Windows.Point(0, 0), "", null);
		}
	}
}
