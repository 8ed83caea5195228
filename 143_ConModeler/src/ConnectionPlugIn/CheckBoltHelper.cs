/*
 * Measures, for each bolt or anchor that has recorded forces and for each plate of its grid, how
 * far the plate reaches along the shear the fastener passes to that plate, how far it reaches
 * across that shear, and the gap to the nearest other hole ahead in the shear direction. Fastener
 * positions are first lifted from 2D grid coordinates to global points. Per-plate shear is derived
 * from the shear-plane forces, and a local system with X along that shear is built around the
 * fastener. The plate outline is then discretised, moved into that system and intersected with its
 * positive X axis. Further helpers pick the grids to check and sum plate thicknesses as grip
 * lengths.
 */
using GALVENO.Analysis;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Every member is static and builds new collections, so calls can be made in any order. The
    /// distance methods need boltLCS to hold an entry for each fastener whose shear exceeds the
    /// threshold, because the indexer throws otherwise.
    /// </summary>
    public static class CheckBoltHelper
    {
        /// <summary>
        /// Returns shear force at bolt at the plate
        /// </summary>
        /// <param name="pl">plate index: 0..n-1 where n is the number of plates</param>
        public static double[] ShearForcesPlate(List<float[]> vecs, int pl)
        {
            // The shear for plate pl comes from the ordered shear-plane vectors (N, Qy, Qz). The
            // first plate takes plane 0 as it is, an inner plate takes the difference of the
            // planes on both sides, and a plate past the last plane takes the negated last plane.
            // Example with planes (5,1,2) and (7,4,6): pl 0 gives (5,1,2), pl 1 gives (0,3,4), pl
            // 2 gives (0,-4,-6).
            float[] vec;
            // vecs must hold at least one vector, since vecs[0] and vecs[vecs.Count - 1] throw
            // ArgumentOutOfRangeException on an empty list.
            if (pl == 0)
            {
                float[] v = vecs[0];
                vec = new float[] { v[0], v[1], v[2] };
                return new double[] { vec[0], vec[1], vec[2] };
            }
            else
            {
                float[] fluPrev, fluNext;
                if (vecs.Count > pl)
                {
                    fluPrev = vecs[pl - 1];
                    fluNext = vecs[pl];
                    // The axial component is set to 0 for every plate but the first; callers only
                    // read indices 1 and 2 anyway.
                    float diffY = -fluPrev[1] + fluNext[1];
                    float diffZ = -fluPrev[2] + fluNext[2];
                    vec = new float[] { 0, diffY, diffZ };
                }
                else
                {
                    // Any pl at or beyond vecs.Count falls here, not only Count itself, and gets
                    // the same negated last plane.
                    fluPrev = vecs[vecs.Count - 1];
                    fluNext = new float[] { 0, fluPrev[1] * -1, fluPrev[2] * -1 };
                    vec = new float[] { fluNext[0], fluNext[1], fluNext[2] };
                }

                return new double[] { vec[0], vec[1], vec[2] };
            }
        }

        /// <summary>
        /// For each fastener with forces and each plate of its grid, stores the edge distance along
        /// the plate shear in BoltEdgeDistances and the distance to the nearest hole ahead in
        /// BoltInterDistances, both keyed by UniqueId and filled in ConnectedParts order.
        /// connectorGrids is enumerated several times: once in BoltLocations, once here and once
        /// per plate in PlateBoltlocations. A lazy sequence such as BoltConnectorGrids is therefore
        /// rebuilt on each pass.
        /// </summary>
        public static BoltBearingDistances EdgeDistancesInShearDirections(IEnumerable<IOpenConnectorGrid> connectorGrids, BoltInternalForces allBoltForces, IDictionary<int, IMatrix44> boltLCS)
        {
            BoltBearingDistances distances = new BoltBearingDistances();
            // get bolt locations
            Dictionary<int, IPoint3D> boltlocations = CheckBoltHelper.BoltLocations(connectorGrids);

            // calculate bearing distances
            foreach (var connectorGrid in connectorGrids)
            {
                foreach (IConnector bolt in connectorGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    _ = boltlocations[boltId];
                    _ = connectorGrid.FastenerProperties.BoreHole;

                    // Fasteners without force data get no entry in either dictionary.
                    if (!allBoltForces.BoltsForces.TryGetValue(boltId, out var planes))
                        continue;

                    // Both lists are registered before the plate loop, so a fastener with forces
                    // appears in both dictionaries even when every plate is skipped. Each UniqueId
                    // may occur only once across all grids, because Dictionary.Add throws
                    // ArgumentException on a repeat.
                    IList<double> boltEdgeDistances = new List<double>();
                    distances.BoltEdgeDistances.Add(boltId, boltEdgeDistances);
                    IList<double> boltInterDistances = new List<double>();
                    distances.BoltInterDistances.Add(boltId, boltInterDistances);

                    for (int actualPlateIdx = 0; actualPlateIdx < connectorGrid.ConnectedParts.Count; actualPlateIdx++)
                    {
                        IOpenPlate actualPlate = connectorGrid.ConnectedParts[actualPlateIdx].Plate;
                        // Holes of every grid that lists this plate are collected, not only those
                        // of the current grid, so fasteners of other grids also count as
                        // neighbours.
                        Dictionary<int, IPoint3D> thisMaterialWithBolt = CheckBoltHelper.PlateBoltlocations(actualPlate, connectorGrids, boltlocations);

                        // The plate index in ConnectedParts doubles as the shear-plane index, so
                        // the parts and the shear planes must follow the same order for the shear
                        // to match the plate.
                        double[] shear = ShearForcesPlate(CheckBoltHelper.VectorList(planes), actualPlateIdx);
                        // Only Qy and Qz count. With the (0,3,4) example the magnitude is 5, which
                        // is at or below 10 and so is treated as no shear.
                        double shrVal = Math.Sqrt(shear[1] * shear[1] + shear[2] * shear[2]);
                        if (shrVal <= 10) // there is no shear -> infinity intensity 
                        {
                            // For such a plate the value 1 is stored and no inter-hole distance is
                            // added.
                            boltEdgeDistances.Add(1);
                            continue;
                        }

                        // X of this system points along the plate's shear, so "ahead" in the
                        // searches below means in the shear direction.
                        IMatrix44 shrL3D = CheckBoltHelper.BoltShearSystem(shear, boltLCS[boltId]);

                        // The edge distance is added only when the positive X axis crosses the
                        // outline; otherwise no value is stored for this plate.
                        if (CheckBoltHelper.GetEdgeInBearingDirectionX(actualPlate.Geometry.Outline, shrL3D, out double e1, out _,
                            out _))
                        {
                            boltEdgeDistances.Add(e1);
                        }

                        // The bore hole value is passed as boltHolePerimeter. When no hole lies
                        // ahead, double.MaxValue is stored.
                        CheckBoltHelper.GetBoltDistanceInBearingDirectionX(boltId, bolt.Properties.BoreHole, shrL3D, thisMaterialWithBolt, out var boltBearDist);
                        boltInterDistances.Add(boltBearDist);
                    }
                }
            }

            return distances;
        }

        private static List<float[]> VectorList(BoltInternalForcesShearPlanes vecs)
        {
            // Keeps the enumeration order of the shear planes, which ShearForcesPlate relies on,
            // and casts each component to float.
            List<float[]> list = new List<float[]>();
            foreach (IInternalForce force in vecs)
            {
                float[] forceVec = new float[] { (float)force.N, (float)force.Qy, (float)force.Qz };
                list.Add(forceVec);
            }

            return list;
        }

        /// <summary>
        /// Returns distance according to figure 3.1, EC3-1-8:2005
        /// </summary>
        public static IDictionary<int, IList<double>> EdgeDistancesPerpendicularToShearDirections(IEnumerable<IOpenConnectorGrid> connectorGrids, BoltInternalForces allBoltForces, IDictionary<int, IMatrix44> boltLCS)
        {
            // Stores, per fastener and plate, the smaller of two edge distances: one along a
            // direction derived from the plate shear and one along the same direction with Y and Z
            // negated. It uses the same filters as EdgeDistancesInShearDirections: fasteners
            // without forces are skipped, and a shear magnitude of 10 or less stores 1.
            IDictionary<int, IList<double>> distances = new Dictionary<int, IList<double>>();
            // get bolt locations
            Dictionary<int, IPoint3D> boltlocations = CheckBoltHelper.BoltLocations(connectorGrids);
            // calculate bearing distances
            foreach (var bearingGrid in connectorGrids)
            {
                foreach (IConnector bolt in bearingGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    if (!allBoltForces.BoltsForces.TryGetValue(boltId, out var planes))
                        continue;

                    IList<double> boltEdgeDistances = new List<double>();
                    distances.Add(boltId, boltEdgeDistances);

                    for (int actualPlateIdx = 0; actualPlateIdx < bearingGrid.ConnectedParts.Count; actualPlateIdx++)
                    {
                        IOpenPlate actualPlate = bearingGrid.ConnectedParts[actualPlateIdx].Plate;
                        Dictionary<int, IPoint3D> thisMaterialWithBolt = CheckBoltHelper.PlateBoltlocations(actualPlate, connectorGrids, boltlocations);
                        
                        double[] shear = ShearForcesPlate(CheckBoltHelper.VectorList(planes), actualPlateIdx);
                        double shrVal = Math.Sqrt(shear[1] * shear[1] + shear[2] * shear[2]);
                        if (shrVal <= 10) // there is no shear -> infinity intensity 
                        {
                            boltEdgeDistances.Add(1);
                            continue;
                        }

                        // The shear vector is combined with the local X axis to get the search
                        // direction, which BoltShearSystem then turns into axes around the
                        // fastener.
                        Vector3D otoce = new CI.Geometry3D.Vector3D(0, shear[1], shear[2]);
                        Vector3D otocDP = new CI.Geometry3D.Vector3D(1, 0, 0);

                        Vector3D vyslednica = otoce * otocDP;
                        IMatrix44 shrL3D = CheckBoltHelper.BoltShearSystem(new double[] { vyslednica.DirectionX, vyslednica.DirectionY, vyslednica.DirectionZ }, boltLCS[boltId]);

                        bool b1 = CheckBoltHelper.GetEdgeInBearingDirectionX(actualPlate.Geometry.Outline, shrL3D, out double e1, out _, out _);

                        // A side with no outline crossing becomes double.MaxValue so that Math.Min
                        // picks the other side. If neither side crosses, double.MaxValue itself is
                        // stored.
                        if (!b1)
                            e1 = double.MaxValue;

                        // Negating Y and Z reverses the search direction in the bolt plane. Index
                        // 0 is ignored by BoltShearSystem, so leaving it unchanged has no effect.
                        shrL3D = CheckBoltHelper.BoltShearSystem(new double[] { vyslednica.DirectionX, -vyslednica.DirectionY, -vyslednica.DirectionZ }, boltLCS[bolt.UniqueId]);
                        bool b2 = CheckBoltHelper.GetEdgeInBearingDirectionX(actualPlate.Geometry.Outline, shrL3D, out double e2, out _, out _);
                        if (!b2)
                            e2 = double.MaxValue;

                        boltEdgeDistances.Add(Math.Min(e1, e2));
                    }
                }
            }

            return distances;
        }

        /// <summary>
        /// Follows the same steps as EdgeDistancesInShearDirections, but for anchor grids.
        /// Positions come from AnchorLocations and neighbouring holes from PlateAnchorLocations,
        /// while the shear per plate still comes from ShearForcesPlate.
        /// </summary>
        public static BoltBearingDistances AnchorEdgeDistancesInShearDirections(IEnumerable<IOpenAnchorGrid> connectorGrids, BoltInternalForces allBoltForces, IDictionary<int, IMatrix44> boltLCS)
        {
            BoltBearingDistances distances = new BoltBearingDistances();
            // get bolt locations
            Dictionary<int, IPoint3D> boltlocations = CheckBoltHelper.AnchorLocations(connectorGrids);

            // calculate bearing distances
            foreach (var connectorGrid in connectorGrids)
            {
                var startPlate = connectorGrid.ConnectedParts[0].Plate;
                foreach (IConnector bolt in connectorGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;

                    _ = boltlocations[boltId];
                    _ = connectorGrid.FastenerProperties.BoreHole;

                    if (!allBoltForces.BoltsForces.TryGetValue(boltId, out var planes))
                        continue;

                    IList<double> BoltEdgeDistances = new List<double>();
                    distances.BoltEdgeDistances.Add(boltId, BoltEdgeDistances);
                    IList<double> BoltInterDistances = new List<double>();
                    distances.BoltInterDistances.Add(boltId, BoltInterDistances);

                    for (int actualPlateIdx = 0; actualPlateIdx < connectorGrid.ConnectedParts.Count; actualPlateIdx++)
                    {
                        IOpenPlate actualPlate = connectorGrid.ConnectedParts[actualPlateIdx].Plate;
                        Dictionary<int, IPoint3D> thisMaterialWithBolt = CheckBoltHelper.PlateAnchorLocations(actualPlate, connectorGrids, boltlocations);

                        double[] shear = ShearForcesPlate(CheckBoltHelper.VectorList(planes), actualPlateIdx);
                        double shrVal = Math.Sqrt(shear[1] * shear[1] + shear[2] * shear[2]);
                        if (shrVal <= 10) // there is no shear -> infinity intensity 
                        {
                            BoltEdgeDistances.Add(1);
                            continue;
                        }

                        IMatrix44 shrL3D = CheckBoltHelper.BoltShearSystem(shear, boltLCS[boltId]);
                        if (CheckBoltHelper.GetEdgeInBearingDirectionX(actualPlate.Geometry.Outline, shrL3D, out double e1, out _,
                            out _))
                        {
                            BoltEdgeDistances.Add(e1);
                        }

                        CheckBoltHelper.GetBoltDistanceInBearingDirectionX(boltId, bolt.Properties.BoreHole, shrL3D, thisMaterialWithBolt, out var boltBearDist);
                        BoltInterDistances.Add(boltBearDist);
                    }
                }
            }

            return distances;

        }

        /// <summary>
        /// Perpendicular edge distances for anchors. Unlike the bolt version, the plate shear is
        /// read directly from a single shear plane instead of the plane differences of
        /// ShearForcesPlate.
        /// </summary>
        public static IDictionary<int, IList<double>> AnchorEdgeDistancesPerpendicularToShearDirections(IEnumerable<IOpenAnchorGrid> anchorGrids, BoltInternalForces allBoltForces, IDictionary<int, IMatrix44> boltLCS)
        {
            IDictionary<int, IList<double>> distances = new Dictionary<int, IList<double>>();
            // get bolt locations
            Dictionary<int, IPoint3D> boltlocations = CheckBoltHelper.AnchorLocations(anchorGrids);
            // calculate bearing distances
            foreach (var bearingGrid in anchorGrids)
            {
                foreach (IConnector bolt in bearingGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    if (!allBoltForces.BoltsForces.TryGetValue(boltId, out var planes))
                        continue;
                    IList<double> boltEdgeDistances = new List<double>();
                    distances.Add(boltId, boltEdgeDistances);

                    for (int actualPlateIdx = 0; actualPlateIdx < bearingGrid.ConnectedParts.Count; actualPlateIdx++)
                    {
                        IOpenPlate actualPlate = bearingGrid.ConnectedParts[actualPlateIdx].Plate;
                        Dictionary<int, IPoint3D> thisMaterialWithBolt = CheckBoltHelper.PlateAnchorLocations(actualPlate, anchorGrids, boltlocations);


                        // sign of shear forces
                        float sign = 1;
                        // Plate k uses plane k, except that the last of several plates uses the
                        // preceding plane with every sign flipped. Example with three plates and
                        // two planes: plates 0 and 1 take planes 0 and 1, and plate 2 takes plane
                        // 1 negated. A single plate takes plane 0 unchanged.
                        int idxPl = actualPlateIdx;
                        if (actualPlateIdx == bearingGrid.ConnectedParts.Count - 1 && bearingGrid.ConnectedParts.Count > 1)
                        {
                            idxPl--;
                            sign = -1;
                        }
                        // There must be a plane at idxPl: with n plates (n > 1) at least n - 1
                        // planes, and one plane when n is 1.
                        IInternalForce shear = planes[idxPl];
                        double[] shearVal = new double[] { shear.N, shear.Qy, shear.Qz };
                        shearVal[0] *= sign;
                        shearVal[1] *= sign;
                        shearVal[2] *= sign;



                        // N is ignored. For example, Qy 6 and Qz 8 give exactly 10, which still
                        // counts as no shear because the test includes 10.
                        double shrVal = Math.Sqrt(shearVal[1] * shearVal[1] + shearVal[2] * shearVal[2]);
                        if (shrVal <= 10) // there is no shear -> infinity intensity 
                        {
                            boltEdgeDistances.Add(1);
                            continue;
                        }

                        Vector3D otoce = new CI.Geometry3D.Vector3D(0, shearVal[1], shearVal[2]);
                        Vector3D otocDP = new CI.Geometry3D.Vector3D(1, 0, 0);

                        Vector3D vyslednica = otoce * otocDP;
                        IMatrix44 shrL3D = CheckBoltHelper.BoltShearSystem(new double[] { vyslednica.DirectionX, vyslednica.DirectionY, vyslednica.DirectionZ }, boltLCS[boltId]);

                        bool b1 = CheckBoltHelper.GetEdgeInBearingDirectionX(actualPlate.Geometry.Outline, shrL3D, out double e1, out _, out _);

                        if (!b1)
                            e1 = double.MaxValue;

                        shrL3D = CheckBoltHelper.BoltShearSystem(new double[] { vyslednica.DirectionX, -vyslednica.DirectionY, -vyslednica.DirectionZ }, boltLCS[boltId]);
                        bool b2 = CheckBoltHelper.GetEdgeInBearingDirectionX(actualPlate.Geometry.Outline, shrL3D, out double e2, out _, out _);

                        if (!b2)
                            e2 = double.MaxValue;

                        boltEdgeDistances.Add(Math.Min(e1, e2));
                    }
                }
            }

            return distances;
        }

        /// <summary>
        /// Finds the nearest point ahead of the origin of boltLCS where its X axis crosses the
        /// plate outline, and returns that distance in e1. The outline is split into straight
        /// segments, and each segment is moved into boltLCS, flattened to Z = 0 and intersected
        /// with the X axis; crossings at negative X lie behind and are skipped. Returns true only
        /// when some crossing is found. actualSegment is the segment hit, in global coordinates,
        /// and allSegments is the whole discretised outline.
        /// </summary>
        public static bool GetEdgeInBearingDirectionX(IPolyLine3D plateOutline, IMatrix44 boltLCS, out double e1, out ISegment3D actualSegment, out IList<ISegment3D> allSegments)
        {
            e1 = 0;
            actualSegment = null;

            // Tolerance handed to ConvertPolylineToPointList when the outline is turned into a
            // point list.
            const double deviation = 5; // deviation for discretization

            // prepare x-axis from bolt position
            Point3D bPoint = new Point3D(0, 0, 0);
            IPoint3D point = new Point3D(1, 0, 0);
            // A unit segment from the origin along X that IntersectLineAndSegment receives as the
            // line. The X < 0 test below limits the hits to the forward side.
            ILineSegment3D heightLine = new LineSegment3D(bPoint, point);

            // first discrete plate outline point list
            List<IPoint3D> ptList = new List<IPoint3D>();
            GeomOperation.ConvertPolylineToPointList(plateOutline, ptList, false, deviation);
            // discrete plate outline
            var polyLine = GeomOperation.GetPolylineFromPointList(ptList, plateOutline.IsClosed);
            allSegments = polyLine.Segments.ToList();

            foreach (ISegment3D segment in polyLine.Segments)
            {
                IPoint3D start = new Point3D(segment.StartPoint);
                IPoint3D end = new Point3D(segment.EndPoint);

                start = boltLCS.TransformToLCS(start);
                end = boltLCS.TransformToLCS(end);

                // Dropping Z projects both ends onto the X-Y plane of the system, so segments
                // lying off the plane of the X axis can still meet it.
                start.Z = 0;
                end.Z = 0;
                ILineSegment3D segmentL3D = new LineSegment3D(start, end);

                IPoint3D x = null;

                if (!GeomOperation.IntersectLineAndSegment(heightLine, segmentL3D, ref x))
                    continue;

                if (x.X < 0)
                    continue;

                // e1 starts at 0, so a value near zero means no crossing yet and the first one is
                // taken as it is. Example: crossings at X = 40 and then X = 25 leave e1 = 25.
                if (e1 < 0.000001)
                    e1 = x.X;
                else
                    e1 = Math.Min(e1, x.X);

                // This holds the segment of the nearest crossing, the edge e1 is measured to.
                if (e1 == x.X)
                    actualSegment = segment;
            }

            return actualSegment != null;
        }

        /// <summary>
        /// Finds the distance to the nearest other hole ahead in +X of boltShearLCS. A hole counts
        /// when the angle between its position vector (flattened to Z = 0 in that system) and X is
        /// below alfa = acos(sqrt(d² − h²) / d), where d is the centre distance and h is
        /// boltHolePerimeter. For example, d = 50 and h = 30 give acos(40 / 50) ≈ 0.64 rad. Returns
        /// false, with bearDist left at double.MaxValue, when no hole qualifies.
        /// </summary>
        public static bool GetBoltDistanceInBearingDirectionX(int partUniqueId, double boltHolePerimeter, IMatrix44 boltShearLCS, Dictionary<int, IPoint3D> boltlocations, out double bearDist)
        {
            bearDist = double.MaxValue;

            // partUniqueId must be a key of boltlocations, or the indexer throws
            // KeyNotFoundException.
            IPoint3D actualBoltLocation = boltShearLCS.TransformToLCS(boltlocations[partUniqueId]);
            var xVector = new Vector3D(1, 0, 0);

            // for each hole
            foreach (IPoint3D connection in boltlocations.Values)
            {
                var connectionL3D = boltShearLCS.TransformToLCS(connection);
                Vector3D vec = new Vector3D(connectionL3D.X, connectionL3D.Y, 0);
                double diffV = GeomOperation.Distance(actualBoltLocation, connectionL3D); // vzdialenost otvorov
                // A zero distance means the fastener itself or a hole at the same spot. It is
                // skipped, which also keeps the division in alfa away from zero.
                if (diffV == 0)
                    continue;
                double alfa = Math.Acos(Math.Sqrt(diffV * diffV - boltHolePerimeter * boltHolePerimeter) / diffV);  // maximalny uhol nechranenej sirky
                if (Math.Abs(GeomOperation.GetAngle(vec, xVector)) >= alfa)
                    continue;

                bearDist = Math.Min(bearDist, diffV);
            }

            return bearDist != double.MaxValue;
        }

        /// <summary>
        /// Returns coordination system with X axis in shear direction
        /// </summary>
        public static IMatrix44 BoltShearSystem(double[] vec, IMatrix44 bushLCS)
        {
            // Only vec[1] and vec[2] are used, as a direction in the Y-Z plane of bushLCS. The
            // normalised direction is taken to global coordinates and becomes the new X axis, and
            // the origin of bushLCS is kept. Example: vec (9, 3, 4) gives the local direction (0,
            // 0.6, 0.8) whatever the first component is.
            Vector3D shearVec = new CI.Geometry3D.Vector3D(0, vec[1], vec[2]);
            Vector3D shearVecInUnitBushPlane = new CI.Geometry3D.Vector3D(0, shearVec.DirectionY, shearVec.DirectionZ);
            Vector3D bushAxis = bushLCS.TransformToGCS(shearVecInUnitBushPlane.Normalize);
            Vector3D bushPlainNormal = bushLCS.AxisX * bushAxis;

            return new CI.Geometry3D.Matrix44(bushLCS.Origin, bushAxis, bushPlainNormal);
        }
        /// <summary>
        /// Collects the global positions of fasteners, from any of the given grids, whose grid
        /// lists actualPlate among its connected parts, with plates matched by UniqueId. Ids
        /// missing from boltlocations are skipped, and each id is added once.
        /// </summary>
        public static Dictionary<int, IPoint3D> PlateBoltlocations(IOpenPlate actualPlate, IEnumerable<IOpenConnectorGrid> connectorGrids, Dictionary<int, IPoint3D> boltlocations)
        {
            Dictionary<int, IPoint3D> locations = new Dictionary<int, IPoint3D>();
            foreach (var connectorGrid in connectorGrids)
            {
                foreach (IConnector bolt in connectorGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    foreach (IOpenConnectorGridPart part in connectorGrid.ConnectedParts)
                    {
                        if (part.Plate.UniqueId != actualPlate.UniqueId)
                            continue;

                        if (!boltlocations.TryGetValue(boltId, out var boltLocation) || locations.ContainsKey(boltId))
                            continue;

                        locations.Add(boltId, boltLocation);
                    }
                }

            }

            return locations;

        }
        /// <summary>
        /// Overload for IFastenerGrid. It compares plates after ToSimplePlate() and otherwise works
        /// like the one above.
        /// </summary>
        public static Dictionary<int, IPoint3D> PlateBoltlocations(IOpenPlate actualPlate, IEnumerable<IFastenerGrid> connectorGrids, Dictionary<int, IPoint3D> boltlocations)
        {
            Dictionary<int, IPoint3D> locations = new Dictionary<int, IPoint3D>();
            foreach (var connectorGrid in connectorGrids)
            {
                foreach (IConnector bolt in connectorGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    foreach (IConnectorGridPart part in connectorGrid.ConnectedParts)
                    {
                        if (part.Plate.ToSimplePlate().UniqueId != actualPlate.UniqueId)
                            continue;

                        if (!boltlocations.TryGetValue(boltId, out var boltLocation) || locations.ContainsKey(boltId))
                            continue;


                        locations.Add(boltId, boltLocation);
                    }
                }

            }

            return locations;
        }
        /// <summary>
        /// Anchor version without the ContainsKey check. Each fastener id may therefore match this
        /// plate only once across all grids and parts, or Dictionary.Add throws.
        /// </summary>
        public static Dictionary<int, IPoint3D> PlateAnchorLocations(IOpenPlate actualPlate, IEnumerable<IOpenAnchorGrid> connectorGrids, Dictionary<int, IPoint3D> boltlocations)
        {
            Dictionary<int, IPoint3D> locations = new Dictionary<int, IPoint3D>();
            foreach (IOpenAnchorGrid connectorGrid in connectorGrids)
            {
                foreach (IConnector bolt in connectorGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    foreach (IOpenConnectorGridPart part in connectorGrid.ConnectedParts)
                    {
                        if (part.Plate.UniqueId != actualPlate.UniqueId)
                            continue;

                        if (!boltlocations.TryGetValue(boltId, out var boltLocation))
                            continue;

                        locations.Add(boltId, boltLocation);
                    }
                }

            }

            return locations;

        }


        /// <summary>
        /// Same collection for IOpenGrid sequences, with the same once-only rule for ids as
        /// PlateAnchorLocations.
        /// </summary>
        public static Dictionary<int, IPoint3D> PlateConnectorLocations(IOpenPlate actualPlate, IEnumerable<IOpenGrid> connectorGrids, Dictionary<int, IPoint3D> boltlocations)
        {
            Dictionary<int, IPoint3D> locations = new Dictionary<int, IPoint3D>();
            foreach (var connectorGrid in connectorGrids)
            {
                foreach (IConnector bolt in connectorGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    foreach (IOpenConnectorGridPart part in connectorGrid.ConnectedParts)
                    {
                        if (part.Plate.UniqueId != actualPlate.UniqueId)
                            continue;

                        if (!boltlocations.TryGetValue(boltId, out var boltLocation))
                            continue;

                        locations.Add(boltId, boltLocation);
                    }
                }

            }

            return locations;

        }
        /// <summary>
        /// Turns each fastener's 2D PositionInGrid into a point at Z = 0 in the grid's LCS and then
        /// into global coordinates; for example, position (100, 50) becomes the global image of
        /// local (100, 50, 0). Ids must be unique across all grids.
        /// </summary>
        public static Dictionary<int, IPoint3D> BoltLocations(IEnumerable<IOpenConnectorGrid> connectorGrids)
        {
            Dictionary<int, IPoint3D> locations = new Dictionary<int, IPoint3D>();
            foreach (var connectorGrid in connectorGrids)
            {
                foreach (IConnector bolt in connectorGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    Point lcsPosition = bolt.PositionInGrid;
                    Point3D gridPoint = new Point3D(lcsPosition.X, lcsPosition.Y, 0);
                    IPoint3D globalPoint = connectorGrid.LCS.TransformToGCS(gridPoint);
                    locations.Add(boltId, globalPoint);
                }
            }

            return locations;
        }

        /// <summary>
        /// Same conversion for IFastenerGrid sequences.
        /// </summary>
        public static Dictionary<int, IPoint3D> BoltLocations(IEnumerable<IFastenerGrid> connectorGrids)
        {
            Dictionary<int, IPoint3D> locations = new Dictionary<int, IPoint3D>();
            foreach (var connectorGrid in connectorGrids)
            {
                foreach (IConnector bolt in connectorGrid.Fasteners)
                {
                    int boltId = bolt.UniqueId;
                    Point lcsPosition = bolt.PositionInGrid;
                    Point3D gridPoint = new Point3D(lcsPosition.X, lcsPosition.Y, 0);
                    IPoint3D globalPoint = connectorGrid.LCS.TransformToGCS(gridPoint);
                    locations.Add(boltId, globalPoint);
                }
            }

            return locations;

        }
        /// <summary>
        /// Same conversion for anchor grids, keyed by the fastener UniqueId.
        /// </summary>
        public static Dictionary<int, IPoint3D> AnchorLocations(IEnumerable<IOpenAnchorGrid> connectorGrids)
        {
            Dictionary<int, IPoint3D> locations = new Dictionary<int, IPoint3D>();
            foreach (var connectorGrid in connectorGrids)
            {
                foreach (IConnector channel in connectorGrid.Fasteners)
                {
                    int channelId = channel.UniqueId;
                    Point lcsPosition = channel.PositionInGrid;
                    Point3D gridPoint = new Point3D(lcsPosition.X, lcsPosition.Y, 0);
                    IPoint3D globalPoint = connectorGrid.LCS.TransformToGCS(gridPoint);
                    locations.Add(channelId, globalPoint);
                }
            }

            return locations;

        }


        /// <summary>
        /// Same conversion for any IOpenGrid sequence.
        /// </summary>
        public static Dictionary<int, IPoint3D> ConnectionLocations(IEnumerable<IOpenGrid> connectorGrids)
        {
            Dictionary<int, IPoint3D> locations = new Dictionary<int, IPoint3D>();
            foreach (var connectorGrid in connectorGrids)
            {
                foreach (IConnector channel in connectorGrid.Fasteners)
                {
                    int channelId = channel.UniqueId;
                    Point lcsPosition = channel.PositionInGrid;
                    Point3D gridPoint = new Point3D(lcsPosition.X, lcsPosition.Y, 0);
                    IPoint3D globalPoint = connectorGrid.LCS.TransformToGCS(gridPoint);
                    locations.Add(channelId, globalPoint);
                }
            }

            return locations;
        }

        /// <summary>
        /// Lazily yields the ToSimpleConnectorGrid form of the bolt grids that take part in shear.
        /// Grids that are not IBoltGrid, timber grids and grids whose ApplyInteractionBolt is
        /// WithoutShear are left out. Each enumeration repeats the filtering and the conversion.
        /// </summary>
        public static IEnumerable<IOpenConnectorGrid> BoltConnectorGrids(IConnectionModel connectionModel)
        {
            foreach (var item in connectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
            {
                if (AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.IsTimberGrid(item))
                {
                    continue;
                }

                if (item.ApplyInteractionBolt == BoltShearType.WithoutShear)  // no shear effect
                    continue;

                IOpenConnectorGrid grid = item.ToSimpleConnectorGrid();
                yield return grid;
            }
        }
        /// <summary>
        /// Lazily yields every connector grid of the model in ToSimpleConnectorGrid form, with no
        /// filtering.
        /// </summary>
        public static IEnumerable<IOpenConnectorGrid> GetAllBoltConnectorGrids(IConnectionModel connectionModel)
        {
            foreach (var item in connectionModel.ConnectorGrids.Values)
            {
                IOpenConnectorGrid grid = item.ToSimpleConnectorGrid();
                yield return grid;
            }
        }
        /// <summary>
        /// Returns grip length for each bolt
        /// </summary>
        public static IDictionary<int, double> GetConnectorGripLengths(IEnumerable<IOpenConnectorGrid> grids)
        {
            // A grid's grip length is the summed thickness of all its connected plates; for
            // example, 10 + 12 + 8 gives 30. A fastener listed in several grids keeps the value
            // from the first grid that lists it.
            IDictionary<int, double> boltGripLength = new Dictionary<int, double>();
            foreach (var grid in grids)
            {
                // An empty ConnectedParts gives a sum of 0, which every fastener of that grid then
                // receives.
                double sumPlatesThick = grid.ConnectedParts.Sum(c => c.Plate.Thickness);

                foreach (IConnector bolt in grid.Fasteners)
                {
                    if (!boltGripLength.TryGetValue(bolt.UniqueId, out double _))
                        boltGripLength.Add(bolt.UniqueId, sumPlatesThick);
                }
            }
            return boltGripLength;
        }
    }
}
