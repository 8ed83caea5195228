/*
 * Turns folded plate and region geometry into pieces a model can use. GetNearestPointPair maps
 * each outline vertex of a folded plate's base body into that body's plane frame and keeps the
 * vertices closest to two given points. ClipRegionAlongPath builds a rectangular strip around a
 * line and clips a region with it. It then keeps the largest piece and reports that piece's edge
 * nearest a reference point through ref parameters. The methods share no state, and the nested
 * class only pairs a cross-section with a beam.
 */
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modeler;
using Autodesk.AdvanceSteel.Modelling;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GiCL2D;
using ClipperLib;
using SyneLin.OpenModel.CrossSection;
using PrideZa.OpenModelLink.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Region = SyneLin.GeometricItems.Region;
using Vector = System.Windows.Vector;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToIOM
    {
        /// <summary>
        /// Get the outline points of a folded plate nearest to two given points
        /// </summary>
        /// <param name="pt1">first point</param>
        /// <param name="pt2">second point</param>
        /// <param name="plateFold">plateFold</param>
        /// <returns>the outline point nearest to pt1 and the outline point nearest to pt2, in local coordinates</returns>
        private Tuple<Point3d, Point3d> GetNearestPointPair(Point3d pt1, Point3d pt2, PlateFold plateFold)
        {
            // The plane's origin and three axes build the matrix whose inverse brings world
            // vertices into the plate's local frame, so pt1 and pt2 must already be in that frame
            // for the distances to mean anything.
            Point3d origin;
            Vector3d vector, vectorToRight, vectorToLeft;
            plateFold.GetBaseBodyContext().GetPlane(out origin, out vector, out vectorToRight, out vectorToLeft);
            Matrix44 transfMatrix = new Matrix44(
                new CI.Geometry3D.Point3D(origin.X, origin.Y, origin.Z),
                new CI.Geometry3D.Vector3D(vector.X, vector.Y, vector.Z),
                new CI.Geometry3D.Vector3D(vectorToRight.X, vectorToRight.Y, vectorToRight.Z),
                new CI.Geometry3D.Vector3D(vectorToLeft.X, vectorToLeft.Y, vectorToLeft.Z));
            Polyline3d polyline = plateFold.GetWorldPolylines(plateFold.GetBaseBodyContext(), true, true, BodyContext.eBodyContext.kNormal);
            // Starting at MaxValue makes the first vertex the first candidate; if the polyline has
            // no vertices, both results stay at kOrigin.
            double minDistanceFromPt1 = double.MaxValue;
            Point3d edgePoint1 = Point3d.kOrigin;
            double minDistanceFromPt2 = double.MaxValue;
            Point3d edgePoint2 = Point3d.kOrigin;
            foreach (Point3d point in polyline.GetVertices())
            {
                IPoint3D pointOrigin = transfMatrix.InverseTransformOrthogonal(new CI.Geometry3D.Point3D(point.X, point.Y, point.Z));
                Point3d localPoint = new Point3d(pointOrigin.X, pointOrigin.Y, pointOrigin.Z);
                double distanceFromPt1 = pt1.DistanceTo(localPoint);
                // The strict comparison keeps the earliest vertex on a tie, and the same vertex
                // can end up nearest to both points.
                if (minDistanceFromPt1 > distanceFromPt1)
                {
                    minDistanceFromPt1 = distanceFromPt1;
                    edgePoint1 = localPoint;
                }
                double distanceFromPt2 = pt2.DistanceTo(localPoint);
                if (minDistanceFromPt2 > distanceFromPt2)
                {
                    minDistanceFromPt2 = distanceFromPt2;
                    edgePoint2 = localPoint;
                }

            }
            return new Tuple<Point3d, Point3d>(edgePoint1, edgePoint2);

        }

        /// <summary>
        /// Clip the original region by a strip around the line from orientX to orientZ
        /// and find the edge of the clipped region nearest to orientOrigin.
        /// </summary>
        /// <param name="originalRegion">region to clip</param>
        /// <param name="normalPoints">normal points</param>
        /// <param name="halfWidth">half width of the strip in millimetres</param>
        /// <param name="orientOrigin">reference point for the nearest edge</param>
        /// <param name="orientX">start of the strip axis</param>
        /// <param name="orientZ">end of the strip axis</param>
        /// <returns>the clipped region with the most segments</returns>
        private Region ClipRegionAlongPath(Region originalRegion, Point3d[] normalPoints, double halfWidth, Point3D orientOrigin, Point3D orientX, Point3D orientZ, ref int regionParametrIndex, ref Point parX1, ref Point parX2)
        {
            // Scales the width by 0.001, so a halfWidth of 10 becomes 0.01 in region units.
            halfWidth *= 0.001;
            Rect2D originPolyBounds = originalRegion.GetPolyBounds().GetBoundingRect();

            Point origin;
            // The direction runs from orientZ toward orientX, and normalizing it makes the offsets
            // below exact multiples of halfWidth.
            Vector3D orientY = Point3D.Subtract(orientX, orientZ);

            orientY.Normalize();
            // Both ends move outward by twice the half width, so the strip overshoots the axis at
            // each end; with halfWidth 0.01, each end extends by 0.02.
            orientX = Point3D.Add(orientX, Vector3D.Multiply(Vector3D.Multiply(orientY, 2), halfWidth));
            orientZ = Point3D.Subtract(orientZ, Vector3D.Multiply(Vector3D.Multiply(orientY, 2), halfWidth));

            // Rotates the direction 90 degrees in the XY plane, (x, y) to (-y, x), giving the
            // sideways offset; the Z component is left as it was, and only X and Y are used
            // afterwards.
            double directionX = orientY.X;
            double directionY = orientY.Y;
            orientY.X = -directionY;
            orientY.Y = directionX;

            // The four corners lie to either side of each end, in an order that walks around the
            // rectangle, so the segments below trace its boundary without crossing.
            Point3D point1Left = Point3D.Add(orientX, Vector3D.Multiply(orientY, halfWidth));
            Point3D point1Right = Point3D.Subtract(orientX, Vector3D.Multiply(orientY, halfWidth));
            Point3D point2Right = Point3D.Subtract(orientZ, Vector3D.Multiply(orientY, halfWidth));
            Point3D point2Left = Point3D.Add(orientZ, Vector3D.Multiply(orientY, halfWidth));

            Point p1 = new Point(point1Left.X, point1Left.Y);
            Point p2 = new Point(point1Right.X, point1Right.Y);
            Point p3 = new Point(point2Right.X, point2Right.Y);
            Point p4 = new Point(point2Left.X, point2Left.Y);

            // The polyline starts at p1 and each segment stores only its end point, so four
            // segments ending at p2, p3, p4 and p1 close the rectangle.
            PolyLine2D newPoly = new PolyLine2D(4);

            newPoly.StartPointX = p1.X;
            newPoly.StartPointY = p1.Y;
            PolyLine2D newPolygonFull = newPoly;

            LineSegment2D seg1 = new LineSegment2D();

            seg1.EndPointX = p2.X;
            seg1.EndPointY = p2.Y;
            newPolygonFull.Segments.Add(seg1);
            LineSegment2D seg2 = new LineSegment2D();

            seg2.EndPointX = p3.X;
            seg2.EndPointY = p3.Y;
            newPolygonFull.Segments.Add(seg2);
            LineSegment2D seg3 = new LineSegment2D();

            seg3.EndPointX = p4.X;
            seg3.EndPointY = p4.Y;
            newPolygonFull.Segments.Add(seg3);
            LineSegment2D seg4 = new LineSegment2D();

            seg4.EndPointX = p1.X;
            seg4.EndPointY = p1.Y;
            newPolygonFull.Segments.Add(seg4);
            ClipperController controller = new ClipperController(5.0, 100000000.0, false);

            IRegion2D originalRegion2D = originalRegion.ToRegion2D();

            // The original region is the subject and the strip is the clip; Execute can return
            // several pieces when the strip splits the region.
            controller.AddPath(originalRegion2D, PolyType.ptSubject);

            controller.AddPath(newPolygonFull, PolyType.ptClip);

            IEnumerable<IRegion2D> result = controller.Execute();

            // First throws if Execute returns no region; otherwise the loop keeps the piece with
            // the most outline segments, and the earlier piece wins a tie.
            IRegion2D boundResult = result.First();

            Vector ov1, ov2;

            foreach (var region in result)
            {
                if (region.Outline.Segments.Count > boundResult.Outline.Segments.Count)
                {
                    boundResult = region;
                }
            }

            origin = new Point(orientOrigin.X, orientOrigin.Y);

            // This call runs before any edge point is read, so the chosen edge and its index refer
            // to the outline as it stands after the call.
            MathUtils.MatchOrientation(boundResult.Outline, originalRegion2D.Outline);

            // Each edge is scored by the summed distances of its two endpoints to origin. The
            // first edge runs from the start point to the end of segment 0 and gets index 1.
            parX1 = (Point)boundResult.Outline.StartPoint;
            parX2 = (Point)boundResult.Outline.Segments[0].EndPoint;
            regionParametrIndex = 1;

            ov1 = Point.Subtract(origin, (Point)boundResult.Outline.StartPoint);
            ov2 = Point.Subtract(origin, (Point)boundResult.Outline.Segments[0].EndPoint);

            double vecLength = ov1.Length + ov2.Length;

            // Edge i runs from the end of segment i-1 to the end of segment i and gets index i+1,
            // and the strict comparison keeps the earlier edge on a tie. For example, with origin
            // (0,0), endpoints (1,0) and (0,1) score 2, which beats (3,0) and (3,4) scoring 3+5=8.
            for (int i = 1; i < boundResult.Outline.Segments.Count; i++)
            {
                ov1 = Point.Subtract(origin, (Point)boundResult.Outline.Segments[i - 1].EndPoint);
                ov2 = Point.Subtract(origin, (Point)boundResult.Outline.Segments[i].EndPoint);

                double vecLength2 = ov1.Length + ov2.Length;

                if (vecLength > vecLength2)
                {
                    parX1 = (Point)boundResult.Outline.Segments[i - 1].EndPoint;
                    parX2 = (Point)boundResult.Outline.Segments[i].EndPoint;

                    regionParametrIndex = i + 1;
                    vecLength = vecLength2;
                }
            }

            return boundResult.ToRegion();
        }

        /// <summary>
        /// Pairs a cross-section with a beam element; the constructor creates a fresh cross-section
        /// object, while Beam stays unset until it is assigned.
        /// </summary>
        public class CSStParameter
        {
            private CrossSection crossSection;
            private Beam beamElement;

            public CSStParameter()
            {
                this.crossSection = new CrossSectionParameter();
            }

            public CrossSection CrossSectionParameter
            {
                get { return crossSection; }
                set { crossSection = value; }
            }

            public Beam Beam
            {
                get { return beamElement; }
                set { beamElement = value; }
            }
        }
    }
}
