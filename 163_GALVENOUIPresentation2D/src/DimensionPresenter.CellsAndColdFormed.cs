/*
 * Turns the dimension parameters of cell regions and of cold-formed cross-sections into dimension
 * lines, labels and marks on a Scene2D. For a cell region, PresentCellBaseOuterDim builds stacked
 * rows of points along the outline's top and left edges and passes them to
 * DimensionPresenterHelpers.AddDimMultiLevel. PresentCellBaseInnerVertDim builds the inner
 * vertical rows in a separate scene and inserts that scene as a block, and LabelCellBasePoints
 * names the joint points when the setup asks for it. Each cold-formed presenter reads points from
 * fixed segment indices of a component outline and hands them to AddDimH, AddDimV and
 * AddDimRadius. It falls back to PresentMoreComponentsDim when the outline has too few segments
 * for those indices.
 */
using System;
using System.Collections.Generic;
using CI.Geometry2D;
using CI.GiCL2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection.ThinWall;
using System.Windows;
using System.Windows.Media;
using GALVENO.UI.Presentation2D.CrossSection;

namespace GALVENO.UI.Presentation2D
{
    /// <summary>
    /// Presentation of dimensions.
    /// </summary>
    public partial class DimensionPresenter
    {
        /// <summary>
        /// Builds horizontal chain rows along the top edge and vertical rows along the left edge of
        /// the cell outline, then draws each set with AddDimMultiLevel. Optional joint rows come
        /// first in each list, followed by the fixed row of all BOut (or HOut) parts, a three-point
        /// background row and a single overall row. Each row is a Point[] whose consecutive points
        /// mark the ends of that level's dimensions.
        /// </summary>
        private static void PresentCellBaseOuterDim(CellBase region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
        {
            // horizontal
            // get cellbase size
            double top = region.Outline.Bounds.Top;
            double bottom = region.Outline.Bounds.Bottom;
            double left = region.Outline.Bounds.Left;
            double right = region.Outline.Bounds.Right;

            // add horizontal dim names start x - end x
            List<Point[]> hPlaces = new List<Point[]>();

            // joint nodes before in b1 level
            if ((region.JO1 && !region.BOut11.IsZero()) || (region.JO2 && !region.BOut12.IsZero()) || (region.JO3 && !region.BOut21.IsZero()))
            {
                // The test above guarantees that at least one of JO1, JO2 and JO3 has a non-zero
                // offset, so whichever branch runs adds a row with at least two points. When JO1
                // and JO2 both carry offsets they get separate rows, since both start at the left
                // corner (left, top).
                if (region.JO1 && !region.BOut11.IsZero() && region.JO2 && !region.BOut12.IsZero())
                {
                    hPlaces.Add(
                        new[]
                            {
                                new Point(left, top),
                                new Point(left + region.BOut11, top)
                            });
                    // Example: left = -100 and BOut12 = 30 give -100 to -70. With JO3, BOut1 = 40,
                    // BOut2 = 50 and BOut21 = 10, the row continues with -20 and -10, so JO3's
                    // offset is measured back from the end of BOut1 + BOut2.
                    List<Point> plBOut12 = new List<Point> { new Point(left, top), new Point(left + region.BOut12, top) };
                    if (region.JO3 && !region.BOut21.IsZero())
                    {
                        plBOut12.Add(new Point(left + region.BOut1 + region.BOut2 - region.BOut21, top));
                        plBOut12.Add(new Point(left + region.BOut1 + region.BOut2, top));
                    }
                    hPlaces.Add(plBOut12.ToArray());
                }
                else
                {
                    // Here JO1 and JO2 do not both have offsets; JO1's BOut11 is taken when it is
                    // non-zero, otherwise JO2's BOut12.
                    List<Point> plBOut1X = new List<Point>();
                    if ((region.JO1 && !region.BOut11.IsZero()) || (region.JO2 && !region.BOut12.IsZero()))
                    {
                        plBOut1X.Add(new Point(left, top));
                        plBOut1X.Add(new Point(region.JO1 && !region.BOut11.IsZero() ? left + region.BOut11 : left + region.BOut12, top));
                    }
                    if (region.JO3 && !region.BOut21.IsZero())
                    {
                        plBOut1X.Add(new Point(left + region.BOut1 + region.BOut2 - region.BOut21, top));
                        plBOut1X.Add(new Point(left + region.BOut1 + region.BOut2, top));
                    }
                    hPlaces.Add(plBOut1X.ToArray());
                }
            }

            // static b1 level
            hPlaces.Add(
                new[]
                    {
                        new Point(left, top),
                        new Point(left + region.BOut1, top),
                        new Point(left + region.BOut1 + region.BOut2, top),
                        new Point(0, top),
                        new Point(region.BOut3, top),
                        new Point(region.BOut2 + region.BOut3, top),
                        new Point(right, top)
                    });

            // bckgr len
            hPlaces.Add(
                 new[]
                    {
                        new Point(left, top),
                        new Point(0, top),
                        new Point(right, top)
                    });

            // total middle
            hPlaces.Add(
                 new[]
                    {
                        new Point(left, top),
                        new Point(right, top)
                    });

            // Copies the rows into the jagged array that AddDimMultiLevel takes, because the list
            // variable is reused for the vertical rows next.
            Point[][] hPlacesArray = new Point[hPlaces.Count][];
            for (int pi = 0; pi < hPlaces.Count; pi++)
            {
                hPlacesArray[pi] = hPlaces[pi];
            }

            // vertical
            hPlaces = new List<Point[]>();
            // Vertical rows run down the left edge with y = top plus offsets: HOut21 and HOut22
            // are measured back up from top + HOut3 + HOut2, and HOut31 down from top. Example:
            // top = 0, HOut3 = 10, HOut2 = 40 and HOut21 = 15 give a JO1 row from 35 to 50.
            if ((region.JO1 && !region.HOut21.IsZero()) || (region.JO2 && !region.HOut22.IsZero()) || (region.JO3 && !region.HOut31.IsZero()))
            {
                // As in the horizontal case, JO1 and JO2 together get separate rows because both
                // end at top + HOut3 + HOut2; the JO3 part, when present, is listed before the JO2
                // part.
                if (region.JO1 && !region.HOut21.IsZero() && region.JO2 && !region.HOut22.IsZero())
                {
                    hPlaces.Add(
                        new[]
                            {
                                new Point(left, top + region.HOut3 + region.HOut2 - region.HOut21),
                                new Point(left, top + region.HOut3 + region.HOut2)
                            });
                    List<Point> plHOut22 = new List<Point>();
                    if (region.JO3 && !region.HOut31.IsZero())
                    {
                        plHOut22.Add(new Point(left, top));
                        plHOut22.Add(new Point(left, top + region.HOut31));
                    }
                    plHOut22.Add(new Point(left, top + region.HOut3 + region.HOut2 - region.HOut22));
                    plHOut22.Add(new Point(left, top + region.HOut3 + region.HOut2));
                    hPlaces.Add(plHOut22.ToArray());
                }
                else
                {
                    // The outer test guarantees that at least one of the two blocks below adds
                    // points, so this row is never empty.
                    List<Point> plHOut2X = new List<Point>();
                    if (region.JO3 && !region.HOut31.IsZero())
                    {
                        plHOut2X.Add(new Point(left, top));
                        plHOut2X.Add(new Point(left, top + region.HOut31));
                    }
                    if ((region.JO1 && !region.HOut21.IsZero()) || (region.JO2 && !region.HOut22.IsZero()))
                    {
                        plHOut2X.Add(
                                new Point(left, region.JO1 && !region.HOut21.IsZero() ? top + region.HOut3 + region.HOut2 - region.HOut21 : top + region.HOut3 + region.HOut2 - region.HOut22));
                        plHOut2X.Add(new Point(left, top + region.HOut3 + region.HOut2));
                    }
                    hPlaces.Add(plHOut2X.ToArray());
                }
            }

            // static h2
            hPlaces.Add(
                      new[]
                    {
                        new Point(left, top),
                        new Point(left, top + region.HOut3),
                        new Point(left, top + region.HOut3 + region.HOut2),
                        new Point(left, top + region.HOut3 + region.HOut2 + region.HOut1),
                        new Point(left, bottom)
                    });

            // bckgr len
            hPlaces.Add(
                 new[]
                    {
                        new Point(left, top),
                        new Point(left, 0),
                        new Point(left, bottom)
                    });

            // total middle
            hPlaces.Add(
                 new[]
                    {
                        new Point(left, top),
                        new Point(left, bottom)
                    });

            // The first point of the first row, vPlacesArray[0][0], is passed as the reference
            // point below, so every first row must hold a point; the non-empty rows above ensure
            // that.
            Point[][] vPlacesArray = new Point[hPlaces.Count][];
            for (int pi = 0; pi < hPlaces.Count; pi++)
            {
                vPlacesArray[pi] = hPlaces[pi];
            }

            // text height
            double maxDimSize = Math.Max(region.Outline.Bounds.Height, region.Outline.Bounds.Width);

            // dim add
            DimensionPresenterHelpers.AddDimMultiLevel(hPlacesArray, hPlacesArray[0][0], 0, scene, dimensionPresenterSetup, comp, maxDimSize);
            // The angle argument is 0 for the horizontal rows and 270 for the vertical rows, both
            // drawn directly into the caller's scene.
            DimensionPresenterHelpers.AddDimMultiLevel(vPlacesArray, vPlacesArray[0][0], 270, scene, dimensionPresenterSetup, comp, maxDimSize);
        }

        /// <summary>
        /// Builds the inner vertical dimension rows at x = 0 from the HIn parts and joint offsets,
        /// draws them into a fresh scene and inserts that scene into the caller's scene as a block.
        /// Rows are stacked down from top with HIn5 first, then HIn4, HIn3, HIn2 and HIn1.
        /// </summary>
        private static void PresentCellBaseInnerVertDim(CellBase region, object comp, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
        {
            // bottom dims
            // get cellbase size
            double top = region.Outline.Bounds.Top;
            
            List<Point[]> hPlaces = new List<Point[]>();
            // Any of the five inner joints with a non-zero offset adds joint rows; the extra
            // parentheses around the JI4/JI5 pair do not change the result.
            if ((region.JI1 && !region.HIn21.IsZero()) || (region.JI2 && !region.HIn22.IsZero()) || (region.JI3 && !region.HIn31.IsZero()) || ((region.JI4 && !region.HIn42.IsZero()) || (region.JI5 && !region.HIn41.IsZero())))
            {
                // A separate row is added when JI1 and JI2 both have offsets or when JI4 and JI5
                // both have offsets. It holds JI5's part from HIn5 and JI1's part back from the
                // end of HIn2, and the combined row built next still follows it.
                if ((region.JI1 && !region.HIn21.IsZero() && region.JI2 && !region.HIn22.IsZero()) || (region.JI4 && !region.HIn42.IsZero() && region.JI5 && !region.HIn41.IsZero()))
                {
                    List<Point> plHIn21 = new List<Point>();
                    if (region.JI4 && !region.HIn42.IsZero() && region.JI5 && !region.HIn41.IsZero())
                    {
                        plHIn21.Add(new Point(0, top + region.HIn5));
                        plHIn21.Add(new Point(0, top + region.HIn5 + region.HIn41));
                    }
                    if (region.JI1 && !region.HIn21.IsZero() && region.JI2 && !region.HIn22.IsZero())
                    {
                        plHIn21.Add(new Point(0, top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2 - region.HIn21));
                        plHIn21.Add(new Point(0, top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2));
                    }
                    hPlaces.Add(plHIn21.ToArray());
                }
                // This row is added whenever any joint applies, after the optional row above, and
                // it takes JI4 over JI5 and JI2 over JI1 when both are present. Example: top = 0,
                // HIn5 = 5, HIn4 = 20, HIn3 = 30, HIn2 = 40 and HIn22 = 10 give a JI2 part from 85
                // to 95.
                List<Point> plHIn2X = new List<Point>();
                // && binds tighter than ||, so this reads as JI4 with HIn42, or JI5 with HIn41.
                if ((region.JI4 && !region.HIn42.IsZero()) || region.JI5 && !region.HIn41.IsZero())
                {
                    plHIn2X.Add(new Point(0, top + region.HIn5));
                    plHIn2X.Add(new Point(0, region.JI4 && !region.HIn42.IsZero()
                                                 ? top + region.HIn5 + region.HIn42
                                                 : top + region.HIn5 + region.HIn41));
                }
                // JI3's offset is measured back from the end of HIn3.
                if (region.JI3 && !region.HIn31.IsZero())
                {
                    plHIn2X.Add(new Point(0, top + region.HIn5 + region.HIn4 + region.HIn3 - region.HIn31));
                    plHIn2X.Add(new Point(0, top + region.HIn5 + region.HIn4 + region.HIn3));
                }
                if ((region.JI1 && !region.HIn21.IsZero()) || (region.JI2 && !region.HIn22.IsZero()))
                {
                    plHIn2X.Add(
                        new Point(
                            0,
                            region.JI2 && !region.HIn22.IsZero()
                                ? top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2 - region.HIn22
                                : top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2 - region.HIn21));
                    plHIn2X.Add(new Point(0, top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2));
                }
                hPlaces.Add(plHIn2X.ToArray());
            }

            // static h1
            hPlaces.Add(
                new[]
                    {
                        new Point(0, top),
                        new Point(0, top + region.HIn5),
                        new Point(0, top + region.HIn5 + region.HIn4),
                        new Point(0, top + region.HIn5 + region.HIn4 + region.HIn3),
                        new Point(0, top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2),
                        new Point(0, top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2 + region.HIn1)
                    });

            Point[][] vPlacesArray = new Point[hPlaces.Count][];
            for (int pi = 0; pi < hPlaces.Count; pi++)
            {
                vPlacesArray[pi] = hPlaces[pi];
            }

            // The inner rows go into their own scene, so they reach the caller's scene only
            // through the block insert at the end.
            Scene2D blockScene = new Scene2D();
            // The rows sit at x = 0, while the dimension position is a fifth of BIn1 across on the
            // top edge; BIn1 = 50 gives x = 10.
            var dimPosition = new Point(region.BIn1 / 5.0, top);
            // Only the three middle heights feed maxDimSize, so HIn5 and HIn1 do not affect it.
            double maxDimSize = region.HIn2 + region.HIn3 + region.HIn4;       // text height
            // The angle here is 90, whereas the outer vertical rows use 270.
            DimensionPresenterHelpers.AddDimMultiLevel(vPlacesArray, dimPosition, 90, blockScene, dimensionPresenterSetup, comp, maxDimSize);

            // Without this insert, nothing drawn into blockScene would appear in the caller's
            // scene.
            scene.AddBlockInsert(blockScene, 1, 0, default(Point), string.Empty, null);
        }

        /// <summary>
        /// Draws a name and a point mark at each joint whose flag is set, at the same coordinates
        /// where the joint rows of the dimension methods end. Nothing is drawn unless
        /// LabelSpecialPoints is set.
        /// </summary>
        private static void LabelCellBasePoints(CellBase region, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
        {
            if (!dimensionPresenterSetup.LabelSpecialPoints)
            {
                return;
            }

            double top = region.Outline.Bounds.Top;
            double left = region.Outline.Bounds.Left;

            // These sizes, the alignment and the colour apply to every label and mark below.
            double textHeight = -0.0045;
            double markSize = -0.0040;
            Scene2D.TextAlign textAlign = Scene2D.TextAlign.MiddleLeft;
            Color color = Colors.DarkRed;
            var fontPattern = new Scene2D.FontPattern(string.Empty, color, Scene2D.FontStyle.Bold);

            Point position;
            // Outer joints take x from the left edge plus BOut offsets and y from top plus HOut
            // offsets, matching the outer row ends; JO1, for instance, sits at x = left + BOut11,
            // y = top + HOut3 + HOut2 - HOut21.
            if (region.JO1)
            {
                position = new Point(left + region.BOut11, top + region.HOut3 + region.HOut2 - region.HOut21);
                scene.AddText("JO1", textHeight, position, 0, textAlign, fontPattern);
                scene.AddMark(position, Scene2D.MarkShape.Point, markSize, color, null);
            }

            if (region.JO2)
            {
                position = new Point(left + region.BOut12, top + region.HOut3 + region.HOut2 - region.HOut22);
                scene.AddText("JO2", textHeight, position, 0, textAlign, fontPattern);
                scene.AddMark(position, Scene2D.MarkShape.Point, markSize, color, null);
            }

            if (region.JO3)
            {
                position = new Point(left + region.BOut1 + region.BOut2 - region.BOut21, top + region.HOut31);
                scene.AddText("JO3", textHeight, position, 0, textAlign, fontPattern);
                scene.AddMark(position, Scene2D.MarkShape.Point, markSize, color, null);
            }

            // Inner joints use negated BIn offsets for x, so positive offsets put them left of x =
            // 0, with y taken from the inner HIn rows; BIn11 = 15 puts JI1 at x = -15.
            if (region.JI1)
            {
                position = new Point(-region.BIn11, top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2 - region.HIn21);
                scene.AddText("JI1", textHeight, position, 0, textAlign, fontPattern);
                scene.AddMark(position, Scene2D.MarkShape.Point, markSize, color, null);
            }

            if (region.JI2)
            {
                position = new Point(-region.BIn12, top + region.HIn5 + region.HIn4 + region.HIn3 + region.HIn2 - region.HIn22);
                scene.AddText("JI2", textHeight, position, 0, textAlign, fontPattern);
                scene.AddMark(position, Scene2D.MarkShape.Point, markSize, color, null);
            }

            if (region.JI3)
            {
                position = new Point(-region.BIn21, top + region.HIn5 + region.HIn4 + region.HIn3 - region.HIn31);
                scene.AddText("JI3", textHeight, position, 0, textAlign, fontPattern);
                scene.AddMark(position, Scene2D.MarkShape.Point, markSize, color, null);
            }

            if (region.JI4)
            {
                position = new Point(-region.BIn32, top + region.HIn5 + region.HIn42);
                scene.AddText("JI4", textHeight, position, 0, textAlign, fontPattern);
                scene.AddMark(position, Scene2D.MarkShape.Point, markSize, color, null);
            }

            if (region.JI5)
            {
                position = new Point(-region.BIn31, top + region.HIn5 + region.HIn41);
                scene.AddText("JI5", textHeight, position, 0, textAlign, fontPattern);
                scene.AddMark(position, Scene2D.MarkShape.Point, markSize, color, null);
            }
        }

        /// <summary>
        /// Dimensions a CrossSectionCFSigma from fixed segment indices of its first component's
        /// outline, up to index 35, and of the thin-wall polyline, indices 2 to 5. crossSection
        /// must be a CrossSectionCFSigma and its first component's geometry a
        /// CssSteelShapeThinWall, because both cast results are dereferenced directly.
        /// </summary>
        private static void PresentCrossSectionCFSigma(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
        {
            Rect2D boundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, -1);

            CrossSectionCFSigma csc = crossSection as CrossSectionCFSigma;
            // Example: Height 200 and Width 70 pass 200 to every dimension call below.
            double maxDimSize = Math.Max(csc.Height, csc.Width);       // text height

            IPolyLine2D p = crossSection.Components.Items[0].Geometry.Outline;
            CssSteelShapeThinWall thinWall = crossSection.Components.Items[0].Geometry as CssSteelShapeThinWall;
            // Segment 35 is the highest index read, so an outline with fewer than 36 segments is
            // dimensioned generically by PresentMoreComponentsDim using the section bounds.
            if ((p.Segments.Count < 36))
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, scene, dimensionPresenterSetup, default(Point));
                return;
            }

            // horizontal dim top
            var bottom = boundary.Bottom;

            // Three x positions, from the left edge through the end points of segments 26 and 18,
            // form one horizontal chain at the boundary's Bottom y.
            var placements = new Point[] {
                new Point(boundary.Left, bottom),
                new Point(p.Segments[26].EndPoint.X, bottom),
                new Point(p.Segments[18].EndPoint.X, bottom)
            };
            // above is false for the chains placed on the boundary's bottom and left edges and
            // true for the right chain and the chain between outline points.
            bool above = false;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // vertical dim left
            var left = boundary.Left;

            // The left chain combines outline y values from segments 32 and 20 with y values of
            // segments 2 to 5 of the thin-wall polyline.
            placements = new Point[] {
                new Point(left, p.Segments[32].EndPoint.Y),
                new Point(left, thinWall.Polyline.Segments[2].EndPoint.Y),
                new Point(left, thinWall.Polyline.Segments[3].EndPoint.Y),
                new Point(left, thinWall.Polyline.Segments[4].EndPoint.Y),
                new Point(left, thinWall.Polyline.Segments[5].EndPoint.Y),
                new Point(left, p.Segments[20].EndPoint.Y)
            };
            above = false;

            DimensionPresenterHelpers.AddDimV(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // vertical dim right
            var right = boundary.Right;

            // The right chain measures only between the end points of outline segments 32 and 35.
            placements = new Point[]
                {
                    new Point(right, p.Segments[32].EndPoint.Y), new Point(right, p.Segments[35].EndPoint.Y),
                };
            above = true;

            DimensionPresenterHelpers.AddDimV(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // horizontal dim bottom
            placements = new Point[] 
            { 
                new Point(p.Segments[8].EndPoint.X, p.Segments[8].EndPoint.Y), 
                new Point(p.Segments[26].EndPoint.X, p.Segments[25].EndPoint.Y) 
            };
            // The last chain runs between outline points themselves, pairing segment 8's end point
            // with segment 26's x and segment 25's y.
            above = true;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);
            
            // radius
            CircularArcSegment2D car = p.Segments[1] as CircularArcSegment2D;
            // The arc's start point is the end of segment 0, and GetCentre and GetRadius take it
            // by ref to resolve the arc's centre and radius.
            Point pa = p.Segments[0].EndPoint; // start of arc segment
            Point centre = car.GetCentre(ref pa);
            double radius1 = car.GetRadius(ref pa);
            // Segment 1 must be a CircularArcSegment2D, or car is null; 45 is the angle argument
            // for this radius dimension.
            DimensionPresenterHelpers.AddDimRadius(centre, radius1, 45, scene, dimensionPresenterSetup, null);
        }

        /// <summary>
        /// Dimensions a CrossSectionCFC from fixed segment indices of its first component's
        /// outline, reading up to index 16, so outlines with fewer than 19 segments go to
        /// PresentMoreComponentsDim. It adds an overall width chain, a left chain of four outline
        /// heights, a chain between two outline points and the radius of segment 1. crossSection
        /// must be a CrossSectionCFC for csc to be non-null.
        /// </summary>
        private static void PresentCrossSectionCFC(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
        {
            Rect2D boundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, -1);

            CrossSectionCFC csc = crossSection as CrossSectionCFC;
            double maxDimSize = Math.Max(csc.Height, csc.Width);       // text height

            IPolyLine2D p = crossSection.Components.Items[0].Geometry.Outline;
            if ((p.Segments.Count < 19))
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, scene, dimensionPresenterSetup, default(Point));
                return;
            }

            // horizontal dim top
            var bottom = boundary.Bottom;

            var placements = new Point[] {
                new Point(boundary.Left, bottom),
                new Point(boundary.Right, bottom)
            };
            bool above = false;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // vertical dim left
            var left = boundary.Left;

            // The points include the outline's start point as well as segment end points, in the
            // order passed to AddDimV.
            placements = new Point[] {
                new Point(left, p.Segments[16].EndPoint.Y),
                new Point(left, p.StartPoint.Y),
                new Point(left, p.Segments[9].EndPoint.Y),
                new Point(left, p.Segments[12].EndPoint.Y)
            };

            above = false;

            DimensionPresenterHelpers.AddDimV(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // horizontal dim bottom
            placements = new Point[]
            {
                new Point(p.Segments[4].EndPoint.X, p.Segments[4].EndPoint.Y), 
                new Point(p.Segments[13].EndPoint.X, p.Segments[13].EndPoint.Y) 
            };
            above = true;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // radius
            CircularArcSegment2D car = p.Segments[1] as CircularArcSegment2D;
            Point pa = p.Segments[0].EndPoint; // start of arc segment
            Point centre = car.GetCentre(ref pa);
            double radius1 = car.GetRadius(ref pa);
            DimensionPresenterHelpers.AddDimRadius(centre, radius1, 45, scene, dimensionPresenterSetup, null);
        }

        /// <summary>
        /// Dimensions a CrossSectionCF2Co, which needs at least two components: the second
        /// component's outline p drives all chains and the radius, while the first component's
        /// outline pc supplies one x on the top chain.
        /// </summary>
        private static void PresentCrossSectionCF2Co(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
        {
            Rect2D boundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, -1);

            CrossSectionCF2Co csc = crossSection as CrossSectionCF2Co;
            // The width term counts two widths plus Distance; Width 60 and Distance 20 give 140,
            // which is used when it exceeds Height.
            double maxDimSize = Math.Max(csc.Height, 2 * csc.Width + csc.Distance);       // text height

            IPolyLine2D p = crossSection.Components.Items[1].Geometry.Outline;
            IPolyLine2D pc = crossSection.Components.Items[0].Geometry.Outline;
            // The count check applies to p, whose highest read index is 16.
            if ((p.Segments.Count < 19))
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, scene, dimensionPresenterSetup, default(Point));
                return;
            }

