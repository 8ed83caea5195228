/*
 * Turns a single rebar into 3D geometry along its parent element. The public entry chooses an
 * internal or an external source path. The external path straightens the rebar's own polyline,
 * optionally adds hooks and makes one geometry from it. The internal path samples the rebar shape
 * and the parent element into points, merges them and splits them into fragments.
 * ProjectRebarShapeToRebarParentElement then places each fragment's points in world space with
 * local coordinate systems along the path. The projected points become polylines with hooks, and
 * each polyline becomes a geometry. The internal path also stores the sampled shape points back on
 * the rebar.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
	public static partial class Reinforcement3DOperations
	{
        /// <summary>
        /// Projects merged parent-element points, and optionally matching shape points, into world
        /// space. Each point is offset by the rebar translation, the shape point and the path
        /// tangent, all taken in the local system at its place on the path. The output has one
        /// inner list for each loop that the path projection returns and that has usable data.
        /// Loops with a null point list or a null LCS list are left out, so the output can have
        /// fewer lists than there are loops.
        /// </summary>
        public static void ProjectRebarShapeToRebarParentElement(
            List<IRebarPoint3D> rebarShapePointMerged,
            List<IRebarPoint3D> rebarParentElementPointsMerged,
            List<double> rebarParentElementPointsMergedDistancesAlongPath,
            IRebarParentElementBase rebarParentElement,
            Vector3D translationInLCSys,
            out List<List<RebarPoint3DProjected>> rebarParentElementPointsProjected)
        {
            // The out list is created before any early return, so callers always get a non-null
            // list. The caller iterates its Count without a null check.
            rebarParentElementPointsProjected = new List<List<RebarPoint3DProjected>>();

            List<RebarPoint3DProjected> rebarParentElementPointsProjectedInLoop = new List<RebarPoint3DProjected>();

            // Missing parent points, a missing parent element or missing distances all end with an
            // empty result rather than an exception.
            if (rebarParentElementPointsMerged == null || rebarParentElementPointsMerged.Count <= 0)
            {
                return;
            }

            if (rebarParentElement == null)
            {
                return;
            }

            if (rebarParentElementPointsMergedDistancesAlongPath == null || rebarParentElementPointsMergedDistancesAlongPath.Count <= 0)
            {
                return;
            }

            // The distances and the points are parallel lists indexed together below, so a length
            // mismatch throws a plain Exception.
            if (rebarParentElementPointsMergedDistancesAlongPath.Count != rebarParentElementPointsMerged.Count)
            {
                throw new Exception();
            }

            // Shape points are optional, but when they are given they must pair one-to-one with
            // the parent points.
            if (rebarShapePointMerged != null)
            {
                if (rebarShapePointMerged.Count != rebarParentElementPointsMerged.Count)
                {
                    throw new Exception();
                }
            }

            // Each incoming value is divided by the parent element length. For example, 1.5 over a
            // length of 6.0 gives 0.25. With a length of zero, double division gives infinity or
            // NaN instead of throwing.
            List<double> rebarParentElementPointsMergedDistancesAlongPathRatio = new List<double>();

            double rebarParentElementLength = rebarParentElement.GetLength();

            for (int i = 0; i < rebarParentElementPointsMerged.Count; i++)
            {
                rebarParentElementPointsMergedDistancesAlongPathRatio.Add((double)rebarParentElementPointsMergedDistancesAlongPath[i] / (double)rebarParentElementLength);
            }

            List<List<LCSysAtPath>> rebarParentElementPointsMergedLCSAtPath = new List<List<LCSysAtPath>>();

            List<List<double>> rebarParentElementPointsMergedDistancesAlongPathRatioLoop = new List<List<double>>();

            List<List<IRebarPoint3D>> rebarParentElementPointsMergedLoop = new List<List<IRebarPoint3D>>();

            List<List<IRebarPoint3D>> rebarShapePointMergedLoop = new List<List<IRebarPoint3D>>();


            // Splits the merged data into loops and returns four parallel list-of-lists outputs.
            // These hold, for each loop, the LCS at each path point, the path ratios, the shape
            // points and the parent points. Every output is indexed by the same loop index below.
            RebarParent3DMeshLCSys.ProjectPointsToRebarParentElementPathComplete(rebarShapePointMerged,
                                                                                 rebarParentElementPointsMerged,
                                                                                 rebarParentElementPointsMergedDistancesAlongPathRatio,
                                                                                 rebarParentElement,
                                                                                 rebarParentElementLength,
                                                                                 out rebarParentElementPointsMergedLCSAtPath,
                                                                                 out rebarParentElementPointsMergedDistancesAlongPathRatioLoop,
                                                                                 out rebarShapePointMergedLoop,
                                                                                 out rebarParentElementPointsMergedLoop);

            if (rebarShapePointMergedLoop.Count != rebarShapePointMergedLoop.Count)
            {
                return;
            }

            // If the per-loop outputs disagree in count, the method returns silently and the
            // result stays an empty list.
            if (rebarParentElementPointsMergedLoop.Count != rebarParentElementPointsMergedLCSAtPath.Count)
            {
                return;
            }


            if (rebarParentElementPointsMergedLCSAtPath.Count != rebarParentElementPointsMergedDistancesAlongPathRatioLoop.Count)
            {
                return;
            }



            // Walks the loops by index into all the parallel per-loop lists. The inner loop below
            // assumes that the LCS and ratio lists of a loop are at least as long as its point
            // list.
            for (int loopIndex = 0; loopIndex < rebarParentElementPointsMergedLoop.Count; loopIndex++)
            {
                // Stays null when no shape points were given, so the shape contributes nothing for
                // that loop.
                List<IRebarPoint3D> rebarShapePointMergedLoopInLoop = null;

                if (rebarShapePointMerged != null)
                {
                    rebarShapePointMergedLoopInLoop = rebarShapePointMergedLoop[loopIndex];
                }

                List<IRebarPoint3D> rebarParentElementPointsMergedInLoop = rebarParentElementPointsMergedLoop[loopIndex];

                List<LCSysAtPath> rebarParentElementPointsMergedLCSAtPathInLoop = rebarParentElementPointsMergedLCSAtPath[loopIndex];

                List<double> rebarParentElementPointsMergedDistancesAlongPathRatioInLoop = rebarParentElementPointsMergedDistancesAlongPathRatioLoop[loopIndex];

                if (rebarParentElementPointsMergedInLoop != null && rebarParentElementPointsMergedLCSAtPathInLoop != null)
                {
                    // Process points and path LCS by LCS

                    rebarParentElementPointsProjectedInLoop = new List<RebarPoint3DProjected>();

                    for (int rebarIndex = 0; rebarIndex < rebarParentElementPointsMergedInLoop.Count; rebarIndex++)
                    {
                        // A single scratch point is reused. It first holds the translation and
                        // then the shape coordinates. The translation must be transformed before
                        // the scratch point is overwritten with the shape values.
                        RebarPoint3D rebarPointTranslated = new RebarPoint3D(0, 0, 0);

                        // LcSysShapeAtPath is stored on the projected point. LcSysAtPath is the
                        // one used to transform the translation, the shape point and the tangent.
                        IMatrix44 lcSysShapeAtPath = rebarParentElementPointsMergedLCSAtPathInLoop[rebarIndex].LcSysShapeAtPath;
                        IMatrix44 lcSysAtPath = rebarParentElementPointsMergedLCSAtPathInLoop[rebarIndex].LcSysAtPath;

                        Vector3D pathTangentLcSys = lcSysAtPath.GetTransformedVector(rebarParentElementPointsMergedLCSAtPathInLoop[rebarIndex].TangentAtPath);

                        // Despite the name, this is the per-point ratio from the loop's ratio
                        // list. It is stored on the point through SetLengthRatio.
                        double distanceFromPath = rebarParentElementPointsMergedDistancesAlongPathRatioInLoop[rebarIndex];

                        rebarPointTranslated.X = translationInLCSys.DirectionX;
                        rebarPointTranslated.Y = translationInLCSys.DirectionY;
                        rebarPointTranslated.Z = translationInLCSys.DirectionZ;

                        IPoint3D rebarPointWorld = lcSysAtPath.GetTransformedPoint(rebarPointTranslated);

                        // Starts at the origin, so it adds zero when there is no shape point.
                        IPoint3D rebarShapeWorld = new RebarPoint3D(0, 0, 0);

                        if (rebarShapePointMergedLoopInLoop != null)
                        {
                            // X is zeroed, so only the shape point's Y and Z are carried through
                            // the path LCS.
                            rebarPointTranslated.X = 0;
                            rebarPointTranslated.Y = rebarShapePointMergedLoopInLoop[rebarIndex].Y;
                            rebarPointTranslated.Z = rebarShapePointMergedLoopInLoop[rebarIndex].Z;
                            rebarShapeWorld = lcSysAtPath.GetTransformedPoint(rebarPointTranslated);
                        }

                        // Copies the merged parent point and then adds the three world offsets to
                        // each coordinate. For example, a point at (10,0,0) with a transformed
                        // translation of (1,0,0), a shape offset of (0,2,3) and a tangent of
                        // (0,0,1) becomes (11,2,4).
                        RebarPoint3DProjected rebarParentElementPointProjected = new RebarPoint3DProjected(rebarParentElementPointsMergedInLoop[rebarIndex]);
                        rebarParentElementPointProjected.X = rebarParentElementPointProjected.X +
                            (rebarPointWorld.X + rebarShapeWorld.X + pathTangentLcSys.DirectionX);
                        rebarParentElementPointProjected.Y = rebarParentElementPointProjected.Y +
                            (rebarPointWorld.Y + rebarShapeWorld.Y + pathTangentLcSys.DirectionY);
                        rebarParentElementPointProjected.Z = rebarParentElementPointProjected.Z +
                            (rebarPointWorld.Z + rebarShapeWorld.Z + pathTangentLcSys.DirectionZ);

                        if (rebarParentElementPointsMergedInLoop[rebarIndex] == null)
                        {
                            rebarParentElementPointProjected.SetRelativeDiameter(0);
                        }

                        // The caller later reads GetLcsNew().GetOrigin() from the first and last
                        // projected points to position the hooks.
                        rebarParentElementPointProjected.SetLcsNew(lcSysShapeAtPath);
                        rebarParentElementPointProjected.SetLengthRatio(distanceFromPath);

                        rebarParentElementPointsProjectedInLoop.Add(rebarParentElementPointProjected);
                    }

                    // A loop's list is added even when its point list was empty, so only loops
                    // with null data are skipped.
                    rebarParentElementPointsProjected.Add(rebarParentElementPointsProjectedInLoop);
                }
            }
        }

        /// <summary>
        /// Convenience overload: no hooks, no bend, a bend radius of 0.0 and an arc step of 1.0
        /// degree.
        /// </summary>
        public static void ConvertRebarSingleToRebarSingleGeometry(IRebarSingle rebarSingle,
                                                                   ReinforcementSourceType reinforcementSourceMode,
                                                                   double stepAngleDeg,
                                                                   IList<IRebarPatternBase> existingPartsPattern,
                                                                   out List<List<IRebarSingleGeometry>> rebarSingleOut,
                                                                   out List<List<PolyLine3DRelativePositions>> rebarSingleOutRelativePositions)
        {
            ConvertRebarSingleToRebarSingleGeometry(rebarSingle,
                                                    reinforcementSourceMode,
                                                    stepAngleDeg,
                                                    existingPartsPattern,
                                                    false,
                                                    false,
                                                    0.0,
                                                    1.0,
                                                    out rebarSingleOut,
                                                    out rebarSingleOutRelativePositions);

        }



        /// <summary>
        /// Dispatches on the reinforcement source. Any value other than InternalGenerated or
        /// ExternalImported throws.
        /// </summary>
        public static void ConvertRebarSingleToRebarSingleGeometry(IRebarSingle rebarSingle,
                                                                   ReinforcementSourceType reinforcementSourceMode,
                                                                   double stepAngleDeg,
                                                                   IList<IRebarPatternBase> existingPartsPattern,
                                                                   bool addHooks,
                                                                   bool addBend,
                                                                   double radiusBendAll,
                                                                   double arcStepAngleBendDeg,
                                                                   out List<List<IRebarSingleGeometry>> rebarSingleOut,
                                                                   out List<List<PolyLine3DRelativePositions>> rebarSingleOutRelativePositions)
        {
            if (reinforcementSourceMode == ReinforcementSourceType.InternalGenerated)
            {
                ConvertRebarSingleToRebarSingleGeometryIntenalSource(rebarSingle,
                                                                     stepAngleDeg,
                                                                     existingPartsPattern,
                                                                     addHooks,
                                                                     addBend,
                                                                     radiusBendAll,
                                                                     arcStepAngleBendDeg,
                                                                     out rebarSingleOut,
                                                                     out rebarSingleOutRelativePositions);
            }
            else if (reinforcementSourceMode == ReinforcementSourceType.ExternalImported)
            {
                ConvertRebarSingleToRebarSingleGeometryExternalSource(rebarSingle,
                                                                     stepAngleDeg,
                                                                     existingPartsPattern,
                                                                     addHooks,
                                                                     addBend,
                                                                     radiusBendAll,
                                                                     arcStepAngleBendDeg,
                                                                     out rebarSingleOut,
                                                                     out rebarSingleOutRelativePositions);
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Builds geometry straight from the rebar's own polyline. existingPartsPattern is not used
        /// here, and the relative positions are always left null. Once the rebar and its polyline
        /// exist, the output holds exactly one inner list. That list is still empty if
        /// straightening returns null.
        /// </summary>
        private static void ConvertRebarSingleToRebarSingleGeometryExternalSource(IRebarSingle rebarSingle,
                                                                                  double stepAngleDeg,
                                                                                  IList<IRebarPatternBase> existingPartsPattern,
                                                                                  bool addHooks,
                                                                                  bool addBend,
                                                                                  double radiusBendAll,
                                                                                  double arcStepAngleBendDeg,
                                                                                  out List<List<IRebarSingleGeometry>> rebarSingleOut,
                                                                                  out List<List<PolyLine3DRelativePositions>> rebarSingleOutRelativePositions)
        {
            rebarSingleOut = new List<List<IRebarSingleGeometry>>();

            // This path never fills the relative positions, so callers of the external source must
            // accept a null value.
            rebarSingleOutRelativePositions = null;

            if (rebarSingle == null) 
            { 
                return; 
            }

            if (rebarSingle.GetSinglePolyLine() == null)
            {
                return;
            }

            IRebarPolyLine3D rebarPolyLineOriginal = rebarSingle.GetSinglePolyLine().PolyLine;

            List<IRebarSingleGeometry> rebarSingleOutTmp = new List<IRebarSingleGeometry>();

            // The inner list is attached before straightening, so a null straightened polyline
            // leaves one empty inner list rather than none.
            rebarSingleOut.Add(rebarSingleOutTmp);

            // The original polyline is converted with stepAngleDeg into the polyline that the
            // hooks and the geometry are built from.
            IPolyLine3D rebarPolyLine = RebarGeometryGeneratorAux.GetPolyLine3DStraight(rebarPolyLineOriginal, stepAngleDeg);

            if (rebarPolyLine == null)
            {
                return;
            }

            // Add the hooks


            if (addHooks)
            {
                // Hooks are attached only to a non-empty polyline. When addHooks is false, the
                // hook and bend step is skipped entirely on this path.
                if (rebarPolyLine.Count() > 0)
                {
                    IRebarHookBase first = null;

                    IRebarHookBase last = null;

                    if (rebarSingle.GetSinglePolyLine().PolyLineBeginningHook != null)
                    {
                        // Clones are passed, so the hook objects held by the rebar's polyline are
                        // not themselves handed to the hook builder.
                        first = rebarSingle.GetSinglePolyLine().PolyLineBeginningHook.Clone();
                    }

                    if (rebarSingle.GetSinglePolyLine().PolyLineEndHook != null)
                    {
                        last = rebarSingle.GetSinglePolyLine().PolyLineEndHook.Clone();
                    }

                    rebarPolyLine = RebarGeometryGeneratorAux.AddHooksWithBendToPolyLine(rebarPolyLine,
                                                                                         addHooks,
                                                                                         first,
                                                                                         last,
                                                                                         addBend,
                                                                                         radiusBendAll,
                                                                                         arcStepAngleBendDeg);
                }
            }

            // Create the Geometry using an external Source.

            rebarSingleOutTmp.Add(RebarGeometryGeneratorAux.CreateGeometryFromPolyLine(null, rebarPolyLine));
        }


        /// <summary>
        /// Internal pipeline. It samples the shape polyline and the parent element into points,
        /// merges them, and splits them into fragments using existingPartsPattern. Each fragment is
        /// projected, turned into polylines with hooks, and turned into geometries. Outer lists
        /// hold one entry per fragment. Inner lists hold one entry per built polyline, in the same
        /// order for the geometries and the relative positions.
        /// </summary>
        private static void ConvertRebarSingleToRebarSingleGeometryIntenalSource(IRebarSingle rebarSingle,
                                                                                double stepAngleDeg,
                                                                                IList<IRebarPatternBase> existingPartsPattern, 
                                                                                bool addHooks,
                                                                                bool addBend,
                                                                                double radiusBendAll,
                                                                                double arcStepAngleBendDeg,
                                                                                out List<List<IRebarSingleGeometry>> rebarSingleOut,
                                                                                out List<List<PolyLine3DRelativePositions>> rebarSingleOutRelativePositions)
        {


            rebarSingleOut = new List<List<IRebarSingleGeometry>>();

            // Stays null if the method returns before the fragments are validated.
            rebarSingleOutRelativePositions = null;

            if (rebarSingle == null)
            {
                return;
            }

            if (rebarSingle.GetSinglePolyLine() == null)
            {
                return;
            }

            IRebarPolyLine3D rebarPolyLineOriginal = rebarSingle.GetSinglePolyLine().PolyLine;

            List<IRebarPoint3D> rebarShapePoints = null;

            List<double> rebarShapePointsDistancesAlongPath = null;

            RebarGeometryGenerator.ConvertPolyLineToPoints(rebarPolyLineOriginal,
                                                           stepAngleDeg,
                                                           out rebarShapePoints,
                                                           out rebarShapePointsDistancesAlongPath);

            // Side effect: the sampled shape points and distances are written back to the input
            // rebar, even if later steps return early.
            rebarSingle.SetRebarShapePointsMerged(rebarShapePoints, rebarShapePointsDistancesAlongPath);

            IRebarParentElementBase rebarParentElement = rebarSingle.GetRebarParentElementBase();

            // Stays 0 when there is no parent element. This length is passed to the fragment
            // split.
            double rebarPolylineOrigiginalLength = 0;

            if (rebarParentElement != null)
            {
                rebarPolylineOrigiginalLength = rebarParentElement.GetLength();
            }

            List<IRebarPoint3D> rebarParentElementPoints = null;

            List<double> rebarParentElementPointsMergedDistancesAlongPath = null;

            // Called even when rebarParentElement is null. Projection later returns an empty
            // result for a null parent.
            RebarGeometryGenerator.ConvertRebarParentElementPolyLineToPoints(rebarParentElement,
                                                                             stepAngleDeg, 
                                                                             out rebarParentElementPoints,
                                                                             out rebarParentElementPointsMergedDistancesAlongPath);

            List<IRebarPoint3D> rebarShapePointsMerged = null;

            List<IRebarPoint3D> rebarParentElementPointsMerged = null;

            List<double> rebarParentElementPointsMergedDistancesAlongPathRatio = null;

            RebarGeometryGenerator.MergeShapeAndParentElementPointsAndPaths(rebarShapePoints, 
                                                                            rebarParentElementPoints, 
                                                                            rebarParentElementPointsMergedDistancesAlongPath,
                                                                            out rebarShapePointsMerged,
                                                                            out rebarParentElementPointsMerged,
                                                                            out rebarParentElementPointsMergedDistancesAlongPathRatio);


            List<List<IRebarPoint3D>> rebarShapePointMergedLoop = null; 

            List<List<IRebarPoint3D>> rebarParentElementPointsMergedLoop = null;

            List<List<double>> rebarParentElementPointsMergedDistancesAlongPathRatioLoop = null;

            // Splits the merged points into fragments against existingPartsPattern. It returns
            // parallel per-fragment lists for the shape points, the parent points and the ratios.
            RebarGeometryGenerator.SplitMergePointsPathIntoDifferentFragments(rebarShapePointsMerged, 
                                                                              rebarParentElementPointsMerged, 
                                                                              rebarParentElementPointsMergedDistancesAlongPathRatio,
                                                                              existingPartsPattern, 
                                                                              rebarPolylineOrigiginalLength,
                                                                              out rebarShapePointMergedLoop,
                                                                              out rebarParentElementPointsMergedLoop,
                                                                              out rebarParentElementPointsMergedDistancesAlongPathRatioLoop);

            // No fragments, or no fragment ratios, returns with an empty geometry list and null
            // relative positions.
            if (rebarParentElementPointsMergedLoop == null || rebarParentElementPointsMergedLoop.Count <= 0)
            {
                return;
            }

            if (rebarParentElementPointsMergedDistancesAlongPathRatioLoop == null || rebarParentElementPointsMergedDistancesAlongPathRatioLoop.Count <= 0)
            {
                return;
            }

            // The fragment point lists and ratio lists are indexed together, so a count mismatch
            // throws.
            if (rebarParentElementPointsMergedLoop.Count != rebarParentElementPointsMergedDistancesAlongPathRatioLoop.Count)
            {
                throw new Exception();
            }

            // Created only once the fragments are known to be consistent.
            rebarSingleOutRelativePositions = new List<List<PolyLine3DRelativePositions>>();

            // Each fragment is projected on its own. Projection can itself return several loops,
            // which gives the nested j loop below.
            for (int i = 0; i < rebarParentElementPointsMergedLoop.Count; i++)
            {
                List<IRebarPoint3D> rebarShapePointMergedInLoop = null;
                List<IRebarPoint3D> rebarParentElementPointsMergedInLoop = rebarParentElementPointsMergedLoop[i];
                List<double> rebarParentElementPointsMergedDistancesAlongPathRatioInLoop = rebarParentElementPointsMergedDistancesAlongPathRatioLoop[i];

                // Shape fragments are optional. A null fragment list leaves the projection without
                // a shape offset.
                if (rebarShapePointMergedLoop != null)
                {
                    rebarShapePointMergedInLoop = rebarShapePointMergedLoop[i];
                }
                      

                // Project the rebarParentElement with the path new to the rebarParentElement

                List<List<RebarPoint3DProjected>> rebarParentElementPointsProjected = null;

                ProjectRebarShapeToRebarParentElement(rebarShapePointMergedInLoop,
                                                      rebarParentElementPointsMergedInLoop,
                                                      rebarParentElementPointsMergedDistancesAlongPathRatioInLoop,
                                                      rebarParentElement,
                                                      rebarSingle.GetTranslationInLCSys(),
                                                      out rebarParentElementPointsProjected);


                // Create Rebar Geometry using the projected point

                List<IRebarSingleGeometry> rebarSingleOutTmp = new List<IRebarSingleGeometry>();

                // Relative positions and geometries are added under the same condition, so the two
                // inner lists stay aligned index by index.
                List<PolyLine3DRelativePositions> rebarSingleOutRelativePositionsTmp = new List<PolyLine3DRelativePositions>();

                for (int j = 0; j < rebarParentElementPointsProjected.Count; j++)
                {
                    List<RebarPoint3DProjected> rebarParentElementPointsProjectedInLoop = rebarParentElementPointsProjected[j];

                    // Null projected loops are skipped and produce no geometry and no relative
                    // positions.
                    if (rebarParentElementPointsProjectedInLoop != null)
                    {
                        IPolyLine3D rebarPolyLineTmp = null;

                        PolyLine3DRelativePositions relativePositionsOut = null;

                        RebarGeometryGenerator.BuildRebarSingle3DPolyLine(rebarParentElementPointsProjectedInLoop,
                                                                            out rebarPolyLineTmp,
                                                                            out relativePositionsOut);

                        IPolyLine3D rebarPolyLine = rebarPolyLineTmp;



                        // A loop whose polyline could not be built adds nothing to either output
                        // list.
                        if (rebarPolyLineTmp != null)
                        {
                            rebarSingleOutRelativePositionsTmp.Add(relativePositionsOut);

                            // Add the hooks

                            IRebarHookBase hookBegin = null;
                            IRebarHookBase hookEnd = null;


                            if (addHooks)
                            {
                                // The beginning hook goes only on the first projected loop of the
                                // fragment, and the end hook only on the last. With a single loop,
                                // both land on it. Each fragment i gets its own beginning and end
                                // hooks.
                                if (j == 0)
                                {
                                    if (rebarSingle.GetSinglePolyLine().PolyLineBeginningHook != null)
                                    {
                                        hookBegin = rebarSingle.GetSinglePolyLine().PolyLineBeginningHook.Clone();

                                        // The hook clone is adjusted using the origin of the first
                                        // projected point's new LCS, which was set during
                                        // projection. The rebar's stored hook is not modified.
                                        RebarGeometryGenerator.ModifyHook(hookBegin, new Vector3D(rebarParentElementPointsProjectedInLoop[0].GetLcsNew().GetOrigin()));
                                    }
                                }

                                if (j == rebarParentElementPointsProjected.Count - 1)
                                {
                                    if (rebarSingle.GetSinglePolyLine().PolyLineEndHook != null)
                                    {
                                        hookEnd = rebarSingle.GetSinglePolyLine().PolyLineEndHook.Clone();

                                        // The end hook uses the origin of the new LCS of the last
                                        // projected point in this loop.
                                        RebarGeometryGenerator.ModifyHook(hookEnd, new Vector3D(rebarParentElementPointsProjectedInLoop[rebarParentElementPointsProjectedInLoop.Count - 1].GetLcsNew().GetOrigin()));
                                    }
                                }
                            }


                            // Called for every built polyline, even when addHooks is false. In
                            // that case both hooks are null and the addBend and radius settings
                            // are still passed through.
                            rebarPolyLine = RebarGeometryGeneratorAux.AddHooksWithBendToPolyLine(rebarPolyLine, 
                                                                                                    addHooks, 
                                                                                                    hookBegin, 
                                                                                                    hookEnd, 
                                                                                                    addBend, 
                                                                                                    radiusBendAll, 
                                                                                                    arcStepAngleBendDeg);


                            rebarSingleOutTmp.Add(RebarGeometryGeneratorAux.CreateGeometryFromPolyLine(null, rebarPolyLine));
                        }
                    }
                }

                // Added once per fragment, even when empty, so the outer lists always match the
                // fragment count.
                rebarSingleOut.Add(rebarSingleOutTmp);

                rebarSingleOutRelativePositions.Add(rebarSingleOutRelativePositionsTmp);
            }
        }
    }
}
