/*
 * Turns line loads from the structural load model into solver loads and finds where those loads
 * start and end along a member. A point load at a node becomes a nodal moment load and a nodal
 * force load. A load on a line becomes member loads on every FEM part whose projected end nodes
 * lie inside the load's coordinate range. Local-direction components are rotated to global axes
 * with the member's cross-section matrix at index 0. Each method finds the members a load segment
 * touches through FemElement1DPositionsToPointPosition and reads loadModel or the FEM parts that
 * analysisModel keeps per member Id.
 */
namespace PrideZa.AnalysisModelCreatorStructure
{
    using AnalysisModel;
    using CI.Geometry3D;
    using AnalysisModelCreator;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using SyneLin.Connections.Structure;
    using StructuralModelTools;
    using System.Collections.Generic;
    using System.Linq;

    public partial class StructureAnalysisDispatcher
    {
        /// <summary>
        /// Adds the impuls.
        /// </summary>
        /// <param name="nd">The nd.</param>
        /// <param name="analysisLoadCase">The analysis load case.</param>
        /// <param name="lcsBeam">The LCS beam.</param>
        /// <param name="pointLoadLine">The point load line.</param>
        private void AddImpuls(Node nd, SolverLoadCase analysisLoadCase, IMatrix44 lcsBeam, IPointLoadOnLine pointLoadLine)
        {
            // ipForces first holds the moment vector and is then reused for the force vector, so a
            // load with both moments and forces adds two separate node loads to the case.
            Vector3D ipForces;
            // A MomentInNode is created only when at least one moment component differs from zero
            // under IsEqual's default tolerance; an all-zero moment adds nothing.
            if (!pointLoadLine.MomentX().IsEqual(0) || !pointLoadLine.MomentY().IsEqual(0) || !pointLoadLine.MomentZ().IsEqual(0))
            {
                ipForces = new Vector3D(pointLoadLine.MomentX(), pointLoadLine.MomentY(), pointLoadLine.MomentZ());
                // Local components are taken in the beam's coordinate system and rotated into
                // global axes; global-direction loads keep their components as given.
                if (pointLoadLine.LoadDirection() == LoadDirection.Local)
                {
                    Vector3D lcsMoment = new Vector3D(pointLoadLine.MomentX(), pointLoadLine.MomentY(), pointLoadLine.MomentZ());
                    ipForces = (lcsBeam as Matrix44).TransformToGCS(lcsMoment);
                }

                // The node is identified by its number and the load case by its Id, so the same
                // node can receive loads from several cases.
                var m1 = new MomentInNode();
                m1.SetMomentX(ipForces.GetLenX());
                m1.SetMomentY(ipForces.GetLenY());
                m1.SetMomentZ(ipForces.GetLenZ());
                m1.SetLoadCase(analysisLoadCase.Id);
                m1.SetNode(nd.GetNumber());
                analysisLoadCase.AddLoad(m1);
            }

            // Same rule as the moments: forces are added only if some component is nonzero, and
            // they are rotated to global when the direction is local.
            if (!pointLoadLine.ForceX().IsEqual(0) || !pointLoadLine.ForceY().IsEqual(0) || !pointLoadLine.ForceZ().IsEqual(0))
            {
                ipForces = new Vector3D(pointLoadLine.ForceX(), pointLoadLine.ForceY(), pointLoadLine.ForceZ());
                if (pointLoadLine.LoadDirection() == LoadDirection.Local)
                {
                    Vector3D lcsMoment = new Vector3D(pointLoadLine.ForceX(), pointLoadLine.ForceY(), pointLoadLine.ForceZ());
                    ipForces = (lcsBeam as Matrix44).TransformToGCS(lcsMoment);
                }

                // Global X goes into the axial force setter, and global Y and Z go into the two
                // shear setters.
                var m = new ForceInNode();
                m.SetForce(ipForces.GetLenX());
                m.SetShearY(ipForces.GetLenY());
                m.SetShearZ(ipForces.GetLenZ());
                m.SetLoadCase(analysisLoadCase.Id);
                m.SetNode(nd.GetNumber());
                analysisLoadCase.AddLoad(m);
            }
        }

