/*
 * Turns the line-load impulses of a load case into node loads for the solver. Each
 * LineLoadImpulse2D is split into segments per member part. Each segment's end values are scaled
 * and, if needed, turned from the global frame into the segment's own frame. They are then fed one
 * component at a time into that part's AnalysisFreeLoad, whose node forces become forces or
 * moments in the SolverLoadCase. The FreeLoad of the current part is kept across passes, and its
 * stored functions are cleared when the part changes, when the same part comes up again, after
 * each component and once at the end. It relies on the shared fields nonConformities, model2D and
 * analysisSetup.
 */
using AnalysisModel;
using AnalysisModel.ResultsData;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using IdeaMesher;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    #region DispatchDRD

    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Create external load in SolverLoadCase.
        /// </summary>
        /// <param name="solverLC">solver load case that should be prepared with external loads.</param>
        /// <param name="loads">loads that will be converted to solver loads</param>        
        private void ApplyLineLoadImpulses(SolverLoadCase solverLC, IEnumerable<LoadImpulse2D> loads)
        {
            // Both start empty, so the first part always looks up its FreeLoad; they then carry
            // over between loads and parts.
            MemberPart2D currentPart = null;
            AnalysisFreeLoad currentLoadGroup = null;

            // Only line impulses are handled; other LoadImpulse2D kinds in the sequence are
            // ignored here.
            foreach (LineLoadImpulse2D loadLine in loads.OfType<LineLoadImpulse2D>())
            {
                // Problems found in the load are recorded in the shared nonConformities list
                // before splitting, even when the load yields no segments.
                loadLine.CheckNonConformities(nonConformities);
                IDictionary<MemberPart2D, IList<LineImpulseSegment>> lineImpulses = loadLine.GetBeamPartSegments(model2D);
                bool dirGlobal = loadLine.LoadDirection == LoadDirection.Global;

                // A null map means the load could not be placed on any member part, so the load is
                // dropped.
                if (lineImpulses == null)
                    continue;

                foreach (var partSegment in lineImpulses)
                {
                    var part = partSegment.Key;
                    // A part change first clears all functions of the previous FreeLoad, so its
                    // leftovers never mix into the next part.
                    if (currentPart != part)
                    {
                        currentLoadGroup?.ClearFnc();
                        currentLoadGroup = GetMemberFreeLoad(part);
                        // Without a FreeLoad the part is skipped, and currentPart is reset so the
                        // next part looks up its own FreeLoad.
                        if (currentLoadGroup == null)
                        {
                            currentPart = null;
                            continue;
                        }

                        currentPart = part;          // cache so impulses from sibling LineLoadImpulse2Ds on the same member accumulate into the same FreeLoad.
                    }
                    else if (currentLoadGroup != null)
                    {
                        // The same part reached again, such as from a later load on the same
                        // member, has its three component functions cleared before new segments
                        // are added.
                        for (int i = 0; i < 3; i++)
                            currentLoadGroup.ClearFncAtLocation(i);
                    }

                    foreach (var segment in partSegment.Value)
                    {
                        // Each end point goes through a 2D form and back to 3D before use as a
                        // segment end.
                        IPoint3D start = PointConverter.ToPoint3D(PointConverter.ToPoint2D(segment.From));
                        IPoint3D end = PointConverter.ToPoint3D(PointConverter.ToPoint2D(segment.To));
                        // Both end values are scaled by the same setup factor; the values may
                        // differ, which gives a varying line load along the segment.
                        LoadImpulse impulseFrom = segment.Impulse * analysisSetup.SegmentsFactors;
                        LoadImpulse impulseTo = segment.ImpulseTo * analysisSetup.SegmentsFactors;
                        
                        if (dirGlobal)
                        {
                            // For global loads the matrix built from the segment's ends is applied
                            // to both end vectors, and the results replace the impulses, so the X,
                            // Y and Z read below are in that frame.
                            Matrix44 globalTrans = Matrix44.CreateGlobalTranslationsMatrix(start, end);
                            Vector3D localX = globalTrans.MultiplyVector(new Vector3D(impulseFrom.X, impulseFrom.Y, impulseFrom.Z));
                            Vector3D localXTo = globalTrans.MultiplyVector(new Vector3D(impulseTo.X, impulseTo.Y, impulseTo.Z));
                            impulseFrom = new LoadImpulse(localX.X, localX.Y, localX.Z);
                            impulseTo = new LoadImpulse(localXTo.X, localXTo.Y, localXTo.Z);
                        }

                        // Components are handled one at a time, with i as the location index
                        // passed to the FreeLoad.
                        for (int i = 0; i < 3; i++)
                        {
                            double value1 = 0;
                            double value2 = 0;

                            switch (i)
                            {
                                case 0:
                                    value1 = impulseFrom.X; value2 = impulseTo.X; break;
                                case 1:
                                    value1 = impulseFrom.Y; value2 = impulseTo.Y; break;
                                case 2:
                                    value1 = impulseFrom.Z; value2 = impulseTo.Z; break;
                                default:
                                    break;
                            }

                            // A component that is near zero at both ends adds nothing; for
                            // example, ends (0, -2, 0) and (0, -4, 0) give a single line, on index
                            // 1, from -2 to -4.
                            if (Math.Abs(value1) < 1e-9 && Math.Abs(value2) < 1e-9)
                                continue; 

                            Int32 indLine = currentLoadGroup.AddFreeLineToGroupDRD(start, end, value1, value2, i); 
                            // obtain line locarion
                            IList<ForceInNode> loadLocation = currentLoadGroup.CreateProfileLocation(i, 1e-5);

                            // Force loads add each non-zero node force to the results, tagged with
                            // the load case ID; load types other than Force or Moment add nothing.
                            if (loadLine.LoadType == LoadType.Force)
                            {
                                foreach (ForceInNode v in loadLocation)
                                {
                                    if (ResultsDataEx.IsNotZero(v, 1e-5))
                                    {
                                        v.SetID = solverLC.ID;
                                        solverLC.ResultData.Add(v);
                                    }
                                }
                            }

                            if (loadLine.LoadType == LoadType.Moment)
                            {
                                foreach (ForceInNode v in loadLocation)
                                {
                                    if (ResultsDataEx.IsNotZero(v, 1e-5))
                                    {
                                        // For moment loads the computed node values are read as
                                        // moment components and copied into a new MomentInNode on
                                        // the same node.
                                        MomentInNode vMoment = new MomentInNode();
                                        vMoment.MomentX = v.ForceX;
                                        vMoment.SetID = solverLC.ID;
                                        vMoment.MomentY = v.ForceY;
                                        vMoment.MomentZ = v.ForceZ;
                                        vMoment.Node = v.Node;
                                        solverLC.MemberLoads.Add(vMoment);
                                    }
                                }
                            }

                            // clean fnc's for direction
                            currentLoadGroup.ClearFncAtLocation(i);
                        }
                    }
                }
            }

            currentLoadGroup?.ClearFnc();        // close the last accumulated FreeLoad (state; not tied to a LineLoad).
        }
    }
    #endregion
}
