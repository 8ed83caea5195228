/*
 * Draws schematic 2D views of a reinforced-concrete beam into a Scene2D. There are two views: a
 * detailed span with its supports, and a line scheme with support symbols. Each Present overload
 * clones the beam data, fixes a 2 m span and a 0.2 offset, and derives the effective length and
 * support widths from the clone. It then hands these values to DrawSpanWithSupports. That method
 * builds each part as a plain list of points from the Create* shape builders, using MirrorYAxis
 * and Move to place right-hand parts. Parts joined to the span are merged into one outline with a
 * Clipper polygon union, and the finished outline and its dimensions are added to the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.GiCL2D;
using CI.Math;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SIA;
using GALVENO.UI.Presentation2D.CrossSection;
using CI.Geometry3D;
using CI.SceneDrw2D;
using System.Windows;
using GALVENO.CrossSection;
using Singletons;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Stateless drawing helpers. Every shape is built as a List&lt;Point&gt; in local coordinates,
    /// with the span running from x = 0 to x = leff and y from 0 to the section depth. The
    /// extension methods MirrorYAxis and Move change those lists in place and return the same list.
    /// </summary>
    public static class BeamDataPresenter
    {
        #region Static method´s			

        /// <summary>
        /// Selects which dimension DrawSpanWithSupports adds: Numbers gives a chain of measured
        /// segments, TextLn a labelled dimension between the inner support faces, and Text (the
        /// default branch) a labelled dimension over the full effective length.
        /// </summary>
        public enum DeflectionDimensions
        {
            /// <summary>
            /// Dimension with text
            /// </summary>
            Text = 0,

            /// <summary>
            /// Dimension with number
            /// </summary>
            Numbers = 1,
            /// <summary>
            /// Dimension with text, which is devided
            /// </summary>
            TextLn = 2
        }

        /// <summary>
        ///  Presents
        /// </summary>
        /// <param name="beamData"></param>
        /// <param name="scene"></param>
        /// <param name="mySetupPresenter"></param>
        /// <returns></returns>
        public static void Present(IBeamDataEc2 beamData, Scene2D scene, SetupPresenter mySetupPresenter, DeflectionDimensions typeDim = DeflectionDimensions.Text)
        {
            // A null beam draws nothing. A null setup is replaced with a default SetupPresenter,
            // so the dimension code later always has setups to read.
            if (beamData == null)
                return;

            if (mySetupPresenter == null)
                mySetupPresenter = new SetupPresenter();

            // The span length is overwritten on a clone, so the caller's beam data keeps its own
            // span. The fixed span 2 is only a drawing size, and 0.2 is the offset passed to the
            // effective-length and support-width calculations.
            var iBeamData = beamData.Clone() as IBeamDataEc2;
            var ln = 2d;
            var a = 0.2;
            // This value reaches DrawSpanWithSupports as supportDepth, so it sets how far the
            // support blocks reach below the span. It does not set the span width.
            var widthSpan = 0.5;

            iBeamData.SpanLength_m = ln;
            var leff = iBeamData.CalculateLeffForReinforcedSection(a);
            var depth = iBeamData.HEffective_m;
            // In the Ec2 model the "Act" support is drawn on the left and the "Sec" support on the
            // right.
            var tSupp = iBeamData.TypeOfSupportAct;
            var tSups = iBeamData.TypeOfSupportSec;
            var aLeft = iBeamData.SupportActLength_m;
            var widthAct = iBeamData.CalculateWidthSupportAct(a);
            var aRight = iBeamData.SupportSecLength_m;
            var widthSec = iBeamData.CalculateWidthSupportSec(a);


            // The overload that takes IBeamDataEc2 and the one that takes IBeamDataSIA differ only
            // in which interface they read. Both end up here with the same drawing arguments.
            DrawSpanWithSupports(tSupp, tSups, aLeft, aRight, widthAct, widthSec, ln, leff, depth, widthSpan, typeDim, scene, mySetupPresenter);
        }


        /// <summary>
        ///  Presents
        /// </summary>
        /// <param name="beamData"></param>
        /// <param name="scene"></param>
        /// <param name="mySetupPresenter"></param>
        /// <returns></returns>
        public static void Present(IBeamDataSIA beamData, Scene2D scene, SetupPresenter mySetupPresenter, DeflectionDimensions typeDim = DeflectionDimensions.Text)
        {
            // Same null handling as the Ec2 overload: nothing is drawn for a null beam, and a
            // default setup stands in for a null one.
            if (beamData == null)
                return;

            if (mySetupPresenter == null)
                mySetupPresenter = new SetupPresenter();

            // Works on a clone with a fixed 2 m span, so the caller's SIA beam data is left
            // unchanged.
            var iBeamData = beamData.Clone() as IBeamDataSIA;
            var ln = 2d;
            var a = 0.2;
            var widthSpan = 0.5;

            iBeamData.SpanLength_m = ln;
            var leff = iBeamData.CalculateLeffForReinforcedSection(a);
            var depth = iBeamData.HEffective_m;
            var tSuppLeft = iBeamData.TypeOfSupportLeft;
            var tSuppRight = iBeamData.TypeOfSupportRight;
            var aLeft = iBeamData.SupportLeftLength_m;
            var widthLeft = iBeamData.CalculateSupportWidthLeft(a);
            var aRight = iBeamData.SupportRightLength_m;
            var widthRight = iBeamData.CalculateSupportWidthRight(a);


            // Left and right SIA supports map directly to the left and right parameters of the
            // shared drawing routine.
            DrawSpanWithSupports(tSuppLeft, tSuppRight, aLeft, aRight, widthLeft, widthRight, ln, leff, depth, widthSpan, typeDim, scene, mySetupPresenter);
        }

        /// <summary>
        /// Draws the member as a line: the axis from 0 to lengthBeam, a support symbol at each end,
        /// and a dimension over the whole length labelled with leff. It returns false, without
        /// drawing, when the section or its beam data is missing.
        /// </summary>
        public static bool PresentMemberScheme(IReinforcedSection reinfSection, Scene2D scene, SetupPresenter mySetupPresenter, TypeOfSupportConditions supportLeft, TypeOfSupportConditions supportRight, double leff, double lengthBeam)
        {
            if (reinfSection == null || reinfSection.BeamData == null)
                return false;

            var markPen = new Scene2D.Pen(System.Drawing.Color.Red, -0.0001);
            scene.AddLine(new Point(0, 0), new Point(lengthBeam, 0), null);
            // The size of the support symbols scales with the beam length. For example, lengthBeam
            // 5 gives symbols 0.5 wide, with a dimension extension distance of 0.25 (lengthBeam /
            // 20).
            var rS = lengthBeam / 10;
            // The same builder serves both ends. The flag tells it which end it is drawing, and
            // the opposite support is passed so it can suppress or shift the symbol. The result is
            // null when the opposite end is a cantilever.
            var sceneL = DrawLeftSupportScheme(supportLeft, supportRight, rS, true);
            var sceneR = DrawLeftSupportScheme(supportRight, supportLeft, rS, false);

            if (sceneL != null)
                scene.AddSceneItem(sceneL, 1, 0, new Point(0, 0), "");

            if (sceneR != null)
                scene.AddSceneItem(sceneR, 1, 0, new Point(lengthBeam, 0), "");
            // The dimension label is the effective length formatted by the unit converter, not the
            // drawn lengthBeam.
            string text = (string)UnitLengthConverter.Instance.Convert(leff, typeof(double), null, null);

            // The dimension settings are copied before they are changed, so the overrides below
            // only apply to this dimension.
            var dimProperties = new DimensionPresenterSetup(mySetupPresenter.FindAllSetups().GetDimensionPresenterSetup());

            // Text offset 0.004 is set only when arrows were not already aligned. Setups that
            // already align their arrows keep their own text offset.
            if (!dimProperties.ArrowAlignedWithExtensionLine)
            {
                dimProperties.ArrowAlignedWithExtensionLine = true;
                dimProperties.TextLocalisedOffset_m = 0.004;
            }
            dimProperties.ExtensionLineDistanceFromObject=(lengthBeam / 20);
            DimensionPresenter.Present(new System.Windows.Point(0, 0), 
                new Point(lengthBeam, 0), true, text, scene, dimProperties);

            return true;
        }


        #endregion
        #region Private static method´s

        /// <summary>
        /// Draws the rectangle shifted by offset. Rect is a struct, so the shift only affects this
        /// local copy. The outline uses a red pen whose width is RectThinkness / 1000, never below
        /// 0, and a second clockwise path adds the red-filled version.
        /// </summary>
        public static void DrawRect(Rect rect, bool dimensions, Scene2D scene, Point offset)
        {
            var polyline = new Path2D();
            rect.Offset(offset.X, offset.Y);
            var rect2D = new Rect2D(rect);
            var ressliRect = polyline.Polyline(rect2D, true);
            var pen = new Scene2D.Pen(System.Drawing.Color.Red, System.Math.Max(ReinfSectDrawValues.Default.RectThinkness / 1000, 0));

            scene.AddPath(polyline, pen);
            scene.AddPath(rect2D.ToPathOfPointsClockwise(), 0.1, System.Drawing.Color.Red);
        }



        /// <summary>
        /// Builds the detailed span picture in a fixed order: bearing pads, the span body, then the
        /// support blocks and span continuations. Supports that report connectTogether, and all
        /// continuations, are merged with the span outline into one polygon. Other supports are
        /// drawn as separate grey-hatched blocks. Then come dashed boundary lines and the dimension
        /// chosen by deflectionDimensions.
        /// </summary>
        public static void DrawSpanWithSupports(TypeOfSupportConditions typeSuppLeft, TypeOfSupportConditions typeSuppRight,
          double aLeft, double aRight, double widthLeft, double widthRight, double ln, double leff, double depth,
          double supportDepth, DeflectionDimensions deflectionDimensions, Scene2D scene, SetupPresenter setupPresenter)
        {
            var penSup = new Scene2D.Pen(System.Drawing.Color.Red, System.Math.Max(ReinfSectDrawValues.Default.RectThinkness / 1000, 0));
            // A bearing pad is drawn only for a Bearing end whose opposite end is not a
            // cantilever. Otherwise DrawBearing returns null and nothing is added.
            var supL = DrawBearing(leff, typeSuppLeft, typeSuppRight, widthLeft, widthRight, TypeOfSupportPosition.Left);

            if (supL != null)
            {
                var path = new Path2D();
                path.Polyline(supL.ToPoints2D().Repeate(), true);
                scene.AddPath(path, penSup, new Scene2D.Brush(System.Drawing.Color.Red));
            }

            var supR = DrawBearing(leff, typeSuppLeft, typeSuppRight, widthLeft, widthRight, TypeOfSupportPosition.Right);

            if (supR != null)
            {
                var path = new Path2D();
                path.Polyline(supR.ToPoints2D().Repeate(), true);
                scene.AddPath(path, penSup, new Scene2D.Brush(System.Drawing.Color.Red));
            }

            // Starts the merged outline as the bare span rectangle, from (0,0) to (leff, depth).
            // Later steps grow it with Union.
            var cpLeft = DrawSpan(leff, depth);

            // connectTogether is true only for FullRestrain and Cantilever supports. Those shapes
            // overlap the span end and must merge with it rather than be drawn on their own.
            var cpOfSuppL = DrawSupport(widthLeft, widthRight, aLeft, aRight, typeSuppLeft, typeSuppRight, leff, supportDepth, depth, TypeOfSupportPosition.Left, out bool connectTogether);
            List<Point> cpL = null;

            if (cpOfSuppL != null)
            {
                // The shape builders repeat vertices: break lines include both their end points,
                // and the closing point copies the start. Distinct drops points the comparer
                // treats as equal before the polygon is used.
                cpL = cpOfSuppL.Distinct(new Struct2DComparer<Point>()).ToList();
            }


            if (cpL != null)
            {
                if (connectTogether)
                {
                    // A merged support becomes part of the concrete outline, so it is filled with
                    // the concrete colour rather than hatched.
                    cpLeft = Union(cpL, cpLeft);
                }
                else
                {
                    var path = new Path2D();
                    path.Polyline(cpL.ToPoints2D().Repeate(), true);
                    var ssss = scene.AddPath(path, penSup, new Scene2D.HatchingBrush(45, 0.1, System.Drawing.Color.Gray));
                }
            }

            // Uses a separate out flag for the right side, so the left side's connectTogether
            // decision does not leak into this branch.
            var cpOfSuppR = DrawSupport(widthLeft, widthRight, aLeft, aRight, typeSuppLeft, typeSuppRight, leff, supportDepth, depth, TypeOfSupportPosition.Right, out bool connectTogather);

            List<Point> cpR = null;

            if (cpOfSuppR != null)
            {
                cpR = cpOfSuppR.Distinct(new Struct2DComparer<Point>()).ToList();
            }

            if (cpR != null)
            {
                if (connectTogather)
                {
                    cpLeft = Union(cpLeft, cpR);
                }
                else
                {
                    var path = new Path2D();
                    path.Polyline(cpR.ToPoints2D().Repeate(), true);
                    scene.AddPath(path, penSup, new Scene2D.HatchingBrush(45, 0.1, System.Drawing.Color.Gray));
                }
            }


            // Continuations are the short pieces of beam beyond the supports. Each is either a
            // stub of length leff / 5 with a break line or an overhang of length a. They are
            // always merged with the span outline.
            var contLeft = DrawContinuesPartOfSpan(typeSuppLeft, typeSuppRight, aLeft, aRight, leff, depth, TypeOfSupportPosition.Left);

            if (contLeft != null)
            {
                cpLeft = Union(contLeft, cpLeft);
            }

            var contRight = DrawContinuesPartOfSpan(typeSuppLeft, typeSuppRight, aLeft, aRight, leff, depth, TypeOfSupportPosition.Right);

            if (contRight != null)
            {
                cpLeft = Union(cpLeft, contRight);
            }

            // The outline has been built with Union by this point. If both support shapes and both
            // continuations were null, it is still the plain span rectangle.
            var polylineL = cpLeft.ToPath(true);

            // The concrete body goes into its own sub-scene, added at the origin with scale 1.
            // That sub-scene is then an item in the main scene's bounding box used below.
            var spanD = new Scene2D();
            var dim = spanD.AddPath(polylineL, penSup, new Scene2D.Brush(ReinfSectDrawValues.Default.ConcreteColor));
            scene.AddSceneItem(spanD, 1, 0, new Point(0, 0), "");

            double al = aLeft;
            double ar = aRight;
            var pen = new Scene2D.Pen();
            pen.SetDashStyle(0.05, 0.5);

            // The bounds of everything drawn so far set the height of the boundary lines and the
            // placement of the dimension. Here yOffset is the total height of those items.
            var rect = scene.GetItemsRect();
            var yOffset = rect.Bottom - rect.Top;

            // The dashed lines at x = 0 and x = al + ln + ar run 10% of the item height past both
            // the bottom and the top. For a height of 1 they run from Bottom + 0.1 to Top - 0.1.
            scene.AddLine(new Point(0, rect.Bottom + 0.1 * yOffset), new Point(0, rect.Top - 0.1 * yOffset), pen);
            scene.AddLine(new Point(al + ln + ar, rect.Bottom + 0.1 * yOffset), new Point(al + ln + ar, rect.Top - 0.1 * yOffset), pen);

            // The chain points are 0, al, al + ln and al + ar + ln, all at a height of Top - 0.1 ×
            // yOffset. For example, al 0.2, ln 2 and ar 0.3 give segments 0.2, 2 and 0.3.
            if(deflectionDimensions== DeflectionDimensions.Numbers)
            {
                var yDimOff = 0.1;
                var points = new Point[]
                {
                new Point(0, rect.Top-yDimOff*yOffset),
                new Point(al, rect.Top-yDimOff*yOffset),
                new Point(al + ln, rect.Top-yDimOff*yOffset),
                new Point(al + ar + ln, rect.Top-yDimOff*yOffset)
                };
                var pointsColl = new List<Point>();

                // An outer point is added only when its distance to the inner point does not
                // compare as AlmostEqual to 1e-9. This stops a zero-length segment being drawn for
                // an end with no support length.
                if (!((points[0].X - points[1].X).AlmostEqual(1e-9))) pointsColl.Add(points[0]);

                pointsColl.Add(points[1]);
                pointsColl.Add(points[2]);

                if (!((points[2].X - points[3].X).AlmostEqual(1e-9))) pointsColl.Add(points[3]);
                // At least two points are needed for a chain dimension. The two inner points are
                // always added, so this condition holds whenever this branch runs.
                if (pointsColl.Count > 1)
                {
                    var pointsArray = new Point[pointsColl.Count];
                    pointsColl.CopyTo(pointsArray);
                    DimensionPresenter.PresentForDimContinuousSelected(pointsArray, false, scene, setupPresenter.FindAllSetups().GetDimensionPresenterSetup(), 
                        Scene2D.DimCollectionType.Line, null);
                }
            }
            else if (deflectionDimensions == DeflectionDimensions.TextLn)
            {
                // A zero vertical factor puts the dimension line exactly at the top of the drawn
                // items.
                var yDimOff = 0.0;
                var dimProps = new DimensionPresenterSetup(setupPresenter.FindAllSetups().GetDimensionPresenterSetup());
                dimProps.TextLocalisedOffset_m = 0.005;
                dimProps.ArrowAlignedWithExtensionLine = true;
                // The dimension runs from the left support length al to leff - ar, with string
                // resource 1 as its text instead of a measured value.
                DimensionPresenter.Present(new Point(0+al, rect.Top-yDimOff*yOffset),
                   new Point(leff-ar, rect.Top-yDimOff*yOffset), true, StringLoader.ReadString(1), scene,
                   dimProps);
            }
            else
            {
                var yDimOff = 0.0;
                var dimProps = new DimensionPresenterSetup(setupPresenter.FindAllSetups().GetDimensionPresenterSetup());
                dimProps.TextLocalisedOffset_m = 0.005;
                dimProps.ArrowAlignedWithExtensionLine = true;
                // The default Text style spans the whole effective length, from 0 to leff, with
                // string resource 6 as its label.
                DimensionPresenter.Present(new Point(0, rect.Top-yDimOff*yOffset),
                    new Point(leff, rect.Top-yDimOff*yOffset), true, StringLoader.ReadString(6), scene,
                    dimProps);
            }
        }

        /// <summary>
        /// Merges two outlines with a polygon union. If one list is null, the other is returned
        /// unchanged. Both polygons are closed and turned clockwise before they are added as
        /// subjects, so the union sees them with the same orientation. The vertices of every result
        /// polygon, after close vertices are removed, are joined into a single point list.
        /// </summary>
        private static List<Point> Union(List<Point> p1, List<Point> p2)
        {
            if (p1 == null || p2 == null)
            {
                if (p1 != null) return p1;
                if (p2 != null) return p2;
            }
            var polygon1 = p1.ToPolygon();
            polygon1.Close();
            var polygon2 = p2.ToPolygon();
            polygon2.Close();
            if (!polygon1.IsClockwise) polygon1.Reverse();
            if (!polygon2.IsClockwise) polygon2.Reverse();
            // The clipper works with an epsilon of 5 and values up to 1e8.
            var clip = new CI.Geometry2D.ClipperController(epsilon: 5, maxVal: 1e8, simEpsMoreAccurit: false);
            clip.AddPolygon(polygon1, ClipperLib.PolyType.ptSubject);
            clip.AddPolygon(polygon2, ClipperLib.PolyType.ptSubject);
            var polygons = clip.ClipPolygons();
            List<Point> points = new List<Point>();

            foreach (var item in polygons)
            {
                item.RemoveTooCloseVertices();
                points.AddRange(item);
            }

            return points;
        }

        /// <summary>
        /// Returns the bearing pad for one end, or null when that end is not a Bearing or the
        /// opposite end is a Cantilever. The right pad is built centred on x = 0 and then moved to
        /// x = leff. Any other position value throws.
        /// </summary>
        private static List<Point> DrawBearing(double leff, TypeOfSupportConditions typeLeft, TypeOfSupportConditions typeRight,
            double widthLeft, double widthRight, TypeOfSupportPosition typeOfSupportPosition)
        {
            switch (typeOfSupportPosition)
            {
                case TypeOfSupportPosition.Left:
                    {
                        if (typeLeft!= TypeOfSupportConditions.Bearing) return null;
                        if (typeRight == TypeOfSupportConditions.Cantilever) return null;

                        var cs = CreateBearing(widthLeft);
                        return cs;
                    }

                case TypeOfSupportPosition.Right:
                    {
                        if (typeRight != TypeOfSupportConditions.Bearing) return null;
                        if (typeLeft == TypeOfSupportConditions.Cantilever) return null;

                        var cs = CreateBearing(widthRight);
                        var cR = cs.Move(new Point(leff, 0));

                        return cR;
                    }
            }

            throw new Exception();
        }

        /// <summary>
        /// Builds the piece of beam beyond the chosen end. A NonContinuousSupport end gets a stub
        /// of length leff / 5 whose far edge is a break line, unless the opposite end is a
        /// Cantilever. Bearing and Continuous ends get a plain overhang of their support length.
        /// Any other support type gives null.
        /// </summary>
        private static List<Point> DrawContinuesPartOfSpan(TypeOfSupportConditions typeSuppLeft, TypeOfSupportConditions typeSuppRight,
            double aLeft, double aRight, double leff, double depth, TypeOfSupportPosition typeOfSupportPosition)
        {
            switch (typeOfSupportPosition)
            {
                case TypeOfSupportPosition.Left:
                    {
                        switch (typeSuppLeft)
                        {
                            case TypeOfSupportConditions.NonContinuousSupport:
                                {
                                    if (typeSuppRight == TypeOfSupportConditions.Cantilever) return null;

                                    var cs = CreateSpan(leff / 5, depth, true);
                                    // The stub is built over [0, leff/5] with its break line at x
                                    // = 0, and shifted left by its own length. It then covers
                                    // [-leff/5, 0], with the break line at the outer end.
                                    var cL = cs.Move(new Point(-leff / 5, 0));
                                    return cL;
                                }

                            case TypeOfSupportConditions.Bearing:
                                {
                                    var cs = CreateSpan(aLeft, depth, false);
                                    var cL = cs.Move(new Point(-aLeft, 0));
                                    return cL;
                                }

                            case TypeOfSupportConditions.Continuous:
                                {
                                    var cs = CreateSpan(aLeft, depth, false);
                                    var cL = cs.Move(new Point(-aLeft, 0));
                                    return cL;
                                }

                            default:
                                return null;
                        }
                    }

                case TypeOfSupportPosition.Right:
                    {
                        switch (typeSuppRight)
                        {
                            case TypeOfSupportConditions.NonContinuousSupport:
                                {
                                    if (typeSuppLeft == TypeOfSupportConditions.Cantilever) return null;

                                    // Mirroring turns [0, L] into [-L, 0]. Moving by leff + L then
                                    // places the piece over [leff, leff + L], with the break line
                                    // at the outer right end. For example, leff 2 gives a stub
                                    // over [2, 2.4].
                                    var cs = CreateSpan(leff / 5, depth, true).MirrorYAxis();
                                    var cR = cs.Move(new Point(leff + leff / 5, 0));
                                    return cR;
                                }

                            case TypeOfSupportConditions.Bearing:
                                {
                                    var cs = CreateSpan(aRight, depth, false).MirrorYAxis();
                                    var cR = cs.Move(new Point(leff + aRight, 0));
                                    return cR;
                                }

                            case TypeOfSupportConditions.Continuous:
                                {
                                    var cs = CreateSpan(aRight, depth, false).MirrorYAxis();
                                    var cR = cs.Move(new Point(leff + aRight, 0));
                                    return cR;
                                }

                            default:
                                return null;
                        }
                    }
            }

            throw new Exception();
        }

        /// <summary>
        /// The span body is a closed rectangle over x from 0 to leff and y from 0 to depth, with no
        /// break lines.
        /// </summary>
        private static List<Point> DrawSpan(double leff, double depth)
        {
            var cs = CreateSpan(leff, depth, false);
            return cs;
        }

        /// <summary>
        /// Builds a span segment whose two vertical ends are both break lines.
        /// </summary>
        private static List<Point> DrawSplitting(double leff, double depth)
        {
            var cs = CreateSplitting(leff, depth);
            return cs;
        }


        /// <summary>
        /// Sends the request to the left or right support builder. Only the support type and width
        /// of that side are used. An unknown position throws.
        /// </summary>
        private static List<Point> DrawSupport(double widthLeft, double widthRight, double a1, double a2, TypeOfSupportConditions typeSuppLeft,
            TypeOfSupportConditions typeSuppRight, double leff, double supportDepth, double depth, TypeOfSupportPosition typeOfSupportPosition, out bool connectTogether)
        {
            switch (typeOfSupportPosition)
            {
                case TypeOfSupportPosition.Left:
                    {
                        return DrawLeftSupport(typeSuppLeft, widthLeft, a1, leff, supportDepth, depth, out connectTogether);
                    }

                case TypeOfSupportPosition.Right:
                    {
                        return DrawRightSupport(typeSuppRight, widthRight, a2, leff, supportDepth, depth, out connectTogether);
                    }
            }

            throw new Exception();
        }

        /// <summary>
        /// Selects the left support shape by type and sets connectTogether for it. Only
        /// FullRestrain and Cantilever set it to true. Bearing passes the support length a rather
        /// than the width to its builder. A support type not listed here throws.
        /// </summary>
        private static List<Point> DrawLeftSupport(TypeOfSupportConditions typeSupp, double width, double a, double leff, double supportDepth,
            double depth, out bool connectTogether)
        {
            switch (typeSupp)
            {
                case TypeOfSupportConditions.Continuous:
                    {
                        var sup = ContinuousSupportLeft(width, a, supportDepth);
                        connectTogether = false;
                        return sup;
                    }

                case TypeOfSupportConditions.NonContinuousSupport:
                    {
                        var sup = NonContinuousSupportLeft(width, a, supportDepth);
                        connectTogether = false;
                        return sup;
                    }

                case TypeOfSupportConditions.FullRestrain:
                    {
                        var sup = FullyRestrainedSuppoertLeft(width, a, supportDepth, depth);
                        connectTogether = true;
                        return sup;
                    }

                case TypeOfSupportConditions.Bearing:
                    {
                        var sup = BearingSupportLeft(a, supportDepth, depth);
                        connectTogether = false;
                        return sup;
                    }

                case TypeOfSupportConditions.Cantilever:
                    {
                        var sup = CantileverSupportLeft(width, a, leff, supportDepth, depth);
                        connectTogether = true;
                        return sup;
                    }
            }

            throw new Exception();
        }

        /// <summary>
        /// Mirror of DrawLeftSupport for the right end. Each builder it calls mirrors its left-hand
        /// shape and moves it by leff, and connectTogether follows the same rules.
        /// </summary>
        private static List<Point> DrawRightSupport(TypeOfSupportConditions typeSupp, double width, double a, double leff, double supportDepth,
            double depth, out bool connectTogether)
        {
            switch (typeSupp)
            {
                case TypeOfSupportConditions.Continuous:
                    {
                        var sup = ContinuousSupportRight(width, a, leff, supportDepth);
                        connectTogether = false;
                        return sup;
                    }

                case TypeOfSupportConditions.NonContinuousSupport:
                    {
                        var sup = NonContinuousSupportRight(width, a, leff, supportDepth);
                        connectTogether = false;
                        return sup;
                    }

                case TypeOfSupportConditions.FullRestrain:
                    {
                        var sup = FullyRestrainedSuppoertRight(width, a, leff, supportDepth, depth);
                        connectTogether = true;
                        return sup;
                    }

                case TypeOfSupportConditions.Bearing:
                    {
                        var sup = BearingSupportRight(a, leff, supportDepth, depth);
                        connectTogether = false;
                        return sup;
                    }

                case TypeOfSupportConditions.Cantilever:
                    {
                        var sup = CantileverSupportRight(width, a, leff, supportDepth, depth);
                        connectTogether = true;
                        return sup;
                    }
            }

            throw new Exception();
        }

        /// <summary>
        /// Returns the line-scheme symbol for one end, or null when the opposite end is a
        /// Cantilever. Continuous ends get a hinge, shifted only on the right when the left is also
        /// Continuous. NonContinuous and Bearing ends get a shifted hinge opposite a Continuous or
        /// FullRestrain end, and also on the right opposite a NonContinuous or Bearing end.
        /// FullRestrain and Cantilever ends get a clamp.
        /// </summary>
        private static Scene2D DrawLeftSupportScheme(TypeOfSupportConditions supportAct, TypeOfSupportConditions supportSec,
           double supportWidth, bool left)
        {
            if (supportSec == TypeOfSupportConditions.Cantilever)
                return null;

            switch (supportAct)
            {
                case TypeOfSupportConditions.Continuous:
                    {
                        if (!left && supportSec == TypeOfSupportConditions.Continuous)
                            return HingeShiftScheme(supportWidth);
                        return HingeScheme(supportWidth);
                    }


                case TypeOfSupportConditions.NonContinuousSupport:
                case TypeOfSupportConditions.Bearing:
                    {
                        if (supportSec == TypeOfSupportConditions.Continuous || supportSec == TypeOfSupportConditions.FullRestrain)
                            return HingeShiftScheme(supportWidth);
                        else if (!left && (supportSec == TypeOfSupportConditions.NonContinuousSupport ||
                            supportSec == TypeOfSupportConditions.Bearing))
                        {
                            return HingeShiftScheme(supportWidth);
                        }

                        return HingeScheme(supportWidth);
                    }

                case TypeOfSupportConditions.FullRestrain:
                case TypeOfSupportConditions.Cantilever:
                    {
                        return FullRestrainScheme(supportWidth, left);
                    }
            }

            throw new Exception();
        }

        /// <summary>
        /// Draws a clamp: a hatched rectangle half a support width deep on the side away from the
        /// beam, negative x for the left end, plus a solid line along x = 0. Its height runs from
        /// -supportWidth/2 to supportWidth/2.
        /// </summary>
        private static Scene2D FullRestrainScheme(double supportWidth, bool left)
        {
            var scene = new Scene2D();
            var sign = !left ? 0.5 : -0.5;
            var ps = new Scene2D.HatchingBrush(-45, -0.001, System.Drawing.Color.Black);
            Point[] points = new Point[]
            {
            new Point(0, supportWidth / 2),
            new Point(0, -supportWidth / 2),
            new Point(sign * supportWidth, -supportWidth / 2),
            new Point(sign * supportWidth, supportWidth / 2)
            };
            var item = scene.AddCurve(points.ToPath(true), ps);
            var i2 = scene.AddLine(new Point(0, supportWidth / 2), new Point(0, -supportWidth / 2));
            return scene;
        }

        /// <summary>
        /// Draws a hinge as a triangle with its apex on the beam axis at the origin. The base lies
        /// at y = -0.5 × supportWidth and runs from -supportWidth/2 to supportWidth/2.
        /// </summary>
        private static Scene2D HingeScheme(double supportWidth)
        {
            var scene = new Scene2D();
            var alpha = 0.5;

            var z1 = scene.AddLine(new Point(0, 0), new Point(-supportWidth / 2, -alpha * supportWidth));
            var z2 = scene.AddLine(new Point(-supportWidth / 2, -alpha * supportWidth), new Point(+supportWidth / 2, -alpha * supportWidth));
            var z3 = scene.AddLine(new Point(+supportWidth / 2, -alpha * supportWidth), new Point(0, 0));
            return scene;
        }

        /// <summary>
        /// Adds a horizontal line to the hinge at 1.5 times the top of its item bounds. If the
        /// bounds equal the triangle, so that Top is -0.5 × w, the line lies at -0.75 × w, a
        /// quarter width past the base.
        /// </summary>
        private static Scene2D HingeShiftScheme(double supportWidth)
        {
            var scene = HingeScheme(supportWidth);
            if (scene is null) return null;
            var rect = scene.GetItemsRect();
            var midH = rect.Top * 1.5;
            var z = scene.AddLine(new Point(-supportWidth / 2, midH), new Point(+supportWidth / 2, midH));

            return scene;
        }

        /// <summary>
        /// Returns the block in its local position, to the left of and up to x = a. The right-hand
        /// version is mirrored and moved by leff.
        /// </summary>
        private static List<Point> NonContinuousSupportLeft(double width, double a, double supportDepth)
        {
            var cs = CreateNonContinuousSupport(width, supportDepth, a);
            return cs;
        }

        private static List<Point> NonContinuousSupportRight(double width, double a, double leff, double supportDepth)
        {
            var cs = CreateNonContinuousSupport(width, supportDepth, a).MirrorYAxis();
            var cR = cs.Move(new Point(leff, 0));

            return cR;
        }

        private static List<Point> ContinuousSupportLeft(double width, double a, double supportDepth)
        {
            var cs = CreateContinuousSupport(width, supportDepth, a);
            return cs;
        }

        /// <summary>
        /// Like the other right-hand variants, this mirrors the left shape about x = 0 and then
        /// moves it by leff. For example, a block over [-w, a] ends up over [leff - a, leff + w].
        /// </summary>
        private static List<Point> ContinuousSupportRight(double width, double a, double leff, double supportDepth)
        {
            var cs = CreateContinuousSupport(width, supportDepth, a).MirrorYAxis();
            var cR = cs.Move(new Point(leff, 0));

            return cR;
        }

        private static List<Point> FullyRestrainedSuppoertLeft(double width, double a, double supportDepth, double depth)
        {
            var cs = CreateFullyRestrainedSupport(width, supportDepth, depth, a);
            return cs;
        }

        private static List<Point> FullyRestrainedSuppoertRight(double width, double a, double leff, double supportDepth, double depth)
        {
            var cs = CreateFullyRestrainedSupport(width, supportDepth, depth, a).MirrorYAxis();
            var cR = cs.Move(new Point(leff, 0));

            return cR;
        }

        /// <summary>
        /// Drops the bearing block by a / 8, so that it sits below the span rather than at y = 0.
        /// </summary>
        private static List<Point> BearingSupportLeft(double a, double supportDepth, double depth)
        {
            var cs = CreateBearingSupport(a, supportDepth, depth);
            return cs.Move(new Point(0, -a / 8));
        }

        /// <summary>
        /// Mirrors the bearing block and moves it to x = leff, with the same downward shift of a /
        /// 8 as the left side.
        /// </summary>
        private static List<Point> BearingSupportRight(double a, double leff, double supportDepth, double depth)
        {
            var cs = CreateBearingSupport(a, supportDepth, depth).MirrorYAxis();
            var cR = cs.Move(new Point(leff, -a / 8));

            return cR;
        }

        private static List<Point> CantileverSupportLeft(double width, double a, double leff, double supportDepth, double depth)
        {
            var cs = CreateCantileverSupport(width, supportDepth, depth, a);
            return cs;
        }

        private static List<Point> CantileverSupportRight(double width, double a, double leff, double supportDepth, double depth)
        {
            var cs = CreateCantileverSupport(width, supportDepth, depth, a).MirrorYAxis();
            var cR = cs.Move(new Point(leff, 0));

            return cR;
        }

        /// <summary>
        /// Returns null when a compares as AlmostEqual to 1e-9. Otherwise it returns a block width
        /// wide ending at x = a, so it covers [a - width, a]. Its top is at y = 0 and its bottom,
        /// at -supportDepth, is drawn as a break line.
        /// </summary>
        private static List<Point> CreateNonContinuousSupport(double width, double supportDepth, double a)
        {
            if ((a).AlmostEqual(1e-9)) return null;

            var c = new List<Point>();
            c.Add(new Point(0, 0));
            c.Add(new Point(a, 0));
            c.Add(new Point(a, -supportDepth));
            AddBreakenLine(new Point(a, -supportDepth), new Point(a - width, -supportDepth), c);
            c.Add(new Point(a - width, -supportDepth));
            c.Add(new Point(a - width, 0));
            c.Add(new Point(0, 0));

            return c;
        }

        /// <summary>
        /// Has the same null rule as the non-continuous block. This block reaches from -width to a,
        /// so it also runs under the continuation of the span to the left.
        /// </summary>
        private static List<Point> CreateContinuousSupport(double width, double supportDepth, double a)
        {
            if ((a).AlmostEqual(1e-9)) return null;

            var c = new List<Point>();
            c.Add(new Point(0, 0));
            c.Add(new Point(a, 0));
            c.Add(new Point(a, -supportDepth));
            AddBreakenLine(new Point(a, -supportDepth), new Point(-width, -supportDepth), c);
            c.Add(new Point(-width, -supportDepth));
            c.Add(new Point(-width, 0));
            c.Add(new Point(0, 0));

            return c;
        }

        /// <summary>
        /// Builds a wall behind the span end: x from -width to 0 and y from -supportDepth to depth
        /// + supportDepth/2. The top and bottom edges are break lines. The right edge passes
        /// through (0, depth) and (0, 0), so it shares the span's end face for the union. It is
        /// then shifted by a.
        /// </summary>
        private static List<Point> CreateFullyRestrainedSupport(double width, double supportDepth, double depth, double a)
        {
            if ((a).AlmostEqual(1e-9)) return null;

            var c = new List<Point>();
            c.Add(new Point(0, 0));
            c.Add(new Point(0, -supportDepth));
            AddBreakenLine(new Point(0, -supportDepth), new Point(-width, -supportDepth), c);
            c.Add(new Point(-width, -supportDepth));
            c.Add(new Point(-width, depth + supportDepth / 2));
            AddBreakenLine(new Point(-width, depth + supportDepth / 2), new Point(0, depth + supportDepth / 2), c);
            c.Add(new Point(0, depth + supportDepth / 2));
            c.Add(new Point(0, depth));
            c.Add(new Point(0, 0));
            return c.Move(new Point(a, 0));
        }

        /// <summary>
        /// Builds a small pad centred on x = 0, t/2 wide and t/8 below y = 0. For example, t 0.4
        /// gives x in [-0.1, 0.1] and y down to -0.05. It returns null when t compares as
        /// AlmostEqual to 1e-9.
        /// </summary>
        private static List<Point> CreateBearing(double t)
        {
            if ((t).AlmostEqual(1e-9)) return null;

            var c = new List<Point>();
            c.Add(new Point(0, 0));
            c.Add(new Point(t / 4, 0));
            c.Add(new Point(t / 4, -t / 8));
            c.Add(new Point(-t / 4, -t / 8));
            c.Add(new Point(-t / 4, 0));
            c.Add(new Point(0, 0));
            return c;
        }

        /// <summary>
        /// Builds a block from -width to width under the bearing, with a break line as its bottom
        /// edge. It returns null when width compares as AlmostEqual to 1e-9. The depth parameter is
        /// not used in the outline.
        /// </summary>
        private static List<Point> CreateBearingSupport(double width, double supportDepth, double depth)
        {
            if ((width).AlmostEqual(1e-9)) return null;

            var c = new List<Point>();
            c.Add(new Point(0, 0));
            c.Add(new Point(width, 0));
            c.Add(new Point(width, -supportDepth));
            AddBreakenLine(new Point(width, -supportDepth), new Point(-width, -supportDepth), c);
            c.Add(new Point(-width, -supportDepth));
            c.Add(new Point(-width, 0));
            c.Add(new Point(0, 0));
            return c;
        }

        /// <summary>
        /// Builds the fixed-end shape: a support post from -width to 0 below y = 0, followed by a
        /// beam stub reaching to x = -2 × width with a break line at its end and its top at depth.
        /// The list is not closed back to (0,0). Union closes it, which is valid because this shape
        /// always reports connectTogether. There is no null check on a.
        /// </summary>
        private static List<Point> CreateCantileverSupport(double width, double supportDepth, double depth, double a)
        {
            var c = new List<Point>();
            c.Add(new Point(0, 0));
            c.Add(new Point(0, -supportDepth));
            AddBreakenLine(new Point(0, -supportDepth), new Point(-width, -supportDepth), c);
            c.Add(new Point(-width, -supportDepth));
            c.Add(new Point(-width, 0));
            c.Add(new Point(-2 * width, 0));
            AddBreakenLine(new Point(-2 * width, 0), new Point(-2 * width, depth), c);
            c.Add(new Point(-2 * width, depth));
            c.Add(new Point(0, depth));
            return c.Move(new Point(a, 0));
        }

        private static List<Point> CreateSplitting(double leff, double depth)
        {
            var c = new List<Point>();
            c.Add(new Point(0, 0));
            AddBreakenLine(new Point(0, 0), new Point(0, depth), c);
            c.Add(new Point(0, depth));
            c.Add(new Point(leff, depth));
            AddBreakenLine(new Point(leff, depth), new Point(leff, 0), c);
            c.Add(new Point(leff, 0));
            c.Add(new Point(0, 0));
            return c;
        }

        /// <summary>
        /// When unLimited is true, the edge at x = 0 is drawn as a break line to show that the beam
        /// continues. The other three edges are straight.
        /// </summary>
        private static List<Point> CreateSpan(double leff, double depth, bool unLimited=false)
        {
            var c = new List<Point>();
            c.Add(new Point(0, 0));
            if (unLimited)
            {
                AddBreakenLine(new Point(0, 0), new Point(0, depth), c);
            }
            c.Add(new Point(0, depth));
            c.Add(new Point(leff, depth));
            c.Add(new Point(leff, 0));
            c.Add(new Point(0, 0));
            return c;
        }


        /// <summary>
        /// Negates X of each point in place and returns the same list. Point is a struct, so each
        /// element is copied, changed and written back. A null list passes through, so calls
        /// chained after it stay null-safe.
        /// </summary>
        private static List<Point> MirrorYAxis(this List<Point> points)
        {
            if (points == null) return null;
            for (int i = 0; i < points.Count; i++)
            {
                var p = points[i];
                p.X = p.X * -1;

                points[i] = p;
            }

            return points;
        }

        /// <summary>
        /// Adds the offset to each point in place and returns the same list. Like MirrorYAxis, it
        /// writes back each copied struct and passes null through.
        /// </summary>
        private static List<Point> Move(this List<Point> points, Point movePoint)
        {
            if (points == null) return null;
            for (int i = 0; i < points.Count; i++)
            {
                var p = points[i];
                p.Offset(movePoint.X, movePoint.Y);

                points[i] = p;
            }

            return points;
        }


        /// <summary>
        /// Appends a six-point break-line zigzag from p1 to p2. It is built along the x axis for
        /// the length L, rotated by the angle of p2 - p1, and shifted by p1. For L = 1 along +x the
        /// points are (0,0), (0.4,0), (0.45,0.05), (0.55,-0.05), (0.6,0) and (1,0). Both ends are
        /// included, so callers that then add p2 create a duplicate.
        /// </summary>
        private static void AddBreakenLine(Point p1, Point p2, List<Point> points)
        {
            var dir = p2 - p1;
            var length = dir.Length;
            // Vector.AngleBetween gives a signed angle in degrees, which Matrix.Rotate expects. A
            // direction along -x gives 180, which flips the zigzag.
            var angle = Vector.AngleBetween(new Vector(1, 0), dir);
            var typ = System.Windows.Media.Matrix.Identity;
            typ.Rotate(angle);

            Point[] pointsTemp = new Point[]
            {
            typ.Transform(new Point(0, 0)),
            typ.Transform(new Point(length / 2 - length / 10, 0)),
            typ.Transform(new Point(length / 2 - length / 20, length / 20)),
            typ.Transform(new Point(length / 2 + length / 20, -length / 20)),
            typ.Transform(new Point(length / 2 + length / 10, 0)),
            typ.Transform(new Point(length, 0))
            };

            for (int i = 0; i < 6; i++)
            {
                pointsTemp[i].Offset(p1.X, p1.Y);

                points.Add(pointsTemp[i]);
            }


        }

        /// <summary>
        /// Draws each pair of neighbouring points as a separate line in the scene. No segment is
        /// added from the last point back to the first, and a null list draws nothing.
        /// </summary>
        private static void AddToScene(this List<Point> points, Scene2D scene)
        {
            if (points != null)
            {
                for (int i = 1; i < points.Count; i++)
                {
                    var line = scene.AddLine(points[i - 1], points[i]);
                }
            }
        }
        #endregion Private static method´s
    }
}