        /// <summary>
        /// Loads the relative positions.
        /// </summary>
        /// <param name="structElem">The struct elem.</param>
        /// <param name="ends">if set to <c>true</c> [ends].</param>
        /// <returns>list of positions</returns>
        private IList<double> LoadRelPositions(IElement1D structElem, bool ends = true)
        {
            var relPos = new List<double>();
            // With ends set, 0 and 1 are stored first, so AddPosition later drops any load
            // position that lies within tolerance of either member end.
            if (ends)
            {
                relPos.Add(0);
                relPos.Add(1);
            }

            // Every load case in loadModel is scanned, so the list holds positions from all cases,
            // not from one.
            foreach (var itemLd in this.loadModel.LoadCases())
            {
                foreach (ILoadOnLine loadOnLine in itemLd.LoadsOnLine())
                {
                    // The segments come preferably from the point load, while the geometry read
                    // below comes preferably from the segment load.
                    var pll = loadOnLine.PointLoadOnLine();

                    if (pll == null)
                        pll = loadOnLine.SegmentLoadOnLine();

                    foreach (ISegment3D itemSeg in pll.Segments())
                    {
                        // Only segments that map to this structural element contribute positions.
                        if (this.FemElement1DPositionsToPointPosition(itemSeg).Contains(structElem))
                        {
                            var len = structElem.Segment().GetLength();
                            var lcs = structElem.GetCrossSection(0);

                            var cll = loadOnLine.SegmentLoadOnLine() ?? loadOnLine.PointLoadOnLine();
                            var localStart = lcs.TransformToLCS(cll.Point(loadOnLine.StartCoordinate()));
                            var localEnd = lcs.TransformToLCS(cll.Point(loadOnLine.EndCoordinate()));

                            // The local X of each load end is divided by the member length; with a
                            // length of 4 and a local X of 1 this gives 0.25.
                            var clStart = localStart.X / len;
                            var clEnd = localEnd.X / len;

                            AddPosition(relPos, clStart);
                            AddPosition(relPos, clEnd);
                        }
                    }
                }
            }

            return relPos;
        }

        /// <param name="loadRelPositions">load rel positions</param>
        /// <param name="rel">position</param>
        private static void AddPosition(IList<double> loadRelPositions, double rel)
        {
            // Positions outside the closed range [0, 1] are dropped without notice.
            if (0 <= rel && rel <= 1)
            {
                foreach (var item in loadRelPositions)
                {
                    // Duplicates are caught with a tolerance of 0.0001. With the list {0, 1}, a
                    // value of 0.99995 counts as equal to 1 and is not added.
                    if (rel.IsEqual(item, 0.0001))
                    {
                        return;
                    }
                }

                loadRelPositions.Add(rel);
            }
        }

