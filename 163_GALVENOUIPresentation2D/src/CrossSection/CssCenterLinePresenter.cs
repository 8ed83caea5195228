/*
 * Draws a cross-section center line into a 2D scene. Unless onlyLinks is set, each center-line
 * segment's geometry is first added as a red dashed region. Every link is then drawn as a dark
 * blue line between its two connection points, with a filled circle at each end.
 */
namespace GALVENO.UI.Presentation2D.CrossSection
{
	using System;
	using System.Text;
	using System.Windows;
	using CI.Geometry2D;
	using CI.Math;
	using CI.SceneDrw2D;
	using GALVENO.StructModel.Libraries.CrossSection;

	public class CssCenterLinePresenter
	{
		public static void PresentCenterLine(ICssCenterLine centerline, Scene2D scene, bool onlyLinks = false, bool tagObject = false, double presentRotation = 0)
		{
			if (!onlyLinks)
			{
				// line thickness
				double thickness = -2e-4;

				var pen = new Scene2D.Pen(System.Windows.Media.Colors.Red, thickness, Scene2D.Pen.PatternDash(-0.002));

				foreach (ICssCenterLineSegment seg in centerline.Segments)
				{
					scene.AddRegion(CI.Geometry2D.ConvertorGeometry2DToPath2D.Convert(seg.Geometry), new Scene2D.Pen(System.Windows.Media.Colors.Red, -0.0002, Scene2D.Pen.PatternDash(-0.002)));
				}
			}

			double line_thickness = -5e-4;
			double point_thickness = -7e-4;
			Scene2D.Pen line_pen = new Scene2D.Pen(System.Windows.Media.Colors.DarkBlue, line_thickness);
			Scene2D.Brush brush = new Scene2D.Brush(System.Windows.Media.Colors.DarkBlue);

			// Links are drawn whether or not onlyLinks is set; the flag only skips the dashed
			// segment outlines above.
			foreach (ICssCenterLineLink link in centerline.Links)
			{

				// Element1 point
				Point pnt1 = link.Segment1.Geometry.StartPoint;
				// The connection point is found on the first sub-segment of Segment1's geometry at
				// Position1, measured from the geometry's start point; any later sub-segments are
				// not consulted.
				Point link_pnt1 = link.Segment1.Geometry.Segments[0].GetPointOnSegment(ref pnt1, link.Position1);

				// Element2 point
				Point pnt2 = link.Segment2.Geometry.StartPoint;
				Point link_pnt2 = link.Segment2.Geometry.Segments[0].GetPointOnSegment(ref pnt2, link.Position2);

				// draw connection line
				scene.AddLine(link_pnt1, link_pnt2, line_pen);

				// draw the connection points
				scene.AddCircle(link_pnt1, point_thickness, brush);
				scene.AddCircle(link_pnt2, point_thickness, brush);
			}
		}
	}
}
