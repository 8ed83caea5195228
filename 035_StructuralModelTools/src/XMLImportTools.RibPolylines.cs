/*
 * Builds and compares rib cross-section outlines from numeric rib parameters, and reads one header
 * value from an imported XML document. CompareRib is the entry point. It takes the single region
 * of a cross-section's surface. For the named parametric shapes (T, reversed T, L, Ll) it compares
 * their dimensions with values derived from the rib parameters. For any other region it builds a
 * general outline with CreateGeneralRibPolyline and compares it point by point with
 * ComparePolylines. GetHeaderString does not depend on the rib code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.Geometry2D.Geometry;
using GALVENO.Services;
using GALVENO.StructModel.Libraries.CrossSection;

namespace StructuralModelTools
{
	public partial class XMLImportTools
	{
		/// <summary>
		/// Turns the alignment and shape codes into a closed outline centred on its centroid.
		/// Alignment 1 supports shapes 0 to 3, while alignments 0 and 2 support only shape 3. Any
		/// other combination returns null.
		/// </summary>
		private static IPolyLine2D CreateGeneralRibPolyline(double b, double h, int alligmentRib, int shapeRib, double topFlangeWidth, double topFlangeWidthRight, double slabThickness)
		{
			List<Point> list = new List<Point>();
			switch (alligmentRib)
			{
			// Alignment 1 places the slab at mid-height of the web, between (h - slabThickness) /
			// 2 and that value plus slabThickness. For example, h = 0.6 and slabThickness = 0.2
			// give a band from 0.2 to 0.4.
			case 1:
				switch (shapeRib)
				{
				// Shape 3 is asymmetric: the flange runs from x = -topFlangeWidth to x =
				// topFlangeWidthRight, so both act as offsets from the web axis, not as full
				// widths.
				case 3:
					list.Add(new Point((0.0 - b) / 2.0, 0.0));
					list.Add(new Point(b / 2.0, 0.0));
					list.Add(new Point(b / 2.0, (h - slabThickness) / 2.0));
					list.Add(new Point(topFlangeWidthRight, (h - slabThickness) / 2.0));
					list.Add(new Point(topFlangeWidthRight, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(b / 2.0, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(b / 2.0, h));
					list.Add(new Point((0.0 - b) / 2.0, h));
					list.Add(new Point((0.0 - b) / 2.0, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(0.0 - topFlangeWidth, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(0.0 - topFlangeWidth, (h - slabThickness) / 2.0));
					list.Add(new Point((0.0 - b) / 2.0, (h - slabThickness) / 2.0));
					break;
				// Shape 0 is symmetric: topFlangeWidth is the full flange width, halved to each
				// side of a web centred on x = 0.
				case 0:
					list.Add(new Point((0.0 - b) / 2.0, 0.0));
					list.Add(new Point(b / 2.0, 0.0));
					list.Add(new Point(b / 2.0, (h - slabThickness) / 2.0));
					list.Add(new Point(topFlangeWidth / 2.0, (h - slabThickness) / 2.0));
					list.Add(new Point(topFlangeWidth / 2.0, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(b / 2.0, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(b / 2.0, h));
					list.Add(new Point((0.0 - b) / 2.0, h));
					list.Add(new Point((0.0 - b) / 2.0, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point((0.0 - topFlangeWidth) / 2.0, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point((0.0 - topFlangeWidth) / 2.0, (h - slabThickness) / 2.0));
					list.Add(new Point((0.0 - b) / 2.0, (h - slabThickness) / 2.0));
					break;
				// Shape 1 has the web from x = 0 to b and the flange only on the right, out to x =
				// topFlangeWidth, so the left face is straight.
				case 1:
					list.Add(new Point(0.0, 0.0));
					list.Add(new Point(b, 0.0));
					list.Add(new Point(b, (h - slabThickness) / 2.0));
					list.Add(new Point(topFlangeWidth, (h - slabThickness) / 2.0));
					list.Add(new Point(topFlangeWidth, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(b, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(b, h));
					list.Add(new Point(0.0, h));
					break;
				// Shape 2 mirrors shape 1: the web runs from x = -b to 0 and the flange extends
				// left to x = -topFlangeWidth.
				case 2:
					list.Add(new Point(0.0 - b, 0.0));
					list.Add(new Point(0.0, 0.0));
					list.Add(new Point(0.0, h));
					list.Add(new Point(0.0 - b, h));
					list.Add(new Point(0.0 - b, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(0.0 - topFlangeWidth, (h - slabThickness) / 2.0 + slabThickness));
					list.Add(new Point(0.0 - topFlangeWidth, (h - slabThickness) / 2.0));
					list.Add(new Point(0.0 - b, (h - slabThickness) / 2.0));
					break;
				}
				break;
			// Alignment 0 puts the slab on top of the web (y from h to h + slabThickness). The
			// trace starts at the top-left corner of the flange.
			case 0:
				if (shapeRib == 3)
				{
					list.Add(new Point(0.0 - topFlangeWidth, h + slabThickness));
					list.Add(new Point(0.0 - topFlangeWidth, h));
					list.Add(new Point((0.0 - b) / 2.0, h));
					list.Add(new Point((0.0 - b) / 2.0, 0.0));
					list.Add(new Point(b / 2.0, 0.0));
					list.Add(new Point(b / 2.0, h));
					list.Add(new Point(topFlangeWidthRight, h));
					list.Add(new Point(topFlangeWidthRight, h + slabThickness));
				}
				break;
			// Alignment 2 puts the slab underneath (y from 0 to slabThickness), with the web
			// standing on it up to slabThickness + h.
			case 2:
				if (shapeRib == 3)
				{
					list.Add(new Point(0.0 - topFlangeWidth, 0.0));
					list.Add(new Point(topFlangeWidthRight, 0.0));
					list.Add(new Point(topFlangeWidthRight, slabThickness));
					list.Add(new Point(b / 2.0, slabThickness));
					list.Add(new Point(b / 2.0, slabThickness + h));
					list.Add(new Point((0.0 - b) / 2.0, slabThickness + h));
					list.Add(new Point((0.0 - b) / 2.0, slabThickness));
					list.Add(new Point(0.0 - topFlangeWidth, slabThickness));
				}
				break;
			}
			IPolyLine2D result = null;
			// An empty list means the code combination was not handled, so no outline is built and
			// null is returned.
			if (list.Count > 0)
			{
				Geo2dToCommonServices.CreatePolyLine2D(Geo2dTypeConverter.GetIPointsFromPoints(list), out result);
				// A fixed closed counter-clockwise orientation makes the vertex order comparable
				// with the stored region in ComparePolylines.
				TraceTools.EnsureClosedCounterClockwise(result);
				Region2D region2D = new Region2D(result);
				Characteristics characteristics = Region2DAnalyzer.GetCharacteristics(CharacteristicPoint2D.Centroid, region2D);
				// With an area near zero, the centroid is not meaningful, so the outline is
				// returned without shifting.
				if (MathTools.AlmostZero(characteristics.Area, 1E-09))
				{
					return region2D.Outer;
				}
				Matrix matrix = default(Matrix);
				// This moves the centroid (YG, ZG) to the origin. For example, the symmetric shape
				// 0 with h = 0.6 has its centroid at (0, 0.3), so every point moves down by 0.3.
				matrix.Translate(0.0 - characteristics.YG, 0.0 - characteristics.ZG);
				return MathTools.Transform(region2D.Outer, ref matrix);
			}
			return null;
		}

		/// <summary>
		/// Returns true only if the cross-section has exactly one region that matches the rib.
		/// Named shapes are compared by dimensions, and other regions by outline geometry.
		/// </summary>
		public static bool CompareRib(ICrossSection crossSection, double b, double h, int alligmentRib, int shapeRib, double topFlangeWidth, double topFlangeWidthRight, double slabThickness)
		{
			if (crossSection == null || crossSection.Surface().Geometry.CountDiscontinuous() != 1)
			{
				return false;
			}
			IRegion2D region2D = crossSection.Surface().Geometry.Region(0);
			// A T region matches only alignment 0 with shape 0. Any other codes return false
			// without falling back to the outline comparison.
			if (region2D is ShapeT)
			{
				if (alligmentRib == 0 && shapeRib == 0)
				{
					// The region's B, H, D1 and Tft are compared in order with the flange width,
					// the total height h + slabThickness, the web width b and the slab thickness.
					double[] shapeTParameters = new double[4]
					{
						((ShapeT)region2D).B,
						((ShapeT)region2D).H,
						((ShapeT)region2D).D1,
						((ShapeT)region2D).Tft
					};
					return CheckParameters(shapeTParameters, new double[4]
					{
						topFlangeWidth,
						h + slabThickness,
						b,
						slabThickness
					});
				}
			}
			else if (region2D is ShapeTrev)
			{
				if (alligmentRib == 2 && shapeRib == 0)
				{
					double[] shapeTrevParameters = new double[4]
					{
						((ShapeTrev)region2D).B,
						((ShapeTrev)region2D).H,
						((ShapeTrev)region2D).D1,
						((ShapeTrev)region2D).Tft
					};
					return CheckParameters(new double[4]
					{
						topFlangeWidth,
						h + slabThickness,
						b,
						slabThickness
					}, shapeTrevParameters);
				}
			}
			else if (region2D is ShapeL)
			{
				// For L regions, alignment 0 compares C1 with h + slabThickness, D1 with
				// topFlangeWidth and H with the web height h. Alignment 2 uses the same mapping as
				// the T shapes.
				double[] shapeLParameters = new double[4]
				{
					((ShapeL)region2D).B,
					((ShapeL)region2D).C1,
					((ShapeL)region2D).D1,
					((ShapeL)region2D).H
				};
				if (alligmentRib == 0 && shapeRib == 1)
				{
					return CheckParameters(new double[4]
					{
						b,
						h + slabThickness,
						topFlangeWidth,
						h
					}, shapeLParameters);
				}
				if (alligmentRib == 2 && shapeRib == 1)
				{
					return CheckParameters(new double[4]
					{
						topFlangeWidth,
						h + slabThickness,
						b,
						slabThickness
					}, shapeLParameters);
				}
			}
			else if (region2D is ShapeLl)
			{
				double[] shapeLlParameters = new double[4]
				{
					((ShapeLl)region2D).B,
					((ShapeLl)region2D).C1,
					((ShapeLl)region2D).D1,
					((ShapeLl)region2D).Tft
				};
				if (alligmentRib == 0 && shapeRib == 2)
				{
					return CheckParameters(new double[4]
					{
						b,
						h + slabThickness,
						topFlangeWidth,
						h
					}, shapeLlParameters);
				}
				if (alligmentRib == 2 && shapeRib == 2)
				{
					return CheckParameters(new double[4]
					{
						topFlangeWidth,
						h + slabThickness,
						b,
						slabThickness
					}, shapeLlParameters);
				}
			}
			else
			{
				// Only regions that are none of the named shapes reach this point. A null outline
				// from unsupported codes yields false.
				IPolyLine2D generalRibPolyline = CreateGeneralRibPolyline(b, h, alligmentRib, shapeRib, topFlangeWidth, topFlangeWidthRight, slabThickness);
				if (generalRibPolyline != null)
				{
					return ComparePolylines(generalRibPolyline, region2D.Outer);
				}
			}
			return false;
		}

		/// <summary>
		/// The comparison depends on order. Both outlines must have the same segment count, start
		/// at the same point and list the same segment start points in the same sequence, each
		/// coordinate within 1e-5.
		/// </summary>
		private static bool ComparePolylines(IPolyLine2D a, IPolyLine2D b)
		{
			if (a == null || b == null || a.Segments.Count != b.Segments.Count)
			{
				return false;
			}
			if (!MathTools.AlmostEqual(a.StartPoint.X, b.StartPoint.X, 1E-05) || !MathTools.AlmostEqual(a.StartPoint.Y, b.StartPoint.Y, 1E-05))
			{
				return false;
			}
			for (int i = 0; i < a.Segments.Count; i++)
			{
				if (!MathTools.AlmostEqual(a.Segments[i].StartPoint.X, b.Segments[i].StartPoint.X, 1E-05) || !MathTools.AlmostEqual(a.Segments[i].StartPoint.Y, b.Segments[i].StartPoint.Y, 1E-05))
				{
					return false;
				}
				// For a pair of arcs, the point ConvertorWindows derives from each arc must also
				// agree within the same tolerance.
				if (a.Segments[i] is CircularArcSegment2D && b.Segments[i] is CircularArcSegment2D)
				{
					Point pointA = ConvertorWindows.ToPoint((CircularArcSegment2D)a.Segments[i]);
					Point pointB = ConvertorWindows.ToPoint((CircularArcSegment2D)b.Segments[i]);
					if (!MathTools.AlmostEqual(pointA.X, pointB.X, 1E-05) || !MathTools.AlmostEqual(pointA.Y, pointB.Y, 1E-05))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Compares the arrays element by element with a tolerance of 1e-4. Null arrays or arrays
		/// of different lengths return false.
		/// </summary>
		private static bool CheckParameters(double[] parametersReference, double[] parameters)
		{
			if (parametersReference == null || parameters == null || parametersReference.Count() != parameters.Count())
			{
				return false;
			}
			for (int i = 0; i < parametersReference.Count(); i++)
			{
				if (!MathTools.AlmostEqual(parametersReference[i], parameters[i], 0.0001))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads a value named by textHeader from the project info element nested under the
		/// reinforcement element. An empty string is returned when that element is absent.
		/// </summary>
		public static string GetHeaderString(XNamespace ns, XElement xnode, string textHeader, string inputChar, bool check, string message = "")
		{
			// The null-conditional operator means a missing outer element and a missing inner
			// element both lead to the empty-string branch.
			XElement projectInfos = xnode.Element(ns + Texts.T_REINFORCEMENTFORS)?.Element(ns + Texts.T_PROJECTINFOS);
			if (projectInfos == null)
			{
				if (check)
				{
					// When the section is missing, the check reports the project-info parse error
					// using errorMsg rather than the message argument.
					XMLTools.CheckValue(string.Empty, Texts.ERR_ParseXmlProjectInfos, xnode.ToString(), errorMsg);
				}
				return string.Empty;
			}
			string text = xml2GuiTools.GetValue(projectInfos, textHeader, inputChar);
			if (check)
			{
				XMLTools.CheckValue(text, textHeader, projectInfos.ToString(), message);
			}
			return text;
		}
	}
}