            // horizontal dim top
            var bottom = boundary.Bottom;

            // The top chain mixes x values from both components: the left edge, pc's segment 4,
            // and p's segments 13 and 9.
            var placements = new Point[] {
                new Point(boundary.Left, bottom),
                new Point(pc.Segments[4].EndPoint.X, bottom),
                new Point(p.Segments[13].EndPoint.X, bottom),
                new Point(p.Segments[9].EndPoint.X, bottom)
            };
            bool above = false;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // vertical dim left
            var left = boundary.Left;

            placements = new Point[] {
                new Point(left, p.Segments[16].EndPoint.Y),
                new Point(left, p.StartPoint.Y),
                new Point(left, p.Segments[9].EndPoint.Y),
                new Point(left, p.Segments[12].EndPoint.Y)
            };
            above = false;

            DimensionPresenterHelpers.AddDimV(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // horizontal dim bottom
            placements = new Point[]
            {
                new Point(p.Segments[4].EndPoint.X, p.Segments[4].EndPoint.Y), 
                new Point(p.Segments[13].EndPoint.X, p.Segments[13].EndPoint.Y) 
            };
            above = true;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);
            
            // radius
            CircularArcSegment2D car = p.Segments[1] as CircularArcSegment2D;
            Point pa = p.Segments[0].EndPoint; // start of arc segment
            Point centre = car.GetCentre(ref pa);
            double radius1 = car.GetRadius(ref pa);
            DimensionPresenterHelpers.AddDimRadius(centre, radius1, 45, scene, dimensionPresenterSetup, null);
        }

