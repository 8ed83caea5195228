/*
 * Builds a general polygon cross-section from imported XML. Each GeneralParams element yields a
 * point list: the first unrotated or IPOS shape that gives a polygon becomes the section, and
 * later rotated or RECT shapes become openings in its first component. Point lists pass through
 * CreateGeneralCssPolyLine, which drops collinear points and orients the polygon
 * counter-clockwise. Problems are recorded under actualCssName in the shared nonConformity
 * dictionary, and several failures fall back to CreateGeneralCss. A built section is moved so the
 * centroid of its main regions sits at the origin, and small helpers read parameters with a zero
 * default and derive rib top-flange widths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

using CI.Common;
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.Service;
using CI.ServicesCommon.Control;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Diagnostics;
using StructuralModelTools.Properties;

namespace StructuralModelTools
{
	public partial class XMLImportTools
	{
        /// <summary>
        /// Returns the stored value, or 0.0 when the key is absent, so a missing parameter reads
        /// the same as an explicit zero.
        /// </summary>
        private static double ParamCss(IDictionary<string, double> paramCss, string key)
		{
			if (paramCss.ContainsKey(key))
			{
				return paramCss[key];
			}
			return 0.0;
		}

        private static ICrossSection GetCssGeneralParameters(XElement nodesDef, XElement elemParam, int ideCss, int ideMaterial, ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials)
		{
			XNamespace xnamespace = elemParam.GetDefaultNamespace();
			// The child element names are read from attributes of Point1: X names the shape
			// element, Ymax the point elements and Ymin the material element.
			string shapeElementName = Utils.Convert(elemParam.Element(xnamespace + "Point1"), "X", ", ");
			string pointElementName = Utils.Convert(elemParam.Element(xnamespace + "Point1"), "Ymax", ", ");
			string materialElementName = Utils.Convert(elemParam.Element(xnamespace + "Point1"), "Ymin", ", ");
			if (nodesDef != null)
			{
				shapeElementName = XMLImportTools.CreateTextWithShiftDefCss(shapeElementName, xnamespace, nodesDef, "Pg1", "", "", "", true);
				pointElementName = XMLImportTools.CreateTextWithShiftDefCss(pointElementName, xnamespace, nodesDef, "Pg2", "", "", "", true);
				materialElementName = XMLImportTools.CreateTextWithShiftDefCss(materialElementName, xnamespace, nodesDef, "Pg3", "", "", "", true);
			}
			// An empty name is reported as a missing parameter, but processing still continues.
			if (shapeElementName.Equals(string.Empty))
			{
                GlobalMessages.Add(Resources.Error, "X", ImportUtils.GetSourceDefConverter(elemParam), XMLImportTools.missingParamMsg);
			}
			if (pointElementName.Equals(string.Empty))
			{
                GlobalMessages.Add(Resources.Error, "Ymax", ImportUtils.GetSourceDefConverter(elemParam), XMLImportTools.missingParamMsg);
			}
			if (materialElementName.Equals(string.Empty))
			{
                GlobalMessages.Add(Resources.Error, "Ymin", ImportUtils.GetSourceDefConverter(elemParam), XMLImportTools.missingParamMsg);
			}
			ICrossSection result = null;
			IEnumerable<XElement> generalParams = elemParam.Elements(xnamespace + "GeneralParams");
			int unrotatedCount = 0;
			bool ignoreReported;
			using (IEnumerator<XElement> generalParamsEnumerator = generalParams.GetEnumerator())
			{
				while (generalParamsEnumerator.MoveNext())
				{
					XElement generalParam = generalParamsEnumerator.Current;
					if (ImportUtils.GetIntAttribute(generalParam.Element(xnamespace + shapeElementName), "IsRotated") == 0)
					{
						unrotatedCount++;
					}
				}
			}
			ignoreReported = false;
			using (IEnumerator<XElement> generalParamsEnumerator = generalParams.GetEnumerator())
			{
				while (generalParamsEnumerator.MoveNext())
				{
					XElement generalParam = generalParamsEnumerator.Current;
					// Each GeneralParams element holds one shape, and its point children give the
					// vertices in document order.
					IEnumerable<XElement> pointElements = generalParam.Elements(xnamespace + pointElementName);
					List<Point> points = new List<Point>();
					IEnumerator<XElement> pointEnumerator;
					using (pointEnumerator = pointElements.GetEnumerator())
					{
						while (pointEnumerator.MoveNext())
						{
							XElement pointElement = pointEnumerator.Current;
							double x = ImportUtils.GetDoubleAttribute(pointElement, "X");
							double y = ImportUtils.GetDoubleAttribute(pointElement, "Y");
							points.Add(new Point(x, y));
						}
					}
					XElement shapeElement = generalParam.Element(xnamespace + shapeElementName);
					int isRotated = ImportUtils.GetIntAttribute(shapeElement, "IsRotated");
					string shape = ImportUtils.GetAttributeValue(shapeElement, "Shape");
					if (isRotated == 0 || shape.Equals("IPOS"))
					{
						XMLImportTools.MaterialNameFilter materialFilter = new XMLImportTools.MaterialNameFilter();
						XElement materialElement = generalParam.Element(xnamespace + materialElementName);
						materialFilter.materialString = ImportUtils.GetAttributeValue(materialElement, "Name");
						// The shape's material replaces ideMaterial only when its Name matches
						// exactly one entry of mapMaterials; no match or several matches keep the
						// incoming id.
						if (!materialFilter.materialString.Equals(string.Empty))
						{
							IEnumerable<KeyValuePair<int, IMaterial>> matchingMaterials = mapMaterials.Where(materialFilter.MatchesMaterial);
							if (matchingMaterials != null && matchingMaterials.Count() == 1)
							{
								KeyValuePair<int, IMaterial> materialEntry = matchingMaterials.First();
								ideMaterial = materialEntry.Key;
							}
						}
						// Only the first outline that yields a section builds it; each later
						// outline is reported as ignored and adds nothing.
						if (result == null)
						{
							result = XMLImportTools.CreateComponentCss(points, ideMaterial, ideCss, cssFactory, matFactory, mapMaterials);
							// CreateGeneralCssPolyLine trims points from this same list, so the
							// count here is taken after trimming. For example, four collinear
							// points shrink to two, which makes the import stop and fall back to a
							// general section.
							if (result == null && points.Count < 3)
							{
                                XMLImportTools.AddCssNonconformity(new Guid(StructuralModelTools.Resources.Nottsupported), XMLImportTools.actualCssName);
								return XMLImportTools.CreateGeneralCss(ideCss, ideMaterial, cssFactory, matFactory, mapMaterials);
							}
						}
						else if (!ignoreReported)
						{
                            XMLImportTools.AddCssNonconformity(new Guid(StructuralModelTools.Resources.AL_ArbitraryCrossSectionIgnored), XMLImportTools.actualCssName);
						}
					}
					else if (isRotated == 1 || shape.Equals("RECT"))
					{
						if (result != null)
						{
							int componentIndex = 0;
							// The same trimming applies here: a failed opening is reported only
							// when fewer than three points are left.
							if (!XMLImportTools.CreateOpeningInComponent(result, componentIndex, points) && points.Count < 3)
							{
                                XMLImportTools.AddCssNonconformity(new Guid(StructuralModelTools.Resources.OpeningIgnored), XMLImportTools.actualCssName);
							}
						}
					}
					else
					{
                        XMLImportTools.AddCssNonconformity(new Guid(StructuralModelTools.Resources.NotParsedOpening), XMLImportTools.actualCssName);
					}
				}
			}
			// No shape produced an outline, so the points are reported as unconvertible and a
			// general section is returned instead.
			if (result == null)
			{
                XMLImportTools.AddCssNonconformity(new Guid(StructuralModelTools.Resources.PointsConversion), XMLImportTools.actualCssName);
				return XMLImportTools.CreateGeneralCss(ideCss, ideMaterial, cssFactory, matFactory, mapMaterials);
			}
			// The shift edits the component regions in place, so result itself comes back centred.
			ICrossSection sectionToShift = result;
			XMLImportTools.ShiftCrossSectionToOriginal(ref sectionToShift);
			return result;
		}

        /// <summary>
        /// A missing ideMaterial is reported and replaced by NewConcrete(0). Returns null when the
        /// points give no polygon, leaving the fallback to the caller.
        /// </summary>
        private static ICrossSection CreateComponentCss(IList<Point> points, int ideMaterial, int ideCss, ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials)
		{
			IMaterial material = null;
			if (!mapMaterials.TryGetValue(ideMaterial, out material))
			{
                XMLImportTools.AddCssNonconformity(new Guid(StructuralModelTools.Resources.MaterialCss), XMLImportTools.actualCssName);
				material = matFactory.NewConcrete(0);
			}
			IPolyLine2D polyLine2D = XMLImportTools.CreateGeneralCssPolyLine(points);
			if (polyLine2D != null)
			{
				return cssFactory.NewGeneral(material, polyLine2D.CreateClone(), 0.0, 0.0, 0.0, ideCss);
			}
			return null;
		}

        /// <summary>
        /// Adds the polygon from points as an opening in the main region of the component at
        /// indexComponent. False means no section, an index past the last component, or too few
        /// points after trimming.
        /// </summary>
        private static bool CreateOpeningInComponent(ICrossSection crossSection, int indexComponent, List<Point> points)
		{
			if (crossSection == null || indexComponent >= crossSection.GetCssComponents().ToList().Count)
			{
				return false;
			}
			IPolyLine2D polyLine2D = XMLImportTools.CreateGeneralCssPolyLine(points);
			ICssComponent cssComponent = crossSection.GetCssComponents().ToList().ElementAt(indexComponent);
			if (cssComponent != null && polyLine2D != null)
			{
				cssComponent.GetMainRegion().Openings.Add(polyLine2D);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves every component so that the area centroid of all main regions taken together lands
		/// at the origin; for example, a centroid at (0.2, 0.5) shifts every outline and opening
		/// point by (-0.2, -0.5).
		/// </summary>
		private static bool ShiftCrossSectionToOriginal(ref ICrossSection crossSection)
		{
			List<IRegion2D> regions = new List<IRegion2D>();
			foreach (ICssComponent component in crossSection.GetCssComponents())
			{
				regions.Add(component.GetMainRegion());
			}
			Characteristics union = Characteristics.GetUnion(new Characteristics(), regions);
			// A near-zero total area gives no usable centroid, so the section is left where it is
			// and false is returned.
			if (Math.Abs(union.A) < 1E-09)
			{
				return false;
			}
			Matrix matrix = default(Matrix);
			matrix.Translate(0.0 - union.Cgx, 0.0 - union.Cgy);
			foreach (ICssComponent component in crossSection.GetCssComponents())
			{
				IRegion2D region = component.GetMainRegion();
				region.Outline = region.Outline.TransformWithConversion(ref matrix);
				int openingIndex = 0;
				// Openings are transformed too, which keeps them in place relative to their
				// outline.
				while (openingIndex < region.Openings.Count)
				{
					region.Openings[openingIndex] = region.Openings[openingIndex].TransformWithConversion(ref matrix);
					openingIndex++;
				}
			}
			return true;
		}

		/// <summary>
		/// Turns a point list into a counter-clockwise polygon and changes the caller's list while
		/// doing so; fewer than three points, before or after cleaning, give null.
		/// </summary>
		private static IPolyLine2D CreateGeneralCssPolyLine(IList<Point> points)
		{
			if (points == null || points.Count < 3)
			{
				return null;
			}
			int lastIndex = points.Count - 1;
			IPolyLine2D polyLine2D = null;
			// A last point that differs from the first in both X and Y, and lies on the line
			// through the first and second-to-last points, is dropped because the closing edge
			// already covers it.
			if (!(Math.Abs(points[0].X - points[lastIndex].X) < 1E-05))
			{
				if (!(Math.Abs(points[0].Y - points[lastIndex].Y) < 1E-05))
				{
					if (XMLImportTools.AreCollinear(points[0], points[lastIndex], points[lastIndex - 1]))
					{
						points.RemoveAt(lastIndex);
					}
				}
			}
			// Walking back from the end, the middle point of each collinear triple is removed; for
			// example, (0,0),(1,0),(2,0),(3,0) loses (2,0) and then (1,0), leaving two points and
			// a null result.
			for (int index = points.Count - 1; index >= 2; index += -1)
			{
				if (XMLImportTools.AreCollinear(points[index], points[index - 1], points[index - 2]))
				{
					points.RemoveAt(index - 1);
				}
			}
			if (points.Count < 3)
			{
				return null;
			}
			XMLImportTools.CreatePolyLine(points.ToList(), ref polyLine2D);
			polyLine2D.FixOrientationCCW();
			return polyLine2D;
		}

        /// <summary>
        /// Records a nonconformity id under the cross-section name item. Nothing is recorded when
        /// the dictionary is null, and the same id can be added more than once.
        /// </summary>
        private static void AddCssNonconformity(Guid giudNonConf, string item)
		{
			if (XMLImportTools.nonConformity != null)
			{
				IList<Guid> reports = null;
				if (XMLImportTools.nonConformity.ContainsKey(item))
				{
					reports = XMLImportTools.nonConformity[item];
					if (reports == null)
					{
						reports = new List<Guid>();
					}
					reports.Add(giudNonConf);
					return;
				}
				reports = new List<Guid>();
				reports.Add(giudNonConf);
				XMLImportTools.nonConformity.Add(item, reports);
			}
		}

		/// <summary>
		/// effWidthType 1 treats effWidth as a multiple of slabThickness, for example 6 × 0.2 =
		/// 1.2. Type 0 keeps effWidth for shapes 1 and 2 and halves it for shape 3, for example 1.2
		/// to 0.6. Every other combination returns effWidth unchanged.
		/// </summary>
		private static double TopFlangeWidthRib(int shapeRib, int effWidthType, double effWidth, double slabThickness)
		{
			switch (shapeRib)
			{
				case 0:
				{
					if (effWidthType == 1)
					{
						return effWidth * slabThickness;
					}
					break;
				}
				case 1:
				case 2:
				case 3:
				{
					if (effWidthType == 1)
					{
						return effWidth * slabThickness;
					}
					if (effWidthType == 0)
					{
						if (shapeRib != 3)
						{
							return effWidth;
						}
						return effWidth / 2.0;
					}
					break;
				}
			}
			return effWidth;
		}

		/// <summary>
		/// Follows the same rule without shape cases: type 1 multiplies by slabThickness, and any
		/// other type returns effWidthRight as given.
		/// </summary>
		private static double TopFlangeWidthRightRib(int effWidthType, double effWidthRight, double slabThickness)
		{
			if (effWidthType == 1)
			{
				return effWidthRight * slabThickness;
			}
			return effWidthRight;
		}
    }
}
