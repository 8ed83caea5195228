/*
 * Derives grid-level geometry and shear data for a group of anchors inside a concrete block
 * outline, for use in edge and shear breakout checks. Each public step fills per-segment or
 * per-load-case dictionaries that later steps read, so the call order follows the data.
 * ConvertToAnchorGeometries fills ListOfAnchorGeoms. ExecuteAnchorGeomCalculations then sets
 * positions, edge distances, forces and handedness. CalculateGridCenterPoint and
 * CalculateGridIntegralShearForces build gridIntegralForces, which FindGridCriticalSegments and
 * CalculateShearForceEccentricities read, and GetMaxAnchorsSpacing must run before
 * CalculateGridCaValues. Segments are matched by instance and, in several methods, by their index
 * in the outline's segment order.
 */
using CI.Common;
using CI.Components.Physics2D;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Serializable;
using CI.SystemDefinitions.Connection.ConnectionCheck;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.GeometricCalculations.ShearForceEccentricity;
using PrideZa.ConnectionCheck.GeometryCalculations;
using PrideZa.ConnectionCheck.GeometryCalculations.ShearForceEccentricity;
using PrideZa.ConnectionChecks.Model;
using PrideZa.ConnectionChecks.Model.BaseClasses.Physics2d;
using System;
using System.Collections.Generic;
using System.Linq;
using Vector3D = CI.Geometry3D.Vector3D;

namespace PrideZa.ConnectionCheck
{
    public class GridGeometry : IAvcAnchorGeometryData
    {
        #region Properties

        public IDictionary<int, IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>> AvcAreas { get; set; }

        public IDictionary<int, IDictionary<ISegment3D, AnchorShearTransferGroup>> EccV { get; set; }

        /// <summary>
        /// Per segment, the closest anchor's edge distance, possibly lowered by the reduction rule
        /// in CalculateGridCaValues.
        /// </summary>
        public IDictionary<ISegment3D, double> CaNorm { get; set; }

        public IDictionary<ISegment3D, double> CaPerp { get; set; }

        public IDictionary<ISegment3D, double> CaPerpMax { get; set; }

        public IDictionary<ISegment3D, double> Spacings { get; set; }

        public IDictionary<ISegment3D, double> MinSpacings { get; set; }

        public IDictionary<int, IDictionary<ISegment3D, double>> CaReductionsPerLoadCase { get; set; }

        /// <summary>
        /// Keyed by load case, then segment; holds the grid shear's component perpendicular to the
        /// segment, rounded to hundreds, as written by FindGridCriticalSegments.
        /// </summary>
        public IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseIntegralForces { get; set; }

        public IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseForceAngles { get; set; }

        public IDictionary<int, IDictionary<ISegment3D, double>> GridLoadCaseIntegralForceEccentricities { get; set; }

        /// <summary>
        /// Filled only through SetSegmentTooDistant.
        /// </summary>
        public IDictionary<int, IList<ISegment3D>> IsLoadCaseGridTooDistantFromSegment { get; set; }

        /// <summary>
        /// Holds only true entries, so a missing key means the segment's Ca value was not reduced.
        /// </summary>
        public IDictionary<ISegment3D, bool> IsCa1Reduced { get; set; }

        [Obsolete] public double SxGrid { get; set; }

        [Obsolete] public double SyGrid { get; set; }

        public IOpenAnchorGrid anchorGrid { get; set; }

        /// <summary>
        /// Source of the outline segments and the depth used by every per-segment loop.
        /// </summary>
        private IConcreteBlock concreteBlock { get; set; }

        public IList<AnchorGeometry> ListOfAnchorGeoms { get; set; }

        /// <summary>
        /// Per-anchor forces keyed by load case id; its keys decide which load cases every
        /// per-load-case loop visits.
        /// </summary>
        public IDictionary<int, BoltInternalForces> anchorInternalForcesLoadCases { get; set; }

        public IDictionary<int, InternalForce> gridIntegralForces { get; set; }

        /// <summary>
        /// Copied from the first anchor by ExecuteAnchorGeomCalculations.
        /// </summary>
        public bool IsCSRightHanded { get; set; }