        /// <summary>
        /// Dimensions a CrossSectionCFL with an overall width chain, an overall height chain, a
        /// chain between the end points of segments 0 and 5, and the radius of segment 1 at angle
        /// 225. Index 5 is the highest read, and outlines with fewer than 7 segments go to
        /// PresentMoreComponentsDim.
        /// </summary>
        private static void PresentCrossSectionCFL(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
        {
            Rect2D boundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, -1);

            CrossSectionCFL csc = crossSection as CrossSectionCFL;
            double maxDimSize = Math.Max(csc.Height, csc.Width);       // text height

            IPolyLine2D p = crossSection.Components.Items[0].Geometry.Outline;
            if ((p.Segments.Count < 7))
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, scene, dimensionPresenterSetup, default(Point));
                return;
            }

            // horizontal dim top
            var bottom = boundary.Bottom;

            var placements = new Point[] {
                new Point(boundary.Left, bottom),
                new Point(boundary.Right, bottom)
            };
            bool above = false;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // vertical dim left
            var left = boundary.Left;

            // The left chain spans the boundary from top to bottom, giving the full height in one
            // dimension.
            placements = new Point[] {
                new Point(left, boundary.Top),
                new Point(left, boundary.Bottom)
            };

            above = false;

            DimensionPresenterHelpers.AddDimV(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);


            // horizontal dim bottom
            placements = new Point[]
            {
                new Point(p.Segments[0].EndPoint.X, p.Segments[0].EndPoint.Y), 
                new Point(p.Segments[5].EndPoint.X, p.Segments[5].EndPoint.Y) 
            };
            above = true;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // radius
            CircularArcSegment2D car = p.Segments[1] as CircularArcSegment2D;
            Point pa = p.Segments[0].EndPoint; // start of arc segment
            Point centre = car.GetCentre(ref pa);
            double radius1 = car.GetRadius(ref pa);
            DimensionPresenterHelpers.AddDimRadius(centre, radius1, 225, scene, dimensionPresenterSetup, null);
        }

        /// <summary>
        /// Dimensions a CrossSectionCFU with an overall width chain, an overall height chain, a
        /// chain between the end points of segments 2 and 7, and the radius of segment 1. Index 7
        /// is the highest read, and outlines with fewer than 11 segments go to
        /// PresentMoreComponentsDim.
        /// </summary>
        private static void PresentCrossSectionCFU(GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, Scene2D scene, DimensionPresenterSetup dimensionPresenterSetup)
        {
            Rect2D boundary = CrossSectionPresenter.GetRotCrossSectionBoundary(crossSection, 0, -1);

            CrossSectionCFU csc = crossSection as CrossSectionCFU;
            double maxDimSize = Math.Max(csc.Height, csc.Width);       // text height

            IPolyLine2D p = crossSection.Components.Items[0].Geometry.Outline;
            if ((p.Segments.Count < 11))
            {
                PresentMoreComponentsDim(crossSection.Components.Items, crossSection.Bounds, scene, dimensionPresenterSetup, default(Point));
                return;
            }

            // horizontal dim top
            var bottom = boundary.Bottom;

            var placements = new Point[] {
                new Point(boundary.Left, bottom),
                new Point(boundary.Right, bottom)
            };
            bool above = false;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // vertical dim left
            var left = boundary.Left;

            placements = new Point[] {
                new Point(left, boundary.Top),
                new Point(left, boundary.Bottom)
            };
            above = false;

            DimensionPresenterHelpers.AddDimV(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);


            // horizontal dim bottom
            placements = new Point[]
            {
                new Point(p.Segments[2].EndPoint.X, p.Segments[2].EndPoint.Y), 
                new Point(p.Segments[7].EndPoint.X, p.Segments[7].EndPoint.Y) 
            };
            above = true;

            DimensionPresenterHelpers.AddDimH(placements, above, scene, dimensionPresenterSetup, null, maxDimSize);

            // radius
            CircularArcSegment2D car = p.Segments[1] as CircularArcSegment2D;
            Point pa = p.Segments[0].EndPoint; // start of arc segment
            Point centre = car.GetCentre(ref pa);
            double radius1 = car.GetRadius(ref pa);
            // The radius angle here is 135, against 45 for the sigma, CFC and CF2Co shapes and 225
            // for CFL.
            DimensionPresenterHelpers.AddDimRadius(centre, radius1, 135, scene, dimensionPresenterSetup, null);
        }
    }
}
