/*
 * Builds dimension-line geometry for cross-section drawings and adds it to Scene2D scenes.
 * PresentCrossSectionDim picks a routine from the section type: a type-specific presenter, the
 * general or composite path, or the component path. The component path turns each component into
 * its IRegion2D geometry. It then dimensions a single region's bounding box, or, for several
 * regions, the overall section bounds with chains through the centre of gravity. Dimensions are
 * drawn into a fresh scene on the layer "Dimension lines", and that scene is inserted into the
 * target as a block at scale 1, rotation 0 and the origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Presentation2D.CrossSection;

namespace GALVENO.UI.Presentation2D
{
	public partial class DimensionPresenter
	{
		/// <summary>
		/// Dimensions the combined bounding box of two section parts. Both parts are first rotated
		/// by the setup's LcsRotation, so the bounds are taken in the rotated frame. The union is
		/// built by hand: Left and Top take the minimum, and Right and Bottom take the maximum.
		/// Width goes to sceneH along the top edge and height goes to sceneV along the left edge.
		/// Each is drawn as two rows: a chain split at the coordinate-0 axis, then the total.
		/// maxDim is passed to the helper unchanged.
		/// </summary>
		private static void PresentBoundDimLinesInclLeftBottomCG(Regions2D regions, object comp, DimensionPresenterSetup dimensionPresenterSetup, Scene2D sceneH, Scene2D sceneV, double maxDim)
		{
			IRegion2D iRegion2D = CrossSectionPresenter.TranformRegion(regions.CrossSection_1stPart, dimensionPresenterSetup.LcsRotation);
			IRegion2D iRegion2D2 = CrossSectionPresenter.TranformRegion(regions.CrossSection_2ndPart, dimensionPresenterSetup.LcsRotation);
			Rect rect = iRegion2D.Outline.Bounds;
			Rect rect2 = iRegion2D2.Outline.Bounds;
			double boundsBottom = Math.Max(rect.Bottom, rect2.Bottom);
			System.Windows.Point[][] widthRows = new System.Windows.Point[2][];
			double boundsTop = Math.Min(rect.Top, rect2.Top);
			double boundsLeft = Math.Min(rect.Left, rect2.Left);
			double boundsRight = Math.Max(rect.Right, rect2.Right);
			// The first width row chains left edge, X = 0 and right edge; for left -40 and right
			// 60 it gives segments of 40 and 60, and the second row gives the total of 100.
			widthRows[0] = new System.Windows.Point[3]
			{
				new System.Windows.Point(boundsLeft, boundsTop),
				new System.Windows.Point(0.0, boundsTop),
				new System.Windows.Point(boundsRight, boundsTop)
			};
			widthRows[1] = new System.Windows.Point[2]
			{
				new System.Windows.Point(boundsLeft, boundsTop),
				new System.Windows.Point(boundsRight, boundsTop)
			};
			// The top-left corner goes in as the helper's position argument; 0.0 is the angle used
			// for width here and 270.0 the one used for height below.
			DimensionPresenterHelpers.AddDimMultiLevel(widthRows, widthRows[0][0], 0.0, sceneH, dimensionPresenterSetup, comp, maxDim);
			System.Windows.Point[][] heightRows = new System.Windows.Point[2][];
			// Height rows mirror the width rows on the left edge, split at Y = 0 instead of X = 0.
			heightRows[0] = new System.Windows.Point[3]
			{
				new System.Windows.Point(boundsLeft, boundsTop),
				new System.Windows.Point(boundsLeft, 0.0),
				new System.Windows.Point(boundsLeft, boundsBottom)
			};
			heightRows[1] = new System.Windows.Point[2]
			{
				new System.Windows.Point(boundsLeft, boundsTop),
				new System.Windows.Point(boundsLeft, boundsBottom)
			};
			DimensionPresenterHelpers.AddDimMultiLevel(heightRows, heightRows[0][0], 270.0, sceneV, dimensionPresenterSetup, comp, maxDim);
		}

		/// <summary>
		/// Dimensions one region's bounding box, taken after TranformRegion with rotation 0.0. The
		/// split point on each axis is the coordinate origin. When an edge already lies on that
		/// axis, a split would give a zero-length part, so one overall dimension is drawn instead;
		/// LengthAndComponent also forces this single form. Otherwise LengthAndTotal gives two rows
		/// (edge to axis, then total), and any other line type gives one three-point chain. The
		/// larger of height and width is passed to every helper call.
		/// </summary>
		private static void PresentRegionDim(Region2D region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
		{
			Rect rect = CrossSectionPresenter.TranformRegion(region, 0.0).Outline.Bounds;
			// Example: a region from X = 0 to X = 200 has a zero left edge, so only the 200
			// dimension is drawn, whatever DimLineType is.
			if (rect.Left.IsZero() || rect.Right.IsZero() || dimensionPresenterSetup.DimLineType == CssDimLineType.LengthAndComponent)
			{
				DimensionPresenterHelpers.AddDimH(rect.TopLeft, rect.TopRight, false, scene, dimensionPresenterSetup, comp, Math.Max(rect.Height, rect.Width), Scene2D.DimAlign.Left);
			}
			else if (dimensionPresenterSetup.DimLineType == CssDimLineType.LengthAndTotal)
			{
				System.Windows.Point[][] widthRows = new System.Windows.Point[2][];
				// The partial row ends at X = 0 on the mean Y of the top corners; both corners
				// have Y equal to Top, so this point lies on the top edge.
				widthRows[0] = new System.Windows.Point[2]
				{
					rect.TopLeft,
					new System.Windows.Point(0.0, (rect.TopLeft.Y + rect.TopRight.Y) / 2.0)
				};
				widthRows[1] = new System.Windows.Point[2]
				{
					rect.TopLeft,
					rect.TopRight
				};
				DimensionPresenterHelpers.AddDimMultiLevel(widthRows, widthRows[0][0], 0.0, scene, dimensionPresenterSetup, comp, Math.Max(rect.Height, rect.Width));
			}
			else
			{
				DimensionPresenterHelpers.AddDimH(new System.Windows.Point[3]
				{
					rect.TopLeft,
					new System.Windows.Point(0.0, (rect.TopLeft.Y + rect.TopRight.Y) / 2.0),
					rect.TopRight
				}, false, scene, dimensionPresenterSetup, comp, Math.Max(rect.Height, rect.Width));
			}
			// Regions of type ShapeO or ShapeOHollow get only the horizontal dimension; every
			// other region also gets a vertical one on its left edge.
			if (!(region is ShapeO) && !(region is ShapeOHollow))
			{
				// Same three-way choice as for width, using Top and Bottom against the Y = 0 axis.
				if (rect.Top.IsZero() || rect.Bottom.IsZero() || dimensionPresenterSetup.DimLineType == CssDimLineType.LengthAndComponent)
				{
					DimensionPresenterHelpers.AddDimV(rect.TopLeft, rect.BottomLeft, false, scene, dimensionPresenterSetup, comp, Math.Max(rect.Height, rect.Width), Scene2D.DimAlign.Left);
				}
				else if (dimensionPresenterSetup.DimLineType == CssDimLineType.LengthAndTotal)
				{
					System.Windows.Point[][] heightRows = new System.Windows.Point[2][];
					heightRows[0] = new System.Windows.Point[2]
					{
						rect.TopLeft,
						new System.Windows.Point((rect.TopLeft.X + rect.BottomLeft.X) / 2.0, 0.0)
					};
					heightRows[1] = new System.Windows.Point[2]
					{
						rect.TopLeft,
						rect.BottomLeft
					};
					DimensionPresenterHelpers.AddDimMultiLevel(heightRows, heightRows[0][0], 270.0, scene, dimensionPresenterSetup, comp, Math.Max(rect.Height, rect.Width));
				}
				else
				{
					DimensionPresenterHelpers.AddDimV(new System.Windows.Point[3]
					{
						rect.TopLeft,
						new System.Windows.Point((rect.TopLeft.X + rect.BottomLeft.X) / 2.0, 0.0),
						rect.BottomLeft
					}, false, scene, dimensionPresenterSetup, comp, Math.Max(rect.Height, rect.Width));
				}
			}
		}

		/// <summary>
		/// Public entry that chooses a dimensioning routine from crossSection.CrossSectionType,
		/// after replacing a null setup with a default one. Only the general/composite path and the
		/// default single-component path use tagObject and viewModelProvider. The type-specific
		/// presenters receive just the section, scene and setup.
		/// </summary>
		public static void PresentCrossSectionDim(ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup = null, bool tagObject = true, Func<object, object> viewModelProvider = null)
		{
			GALVENO.StructModel.Libraries.CrossSection.CrossSectionType crossSectionType = crossSection.CrossSectionType;
			if (dimensionPresenterSetup == null)
			{
				dimensionPresenterSetup = new DimensionPresenterSetup();
			}
			switch (crossSectionType)
			{
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Angle:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Rod:
				PresentCrossSection2UDim(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Circle:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Pipe:
				PresentCrossSection2LDim(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.TRectangle:
				PresentCrossSection2IDim(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BoxFlange:
				PresentCrossSectionBoxFl(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BoxWeb:
				PresentCrossSectionBoxWeb(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Box2I:
				PresentCrossSectionBox2I(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Box2U:
				PresentCrossSectionBox2U(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Box2U2PI:
				PresentCrossSectionBox2U2PI(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Box2T:
				PresentCrossSectionBox2L(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.Box4T:
				PresentCrossSectionBox4L(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BoxTriangle:
				PresentCrossSectionBoxTriangle(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.WeldedI:
				PresentCrossSectionWeldedI(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.WeldedIAsym:
				PresentCrossSectionWeldedIAsym(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.WeldedT:
				PresentCrossSectionWeldedT(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.GeneralShapeCutout:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.GeneralShapeGridDivision:
				PresentGeneralCssDim(crossSection, scene, dimensionPresenterSetup, tagObject, viewModelProvider);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.MoreComponents:
				// MoreComponents is dimensioned over the section's Bounds, with the point returned
				// by GetCentreOfGravity as the centre of gravity.
				PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, scene, dimensionPresenterSetup, GetCentreOfGravity(crossSection));
				break;
			// These types share the general path with GeneralShapeCutout and
			// GeneralShapeGridDivision above.
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.TNotched:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.TNotchedStiffened:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.ExtrudedPerfPolygon:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BeamBox:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BeamPlate:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BeamShapeChamfer:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BeamShapeChamferAssym:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BeamIShapeGen:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BeamTShape:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BeamTShapeAssym:
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.BeamTRes:
				PresentGeneralCssDim(crossSection, scene, dimensionPresenterSetup, tagObject, viewModelProvider);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CFSigma:
				PresentCrossSectionCFSigma(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CFC:
				PresentCrossSectionCFC(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CFL:
				PresentCrossSectionCFL(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CFU:
				PresentCrossSectionCFU(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CFZ:
				PresentCrossSectionCFZ(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CFZed:
				PresentCrossSectionCFZed(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CFOmega:
				PresentCrossSectionCFOmega(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CFRegPolygon:
				PresentCrossSectionCFRegPolygon(crossSection, scene, dimensionPresenterSetup);
				break;
			case GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.CF2Co:
				PresentCrossSectionCF2Co(crossSection, scene, dimensionPresenterSetup);
				break;
			default:
				// Any unlisted type falls back to its components: two or more are dimensioned
				// together as one section, while a single component is dimensioned on its own
				// bounding box and zero components draw nothing.
				if (crossSection.Components.Items.Count > 1)
				{
					PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, scene, dimensionPresenterSetup, GetCentreOfGravity(crossSection));
					break;
				}
				foreach (ICssComponent item in crossSection.Components.Items)
				{
					// Each component gets its own scene, so that its dimensions enter scene as one
					// block at scale 1, rotation 0 and the origin.
					Scene2D scene2D = new Scene2D
					{
						LayerName = "Dimension lines"
					};
					// The dimensions are tagged with the provider's result only when tagObject is
					// true and a provider exists; otherwise they are tagged with the component
					// itself.
					PresentRegionDim(item.Geometry, (tagObject && viewModelProvider != null) ? viewModelProvider(item) : item, scene2D, dimensionPresenterSetup);
					scene.AddBlockInsert(scene2D, 1.0, 0.0, default(System.Windows.Point));
				}
				break;
			}
		}

		/// <summary>
		/// Draws the bounding-box dimensions of one region into a new block. With onlyBoundsDim,
		/// the region is first rotated by LcsRotation and the dimensions carry no tagged object.
		/// Otherwise the unrotated region is dimensioned and tagged with itself. The as cast yields
		/// null when the transformed region is not a Region2D.
		/// </summary>
		public static void PresentRegion2DDim(IRegion2D region, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup, bool onlyBoundsDim)
		{
			if (dimensionPresenterSetup == null)
			{
				dimensionPresenterSetup = new DimensionPresenterSetup();
			}
			Scene2D scene2D = new Scene2D
			{
				LayerName = "Dimension lines"
			};
			if (onlyBoundsDim)
			{
				PresentRegionDim(CrossSectionPresenter.TranformRegion(region, dimensionPresenterSetup.LcsRotation) as Region2D, null, scene2D, dimensionPresenterSetup);
			}
			else
			{
				PresentRegionDim(region, region, scene2D, dimensionPresenterSetup);
			}
			scene.AddBlockInsert(scene2D, 1.0, 0.0, default(System.Windows.Point));
		}

		/// <summary>
		/// Replaces a null setup with a default one and returns the scene PresentRegionDimGrid
		/// builds; no tagged object is passed, and the as cast gives null for a region that is not
		/// a Region2D.
		/// </summary>
		public static Scene2D PresentRegion2DDimGrid(IRegion2D region, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (dimensionPresenterSetup == null)
			{
				dimensionPresenterSetup = new DimensionPresenterSetup();
			}
			return PresentRegionDimGrid(region as Region2D, null, sceneCss, dimensionPresenterSetup);
		}

		/// <summary>
		/// Uses the composite conversion when ConvertCompositeShapes returns non-null. Otherwise it
		/// falls back to dimensioning the section's components against its Bounds and centre of
		/// gravity. Only the composite branch tags the dimensions, with the section or its view
		/// model.
		/// </summary>
		private static void PresentGeneralCssDim(ICrossSection crossSection, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup,
			bool tagObject, Func<object, object> viewModelProvider)
		{
			IRegions2D composite = crossSection.ConvertCompositeShapes();
			if (composite != null)
			{
				PresentCompositeCssDim(composite, tagObject && viewModelProvider != null ? viewModelProvider(crossSection) : crossSection, sceneCss, dimensionPresenterSetup);
			}
			else
			{
				PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, sceneCss, dimensionPresenterSetup, GetCentreOfGravity(crossSection));
			}
		}

		/// <summary>
		/// Hands the regions to PresentCompositeRegionsDim under their concrete type, tested in
		/// this order; the pattern variable gives each call that static type. A regions object
		/// matching none of these types gets no dimensions.
		/// </summary>
		private static void PresentCompositeCssDim(IRegions2D regions, object comp, Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup)
		{
			if (regions is CompositeBeamTrapezoid trap)
			{
				PresentCompositeRegionsDim(trap, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamBox box)
			{
				PresentCompositeRegionsDim(box, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamBox1 box1)
			{
				PresentCompositeRegionsDim(box1, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamIgenT igenT)
			{
				PresentCompositeRegionsDim(igenT, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamPlate plate)
			{
				PresentCompositeRegionsDim(plate, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamShapeChamf shapeChamf)
			{
				PresentCompositeRegionsDim(shapeChamf, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamShapeChamfAssym shapeChamfAssym)
			{
				PresentCompositeRegionsDim(shapeChamfAssym, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamShapeIgen shapeIgen)
			{
				PresentCompositeRegionsDim(shapeIgen, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamShapeIT itShape)
			{
				PresentCompositeRegionsDim(itShape, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamShapeITAssym itAssym)
			{
				PresentCompositeRegionsDim(itAssym, comp, sceneCss, dimensionPresenterSetup);
			}
			else if (regions is CompositeBeamTresT tresT)
			{
				PresentCompositeRegionsDim(tresT, comp, sceneCss, dimensionPresenterSetup);
			}
		}
		/// <summary>
		/// Collects each component's Geometry in list order and forwards the list to the region
		/// overload; a null list draws nothing.
		/// </summary>
		public static void PresentMoreComponentsDim(IList<ICssComponent> components, System.Windows.Rect cssBounds, 
			Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup, 
			System.Windows.Point centreOfGravity = default(System.Windows.Point))
		{
			if (components != null)
			{
				var list = new List<IRegion2D>();
				foreach (var comp in components)
				{
					list.Add(comp.Geometry);
				}
				PresentMoreComponentsDim(list, cssBounds, sceneCss, dimensionPresenterSetup, centreOfGravity);
			}
		}

		/// <summary>
		/// Dimensions a set of regions. A null or empty list draws nothing, and a single region is
		/// handed to PresentRegion2DDim with onlyBoundsDim set. Two or more regions are dimensioned
		/// over cssBounds rather than their own bounds. The default centreOfGravity is (0, 0).
		/// Unlike the other entry points, this method reads dimensionPresenterSetup without
		/// replacing a null value.
		/// </summary>
		public static void PresentMoreComponentsDim(IList<IRegion2D> regions, System.Windows.Rect cssBounds,
			Scene2D sceneCss, DimensionPresenterSetup dimensionPresenterSetup,
			System.Windows.Point centreOfGravity = default(System.Windows.Point))
		{
			if (regions != null)
			{
				if (regions.Count == 1)
				{
					IRegion2D firstComponent = regions.FirstOrDefault();
					if (firstComponent != null)
					{
						PresentRegion2DDim(firstComponent, sceneCss, dimensionPresenterSetup, true);
					}
				}
				else if (regions.Count > 1)
				{
					double left = cssBounds.Left;
					double right = cssBounds.Right;
					double bottom = cssBounds.Bottom;
					double top = cssBounds.Top;
					var points = new List<System.Windows.Point>();
					// Scene bounds are read before any dimensions are added here; the top-left and
					// top-right corners are the positions handed to the helper for the width and
					// height rows.
					Rect boundsOfScene = sceneCss.Bounds;

					Scene2D scene1Df = new Scene2D();
					scene1Df.LayerName = "Dimension lines";
					// LengthAndComponent draws only the total width along the bottom edge and the
					// total height along the right edge, with no tagged object and maxDim 0.
					if (dimensionPresenterSetup.DimLineType == CssDimLineType.LengthAndComponent)
					{
						System.Windows.Point[][] hData = new System.Windows.Point[1][];
						hData[0] = new System.Windows.Point[2]
						{
						new System.Windows.Point(left, bottom),
						new System.Windows.Point(right, bottom)
						};
						DimensionPresenterHelpers.AddDimMultiLevel(hData, boundsOfScene.TopLeft, 0.0, scene1Df, dimensionPresenterSetup, null, 0.0);
						System.Windows.Point[][] vData = new System.Windows.Point[1][];
						vData[0] = new System.Windows.Point[2]
						{
						new System.Windows.Point(right, top),
						new System.Windows.Point(right, bottom)
						};
						DimensionPresenterHelpers.AddDimMultiLevel(vData, boundsOfScene.TopRight, 270.0, scene1Df, dimensionPresenterSetup, null, 0.0);
					}
					else
					{
						double markAngle = -0.003;
						// Every point farther than 1E-05 from the origin on either axis gets a
						// black Rectangle45 mark drawn at markAngle.
						foreach (System.Windows.Point item in points.Where(delegate (System.Windows.Point p)
						{
							return !p.X.IsZero(1E-05) || !p.Y.IsZero(1E-05);
						}))
						{
							scene1Df.AddMark(item, Scene2D.MarkShape.Rectangle45, markAngle, Colors.Black);
						}

						// Width row count is 1 for the total, plus 1 when any point has a non-zero
						// X, plus 1 when neither left nor right is zero. Example: left -50, right
						// 150, centre of gravity X 20, and no point off X = 0 gives 2 rows. The
						// first is the chain left, 20, right with segments 70 and 130; the second
						// is the total 200.
						int peakCount = ((!points.Any(delegate (System.Windows.Point p)
						{
							return !p.X.IsZero(1E-05);
						})) ? 1 : 2);
						peakCount = ((left.IsZero(1E-05) || right.IsZero(1E-05)) ? peakCount : (peakCount + 1));
						System.Windows.Point[][] widthRows = new System.Windows.Point[peakCount][];
						int rowIndex = 0;
						if (points.Any(delegate (System.Windows.Point p)
						{
							return !p.X.IsZero(1E-05);
						}))
						{
							// The point row is completed with the centre of gravity X (when no
							// point sits at X = 0) and with the left and right edges, all on the
							// bottom edge. It is then sorted by X so it reads as one chain.
							if (!points.Any(delegate (System.Windows.Point p)
							{
								return p.X.IsZero(1E-05);
							}))
							{
								points.Add(new System.Windows.Point(centreOfGravity.X, bottom));
							}
							if (!points.Any(delegate (System.Windows.Point p)
							{
								return p.X.IsEqual(left, 1E-05);
							}))
							{
								points.Add(new System.Windows.Point(left, bottom));
							}
							if (!points.Any(delegate (System.Windows.Point p)
							{
								return p.X.IsEqual(right, 1E-05);
							}))
							{
								points.Add(new System.Windows.Point(right, bottom));
							}
							widthRows[0] = points.OrderBy((System.Windows.Point p) => p.X).ToArray();
							rowIndex++;
						}
						// The chain through the centre of gravity X is drawn only when neither
						// edge is zero, which matches the extra row counted above.
						if (!left.IsZero(1E-05) && !right.IsZero(1E-05))
						{
							widthRows[rowIndex] = new System.Windows.Point[3]
							{
							new System.Windows.Point(left, bottom),
							new System.Windows.Point(centreOfGravity.X, bottom),
							new System.Windows.Point(right, bottom)
							};
							rowIndex++;
						}
						// The last row is always the total width, so the index rowIndex must not go
						// past peakCount - 1.
						widthRows[rowIndex] = new System.Windows.Point[2]
						{
						new System.Windows.Point(left, bottom),
						new System.Windows.Point(right, bottom)
						};
						DimensionPresenterHelpers.AddDimMultiLevel(widthRows, boundsOfScene.TopLeft, 0.0, scene1Df, dimensionPresenterSetup, null, 0.0);
						// points now includes any bottom-edge points added for the width rows, so
						// the height checks below also see them. The height row count follows the
						// same rule as width, using top and bottom.
						peakCount = ((!points.Any(delegate (System.Windows.Point p)
						{
							return !p.Y.IsZero(1E-05);
						})) ? 1 : 2);
						peakCount = ((bottom.IsZero(1E-05) || top.IsZero(1E-05)) ? peakCount : (peakCount + 1));
						System.Windows.Point[][] heightRows = new System.Windows.Point[peakCount][];
						rowIndex = 0;
						if (points.Any(delegate (System.Windows.Point p)
						{
							return !p.Y.IsZero(1E-05);
						}))
						{
							// Missing centre of gravity Y, top and bottom points are added on the
							// right edge, and the row is sorted by Y.
							if (!points.Any(delegate (System.Windows.Point p)
							{
								return p.Y.IsZero(1E-05);
							}))
							{
								points.Add(new System.Windows.Point(right, centreOfGravity.Y));
							}
							if (!points.Any(delegate (System.Windows.Point p)
							{
								return p.Y.IsEqual(top, 1E-05);
							}))
							{
								points.Add(new System.Windows.Point(right, top));
							}
							if (!points.Any(delegate (System.Windows.Point p)
							{
								return p.Y.IsEqual(bottom, 1E-05);
							}))
							{
								points.Add(new System.Windows.Point(right, bottom));
							}
							heightRows[0] = points.OrderBy((System.Windows.Point p) => p.Y).ToArray();
							rowIndex++;
						}
						// The chain through the centre of gravity Y is drawn only when neither top
						// nor bottom is zero, matching the count rule above.
						if (!top.IsZero(1E-05) && !bottom.IsZero(1E-05))
						{
							heightRows[rowIndex] = new System.Windows.Point[3]
							{
							new System.Windows.Point(right, top),
							new System.Windows.Point(right, centreOfGravity.Y),
							new System.Windows.Point(right, bottom)
							};
							rowIndex++;
						}
						heightRows[rowIndex] = new System.Windows.Point[2]
						{
						new System.Windows.Point(right, top),
						new System.Windows.Point(right, bottom)
						};
						// Height rows are placed from the scene's top-right corner with angle
						// 270.0.
						DimensionPresenterHelpers.AddDimMultiLevel(heightRows, boundsOfScene.TopRight, 270.0, scene1Df, dimensionPresenterSetup, null, 0.0);
					}

					// All dimensions built here go into sceneCss as one block at scale 1, rotation
					// 0 and the origin.
					sceneCss.AddBlockInsert(scene1Df, 1.0, 0.0, default(System.Windows.Point));
				}
			}
		}
	}
}