        public IPoint3D GridCenterPoint { get; set; }

        public bool IsExternalShearForce { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the inputs and creates the result dictionaries empty; Spacings and MinSpacings
        /// stay null until GetMaxAnchorsSpacing and GetMinAnchorsSpacing assign them.
        /// </summary>
        public GridGeometry(IOpenAnchorGrid anchorGrid, IConcreteBlock concreteBlock,
            IDictionary<int, BoltInternalForces> anchorInternalForcesLoadCases)
        {
            this.anchorGrid = anchorGrid;
            this.concreteBlock = concreteBlock;
            this.anchorInternalForcesLoadCases = anchorInternalForcesLoadCases;
            ListOfAnchorGeoms = new List<AnchorGeometry>();
            CaNorm = new Dictionary<ISegment3D, double>();
            CaPerp = new Dictionary<ISegment3D, double>();
            CaPerpMax = new Dictionary<ISegment3D, double>();
            CaReductionsPerLoadCase = new Dictionary<int, IDictionary<ISegment3D, double>>();
            AvcAreas = new Dictionary<int, IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>>();
            EccV = new Dictionary<int, IDictionary<ISegment3D, AnchorShearTransferGroup>>();
            CriticalSegmentsLoadCaseIntegralForces = new Dictionary<int, IDictionary<ISegment3D, double>>();
            CriticalSegmentsLoadCaseForceAngles = new Dictionary<int, IDictionary<ISegment3D, double>>();
            IsLoadCaseGridTooDistantFromSegment = new Dictionary<int, IList<ISegment3D>>();
            gridIntegralForces = new Dictionary<int, InternalForce>();
            GridLoadCaseIntegralForceEccentricities = new Dictionary<int, IDictionary<ISegment3D, double>>();
            IsCa1Reduced = new Dictionary<ISegment3D, bool>();
        }

        #endregion

        #region Public class members

        /// <summary>
        /// Executes calculations to determine anchors geometries
        /// </summary>
        /// <param name="anchorsLCS"></param>
        public void ExecuteAnchorGeomCalculations(IDictionary<int, IMatrix44> anchorsLCS)
        {
            // Each anchor is moved to global coordinates first, because the edge distances that
            // follow are measured from PositionInGCS.
            foreach (var an in ListOfAnchorGeoms)
            {
                an.TransformToGCS();
                an.EdgeDistances = AnalyticGeometryCalculator.Point2SegmentsDistances(an.PositionInGCS,
                    an.AnchorGrid.ConcreteBlock.Geometry.Outline.Segments.ToList());

                // An anchor with no entry in anchorsLCS gets no internal forces here, while later
                // per-load-case loops read InternalForces[loadCaseId] for every anchor.
                anchorsLCS.TryGetValue(an.Anchor.UniqueId, out var anchorLCS);

                if (anchorLCS != null)
                    an.SetInternalForces(anchorInternalForcesLoadCases, anchorLCS);
            }

            // Handedness comes from the first anchor only; FindGridCriticalSegments uses it to
            // flip the plate normal.
            IsCSRightHanded = ListOfAnchorGeoms.FirstOrDefault().IsCSRightHanded;
        }

        /// <summary>
        /// Converts Grid connecters into anchor geometries
        /// </summary>
        public void ConvertToAnchorGeometries()
        {
            foreach (var fastener in anchorGrid.Fasteners)
                ListOfAnchorGeoms.Add(new AnchorGeometry(fastener, anchorGrid));
        }

        /// <summary>
        /// Calculates the grid center point (arithmetic mean potistion for anchors)
        /// </summary>
        public void CalculateGridCenterPoint()
        {
            // Mean of X and Y over all anchors, with Z fixed at 0; for example, anchors at (0,0)
            // and (200,100) give (100,50,0). Run this after ExecuteAnchorGeomCalculations so that
            // the positions are global.
            var centerPointX = 0.0;
            var centerPointY = 0.0;

            foreach (var anchorGeom in ListOfAnchorGeoms)
            {
                centerPointX += anchorGeom.PositionInGCS.X;
                centerPointY += anchorGeom.PositionInGCS.Y;
            }

            GridCenterPoint = new Point3D(centerPointX / ListOfAnchorGeoms.Count,
                centerPointY / ListOfAnchorGeoms.Count, 0);
        }

        /// <summary>
        /// Checks whether input segment is critical with respect to its load case
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="loadCaseId"></param>
        /// <returns></returns>
        public bool IsSegmentCritical(ISegment3D segment, int loadCaseId)
        {
            // Reads the value stored by FindGridCriticalSegments. Only a strictly positive
            // perpendicular component counts as critical, and a segment missing from the load
            // case's map reads as 0, which is not critical.
            CriticalSegmentsLoadCaseIntegralForces.TryGetValue(loadCaseId, out var segmentForces);

            segmentForces.TryGetValue(segment, out var internalForce);

            return internalForce > 0;
        }

        /// <summary>
        /// Sets the information about whether grid is too distant from input segment with respect to its load case
        /// </summary>
        /// <param name="loadCase"></param>
        /// <param name="segment"></param>
        public void SetSegmentTooDistant(int loadCase, ISegment3D segment)
        {
            // Appends without checking, so a segment passed twice for one load case appears twice.
            if (IsLoadCaseGridTooDistantFromSegment.TryGetValue(loadCase, out var segments))
            {
                segments.Add(segment);

                IsLoadCaseGridTooDistantFromSegment[loadCase] = segments;
            }
            else
            {
                IsLoadCaseGridTooDistantFromSegment.Add(loadCase, new List<ISegment3D>() { segment });
            }
        }

        /// <summary>
        /// Finds the critical segment in relation to grid
        /// </summary>
        public void FindGridCriticalSegments()
        {
            // Needs gridIntegralForces from CalculateGridIntegralShearForces and IsCSRightHanded
            // from ExecuteAnchorGeomCalculations.
            foreach (var anchorInternalForcesKvp in anchorInternalForcesLoadCases)
            {
                var loadCaseId = anchorInternalForcesKvp.Key;

                var segmentForces = new Dictionary<ISegment3D, double>();
                var forceAngles = new Dictionary<ISegment3D, double>();

                gridIntegralForces.TryGetValue(loadCaseId, out var loadCaseGridIntegralShearForce);

                //forces
                var basePlateAxisX =
                    AnalyticGeometryCalculator.GetVectorFromSegment(concreteBlock.Geometry.Outline.Segments.ElementAt(0));

                var basePlateAxisY =
                    AnalyticGeometryCalculator.GetVectorFromSegment(concreteBlock.Geometry.Outline.Segments.ElementAt(1));

                // The first two outline segments span the plate plane, and their cross product
                // gives its normal. The normal is flipped for a right-handed system, so that
                // crossing any segment with it yields a perpendicular on a consistent side.
                var basePlateAxisZ = (basePlateAxisX * basePlateAxisY).Normalize;

                if (IsCSRightHanded)
                    basePlateAxisZ *= -1.0;

                // The grid shear takes Qz as its x component and Qy as its y component, each
                // rounded to 3 decimals, and is then carried from the grid's local system to
                // global.
                var vectorInGridCS = new Vector3D(Math.Round(loadCaseGridIntegralShearForce.Qz, 3),
                    Math.Round(loadCaseGridIntegralShearForce.Qy, 3), 0);

                var vectorInGCS = anchorGrid.LCS.TransformToGCS(vectorInGridCS);

                foreach (var segment in concreteBlock.Geometry.Outline.Segments)
                {
                    // Crossing the segment direction with the plate normal gives an in-plane
                    // vector perpendicular to the segment.
                    var segmentVector = AnalyticGeometryCalculator.GetVectorFromSegment(segment) * basePlateAxisZ;

                    // Projects the global shear onto that unit perpendicular; the sign tells which
                    // side of the segment the shear pushes toward.
                    var integralForce = vectorInGCS | segmentVector.Normalize;

                    var forceAngle =
                        AnalyticGeometryCalculator.GetAngleBetweenVectors(vectorInGCS, segmentVector, false);

                    // Rounded to the nearest 100 using Math.Round's default to-even rule. For
                    // example, 1234.5 becomes 1200, 250 becomes 200, and 49.9 becomes 0, so small
                    // components are not critical.
                    segmentForces.Add(segment, Math.Round(integralForce / 100, 0) * 100);
                    forceAngles.Add(segment, forceAngle);
                }

                // Dictionary.Add throws on a repeated load case, so this method runs once per
                // instance.
                CriticalSegmentsLoadCaseIntegralForces.Add(loadCaseId, segmentForces);
                CriticalSegmentsLoadCaseForceAngles.Add(loadCaseId, forceAngles);

                // Overwritten for each load case, so it ends up describing only the last one
                // enumerated.
                IsExternalShearForce = segmentForces.Any(f => f.Value != 0);
            }
        }

        /// <summary>
        /// Calculates integral shear forces for grid
        /// </summary>
        public void CalculateGridIntegralShearForces()
        {
            // Per load case, sums the anchor shears and builds a torsion about GridCenterPoint, so
            // CalculateGridCenterPoint must run first.
            foreach (var anchorInternalForcesKvp in anchorInternalForcesLoadCases)
            {
                var loadCaseId = anchorInternalForcesKvp.Key;

                //Integral shear force
                var sumQy = 0.0;
                var sumQz = 0.0;

                foreach (var anchorGeom in ListOfAnchorGeoms)
                {
                    sumQy += anchorGeom.InternalForces[loadCaseId].Qy;
                    sumQz += anchorGeom.InternalForces[loadCaseId].Qz;
                }

                //Eccentricity of Internal Shear Forces
                var eccTorsion = 0.0;

                foreach (var anchorGeom in ListOfAnchorGeoms)
                {
                    var distanceBetween = AnalyticGeometryCalculator.GetVectorFromPoints(anchorGeom.PositionInGCS, GridCenterPoint);

                    // The lever arms are the projections of the anchor-to-centre vector on the
                    // base plate's local Y and Z axes.
                    var xProj = distanceBetween | anchorGrid.BasePlate.LCS.AxisY;
                    var yProj = distanceBetween | anchorGrid.BasePlate.LCS.AxisZ;

                    // Subtracting the mean removes the share that all anchors carry equally: if
                    // every anchor has Qy = 3, each forceX is 0 and adds no torsion.
                    var forceX = anchorGeom.InternalForces[loadCaseId].Qy -
                                 (sumQy / ListOfAnchorGeoms.Count());

                    // Qz deviation times the AxisY arm minus Qy deviation times the AxisZ arm; the
                    // two terms take opposite signs.
                    eccTorsion -= (forceX * yProj);

                    var forceY = anchorGeom.InternalForces[loadCaseId].Qz -
                                 (sumQz / ListOfAnchorGeoms.Count());

                    eccTorsion += (forceY * xProj);
                }

                //Set grid integral shear forces
                gridIntegralForces.Add(loadCaseId, new InternalForce(0, sumQy, sumQz, eccTorsion, 0, 0));
            }
        }

        /// <summary>
        /// Calculates shear forces eccentricities
        /// </summary>
        public void CalculateShearForceEccentricities()
        {
            // The grid centre is recomputed here from the current positions and rounded to 3
            // decimals, independently of GridCenterPoint.
            var gridCenterX = Math.Round(ListOfAnchorGeoms.Select(a => a.PositionInGCS.X).Sum() / ListOfAnchorGeoms.Count, 3);
            var gridCenterY = Math.Round(ListOfAnchorGeoms.Select(a => a.PositionInGCS.Y).Sum() / ListOfAnchorGeoms.Count, 3);

            foreach (var anchorInternalForcesKvp in anchorInternalForcesLoadCases)
            {
                var loadCaseId = anchorInternalForcesKvp.Key;

                var segmentAnchorEccV = new Dictionary<ISegment3D, double>();

                foreach (var segment in concreteBlock.Geometry.Outline.Segments)
                {
                    // These moment sums do not depend on the segment, so every segment in a load
                    // case sees the same X and Y eccentricity.
                    var anchorMomentX = 0.0;
                    var anchorMomentY = 0.0;

                    foreach (var anchorGeom in ListOfAnchorGeoms)
                    {
                        anchorMomentX += (anchorGeom.InternalForces[loadCaseId].Qy * anchorGeom.PositionInGCS.X);
                        anchorMomentY += (anchorGeom.InternalForces[loadCaseId].Qz * anchorGeom.PositionInGCS.Y);
                    }

                    var gridEccentricityX = 0.0;
                    var gridEccentricityY = 0.0;

                    // Force-weighted mean position: the sum of Qy·X divided by the rounded total
                    // Qy. For example, anchors at X = 0 and X = 200 carrying Qy 10 and 30 give
                    // 6000 / 40 = 150; with a centre X of 100, the stored value is 50.
                    gridEccentricityX = Math.Round(anchorMomentX, 3) / Math.Round(gridIntegralForces[loadCaseId].Qy, 0);
                    gridEccentricityY = Math.Round(anchorMomentY, 3) / Math.Round(gridIntegralForces[loadCaseId].Qz, 0);

                    // A zero rounded total with a non-zero moment divides to infinity, which is
                    // replaced by 0.
                    gridEccentricityX = double.IsInfinity(gridEccentricityX) ? 0 : Math.Round(gridEccentricityX, 3);
                    gridEccentricityY = double.IsInfinity(gridEccentricityY) ? 0 : Math.Round(gridEccentricityY, 3);

                    // The segment's index picks the axis: indices 0 and 2 use the X eccentricity,
                    // 1 and 3 use the Y one, and any other index gets no entry.
                    switch (concreteBlock.Geometry.Outline.Segments.ToList().IndexOf(segment))
                    {
                        case 0:
                        case 2:
                            segmentAnchorEccV.Add(segment, Math.Abs(gridEccentricityX - gridCenterX));
                            break;

                        case 1:
                        case 3:
                            segmentAnchorEccV.Add(segment, Math.Abs(gridEccentricityY - gridCenterY));
                            break;
                    }
                }

                // Indexer assignment replaces an earlier result, so this method can be run again.
                GridLoadCaseIntegralForceEccentricities[loadCaseId] = segmentAnchorEccV;
            }
        }

        /// <summary>
        /// Gets maximal Ca value of group of anchors
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        public double GetMaxCaValue(ISegment3D segment)
        {
            // Largest edge distance to the segment among anchors flagged critical for it;
            // double.MinValue is returned when no anchor is flagged.
            var maxCa = double.MinValue;

            foreach (var anchorGeom in ListOfAnchorGeoms)
            {
                if (anchorGeom.IsSegmentCritical(segment))
                {
                    maxCa = Math.Max(maxCa, anchorGeom.EdgeDistances[segment]);
                }
            }

            return maxCa;
        }

        /// <summary>
        /// Gets the maximum distance from anchors to given segment
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        public double GetMaxDistanceToSegment(ISegment3D segment)
        {
            // Starts at double.MinValue, which is what an empty anchor list returns.
            var maxDistance = double.MinValue;

            foreach (var anchorGeom in ListOfAnchorGeoms)
            {
                maxDistance = Math.Max(maxDistance, anchorGeom.EdgeDistances[segment]);
            }

            return maxDistance;
        }

        #endregion

        #region Private class members

        /// <summary>
        /// Gets the minimum edge distance of an anchor group
        /// </summary>
        /// <param name="segment">Segment from which to measure</param>
        /// <returns></returns>
        private double GetMinEdgeDistance(ISegment3D segment)
        {
            // Starts at double.MaxValue, which is what an empty anchor list returns.
            var minDistance = double.MaxValue;

            foreach (var anchorGeom in ListOfAnchorGeoms)
            {
                minDistance = Math.Min(minDistance, anchorGeom.EdgeDistances[segment]);
            }

            return minDistance;
        }

        /// <summary>
        /// Calculates whether coordinate system is right or left handed
        /// </summary>
        /// <returns></returns>
        private bool IsCoordinateSystemRightHanded(IMatrix44 matrix)
        {
            // Compares the Z direction of AxisX × AxisY with the matrix's own AxisZ; a zero on
            // either side returns false.
            Vector3D mX = matrix.AxisX;
            Vector3D mY = matrix.AxisY;
            Vector3D mZ = mX * mY;

            if (matrix.AxisZ.DirectionZ * mZ.DirectionZ > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Calculates Ca values for grid
        /// </summary>
        public void CalculateGridCaValues()
        {
            // Reads Spacings from GetMaxAnchorsSpacing, and uses Add, so it runs once per
            // instance.
            foreach (var segment in concreteBlock.Geometry.Outline.Segments)
            {
                CaNorm.Add(segment, GetMinEdgeDistance(segment));

                // The neighbour indices come from CalcHelper.GetAdjacentIndexes, using the
                // segment's position in the outline. CaPerp keeps the smaller of the neighbours'
                // minimum distances and CaPerpMax the larger.
                var adjacentIndexes = CalcHelper.GetAdjacentIndexes
                    (concreteBlock.Geometry.Outline.Segments.ToList().IndexOf(segment),
                    concreteBlock.Geometry.Outline.Segments.Count());

                var prevSegment = concreteBlock.Geometry.Outline.Segments.ElementAt(adjacentIndexes.Item1);
                var nextSegment = concreteBlock.Geometry.Outline.Segments.ElementAt(adjacentIndexes.Item2);

                CaPerp.Add(segment, Math.Min(GetMinEdgeDistance(prevSegment), GetMinEdgeDistance(nextSegment)));
                CaPerpMax.Add(segment, Math.Max(GetMinEdgeDistance(prevSegment), GetMinEdgeDistance(nextSegment)));

                // Reduction applies only when both CaPerpMax and the block depth are below 1.5 ×
                // CaNorm and a spacing exists for the segment. For example, CaNorm 300, CaPerpMax
                // 200, depth 250 and spacing 150 give max(133.3, 166.7, 50) = 166.7.
                if (CaPerpMax[segment] < 1.5 * CaNorm[segment] && concreteBlock.Depth < 1.5 * CaNorm[segment]
                                                               && Spacings.TryGetValue(segment, out var currentSpacing))
                {
                    CaNorm[segment] = new double[] { CaPerpMax[segment] / 1.5, concreteBlock.Depth / 1.5, Spacings[segment] / 3 }.Max();

                    IsCa1Reduced.Add(segment, true);
                }
            }
        }

        /// <summary>
        /// Sets grid critical anchors per segments
        /// </summary>
        public void SetGridCriticalAnchorsPerSegment()
        {
            //EDGE DISTANCES
            foreach (var segment in concreteBlock.Geometry.Outline.Segments)
            {
                //Get edge distances
                IList<double> edgeDistances = new List<double>();

                // Distinct values are collected by exact equality; the 0.001 tolerance used below
                // still groups values that are nearly equal.
                foreach (var anchorGeom in ListOfAnchorGeoms)
                {
                    if (anchorGeom.EdgeDistances.TryGetValue(segment, out var distance))
                    {
                        if(!edgeDistances.Contains(distance))
                            edgeDistances.Add(distance);
                    }
                }

                //Give all anchors as critical if they are at the same distance
                (edgeDistances as List<double>).Sort();

                // After sorting, edgeDistances[0] is the smallest distance. Anchors within 0.001
                // of it are flagged critical, and all others are flagged not critical.
                var counter = 0;

                foreach(var anchorGeom in ListOfAnchorGeoms)
                {
                    if(anchorGeom.EdgeDistances.TryGetValue(segment, out var distance))
                    {
                        if(Math.Abs(distance - edgeDistances[0]) < 0.001)
                        {
                            anchorGeom.SetCriticalPositions(segment, true);
                            counter++;
                        }
                        else
                        {
                            anchorGeom.SetCriticalPositions(segment, false);
                        }    
                    }
                }

                //In case only one anchor is critical and anchors are not colinear, set also anchors with the second lowest distance
                if(counter == 1 && !AreAnchorPositionsColinear(segment))
                {
                    // edgeDistances[1] is the second smallest distance. For example, distances 50,
                    // 120 and 120 with anchors not lined up across the segment give counter 1, so
                    // both anchors at 120 are also flagged.
                    foreach(var anchorGeom in ListOfAnchorGeoms)
                    {
                        if(anchorGeom.EdgeDistances.TryGetValue(segment, out var distance))
                        {
                            if(Math.Abs(distance - edgeDistances[1]) < 0.001)
                            {
                                anchorGeom.SetCriticalPositions(segment, true);
                            }
                        }
                    }
                }
            }
        }
        #region MaxSpacing

        /// <summary>
        /// Gets maximal anchors spacing
        /// </summary>
        public void GetMaxAnchorsSpacing()
        {
            // Replaced on each call.
            Spacings = new Dictionary<ISegment3D, double>();

            // For a polar grid, one value is used for every segment: the planar distance between
            // the first two anchors.
            if (CalcHelper.IsGridPolar(ListOfAnchorGeoms))
            {
                var firstAnchor = ListOfAnchorGeoms[0].PositionInGCS;
                var nextAnchor = ListOfAnchorGeoms[1].PositionInGCS;
                var spacing = AnalyticGeometryCalculator.Point2PointDistanceIn2D(firstAnchor, nextAnchor);

                foreach (var segment in concreteBlock.Geometry.Outline.Segments)
                {
                    Spacings.Add(segment, spacing);
                }

                return;
            }

            IList<double> coordsX;
            IList<double> coordsY;

            ExtractAnchorRowCoords(out coordsX, out coordsY);

            (coordsX as List<double>).Sort();
            (coordsY as List<double>).Sort();

            // Largest gap between neighbouring sorted row coordinates. For example, X rows 0, 100
            // and 250 give gaps of 100 and 150, so 150; a single row gives 0.
            var rowSpacingX = CalculateAnchorRowSpacing(coordsX);
            var rowSpacingY = CalculateAnchorRowSpacing(coordsY);

            foreach (var segment in concreteBlock.Geometry.Outline.Segments)
            {
                var segmentDir = AnalyticGeometryCalculator.GetVectorFromSegment(segment);
                // The segment direction is expressed in grid axes so that it can be matched to
                // rows taken from PositionInGrid.
                var segmentDirGrid = anchorGrid.LCS.TransformToLCS(segmentDir);

                //X
                if (ExtensionMethods.EqualsWithTolerance(Math.Abs(segmentDirGrid.Normalize | (new Vector3D(1, 0, 0))), 1, 0.01))
                {
                    // A segment within 0.01 of parallel to the grid X axis gets the X row spacing.
                    // A segment parallel to neither axis gets no entry, and CalculateGridCaValues
                    // then skips its reduction.
                    Spacings.Add(segment, rowSpacingX);
                }

                //Y
                if (ExtensionMethods.EqualsWithTolerance(Math.Abs(segmentDirGrid.Normalize | (new Vector3D(0, 1, 0))), 1, 0.01))
                {
                    Spacings.Add(segment, rowSpacingY);
                }
            }
        }

        #endregion

        #region MinSpacing

        /// <summary>
        /// Gets minimal anchors spacing
        /// </summary>
        public void GetMinAnchorsSpacing()
        {
            // Same structure as GetMaxAnchorsSpacing but keeps the smallest gap: rows 0, 100 and
            // 250 give 100, and a single row leaves +infinity.
            MinSpacings = new Dictionary<ISegment3D, double>();

            if (CalcHelper.IsGridPolar(ListOfAnchorGeoms))
            {
                var firstAnchor = ListOfAnchorGeoms[0].PositionInGCS;
                var nextAnchor = ListOfAnchorGeoms[1].PositionInGCS;
                var spacing = AnalyticGeometryCalculator.Point2PointDistanceIn2D(firstAnchor, nextAnchor);

                foreach (var segment in concreteBlock.Geometry.Outline.Segments)
                {
                    MinSpacings.Add(segment, spacing);
                }

                return;
            }

            IList<double> coordsX;
            IList<double> coordsY;

            ExtractAnchorRowCoords(out coordsX, out coordsY);

            (coordsX as List<double>).Sort();
            (coordsY as List<double>).Sort();

            var rowSpacingX = CalculateAnchorRowSpacing(coordsX, true);
            var rowSpacingY = CalculateAnchorRowSpacing(coordsY, true);

            foreach (var segment in concreteBlock.Geometry.Outline.Segments)
            {
                var segmentDir = AnalyticGeometryCalculator.GetVectorFromSegment(segment);
                var segmentDirGrid = anchorGrid.LCS.TransformToLCS(segmentDir);

                //X
                if (ExtensionMethods.EqualsWithTolerance(Math.Abs(segmentDirGrid.Normalize | (new Vector3D(1, 0, 0))), 1, 0.01))
                {
                    MinSpacings.Add(segment, rowSpacingX);
                }

                //Y
                if (ExtensionMethods.EqualsWithTolerance(Math.Abs(segmentDirGrid.Normalize | (new Vector3D(0, 1, 0))), 1, 0.01))
                {
                    MinSpacings.Add(segment, rowSpacingY);
                }
            }
        }

        /// <summary>
        /// Extracts anchor row coordinates
        /// </summary>
        /// <param name="coordsX"></param>
        /// <param name="coordsY"></param>
        private void ExtractAnchorRowCoords(out IList<double> coordsX, out IList<double> coordsY)
        {
            // Rounding to 2 decimals before the distinct check merges rows that nearly coincide:
            // 99.996 and 100.004 both become 100.
            var fasteners = anchorGrid.Fasteners;

            coordsX = new List<double>();
            coordsY = new List<double>();

            foreach (var fastener in fasteners)
            {
                var coordX = Math.Round(fastener.PositionInGrid.X, 2);

                if (!coordsX.Contains(coordX))
                    coordsX.Add(coordX);

                var coordY = Math.Round(fastener.PositionInGrid.Y, 2);

                if (!coordsY.Contains(coordY))
                    coordsY.Add(coordY);
            }
        }

        /// <summary>
        /// Calculates anchor row spacing
        /// </summary>
        /// <param name="coords">Coordinates in one dimension</param>
        /// <param name="calcMinSpacings">whether to get max or min spacing</param>
        /// <returns></returns>
        private double CalculateAnchorRowSpacing(IList<double> coords, bool calcMinSpacings = false)
        {
            // The max search starts at 0 and the min search at +infinity, so fewer than two
            // coordinates return these starting values.
            double spacing = calcMinSpacings ? Double.PositiveInfinity : 0;

            for (int i = 0; i < (coords.Count - 1); i++)
            {
                var currentSpacing = Math.Abs(coords[i + 1] - coords[i]);

                spacing = calcMinSpacings ? Math.Min(spacing, currentSpacing) : Math.Max(spacing, currentSpacing);
            }

            return spacing;
        }

        /// <summary>
        /// Checks whether anchor positions are colinear
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        private bool AreAnchorPositionsColinear(ISegment3D segment)
        {
            // Projects each anchor's offset from the segment start onto the segment direction.
            // True means every projection is within 0.01 of the first, so all anchors lie on one
            // line across the segment; an empty list also returns true.
            double? prevValue = null;

            var segmentDir = AnalyticGeometryCalculator.GetVectorFromSegment(segment);

            foreach (var anchorGeom in ListOfAnchorGeoms)
            {
                Vector3D anchorDir = AnalyticGeometryCalculator.GetVectorFromPoints(segment.StartPoint,
                    anchorGeom.PositionInGCS);

                prevValue = prevValue ?? (anchorDir | segmentDir);

                if (Math.Abs((anchorDir | segmentDir) - (double) prevValue) > 0.01)
                    return false;
            }

            return true;
        }

        #endregion

        #endregion
    }
}
