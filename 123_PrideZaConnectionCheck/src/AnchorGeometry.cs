/*
 * Holds the geometry and load data of one anchor for the concrete checks: its position, its grid
 * and, for each block-edge segment, an edge distance and a critical flag, plus internal forces and
 * shear vectors for each load case. The constructor stores the grid-local position and its
 * projection into global coordinates. TransformToGCS later moves PositionInGCS into global
 * coordinates, and SetInternalForces fills forces from calculator results keyed by the anchor's
 * UniqueId. EdgeDistances and ShearForceVectors are filled by callers, and the getters return null
 * or false for anything never stored.
 */
using System.Collections.Generic;
using GALVENO.Analysis;
using CI.Common;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.GeometryCalculations;
using System.Linq;
using Vector = CI.Geometry3D.Vector3D;

namespace PrideZa.ConnectionCheck
    {
    public class AnchorGeometry
        {
        /// <summary>
        /// Anchor connector
        /// </summary>
        public IConnector Anchor { get; set; }

        /// <summary>
        /// Anchor grid that anchor is in.
        /// </summary>
        public IOpenAnchorGrid AnchorGrid { get; set; }

        public IConcreteBlock ConcreteBlock { get; set; }

        /// <summary>
        /// After construction this holds grid-local coordinates and becomes global only once
        /// TransformToGCS has run.
        /// </summary>
        public IPoint3D PositionInGCS { get; set; }

        /// <summary>
        /// Set by the constructor to the grid position passed through the grid LCS, so it is
        /// already global while PositionInGCS may still be local.
        /// </summary>
        public IPoint3D FlattenPositionInGCS { get; set; }

        /// <summary>
        /// Segment on the concrete block edge and edge distance Ca...
        /// </summary>
        public IDictionary<ISegment3D, double> EdgeDistances { get; set; }

        /// <summary>
        /// Segment, IsCritical...
        /// </summary>
        public IDictionary<ISegment3D, bool> CriticalPositions { get; set; }

        /// <summary>
        /// LoadCase(Nr), InternalForce...
        /// </summary>
        public IDictionary<int, InternalForce> InternalForces { get; set; }

        /// <summary>
        /// Stays false unless TransformToGCS finds the grid LCS right-handed, and nothing here sets
        /// it back to false.
        /// </summary>
        public bool IsCSRightHanded { get; set; }

        /// <summary>
        /// LoadCase(Nr), Dictionary([Segment], ShearForceVector)
        /// </summary>
        public IDictionary<int, IDictionary<ISegment3D, Vector3D>> ShearForceVectors { get; set; }

        public AnchorGeometry(IConnector anchor, IOpenAnchorGrid anchorGrid)
            {
            Anchor = anchor;
            AnchorGrid = anchorGrid;
            PositionInGCS =
                AnalyticGeometryCalculator.ConvertPointToIPoint3D(anchor.PositionInGrid);
            FlattenAnchorPoint(PositionInGCS);
            EdgeDistances = new Dictionary<ISegment3D, double>();
            CriticalPositions = new Dictionary<ISegment3D, bool>();
            InternalForces = new Dictionary<int, InternalForce>();
            ShearForceVectors = new Dictionary<int, IDictionary<ISegment3D, Vector3D>>();
            }

        /// <summary>
        /// Set FlattenPositionInGcs, which is the anchor grid position transformed to GCS.
        /// </summary>
        private void FlattenAnchorPoint(IPoint3D gridPosition)
        {
            var positionInGcs = AnchorGrid.LCS.TransformToGCS(gridPosition);
            // Copies the coordinates into a new Point3D instead of keeping the object the
            // transform returned.
            FlattenPositionInGCS = new Point3D(positionInGcs.X, positionInGcs.Y, positionInGcs.Z);
        }

        public void TransformToGCS()
        {
            // Transforms whatever PositionInGCS currently holds, so each call applies the grid LCS
            // again; the grid-local value set by the constructor is the expected input.
            PositionInGCS = AnchorGrid.LCS.TransformToGCS(PositionInGCS);
            if (GeometryCalculations.CalcHelper.IsCoordinateSystemRightHanded(AnchorGrid.LCS))
            {
                IsCSRightHanded = true;
            }
        }

        public void SetInternalForces(IDictionary<int, BoltInternalForces> anchorInternalForcesLoadCases,
            IMatrix44 anchorLCS)
        {
            foreach (var loadCase in anchorInternalForcesLoadCases)
            {
                // Load cases whose results have no entry for this anchor's UniqueId are skipped,
                // so GetInternalForce returns null for them.
                if (loadCase.Value.BoltsForces.TryGetValue(Anchor.UniqueId, out var internalForcesLoadCase))
                {
                    var qy = 0.0;
                    var qz = 0.0;
                    // Only the first force record of the anchor is read, and the same record
                    // supplies Qy, Qz and N.
                    qy += internalForcesLoadCase.FirstOrDefault().Qy;
                    qz += internalForcesLoadCase.FirstOrDefault().Qz;

                    Vector vector = new Vector(0, qy, qz);

                    // Shear components are stored negated and all moments are zero, e.g. Qy = 2
                    // and Qz = -3 give InternalForce(N, -2, 3, 0, 0, 0); Add throws if the load
                    // case key already exists, so repeating a load case fails.
                    InternalForces.Add(loadCase.Key,
                        new InternalForce(
                            internalForcesLoadCase.FirstOrDefault().N,
                            -vector.DirectionY,
                            -vector.DirectionZ,
                            0,
                            0,
                            0)
                    );
                }
            }
        }

        /// <summary>
        /// Overwrites an existing flag or adds a new one, so each segment keeps only its last
        /// value.
        /// </summary>
        public void SetCriticalPositions(ISegment3D segment, bool isCritical)
        {
            if (CriticalPositions.TryGetValue(segment, out var isCriticalSegment))
            {
                CriticalPositions[segment] = isCritical;
                return;
            }

            CriticalPositions.Add(segment, isCritical);
        }

        public bool IsSegmentCritical(ISegment3D segment)
        {
            // A segment that was never flagged yields the default false.
            CriticalPositions.TryGetValue(segment, out var isCriticalSegment);
            return isCriticalSegment;
        }

        public double? GetEdgeDistance(ISegment3D segment)
        {
            // Returns null rather than 0 when no distance is stored, so a real zero edge distance
            // stays distinguishable.
            if (EdgeDistances.TryGetValue(segment, out var ca))
            {
                return ca;
            }

            return null;
        }

        public InternalForce GetInternalForce(int loadCase)
        {
            if (InternalForces.TryGetValue(loadCase, out var internalForce))
            {
                return internalForce;
            }

            return null;
        }

        public override string ToString()
            {
            // Coordinates are rounded to two decimals, e.g. x = 1.2345 prints as 1.23.
            return
                $"Id:{Anchor.UniqueId} x:{System.Math.Round(PositionInGCS.X, 2)} y:{System.Math.Round(PositionInGCS.Y, 2)} z:{System.Math.Round(PositionInGCS.Z, 2)}";
            }
        }
    }
