/*
 * Builds the shear part of a reinforced-section result plot for one load combination.
 * DrawShearDiagram reads the stirrup data through TryGetStirrupAnchorages and makes a closed loop
 * of points around the section's bounding rectangle, which GetLevelShear turns into a shear
 * polyline. It then intersects that polyline with the shear vector and with its opposite, both
 * taken from comboStirrupCenter. The stirrup lines and anchorage labels go straight onto
 * scenePlan. The arrow goes into a separate local Scene2D, which is attached to scenePlan at the
 * end together with the force text.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using App.Metadata;
    using CI.Common;
    using CI.Common.UnitConverters;
    using CI.Geometry2D;
    using CI.SceneDrw2D;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.StructModel.BasicTypes;
    using GALVENO.StructModel.Libraries.CrossSection;

    public static partial class ShearPresenter
    {

        /// <summary>
        /// Draws one combination's shear result onto scenePlan: stirrup lines along the shear
        /// vector and its opposite, anchorage labels, and an arrow with a force label when the
        /// design value is not zero.
        /// </summary>
        private static void DrawShearDiagram(
            Scene2D scenePlan, ICrossSection section,
            IResOneCombiBase comboResults, Point comboStirrupCenter, double diaStirrup,
            double stirrupDir)
        {

            double diameter = 0;
            double DesignSindAlpha = 0;
            IList<ResultStirrupAnchorage> stirrupAnchorages = null;

            // The out values are only used once this call succeeds. If it returns false, nothing
            // is added to scenePlan.
            if (!TryGetStirrupAnchorages(comboResults,
                out diameter,
                out DesignSindAlpha,
                out stirrupAnchorages))
            {
                return;
            }

            var data = section.GetBoundRect();
            var sectionWidth = data.Width;
            data = section.GetBoundRect();
            // The loop is set off from the section by a tenth of its larger side. For a 300 by 500
            // rectangle the offset is 500 / 10 = 50, so a top-left corner at (0, 0) becomes (-50,
            // -50).
            double stirrupPointDist = Math.Max(sectionWidth, data.Height) / 10;

            var shearPoints = new List<Point>();

            // levelPoint1 through levelPoint4 and closed all refer to the single shearPoints list.
            // Points are added in the order top-left, top-right, bottom-right, bottom-left, then
            // top-left again, so the loop ends where it started.
            var levelPoint1 = shearPoints;
            data = section.GetBoundRect();
            var pt1iter = data.TopLeft;
            var pt1 =  new Point(
                pt1iter.X - stirrupPointDist,
                pt1iter.Y - stirrupPointDist);
            levelPoint1.Add(pt1);

            var levelPoint2 = shearPoints;
            data = section.GetBoundRect();
            pt1iter = data.TopRight;
            var pt2 = new Point(
                pt1iter.X + stirrupPointDist,
                pt1iter.Y - stirrupPointDist);
            levelPoint2.Add(pt2);
            
            var levelPoint4 = shearPoints;
            data = section.GetBoundRect();
            pt1iter = data.BottomRight;
            var pt4 = new Point(
                pt1iter.X + stirrupPointDist,
                pt1iter.Y + stirrupPointDist);
            levelPoint4.Add(pt4);

            var levelPoint3 = shearPoints;
            data = section.GetBoundRect();
            pt1iter = data.BottomLeft;                                
            var pt3 = new Point(
                pt1iter.X - stirrupPointDist,
                pt1iter.Y + stirrupPointDist);
            levelPoint3.Add(pt3);

            var closed = shearPoints;
            data = section.GetBoundRect();
            pt1iter = data.TopLeft;
            var pt5 = new Point(
                pt1iter.X - stirrupPointDist,
                pt1iter.Y - stirrupPointDist);
            closed.Add(pt5);

            IPolyLine2D shearLine = null; 
            shearPoints.GetLevelShear(out shearLine);

            // If GetLevelShear gives no polyline, there is nothing to intersect, so no lines,
            // arrow, labels or text space are created.
            if (shearLine == null) return;

            var data2 = comboResults.Shear.ToDaVector();
            var vector = new Vector(data2.X, data2.Y);
            var locator = new IntersectionLocator2D();
            // Both intersection passes, here and for the opposite vector, act only on exactly two
            // hits with the polyline. Any other count skips that pass's drawing.
            var intersections = locator.Intersections(shearLine, ref comboStirrupCenter, ref vector);
            var scene = new Scene2D();
            var stateString = string.Empty;
            if (intersections.Count == 2)
            {
                // A stirrup line is drawn only when stirrupDir is not zero and its signed angle is
                // neither π/2 nor π, each within 1e-05.
                if (!stirrupDir.IsZero(1e-05))
                {
                    if (!(Globals.SignAngle(stirrupDir).IsEqual(Math.PI / 2, 1e-05) ||
                        Globals.SignAngle(stirrupDir).IsEqual(Math.PI, 1e-05)))
                    {
                        var stirrupShearPen = new Scene2D.Pen(Colors.Black, 0);
                        // The two stirrup lines are told apart by the first argument to Set:
                        // -0.003 along the shear vector and -0.005 along its opposite.
                        stirrupShearPen.Set(-0.003, 0.5);

                        var stirrupEscene = scenePlan.NewLine(intersections[0].Point,
                            intersections[1].Point, stirrupShearPen, null);
                    }
                }

                var r_designHoop = comboResults.Shear.GetDesignHoop();
                // The arrow and force label are produced only when the design value is not zero
                // within 1e-05. Otherwise stateString stays empty.
                if (!r_designHoop.IsEqual(0, 1e-05))
                {
                    var pen = new Scene2D.Pen(Colors.Black, -0.0006);
                    var arrowSize = -0.008;

                    var format = new ForceConverter();
                    var unitTag = " " + (string)format.Convert(1d, typeof(string), StringResolver.ReadString(69), null);

                    var endPoint = intersections[1].Point;
                    // The arrow starts halfway between the second intersection and
                    // comboStirrupCenter and points at the center. With a center of (0, 0) and an
                    // intersection at (100, 40), it runs from (50, 20) to (0, 0).
                    var centroidX = (endPoint.X + comboStirrupCenter.X) / 2;
                    endPoint = intersections[1].Point;
                    var centroidPoint = new Point(centroidX, (endPoint.Y + comboStirrupCenter.Y) / 2);

                    // The arrow is added to the local scene, not to scenePlan, so it appears only
                    // through the space created at the end of the method.
                    var arrowScene = scene.NewArrow(centroidPoint, comboStirrupCenter,
                        null, Scene2D.CommonShape.Arrow, arrowSize, pen, null);

                    // The force text is the design value formatted with the converter, followed by
                    // the unit tag that was produced by converting 1.
                    stateString = (string)format.Convert(r_designHoop, typeof(double), StringResolver.ReadString(593), null) + unitTag;
                }
            }

             // The anchorage labels are only placed inside this second pass, so they depend on the
             // opposite vector also hitting the polyline twice.
             var oppositeVector = -vector;
             intersections = locator.Intersections(shearLine, ref comboStirrupCenter, ref oppositeVector);
             if (intersections.Count == 2)
             {

             if (!stirrupDir.IsZero(1e-05))
             {
                 if (!(Globals.SignAngle(stirrupDir).IsEqual(Math.PI / 2, 1e-05) ||
                       Globals.SignAngle(stirrupDir).IsEqual(Math.PI, 1e-05)))
                     {
                         var stirrupShearPen = new Scene2D.Pen(Colors.Black, 0);
                         stirrupShearPen.Set(-0.005, 0.5);

                         var stirrupEscene = scenePlan.NewLine(intersections[0].Point,
                             intersections[1].Point, stirrupShearPen, null);
                     }
             }
              
                 // Anchorages here
                 if ((stirrupAnchorages != null) && (stirrupAnchorages.Count() > 0))
                 {
                     // Grouping runs only if at least one anchorage passes the
                     // HasUnitStirrupLength check. Otherwise no anchorage labels or marks are
                     // drawn.
                     if (stirrupAnchorages.Any(DelegateCache.Instance.HasUnitStirrupLength))
                     {
                         // Anchorages are grouped by their Node point, and each group collects the
                         // tags of every anchorage that matches that point.
                         var anchGroups = new Dictionary<Point, IList<string>>();

                         foreach (var stirrupAnchorage in stirrupAnchorages)
                         {
                             var anchorage = new AnchorageMatch();
                             anchorage.Anchorage = stirrupAnchorage;

                             // A new group is created when no existing entry matches this
                             // anchorage's point. Otherwise its tag is appended to the first entry
                             // it matches.
                             if (anchGroups.Count == 0 ||
                                 !anchGroups.Any(anchorage.MatchesAnchoragePoint))
                             {
                                 anchGroups.Add(anchorage.Anchorage.Node,
                                     new List<string>() { anchorage.Anchorage.Tag });
                             }
                             else
                             {
                                 var kvp = anchGroups.FirstOrDefault(anchorage.MatchesAnchorageEntry);
                                 if (kvp.Value != null)
                                 {
                                     kvp.Value.Add(anchorage.Anchorage.Tag);
                                 }
                             }
                         }

                         var fontPattern = new Scene2D.FontPattern(string.Empty,
                             Colors.Black, Scene2D.FontStyle.Italic, Presentation.ColorTag());

                         foreach (var kvp in anchGroups)
                         {
                             if (kvp.Value != null)
                             {
                                 var completeAnchReference = string.Empty;
                                 foreach (var anchReference in kvp.Value)
                                 {
                                     // The tags of a group are joined in insertion order. The
                                     // separator string is placed only between tags, so a single
                                     // tag is shown on its own.
                                     completeAnchReference = string.Equals(completeAnchReference, string.Empty) ?
                                         anchReference :
                                         completeAnchReference + StringResolver.ReadString(1025) + anchReference;
                                 }

                                 // The label and its disk mark share one position: the group's
                                 // node offset by diaStirrup.
                                 var sectionAnchStick = kvp.Key.Offset(diaStirrup);

                                 var anchStringScene = scenePlan.NewString(completeAnchReference,
                                     -0.0035, sectionAnchStick, 0, Scene2D.TextAlign.CenterBottom,
                                     fontPattern, null);

                                 var anchPointScene = scenePlan.NewMark(sectionAnchStick,
                                     Scene2D.MarkShape.Disk, -0.003, Colors.Black, null);
                             }
                         }
                     }
                 }
              
             }

            var treatmentState = string.Empty;
            // This is reached even when neither intersection pass drew anything. In that case the
            // local scene is empty and stateString is still empty.
            var space = scenePlan.NewSpaceLight(scene, 1, 0, new Point(),
                stateString, null, treatmentState);
        }
    }
}
