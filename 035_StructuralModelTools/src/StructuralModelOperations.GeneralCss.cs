/*
 * Turns a slave cross-section whose first component is a plain polygon region into a parametric
 * shape of the same kind as the master's first component geometry. The slave's outer contour is
 * reduced to its bounding extremes, and the branch chosen by the master's shape type reads each
 * dimension from the points lying on an extreme edge or on the next level inward. Coordinates are
 * compared after rounding to two decimals, so nearly equal vertices count as one level. The new
 * shape is set on the slave's first component, the slave is switched to a one-component type, and
 * its geometry is invalidated last.
 */
using GALVENO;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace StructuralModelTools
{
	public static partial class StructuralModelOperations
	{
		/// <summary>
		/// Only the master's geometry type is used, never its dimensions; every size comes from the
		/// slave's own contour. Nothing happens unless the slave's first component geometry is
		/// exactly Region2D. The contour is assumed non-empty and laid out as the matched shape
		/// expects. If the layout differs, the derived values can be wrong, or a lookup over an
		/// empty filtered set can fail.
		/// </summary>
		public static void ConvertGeneralCss(ICrossSection master, ICrossSection slave)
		{
			// Indexing [0] requires the slave to yield at least one component.
			IList<ICssComponent> comps = slave.CreateCssComponents();
			IRegion2D cssGeometry = comps[0].Geometry;

			// This is an exact type test, not `is`, so geometry of any type derived from Region2D
			// is left unconverted.
			if (cssGeometry.GetType() == typeof(Region2D))
			{
				// The master branches below use `is`, which also matches derived types, so the
				// first matching branch wins. A type tested after one it derives from would never
				// be reached, so the order of the branches must be kept.
				IRegion2D geomMaster = master.CreateCssComponents()[0].Geometry;
				ICssComponent comp;
				IPolygon2D poly = cssGeometry.RegionOuterContour;
				// Returning here skips the InvalidateGeometry call at the end.
				if (poly == null) { return; }

				// These four bounds drive every branch below. Each edge is later found by matching
				// a point's rounded coordinate against one of them. For example, with maxY = 0.3,
				// a vertex at 0.2999 rounds to 0.30 and counts as lying on the top edge.
				double minX = poly.MinBy(p => p.X).X;
				double maxX = poly.MaxBy(p => p.X).X;
				double minY = poly.MinBy(p => p.Y).Y;
				double maxY = poly.MaxBy(p => p.Y).Y;

				if (geomMaster is ShapeOval)
				{
					// The oval's width is the X span of the points on the top edge, and its height
					// is the full Y span. So top points at X = -0.1 and 0.1 on a contour from Y =
					// -0.2 to 0.2 give an oval 0.2 wide and 0.4 high.
					var topEdge = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2));
					comp = slave.CreateCssComponents()[0];
					double rightX = topEdge.MaxBy(p => p.X).X;
					double diameter = rightX - topEdge.MinBy(p => p.X).X;
					comp.SetGeometry(new ShapeOval(diameter, Math.Abs(maxY - minY), true));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is Rectangle2DSlab)
				{
					comp = slave.CreateCssComponents()[0];
					// All three rectangle kinds take their width and height directly from the
					// outline's bounding rectangle, not from contour points.
					Rect bounds = cssGeometry.Outline.GetBounds();
					comp.SetGeometry(new Rectangle2DSlab(bounds.Width, bounds.Height, true));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is Rectangle2DCompressionMember)
				{
					comp = slave.CreateCssComponents()[0];
					Rect bounds = cssGeometry.Outline.GetBounds();
					comp.SetGeometry(new Rectangle2DCompressionMember(bounds.Width, bounds.Height, true));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is Rectangle2D)
				{
					comp = slave.CreateCssComponents()[0];
					Rect bounds = cssGeometry.Outline.GetBounds();
					comp.SetGeometry(new Rectangle2D(bounds.Width, bounds.Height, true));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is Rectangle2DHollow)
				{
					// Conversion runs only when the contour has exactly 11 points. Any other count
					// leaves the slave's geometry unchanged, but InvalidateGeometry is still
					// called.
					if (poly.Count == 11)
					{
						// Each wall thickness is the gap between an outer edge and the nearest
						// coordinate not on that edge. With X running from -0.2 to 0.2 and inner
						// points at -0.15 and 0.15, both side walls come out as 0.05.
						double leftThickness = Math.Abs(minX - poly.Where(p => Math.Round(p.X, 2) != Math.Round(minX, 2)).MinBy(p => p.X).X);
						double rightThickness = Math.Abs(maxX - poly.Where(p => Math.Round(p.X, 2) != Math.Round(maxX, 2)).MaxBy(p => p.X).X);
						double topThickness = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
						double bottomThickness = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);

						comp = slave.CreateCssComponents()[0];
						Rect bounds = cssGeometry.Outline.GetBounds();
						comp.SetGeometry(new Rectangle2DHollow(bounds.Width, bounds.Height, bottomThickness, topThickness, leftThickness, rightThickness));
						slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
					}
				}
				else if (geomMaster is ShapeI)
				{
					// The flange widths are the X spans at the top and bottom edges. The flange
					// thicknesses are the distances from each edge to the nearest Y level inside
					// it.
					double topWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double bottomWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double topFlange = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					double bottomFlange = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);
					// This is the underside of the top flange. Web points are taken at that level
					// with |X| below half the top width, which selects only the inner points if
					// the section is centred on X = 0.
					double yPosTw = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y;
					var webPoints = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yPosTw, 2)
					                                && Math.Round(Math.Abs(p.X), 2) < Math.Round(topWidth / 2, 2));
					// If the web cannot be found (fewer than two inner points), the web thickness
					// falls back to the full top width. Example: top width 0.3, with underside
					// points at ±0.15 and ±0.005, gives a web thickness of 0.01.
					double webThickness = webPoints != null && webPoints.Count() > 1
						? Math.Abs(webPoints.MaxBy(p => p.X).X - webPoints.MinBy(p => p.X).X)
						: topWidth;
					comp = slave.CreateCssComponents()[0];
					comp.SetGeometry(new ShapeI(topWidth, bottomWidth, Math.Abs(maxY - minY), topFlange, bottomFlange, webThickness));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeIBase)
				{
					double topWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double bottomWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double topFlange = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					double bottomFlange = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);
					// Fallback values are used when the haunch points are not found: a web as wide
					// as the narrower flange, and haunches of 0.001.
					double webThickness = Math.Min(topWidth, bottomWidth);
					double topHaunch = 0.001;
					double bottomHaunch = 0.001;
					double yPosTwUp = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y;
					double yPosTwLo = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y;
					// These are the points strictly between the two flange undersides. Exactly
					// four, two at each haunch end, are treated as a haunched web. The haunch
					// heights are then measured from each flange underside to the nearest of these
					// points, and the web thickness is their X span.
					var webPoints = poly.Where(p => Math.Round(p.Y, 2) < Math.Round(yPosTwUp, 2)
					                                && Math.Round(p.Y, 2) > Math.Round(yPosTwLo, 2)).ToList();

					if (webPoints != null)
					{
						if (webPoints.Count == 4)
						{
							topHaunch = Math.Abs(yPosTwUp - webPoints.MaxBy(p => p.Y).Y);
							bottomHaunch = Math.Abs(yPosTwLo - webPoints.MinBy(p => p.Y).Y);
							webThickness = Math.Abs(webPoints.MaxBy(p => p.X).X - webPoints.MinBy(p => p.X).X);
						}
					}

					comp = slave.CreateCssComponents()[0];
					var shapeIb = new ShapeIBase(topWidth, bottomWidth, Math.Abs(maxY - minY), topFlange, bottomFlange, webThickness, topHaunch, bottomHaunch);
					comp.SetGeometry(shapeIb);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeL)
				{
					// For the angle, the leg width is the X span of the bottom edge and the web
					// thickness is the X span of the top edge. The flange thickness is the
					// distance from the bottom to the next Y level up. Note the constructor's
					// argument order: height, width, flange thickness, web thickness.
					double width = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					var upperPoly = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).ToList();
					double webThickness = Math.Abs(upperPoly.MaxBy(p => p.X).X - upperPoly.MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);
					comp = slave.CreateCssComponents()[0];
					comp.SetGeometry(new ShapeL(Math.Abs(maxY - minY), width, flangeThickness, webThickness));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeLl)
				{
					// Same measurements as the ShapeL branch, read from the same edges and passed
					// in the same order.
					double width = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					var upperPoly = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).ToList();
					double webThickness = Math.Abs(upperPoly.MaxBy(p => p.X).X - upperPoly.MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);
					comp = slave.CreateCssComponents()[0];
					comp.SetGeometry(new ShapeLl(Math.Abs(maxY - minY), width, flangeThickness, webThickness));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeT)
				{
					// The T has its flange on top, so the flange width is read at maxY and the web
					// thickness at minY. The flange thickness is the distance from the top to the
					// next lower level.
					double flangeWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					comp = slave.CreateCssComponents()[0];
					comp.SetGeometry(new ShapeT(flangeWidth, Math.Abs(maxY - minY), flangeThickness, webThickness));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeT1)
				{
					double flangeWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					// The haunch defaults to 0.001. It is replaced only when exactly two points
					// lie strictly between the flange underside and the bottom. It is then
					// measured to the first of those two points, so both are assumed to share one
					// Y.
					double haunch = 0.001;
					double yPosTwUp = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y;
					var haunchPoints = poly.Where(p => Math.Round(p.Y, 2) < Math.Round(yPosTwUp, 2)
					                                   && Math.Round(p.Y, 2) > Math.Round(minY, 2)).ToList();
					if (haunchPoints != null && haunchPoints.Count == 2)
					{
						haunch = Math.Abs(yPosTwUp - haunchPoints.FirstOrDefault().Y);
					}

					comp = slave.CreateCssComponents()[0];
					var tt = new ShapeT1(flangeWidth, Math.Abs(maxY - minY), flangeThickness, webThickness, haunch);
					comp.SetGeometry(tt);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeT2)
				{
					double b = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					// The default slope width is the full flange overhang on one side. For
					// example, b = 0.4 with a web of 0.1 gives 0.15.
					double slopeWidth = Math.Abs(b - webThickness) / 2;
					double yPosTwUp = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y;
					var slopePoints = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yPosTwUp, 2)
					                                  && Math.Round(Math.Abs(p.X), 2) < Math.Round(b / 2, 2)).ToList();
					if (slopePoints != null)
					{
						// When the flange underside has two points inside the flange width, the
						// slope ends there. With those points at ±0.1 and a web of 0.1, the slope
						// width becomes 0.1 - 0.05 = 0.05.
						if (slopePoints.Count() == 2)
						{
							slopeWidth = Math.Abs(Math.Abs(slopePoints.MaxBy(p => p.X).X) - webThickness / 2);
						}
					}

					comp = slave.CreateCssComponents()[0];
					comp.SetGeometry(new ShapeT2(b, Math.Abs(maxY - minY), flangeThickness, webThickness, slopeWidth));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeTrev)
				{
					// Mirror of the ShapeT branch: the flange is at the bottom, so the flange
					// width is read at minY and the web thickness at maxY. The flange thickness is
					// measured up from minY.
					double flangeWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);
					comp = slave.CreateCssComponents()[0];
					var tt = new ShapeTrev(flangeWidth, Math.Abs(maxY - minY), flangeThickness, webThickness);
					comp.SetGeometry(tt);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeTrev1)
				{
					double flangeWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);
					// Mirror of the ShapeT1 haunch rule. The 0.001 default is replaced only when
					// exactly two points lie strictly between the flange top and the top edge. The
					// haunch is then measured upward from the flange top to the first of those
					// points.
					double haunch = 0.001;
					double yPosTwLo = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y;
					var haunchPoints = poly.Where(p => Math.Round(p.Y, 2) > Math.Round(yPosTwLo, 2)
					                                   && Math.Round(p.Y, 2) < Math.Round(maxY, 2)).ToList();
					if (haunchPoints != null)
					{
						if (haunchPoints.Count == 2)
						{
							haunch = Math.Abs(haunchPoints.FirstOrDefault().Y - yPosTwLo);
						}
					}

					comp = slave.CreateCssComponents()[0];
					var ttt = new ShapeTrev1(flangeWidth, Math.Abs(maxY - minY), flangeThickness, webThickness, haunch);
					comp.SetGeometry(ttt);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeTrev2)
				{
					double b = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);
					// Mirror of the ShapeT2 rule, applied at the top of the bottom flange. It
					// starts from the full overhang and switches to the measured slope end when
					// exactly two inner points exist at that level.
					double slopeWidth = Math.Abs(b - webThickness) / 2;
					double yPosTwLo = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y;
					var slopePoints = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yPosTwLo, 2)
					                                  && Math.Round(Math.Abs(p.X), 2) < Math.Round(b / 2, 2)).ToList();
					if (slopePoints != null)
					{
						if (slopePoints.Count() == 2)
						{
							double slopeX = Math.Abs(slopePoints.MaxBy(p => p.X).X);
							slopeWidth = Math.Abs(slopeX - webThickness / 2);
						}
					}

					comp = slave.CreateCssComponents()[0];
					var trev2 = new ShapeTrev2(b, Math.Abs(maxY - minY), flangeThickness, webThickness, slopeWidth);
					comp.SetGeometry(trev2);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeTChamfer1)
				{
					double b = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					// yPosTwLo is the lowest level above the web's foot. Every point at that level
					// is used to find the chamfer's lower end, and only its rightmost X is read.
					double yPosTwLo = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y;
					var lowerChamferPoints = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yPosTwLo, 2)).ToList();
					double yPosTwUp = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y;
					var upperChamferPoints = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yPosTwUp, 2)
					                                         && Math.Round(Math.Abs(p.X), 2) < Math.Round(b / 2, 2)).ToList();
					// The chamfer height is the vertical distance between the flange underside and
					// the level just above the web's foot.
					double chamferHeight = Math.Abs(yPosTwUp - yPosTwLo);
					double chamferWidth;
					// With two inner points at the flange underside, the chamfer width runs from
					// the rightmost of them to the rightmost lower chamfer point. Otherwise it
					// runs from the flange's right edge, b/2, which assumes the section is centred
					// on X = 0. Example: b = 0.4 and a lower point at X = 0.08 give 0.2 - 0.08 =
					// 0.12.
					if (upperChamferPoints != null && upperChamferPoints.Count == 2)
					{
						double upperX = upperChamferPoints.MaxBy(p => p.X).X;
						chamferWidth = Math.Abs(upperX - lowerChamferPoints.MaxBy(p => p.X).X);
					}
					else
					{
						chamferWidth = Math.Abs(b / 2 - lowerChamferPoints.MaxBy(p => p.X).X);
					}

					comp = slave.CreateCssComponents()[0];
					var chamfer1 = new ShapeTChamfer1(b, Math.Abs(maxY - minY), flangeThickness, webThickness, chamferHeight, chamferWidth);
					comp.SetGeometry(chamfer1);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeTChamfer2)
				{
					double b = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double flangeThickness = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					double yPosTwLo = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y;
					var lowerChamferPoints = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yPosTwLo, 2)).ToList();
					double yPosTwUp = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y;
					var upperChamferPoints = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yPosTwUp, 2)
					                                         && Math.Round(Math.Abs(p.X), 2) < Math.Round(b / 2, 2)).ToList();
					double chamferHeight = Math.Abs(yPosTwUp - yPosTwLo);
					// This branch also records how far the rightmost lower chamfer point sits
					// outside the web face. With that point at X = 0.08 and a web of 0.1, the
					// offset is 0.03.
					double lowerOffset = Math.Abs(Math.Abs(lowerChamferPoints.MaxBy(p => p.X).X) - webThickness / 2);
					double chamferWidth;
					if (upperChamferPoints != null && upperChamferPoints.Count == 2)
					{
						double upperX = upperChamferPoints.MaxBy(p => p.X).X;
						chamferWidth = Math.Abs(upperX - lowerChamferPoints.MaxBy(p => p.X).X);
					}
					else
					{
						chamferWidth = Math.Abs(b / 2 - lowerChamferPoints.MaxBy(p => p.X).X);
					}

					comp = slave.CreateCssComponents()[0];
					var chamfer2 = new ShapeTChamfer2(b, Math.Abs(maxY - minY), flangeThickness, webThickness, chamferHeight, lowerOffset, chamferWidth);
					comp.SetGeometry(chamfer2);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeTT)
				{
					// The two webs are separated by the bounding-box centre. Bottom-edge points
					// left of it belong to the left web and points right of it to the right web.
					double centerX = (minX + maxX) / 2;
					double maxHorizontaltDistance3 = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					// The web thickness is measured on the left web only, as the X span of its
					// foot. Both webs are thus treated as equally thick.
					double webThickness = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2) && p.X < centerX).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2) && p.X < centerX).MinBy(p => p.X).X);
					// The clear gap between the webs runs from the left web's right foot corner to
					// the right web's left foot corner. Feet spanning 0.1 to 0.2 and 0.5 to 0.6
					// give a gap of 0.3.
					double innerRight = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2) && p.X > centerX).MinBy(p => p.X).X;
					double webDistance = Math.Abs(innerRight - poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2) && p.X < centerX).MaxBy(p => p.X).X);
					double height7 = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					comp = slave.CreateCssComponents()[0];
					var ttttt = new ShapeTT(maxHorizontaltDistance3, Math.Abs(maxY - minY), height7, webThickness, webDistance);
					comp.SetGeometry(ttttt);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeTT1)
				{
					double centerX = (minX + maxX) / 2;
					double b = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					// Unlike ShapeTT, this is the span of the whole bottom edge, from the outer
					// face of one web's foot to the outer face of the other's.
					double websWidth = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					double innerRight = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2) && p.X > centerX).MinBy(p => p.X).X;
					double webDistance = Math.Abs(innerRight - poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2) && p.X < centerX).MaxBy(p => p.X).X);
					double height8 = Math.Abs(maxY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y);
					double flangeUnderside = poly.Where(p => Math.Round(p.Y, 2) != Math.Round(maxY, 2)).MaxBy(p => p.Y).Y;
					// pointBwh is the lowest point on the rightmost vertical line below the
					// flange. The web height runs from the flange underside down to that point.
					double maxXLo = poly.Where(p => Math.Round(p.Y, 2) < Math.Round(flangeUnderside, 2)).MaxBy(p => p.X).X;
					Point pointBwh = poly.Where(p => Math.Round(p.X, 2) == Math.Round(maxXLo, 2)).MinBy(p => p.Y);
					double webHeight = Math.Abs(flangeUnderside - pointBwh.Y);
					var negativeX = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).ToList();
					double overhang = Math.Abs(b / 2 - pointBwh.X);

					if (negativeX != null)
					{
						if (negativeX.Count > 0)
						{
							// When there are bottom-edge points, the overhang is measured from the
							// rightmost bottom point (the right web's foot, below pointBwh), and the
							// gap between webs is reduced by one overhang on each side.
							overhang = Math.Abs(negativeX.MaxBy(p => p.X).X - pointBwh.X);
							webDistance -= 2 * overhang;
						}
					}

					comp = slave.CreateCssComponents()[0];
					var ttttt1 = new ShapeTT1(b, Math.Abs(maxY - minY), height8, websWidth, webHeight, overhang, webDistance);
					comp.SetGeometry(ttttt1);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeO)
				{
					comp = slave.CreateCssComponents()[0];
					// The solid circle's only parameter is the contour's X span.
					comp.SetGeometry(new ShapeO(maxX - minX));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeOHollow)
				{
					IPolyLine2D poly2DLn;
					// A hole is read only when there is exactly one hole contour. Otherwise the
					// wall thickness stays at its 0.01 default.
					if (cssGeometry.HoleContours == null || cssGeometry.HoleContours.Count != 1)
					{
						poly2DLn = null;
					}
					else
					{
						poly2DLn = cssGeometry.HoleContours.FirstOrDefault();
					}

					var poly2Pln = poly2DLn;
					double outerDistance = 0.01;
					if (poly2Pln != null && poly2Pln.Segments != null && poly2Pln.Segments.Count > 0)
					{
						// The hole perimeter is treated as a circle's circumference, so the inner
						// diameter is the length divided by π and the wall is half the difference
						// of the diameters. An outer span of 0.5 and a hole length of about 1.2566
						// give an inner diameter of 0.4 and a wall of 0.05.
						double innerDiameter = poly2Pln.Length / Math.PI;
						outerDistance = ((maxX - minX) - innerDiameter) / 2;
					}

					// This constructor receives half the X span, not the full diameter that the
					// ShapeO branch passes.
					slave.CreateCssComponents()[0].SetGeometry(new ShapeOHollow((maxX - minX) / 2, outerDistance));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeU)
				{
					double maxHorizontaltDistance4 = Math.Abs(poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X
						- poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					// Points on neither vertical outer edge are kept, so the nearest X inside each
					// edge gives that side's wall thickness. height11 is the base thickness
					// measured up from the bottom.
					var polyVer = poly.Where(p => Math.Round(p.X, 2) != Math.Round(minX, 2) && Math.Round(p.X, 2) != Math.Round(maxX, 2)).ToList();

					double height9 = Math.Abs(minX - polyVer.MinBy(p => p.X).X);
					double height10 = Math.Abs(maxX - polyVer.MaxBy(p => p.X).X);
					double height11 = Math.Abs(minY - poly.Where(p => Math.Round(p.Y, 2) != Math.Round(minY, 2)).MinBy(p => p.Y).Y);

					comp = slave.CreateCssComponents()[0];
					// Arguments are passed as width, height, base thickness, left wall, right
					// wall.
					var ttttt2 = new ShapeU(maxHorizontaltDistance4, Math.Abs(maxY - minY), height11, height9, height10);
					comp.SetGeometry(ttttt2);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeZ)
				{
					// yUp is the highest point on the right edge and yLo the lowest point on the
					// left edge. These are the inner corners where the Z's two flanges meet its
					// body.
					double yUp = poly.Where(p => Math.Round(p.X, 2) == Math.Round(maxX, 2)).Max(p => p.Y);
					double yLo = poly.Where(p => Math.Round(p.X, 2) == Math.Round(minX, 2)).Min(p => p.Y);
					// FirstOrDefault takes the first contour point at each level, so which corner
					// is picked depends on the contour's point order.
					var minimalY = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yUp, 2)).FirstOrDefault();
					var maximalY = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yLo, 2)).FirstOrDefault();
					// The horizontal offset between the two corner points, and their distances to
					// the outer X edges and the outer Y edges, become the Z's parameters.
					double maximalHeight = Math.Abs(maximalY.X - minimalY.X);
					double minimalXOffset = Math.Abs(minimalY.X - minX);
					double maximalXOffset = Math.Abs(maxX - maximalY.X);
					double maximalUpperPart = Math.Abs(maxY - minimalY.Y);
					double lesserPart = Math.Abs(maximalY.Y - minY);
					comp = slave.CreateCssComponents()[0];
					var zz = new ShapeZ(Math.Abs(maxY - minY), minimalXOffset, maximalXOffset, maximalHeight, maximalUpperPart, lesserPart);
					comp.SetGeometry(zz);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is ShapeS)
				{
					// Mirror of the ShapeZ branch. The corner levels come from the opposite edges,
					// and the two X offsets swap places in the constructor call.
					double yUp = poly.Where(p => Math.Round(p.X, 2) == Math.Round(minX, 2)).Max(p => p.Y);
					double yLo = poly.Where(p => Math.Round(p.X, 2) == Math.Round(maxX, 2)).Min(p => p.Y);
					var minimalShapeYWH = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yUp, 2)).FirstOrDefault();
					var maximalShapeYWH = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(yLo, 2)).FirstOrDefault();
					double maximalShapeHeight = Math.Abs(minimalShapeYWH.X - maximalShapeYWH.X);
					double minimalShapeXOffset = Math.Abs(maximalShapeYWH.X - minX);
					double maximalShapeXOffset = Math.Abs(maxX - minimalShapeYWH.X);
					double maximalShapeUpperPart = Math.Abs(maxY - minimalShapeYWH.Y);
					double lesserShapeUpperPart = Math.Abs(maximalShapeYWH.Y - minY);
					slave.CreateCssComponents()[0].SetGeometry(new ShapeS(Math.Abs(maxY - minY), maximalShapeXOffset, minimalShapeXOffset, maximalShapeHeight, maximalShapeUpperPart, lesserShapeUpperPart));
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}
				else if (geomMaster is Trapezoid1)
				{
					// The trapezoid's two widths are the X spans of its top and bottom edges, and
					// its height is the full Y span.
					double topRight = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MaxBy(p => p.X).X;
					double b1 = Math.Abs(topRight - poly.Where(p => Math.Round(p.Y, 2) == Math.Round(maxY, 2)).MinBy(p => p.X).X);
					double bottomRight = poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MaxBy(p => p.X).X;
					double b2 = Math.Abs(bottomRight - poly.Where(p => Math.Round(p.Y, 2) == Math.Round(minY, 2)).MinBy(p => p.X).X);
					comp = slave.CreateCssComponents()[0];
					var zzzz = new Trapezoid1(Math.Abs(maxY - minY), b1, b2);
					comp.SetGeometry(zzzz);
					slave.SetCrossSectionType(CrossSectionType.OneComponentCss);
				}

				// This call runs whenever a Region2D contour was present, even when no branch
				// matched or the hollow rectangle's point count was rejected.
				slave.InvalidateGeometry();
			}
		}
	}
}
