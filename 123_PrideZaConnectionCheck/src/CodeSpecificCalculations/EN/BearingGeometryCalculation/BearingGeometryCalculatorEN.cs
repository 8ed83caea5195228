/*
 * Derives, for each bolt and each plate it joins, the bolt's distance to the plate edge along the
 * shear direction (e1), its distance to the edge across it (e2), and its spacing to other bolts
 * along and across it (p1, p2). ExecuteCalculations walks every grid, fastener and connected
 * plate. It picks the governing shear from the bolt's shear planes and builds a shear coordinate
 * system from it. It then hands that system to CalculateBearingGeometryData, which splits the
 * plate outline and openings into straight segments, keeps those inside angular windows and
 * filters them by distance. GetInterDistances fills in the spacings, and each result is stored per
 * bolt id in plate order.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
    using CI = global::CI.Geometry3D;

    /// <summary>
    /// Provides calculation methods for calculation of bolt distances for given plates
    /// </summary>
    public class BearingGeometryCalculatorEN
    {
        /// <summary>
        /// Scales the rotated shear axis into the ray that clips plate segments, so the ray reaches
        /// 1000 times the axis vector from the bolt; an edge beyond that is not clipped by the ray.
        /// </summary>
        private const double shearForceMagnification = 1000;
        /// <summary>
        /// Tolerance passed to every segment and line intersection test below.
        /// </summary>
        private const double intersectionTolerance = 0.0001;
        /// <summary>
        /// Creates instance of Bearing Geometry calculator
        /// </summary>
        public BearingGeometryCalculatorEN()
        {
        }

        /// <summary>
        /// Estimates detailed bolt distances to plate edges for each connected plate
        /// </summary>
        /// <param name="connectorGrids">Bolt grids containing connected bolts and plates</param>
        /// <param name="allBoltForces">Internal forces in bolts</param>
        /// <param name="boltLCS">Bolt local coordinate system</param>
        /// <returns>Provides detailed bolt distances to plate edges for each connected plate as a dictionary with bolt UniqueId as a key to a list of each connected plate's BearingGeometryData</returns>
        public IDictionary<int, IList<BearingGeometryDataEN>> ExecuteCalculations(IEnumerable<IOpenGrid> connectorGrids, BoltInternalForces allBoltForces, IDictionary<int, CI.IMatrix44> boltLCS)
        {
            // Keyed by fastener UniqueId; Dictionary.Add throws if the same id turns up in two
            // grids.
            var dic = new Dictionary<int, IList<BearingGeometryDataEN>>();

            // Bolt locations are collected once across all grids, then narrowed per plate inside
            // the loop.
            var locations = ConModeler.ConnectionPlugIn.CheckBoltHelper.ConnectionLocations(connectorGrids);

            foreach (var grid in connectorGrids)
            {
                foreach (var item in grid.Fasteners)
                {
                    var uid = item.UniqueId;

                    // Fasteners with no entry in the force results are skipped and get no
                    // dictionary entry.
                    if (allBoltForces.BoltsForces.TryGetValue(uid, out var boltForceVecs))
                    {
                        // One entry per connected part, in the same order as grid.ConnectedParts.
                        var lb = new List<BearingGeometryDataEN>();
                        for (int plateInx = 0; plateInx < grid.ConnectedParts.Count; plateInx++)
                        {
                            var item2 = grid.ConnectedParts[plateInx];
                            var plate = item2.Plate;
                            var locations2 = ConModeler.ConnectionPlugIn.CheckBoltHelper.PlateConnectorLocations(plate, connectorGrids, locations);

                            // The plate's index decides which shear planes act on it, so the
                            // ConnectedParts order has to match the shear plane order in
                            // boltForceVecs.
                            double[] shearForceVec = ShearForceInPlate(plateInx, grid.ConnectedParts.Count, boltForceVecs);
                            // The same shear with its first component cleared, used only for the
                            // spacing calculation; the full vector, with N on the first plate,
                            // builds the shear system.
                            var vec = new CI.Vector3D(0, shearForceVec[1], shearForceVec[2]);
                            // boltLCS[uid] throws KeyNotFoundException if the bolt has no
                            // coordinate system.
                            var boltShearLCS = ConModeler.ConnectionPlugIn.CheckBoltHelper.BoltShearSystem(shearForceVec, boltLCS[uid]);
                            var bearingGeometryDataEN = new BearingGeometryDataEN(plate);

                            // The angles are radians measured from the shear x axis. The limit
                            // distance scales with the bolt diameter, so a diameter of 16 gives
                            // 320.
                            var calculationConstraints = new BearingCalculationConstraintsEN
                            {
                                LimitAngleE1 = 0.523599,
                                LimitAngleE2 = 1.65806,
                                LimitDistance = 20 * item.Properties.Diameter
                            };

                            // Edge distances first, then spacings; both write into the same data
                            // object passed by ref.
                            CalculateBearingGeometryData(plate, boltShearLCS, calculationConstraints, ref bearingGeometryDataEN);
                            GetInterDistances(item, boltLCS[uid], locations2, boltShearLCS, vec, plate, ref bearingGeometryDataEN);
                            lb.Add(bearingGeometryDataEN);
                        }
                        dic.Add(uid, lb);
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// Calculates shear force effect the plate.
        /// </summary>
        private double[] ShearForceInPlate(int plateInx, int plateCount, BoltInternalForcesShearPlanes vecs)
        {
            // vecInix holds the shear plane before the plate, with its sign flipped. vecInix1
            // holds the plane after it. Either stays zero when the plate has no plane on that
            // side.
            double[] vecInix = { 0, 0, 0 };
            double[] vecInix1 = { 0, 0, 0 };
            // The first plate also keeps the axial force N. Other plates carry only the Qy and Qz
            // shear components.
            if (plateInx == 0)
            {
                var f = vecs[0];
                vecInix1 = new double[] { f.N, f.Qy, f.Qz };
            }
            else if (plateInx == plateCount - 1)
            {
                // The last plate sees only the plane before it, with the sign reversed because the
                // force acts on the other face.
                var f = vecs[plateInx - 1];
                vecInix = new double[] { 0, -f.Qy, -f.Qz };
            }
            else
            {
                var f = vecs[plateInx - 1];
                vecInix = new double[] { 0, -f.Qy, -f.Qz };
                var f1 = vecs[plateInx];
                vecInix1 = new double[] { 0, f1.Qy, f1.Qz };
            }


            var iy = new CI.Vector3D(0, vecInix[1], vecInix[2]);
            var iy1 = new CI.Vector3D(0, vecInix1[1], vecInix1[2]);

            // Returns whichever side has the larger in-plane shear magnitude. For example, before
            // (0,-3,-4) with magnitude 5 and after (0,0,6) with magnitude 6 gives {0,0,6}. A tie
            // returns the preceding plane, and on the first plate a zero shear returns all zeros.
            if (iy.Magnitude < iy1.Magnitude) return vecInix1;
            else return vecInix;
        }

        /// <summary>
        /// Gets plate segments within ray area from projected point on the plate plane
        /// </summary>
        /// <param name="projectedBoltOrigin">Bolt origin projected onto the plane of the plate</param>
        /// <param name="boltShearLCS">Bolt shear coordinate system</param>
        /// <param name="segments">Plate segments to look through</param>
        /// <param name="limitAngleStart">Angle in radians. Measured from bolt shear positive x axis</param>
        /// <param name="limitAngleEnd">Angle in radians. Measured from bolt shear positive x axis</param>
        /// <returns>Plate segments within ray area from projected point on the plate plane</returns>
        private IList<CI.ILineSegment3D> GetSegmentsWithinRayArea(CI.IPoint3D projectedBoltOrigin, CI.IMatrix44 boltShearLCS, IList<CI.ILineSegment3D> segments, double limitAngleStart, double limitAngleEnd)
        {
            // Splits the work into four cases by whether each segment end lies strictly inside the
            // window (limitAngleStart, limitAngleEnd) around the shear x axis, and keeps only the
            // part of a segment inside that window.
            var newSegments = new List<CI.ILineSegment3D>();

            var vecZ = boltShearLCS.AxisZ; // Vector normal to plate plane
            CI.IPoint3D origin = projectedBoltOrigin;

            foreach (var segment in segments)
            {
                var dirVec = CI.GeomOperation.Subtract(segment.StartPoint, projectedBoltOrigin); // Direction vector from projected point to the segment start point
                var angle1 = AnalyticGeometryCalculator.GetSignedAngleBetweenVectors(boltShearLCS.AxisX, dirVec, boltShearLCS); // Angle from x axis to dirVec

                var dirVec1 = CI.GeomOperation.Subtract(segment.EndPoint, projectedBoltOrigin);
                var angle2 = AnalyticGeometryCalculator.GetSignedAngleBetweenVectors(boltShearLCS.AxisX, dirVec1, boltShearLCS); // Angle from x axis to dirVec1

                // Both ends inside: the segment is kept whole.
                if (angle1 > limitAngleStart && angle1 < limitAngleEnd && angle2 > limitAngleStart && angle2 < limitAngleEnd)
                {
                    newSegments.Add(segment);
                }
                else if (angle1 > limitAngleStart && angle1 < limitAngleEnd)
                {
                    // A boundary ray is the shear x axis turned by the limit angle about the plate
                    // normal, starting at the bolt.
                    var dirVecNew = CI.GeomOperation.Rotate(boltShearLCS.AxisX, vecZ, limitAngleStart);
                    var originPoint = GetProjectedPoint(CI.GeomOperation.Add(origin, dirVecNew * shearForceMagnification), boltShearLCS);
                    var rayLine = new CI.LineSegment3D(origin, originPoint);
                    CI.IPoint3D intersectionPt = new CI.Point3D();
                    if (CI.GeomOperation.IntersectSegment(segment, rayLine, ref intersectionPt, intersectionTolerance))
                    {
                        newSegments.Add(new CI.LineSegment3D(segment.StartPoint, intersectionPt));
                    }

                    dirVecNew = CI.GeomOperation.Rotate(boltShearLCS.AxisX, vecZ, limitAngleEnd);
                    originPoint = GetProjectedPoint(CI.GeomOperation.Add(origin, dirVecNew * shearForceMagnification), boltShearLCS);
                    rayLine = new CI.LineSegment3D(origin, originPoint);
                    intersectionPt = new CI.Point3D();
                    if (CI.GeomOperation.IntersectSegment(segment, rayLine, ref intersectionPt, intersectionTolerance))
                    {
                        newSegments.Add(new CI.LineSegment3D(segment.StartPoint, intersectionPt));
                    }
                }
                else if (angle2 > limitAngleStart && angle2 < limitAngleEnd)
                {
                    var dirVecNew = CI.GeomOperation.Rotate(boltShearLCS.AxisX, vecZ, limitAngleStart);
                    var originPoint = GetProjectedPoint(CI.GeomOperation.Add(origin, dirVecNew * shearForceMagnification), boltShearLCS);
                    var rayLine = new CI.LineSegment3D(origin, originPoint);
                    CI.IPoint3D intersectionPt = new CI.Point3D();
                    if (CI.GeomOperation.IntersectSegment(segment, rayLine, ref intersectionPt, intersectionTolerance))
                    {
                        newSegments.Add(new CI.LineSegment3D(intersectionPt, segment.EndPoint));
                    }


                    dirVecNew = CI.GeomOperation.Rotate(boltShearLCS.AxisX, vecZ, limitAngleEnd);
                    originPoint = GetProjectedPoint(CI.GeomOperation.Add(origin, dirVecNew * shearForceMagnification), boltShearLCS);
                    rayLine = new CI.LineSegment3D(origin, originPoint);
                    intersectionPt = new CI.Point3D();
                    if (CI.GeomOperation.IntersectSegment(segment, rayLine, ref intersectionPt, intersectionTolerance))
                    {
                        newSegments.Add(new CI.LineSegment3D(intersectionPt, segment.EndPoint));
                    }
                }
                else
                {
                    var dirVecNew = CI.GeomOperation.Rotate(boltShearLCS.AxisX, vecZ, limitAngleStart);
                    var originPoint = GetProjectedPoint(CI.GeomOperation.Add(origin, dirVecNew * shearForceMagnification), boltShearLCS);
                    var rayLine = new CI.LineSegment3D(origin, originPoint);
                    CI.IPoint3D intersectionPt = new CI.Point3D();
                    CI.IPoint3D intersectionPt2 = new CI.Point3D();

                    if (CI.GeomOperation.IntersectSegment(segment, rayLine, ref intersectionPt, intersectionTolerance))
                    {
                        vecZ = boltShearLCS.AxisZ;
                        dirVecNew = CI.GeomOperation.Rotate(boltShearLCS.AxisX, vecZ, limitAngleEnd);
                        origin = projectedBoltOrigin;
                        originPoint = GetProjectedPoint(CI.GeomOperation.Add(origin, dirVecNew * shearForceMagnification), boltShearLCS);
                        rayLine = new CI.LineSegment3D(origin, originPoint);
                        if (CI.GeomOperation.IntersectSegment(segment, rayLine, ref intersectionPt2, intersectionTolerance))
                        {
                            newSegments.Add(new CI.LineSegment3D(intersectionPt, intersectionPt2));
                        }
                    }
                }
            }

            return newSegments;
        }

        /// <summary>
        /// Gets projected point in the coordinate system.
        /// </summary>
        private CI.IPoint3D GetProjectedPoint(CI.IPoint3D pt, CI.IMatrix44 lcs)
        {
            return pt;
        }

        /// <summary>
        /// Filters segments which do have have intersection within limit distance from given origin point
        /// </summary>
        /// <param name="projectedBoltOrigin">Bolt origin projected onto the plane of the plate</param>
        /// <param name="boltShearLCS">Bolt shear coordinate system</param>
        /// <param name="segments">Segments to look through</param>
        /// <param name="limitDistance">Limit distance from bolt origin to be considered valid</param>
        /// <returns>Filter segments which do have have intersection within limit distance from given origin point</returns>
        private IList<CI.ILineSegment3D> FilterSegmentsWithIntersectionWithinLimitDistance(CI.IPoint3D projectedBoltOrigin, CI.IMatrix44 boltShearLCS, IList<CI.ILineSegment3D> segments, double limitDistance)
        {
            // Casts a ray from the bolt along the x axis of the given system and keeps segments
            // whose line it meets within limitDistance. Passing a rotated system aims the ray
            // sideways for the e2 checks.
            var newSegments = new List<CI.ILineSegment3D>();

            foreach (var segment in segments)
            {
                var origin = projectedBoltOrigin;
                var newPoint = GetProjectedPoint(CI.GeomOperation.Add(origin, boltShearLCS.AxisX), boltShearLCS);
                var lineSegment = new CI.LineSegment3D(origin, newPoint);
                double pAlpha = 0;
                double pBeta = 0;
                bool parallel = false;
                // The test runs on infinite lines. pAlpha is the parameter along the unit-step ray
                // and pBeta is not checked, so the crossing may lie on the segment's extension.
                CI.GeomOperation.GetIntersectionOfLines(lineSegment, segment, ref pAlpha, ref pBeta, ref parallel, intersectionTolerance);
                // pAlpha > 0 keeps only edges ahead of the bolt in the ray direction; parallel
                // segments are dropped.
                if (!parallel && pAlpha > 0)
                {
                    var intersection = CI.GeomOperation.GetLinearPoint(lineSegment.StartPoint, lineSegment.EndPoint, pAlpha);
                    if (AnalyticGeometryCalculator.Point2PointDistanceIn3D(origin, intersection) < limitDistance)
                    {
                        newSegments.Add(segment);
                    }
                }
            }

            return newSegments;
        }

        /// <summary>
        /// Gets minimum distance from bolt projection to the segments
        /// </summary>
        /// <param name="projectedBoltOrigin">Bolt origin projected onto the plane of the plate</param>
        /// <param name="boltShearLCS">Bolt shear coordinate system</param>
        /// <param name="plateLCS">Plate local coordinate system</param>
        /// <param name="segments">Plate segments to look through</param>
        /// <param name="distanceVector">Vector from the bolt projection to the closest point found</param>
        /// <returns>Minimum distance from bolt projection to the segments</returns>
        private double GetSmallestBearingDistance(CI.IPoint3D projectedBoltOrigin, CI.IMatrix44 boltShearLCS, CI.IMatrix44 plateLCS, IList<CI.ILineSegment3D> segments, ref CI.Vector3D distanceVector)
        {
            // Candidates are every segment end plus the foot of the perpendicular from the bolt
            // when it falls strictly inside a segment. The nearest candidate gives the distance.
            IList<CI.IPoint3D> pts = new List<CI.IPoint3D>();

            // With no segments this value is returned unchanged, and distanceVector keeps what the
            // caller passed in.
            double perpentualDistance = double.MaxValue;

            foreach (var segment in segments)
            {
                pts.Add(segment.StartPoint);
                pts.Add(segment.EndPoint);
                double paramT = 0;
                if (CI.GeomOperation.GetPerpendicuralPoint(segment, projectedBoltOrigin, ref paramT))
                    if (paramT > 0 && paramT < 1)
                    {
                        pts.Add(CI.GeomOperation.GetLinearPoint(segment.StartPoint, segment.EndPoint, paramT));
                    }
            }

            foreach (var point in pts)
            {
                double distance = AnalyticGeometryCalculator.Point2PointDistanceIn3D(projectedBoltOrigin, point);
                if (distance < perpentualDistance)
                {
                    perpentualDistance = distance;
                    // The vector points from the bolt to the nearest candidate.
                    distanceVector = CI.GeomOperation.Subtract(point, projectedBoltOrigin);
                }
            }

            return perpentualDistance;
        }

        /// <summary>
        /// Discretize into line segments
        /// </summary>
        private IList<CI.ILineSegment3D> DiscretizePolyline(CI.IPolyLine3D polyLine)
        {

            var pts = new List<CI.IPoint3D>();

            // Samples the polyline, including any curved parts, into points and rebuilds straight
            // segments from them. The closed flag is kept so a closed outline gets its closing
            // segment.
            CI.GeomOperation.ConvertPolylineToPointList(polyLine, pts, false, 5);
            var segments = CI.GeomOperation.GetPolylineFromPointList(pts, polyLine.IsClosed).Segments.Select(s => s as CI.ILineSegment3D).ToList();

            // Zero-length segments are dropped, since their ends coincide and give no usable
            // direction or clipping.
            return segments.Where(s => CI.GeomOperation.GetLength(s) != 0).ToList();
        }

        /// <summary>
        /// (Not implemented) Flattens segments to 2D plane
        /// </summary>
        private IList<CI.ILineSegment3D> FlattenSegments(IList<CI.ILineSegment3D> segments, CI.IMatrix44 boltShearLCS)
        {
            return segments;
        }

        /// <summary>
        /// (Not implemented) Gets segment only with values in plane
        /// </summary>
        private CI.ILineSegment3D GetFlattenedSegment(CI.ILineSegment3D seg, CI.IMatrix44 boltShearLCS)
        {
            var dx = Math.Abs(boltShearLCS.AxisZ | new CI.Vector3D(1, 0, 0)) < 0.2 ? 1 : 0;
            var dy = Math.Abs(boltShearLCS.AxisZ | new CI.Vector3D(0, 1, 0)) < 0.2 ? 1 : 0;
            var dz = Math.Abs(boltShearLCS.AxisZ | new CI.Vector3D(0, 0, 1)) < 0.2 ? 1 : 0;
            return new CI.LineSegment3D(
                new CI.Point3D(seg.StartPoint.X * dx, seg.StartPoint.Y * dy, seg.StartPoint.Z * dz),
                new CI.Point3D(seg.EndPoint.X * dx, seg.EndPoint.Y * dy, seg.EndPoint.Z * dz));
        }

        /// <summary>
        /// Calculates bearing geometry data of the plate for specified bolt shear coordinate system
        /// </summary>
        /// <param name="actualPlate">Physical plate of the connection ConModelPart</param>
        /// <param name="boltShearLCS">Bolt shear coordinate system on plate coordinates</param>
        /// <param name="calculationConstraints">Calculation constraints of the bearing geometry calculation: LimitAngleE1, LimitAngleE2, LimitDistanceLimitAngleE1</param>
        /// <param name="bearingGeometryDataEN">Bearing geometry data of the plate</param>
        public void CalculateBearingGeometryData(IOpenPlate actualPlate, CI.IMatrix44 boltShearLCS, BearingCalculationConstraintsEN calculationConstraints,
                                                                                                                                              ref BearingGeometryDataEN bearingGeometryDataEN)
        {

            // The outer outline and every opening are merged into one segment list, so hole edges
            // count as plate edges for e1 and e2. The cast works because DiscretizePolyline
            // returns a List.
            IList<CI.ILineSegment3D> segments = DiscretizePolyline(actualPlate.Geometry.Outline);
            foreach (CI.IPolyLine3D polyLine in actualPlate.Geometry.Openings)
            {
                var segs = DiscretizePolyline(polyLine);
                (segments as List<CI.ILineSegment3D>).AddRange(segs);
            }
            // Moves the shear system's origin to where the line through the bolt origin along the
            // shear z axis meets the plate plane, while the axes stay the same. Only the local
            // parameter is reassigned, so the caller's matrix is unchanged.
            boltShearLCS = new CI.Matrix44(
                CI.GeomOperation.ToIndoPoint3D(CI.Plane3DExtensions.GetIntersection(new CI.Plane3D(CI.GeomOperation.ToMediaPoint(actualPlate.LCS.Origin), CI.GeomOperation.ToMediaVector(actualPlate.LCS.AxisZ)), CI.GeomOperation.ToMediaPoint(boltShearLCS.Origin), CI.GeomOperation.ToMediaVector(boltShearLCS.AxisZ))),
                boltShearLCS.AxisX, boltShearLCS.AxisY);

            var flattenedSegments = FlattenSegments(segments, boltShearLCS);

            CI.IPoint3D projectedBoltOrigin = GetProjectedPoint(boltShearLCS.Origin, actualPlate.LCS);

            // E1
            var p = new CI.Vector3D();
            // e1 looks ahead along the shear direction within ±LimitAngleE1 of the shear x axis.
            var localSegments = GetSegmentsWithinRayArea(projectedBoltOrigin, boltShearLCS, flattenedSegments, -calculationConstraints.LimitAngleE1, calculationConstraints.LimitAngleE1);
            var filteredSegments = FilterSegmentsWithIntersectionWithinLimitDistance(projectedBoltOrigin, boltShearLCS, localSegments, calculationConstraints.LimitDistance);
            var e1Distance = GetSmallestBearingDistance(projectedBoltOrigin, boltShearLCS, actualPlate.LCS, filteredSegments, ref p);


            // E2a
            var toPlusBoltLCSX = new CI.Matrix44(boltShearLCS);
            // For e2 the ray used by the distance filter points sideways, so the system is turned
            // a quarter turn about the plate normal.
            toPlusBoltLCSX.Rotate(Math.PI / 2, boltShearLCS.AxisZ);

            var k = new CI.Vector3D();
            // Window angles are measured from the turned x axis. Subtracting π/2 offsets the turn,
            // so the window is LimitAngleE1 to LimitAngleE2 from the shear axis on that side,
            // which gives −1.047197 to 0.087204 with the defaults.
            localSegments = GetSegmentsWithinRayArea(projectedBoltOrigin, toPlusBoltLCSX, flattenedSegments, calculationConstraints.LimitAngleE1 - Math.PI / 2, calculationConstraints.LimitAngleE2 - Math.PI / 2);
            filteredSegments = FilterSegmentsWithIntersectionWithinLimitDistance(projectedBoltOrigin, toPlusBoltLCSX, localSegments, calculationConstraints.LimitDistance);
            var e2DistancePlus = GetSmallestBearingDistance(projectedBoltOrigin, boltShearLCS, actualPlate.LCS, filteredSegments, ref k);

            // E2b
            var toMinusBoltLCSX = new CI.Matrix44(boltShearLCS);
            // Mirror of E2a on the opposite side, with the turn and the window bounds negated.
            toMinusBoltLCSX.Rotate(-Math.PI / 2, boltShearLCS.AxisZ);

            var p1 = new CI.Vector3D();
            localSegments = GetSegmentsWithinRayArea(projectedBoltOrigin, toMinusBoltLCSX, flattenedSegments, -calculationConstraints.LimitAngleE2 + Math.PI / 2, -calculationConstraints.LimitAngleE1 + Math.PI / 2);
            filteredSegments = FilterSegmentsWithIntersectionWithinLimitDistance(projectedBoltOrigin, toMinusBoltLCSX, localSegments, calculationConstraints.LimitDistance);
            var e2DistanceMinus = GetSmallestBearingDistance(projectedBoltOrigin, boltShearLCS, actualPlate.LCS, filteredSegments, ref p1);

            // If no edge survives the filters, e1 becomes double.MaxValue.
            bearingGeometryDataEN.BoltEdgeDist_e1 = e1Distance;
            // A side with no edge returns double.MaxValue, so the other side governs, and e2 stays
            // at MaxValue only when both sides are empty.
            bearingGeometryDataEN.BoltEdgeDist_e2 = Math.Min(e2DistancePlus, e2DistanceMinus);

        }


        public void GetInterDistances(IConnector bolt, CI.IMatrix44 boltLCS, Dictionary<int, CI.IPoint3D> plateBoltLocations,
                                                                                                                                   CI.IMatrix44 boltShearLCS, CI.Vector3D shearForceVec, IOpenPlate plate, ref BearingGeometryDataEN bearingGeometryDataEN)
        {


            // The bore hole size, not the nominal diameter, goes to the spacing helper.
            var diameter = bolt.Properties.BoreHole;
            // p1 is the spacing to other bolts measured along the governing shear system.
            ConModeler.ConnectionPlugIn.CheckBoltHelper.GetBoltDistanceInBearingDirectionX(bolt.UniqueId, diameter, boltShearLCS, plateBoltLocations, out double distance1);
            bearingGeometryDataEN.BoltInterDist_p1 = distance1;


            // For p2 the shear vector is combined with the unit x vector and with its opposite.
            // The two results become shear directions for new bolt systems, and the smaller
            // spacing found along them is used.
            var horizontalVectorToUse = new CI.Vector3D(1, 0, 0);
            var onlyShearForceXYDirection = shearForceVec * horizontalVectorToUse;

            var localBoltShearLCS = ConModeler.ConnectionPlugIn.CheckBoltHelper.BoltShearSystem(new double[] { onlyShearForceXYDirection.DirectionX, onlyShearForceXYDirection.DirectionY, onlyShearForceXYDirection.DirectionZ }, boltLCS);
            ConModeler.ConnectionPlugIn.CheckBoltHelper.GetBoltDistanceInBearingDirectionX(bolt.UniqueId, diameter, localBoltShearLCS, plateBoltLocations, out double distance2);


            var horizontalVectorToUse2 = new CI.Vector3D(-1, 0, 0);
            var onlyShearForceXYDirection2 = shearForceVec * horizontalVectorToUse2;
            var localBoltShearLCS2 = ConModeler.ConnectionPlugIn.CheckBoltHelper.BoltShearSystem(new double[] { onlyShearForceXYDirection2.DirectionX, onlyShearForceXYDirection2.DirectionY, onlyShearForceXYDirection2.DirectionZ }, boltLCS);
            ConModeler.ConnectionPlugIn.CheckBoltHelper.GetBoltDistanceInBearingDirectionX(bolt.UniqueId, diameter, localBoltShearLCS2, plateBoltLocations, out double distance3);

            // p2 is the smaller of the two directional spacings.
            bearingGeometryDataEN.BoltInterDist_p2 = Math.Min(distance2, distance3);
        }
    }
}