        /// <param name="generator">
        /// The generator.
        /// </param>
        /// <param name="analysisLoadCase">
        /// The analysis load case.
        /// </param>
        /// <param name="loadsOnLine">
        /// The loads On Line.
        /// </param>
        /// <param name="mapNodes">map of nodes.</param>
        private void UpdateLoadOnLine(
            ConnectionAnalysisDispatch generator,
            SolverLoadCase analysisLoadCase,
            IList<ILoadOnLine> loadsOnLine,
            IDictionary<int, IPoint3D> mapNodes)
        {
            foreach (var itemLoad in loadsOnLine)
            {
                var pll = itemLoad.PointLoadOnLine();
                if (pll == null)
                    pll = itemLoad.SegmentLoadOnLine();

                // cll prefers the segment load and is used for the containment tests and the load
                // values; pll prefers the point load and supplies only the segments.
                var cll = itemLoad.SegmentLoadOnLine() ?? itemLoad.PointLoadOnLine();
                foreach (var itemSeg in pll.Segments())
                {
                    foreach (var part in this.FemElement1DPositionsToPointPosition(itemSeg))
                    {
                        var itemGuid = part;
                        var lcsBeam = itemGuid.GetCrossSection(0) as Matrix44;

                        IList<IFemElement1D> femElemVector;
                        // Members with no FEM parts in the analysis model are skipped.
                        if (this.analysisModel.VectorOfFemElements1D().TryGetValue(itemGuid.Id, out femElemVector))
                        {
                            foreach (var femPart in femElemVector)
                            {
                                // The dictionary indexer throws KeyNotFoundException if a FEM node
                                // number is missing from mapNodes.
                                var nStart = mapNodes[femPart.NodeStart()];
                                var nEnd = mapNodes[femPart.NodeEnd()];
                                var el = new LineSegment3D(nStart, nEnd);

                                // Both end nodes are projected onto the beam's local x axis before
                                // they are tested against the load geometry.
                                var localStart = this.MovePointOrigin(lcsBeam, nStart);
                                var localEnd = this.MovePointOrigin(lcsBeam, nEnd);

                                double p1pos;
                                double p2pos;
                                // Both projected nodes must lie on the load within 0.0001; p1pos
                                // and p2pos receive their positions along it.
                                if (cll.Contains(localStart, out p1pos, 0.0001))
                                {
                                    if (cll.Contains(localEnd, out p2pos, 0.0001))
                                    {
                                        // p1Pos holds the load's end coordinate and l1Pos its
                                        // start. With a start of 0.2 and an end of 0.6, part
                                        // positions 0.3 and 0.5 pass, while 0.5 and 0.7 fail.
                                        var p1Pos = itemLoad.EndCoordinate();
                                        var l1Pos = itemLoad.StartCoordinate();
                                        if (l1Pos - 0.0000000001 <= p1pos && p2pos <= p1Pos + 0.0000000001)
                                        {
                                            // The generator supplies the load vectors at the start
                                            // and the end of this FEM part.
                                            var result = generator.GetSegmentLoadValue(
                                                itemLoad,
                                                cll,
                                                el,
                                                out var ipForces,
                                                out var ipForcesEnd);

                                            Vector3D moved = new Vector3D();
                                            if (itemLoad.LoadDirection() == LoadDirection.Local)
                                            {
                                                // This x component is built from the local start
                                                // forces, so it has to be computed before those
                                                // forces are rotated to global just below. Outside
                                                // this branch, moved keeps its default-constructed
                                                // value.
                                                if (!itemLoad.MomentX().IsEqual(0, 0.001)
                                                    || !itemLoad.MomentZ().IsEqual(0, 0.001))
                                                {
                                                    Vector3D current = new Vector3D(
                                                        (itemLoad.MomentX() * ipForces.Z) - (itemLoad.MomentZ() * ipForces.Y),
                                                        0,
                                                        0);
                                                    moved = lcsBeam.TransformToGCS(current);
                                                }

                                                ipForces = generator.TransformLoadToGlobal(lcsBeam, ipForces);
                                                ipForcesEnd = generator.TransformLoadToGlobal(lcsBeam, ipForcesEnd);
                                            }

                                            if (itemLoad.LoadDirection() == LoadDirection.Global)
                                            {
                                                // Global loads are changed only when their
                                                // projection is LocalXY; other projections pass
                                                // through unchanged.
                                                if (itemLoad.LoadProjection() == LoadProjection.LocalXY)
                                                {
                                                    ipForces = generator.ChangeForceToProjectionType(lcsBeam, ipForces);
                                                    ipForcesEnd = generator.ChangeForceToProjectionType(lcsBeam, ipForcesEnd);
                                                }
                                            }

                                            // Line loads write their components to indices 3 to 5
                                            // and all other types to 0 to 2; for example, a Line
                                            // load's Y component goes to index 4.
                                            var pRange = itemLoad.LoadType() == LoadType.Line ? 3 : 0;
                                            for (var i = 0; i < 3; i++)
                                            {
                                                var ipF = ipForces.Get(i);
                                                var ipEf = ipForcesEnd.Get(i);
                                                // A component is skipped only when both its start
                                                // and its end values are zero within 1e-9.
                                                if (!ipF.IsEqual(0, 0.000000001) || !ipEf.IsEqual(0, 0.000000001))
                                                {
                                                    generator.AddMemberLoad(
                                                        femPart.Id,
                                                        ipF,
                                                        ipEf,
                                                        i + pRange,
                                                        analysisLoadCase);
                                                }
                                            }

                                            // Each nonzero component of moved is added as a
                                            // uniform load, with equal start and end values, at
                                            // index 3, 4 or 5, whatever the load type.
                                            if (!moved.GetLenX().IsEqual(0, 0.001))
                                            {
                                                generator.AddMemberLoad(
                                                    femPart.Id,
                                                    moved.GetLenX(),
                                                    moved.GetLenX(),
                                                    3,
                                                    analysisLoadCase);
                                            }

                                            if (!moved.GetLenY().IsEqual(0, 0.001))
                                            {
                                                generator.AddMemberLoad(
                                                    femPart.Id,
                                                    moved.GetLenY(),
                                                    moved.GetLenY(),
                                                    4,
                                                    analysisLoadCase);
                                            }

                                            if (!moved.GetLenZ().IsEqual(0, 0.001))
                                            {
                                                generator.AddMemberLoad(
                                                    femPart.Id,
                                                    moved.GetLenZ(),
                                                    moved.GetLenZ(),
                                                    5,
                                                    analysisLoadCase);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the point origin.
        /// </summary>
        /// <param name="lcs">The LCS.</param>
        /// <param name="beg">The beg.</param>
        /// <returns>moved</returns>
        private IPoint3D MovePointOrigin(Matrix44 lcs, IPoint3D beg)
        {
            // The point's local Y and Z are set to zero and the result is turned back to global,
            // which gives the point on the local x axis with the same local X.
            var movedBeg = lcs.TransformToLCS(beg);
            movedBeg.SetZ(0);
            movedBeg.SetY(0);
            return lcs.TransformToGCS(movedBeg);
        }
    }
}
