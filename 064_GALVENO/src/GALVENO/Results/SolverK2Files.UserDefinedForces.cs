/*
 * Replaces or adds to the solver's internal forces for one 1D member, using forces the user
 * defined in the structural model, and adds eccentric moments to stored force records.
 * UpdateForcesByUserDefinedForces first interpolates the solver values at a sorted, de-duplicated
 * set of positions. That set merges the existing section points with positions the user-force
 * provider reports for combinations, and pVal and dx are rebuilt for it. The method then walks the
 * load cases in coefficient order, asks the provider for values at those positions, rotates force
 * components in the Beam3D case, and writes them into pVal. pVal holds, point after point,
 * loadedVersion blocks of six components.
 */
using CI.Models.Design;
using CI.ResultsStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CI.Data;
using CI.Data.CrossSection.Shapes;
using GALVENO.Services;

namespace GALVENO.Results
{
    /// <summary>
    /// Class to read data from Solver K2 files
    /// </summary>
    public partial class SolverK2Files : IDisposable
    {
        /// <summary>
        /// Results come back only through the ref arguments and RSinfo. When combination positions
        /// exist, pVal and dx are replaced by new objects sized for the merged point set and
        /// RSinfo's point count is reset, so callers must reread them after the call. Returns with
        /// nothing changed for non-force results, a null element or a null model.
        /// </summary>
        public void UpdateForcesByUserDefinedForces
        (
                GALVENO.StructModel.IStructuralModel structuralModel,
                AnalysisModel.IAnalysisModel analysisModel,
                IResultsSettings resultsSettings,
                ref float[] pVal,
                ref IList<IIdentSection> dx,
                ResultsStoringInfo RSinfo
        )
        {
            if (resultsSettings.TypeRes != TypeResults.Forces)
                return;
            if (RSinfo.Elem == null)
                return;
            if (structuralModel == null)
                return;

            // Uses the cached load case coefficients when present and otherwise builds them from
            // the model. Their order fixes which six-value block of each point a load case writes
            // to.
            var loadCases = loadCaseCoefficients;
            var lcContainer = structuralModel.GetAllObjects().GetContainer<GALVENO.StructModel.Loading.ILoadCase>().All;
            if (loadCases == null)
                loadCases = BuildLoadCaseCoeffs(structuralModel);

            // The member length turns absolute positions into relative ones for the transform
            // lookup. The cast assumes Elem is a 1D member.
            var len = (RSinfo.Elem as GALVENO.StructModel.Structure.IMember1D).GetLength();
            // Keeps the incoming arrays. The interpolator reads the old values, and the old dx
            // drives both the merged point set and the zeroing branch after pVal and dx are
            // reassigned.
            var pVal_old = pVal;
            var dx_old = dx;

            if (resultsSettings.TypeRes == TypeResults.Forces && structuralModel != null)
            {

                var userForces = structuralModel.GetUserDefinedInternalForcesProvider();
                if (userForces != null)
                {
                    if (userForces.HasValues)
                    {
                        // Nothing is written unless the element has at least one sample point and
                        // the provider holds values for this element. Otherwise control falls
                        // through to the zeroing branch below.
                        if (RSinfo.numWzorcowych > 0)
                        {
                            if (userForces.HasElement(RSinfo.Elem))
                            {

                                // Loads the solver values at the current points so that GetValues
                                // can later return values at any new position along the member.
                                var iResultType = new ItemResults(RSinfo.numu, resultsSettings.TypeRes);
                                iResultType.ReadValues(RSinfo, pVal_old, dx, null, false);


                                int iLoadCase = 0;

                                // Maps positions (keys) to side flags 0, 1 or -1, marking where
                                // combination forces need sample points. A null result keeps the
                                // current points unchanged.
                                var combiForces = userForces.GetResultValuesForCombinations(RSinfo.Elem);
                                IList<double> posL = null;
                                if (combiForces != null)
                                {
                                    // Entries are sorted by physical length with a 5e-06
                                    // tolerance, so points closer together than that collapse into
                                    // one entry.
                                    var s_combiForces_unique = new SortedList<DoubleComparer<DxBeam>, int>();
                                    dx = new List<IIdentSection>();
                                    // Copies each old point into a new DxBeam and keeps all four
                                    // cumulative lengths. The casts assume every old item is a
                                    // DxBeam.
                                    for (int i = 0; i < dx_old.Count; ++i)
                                    {
                                        DxBeam dxBeam1 = new DxBeam();
                                        dxBeam1.SetCumulativePhysicalLength(dx_old[i].GetCumulativePhysicalLength());
                                        dxBeam1.SetCumulativeNonLinearLength((dx_old[i] as DxBeam).GetCumulativeNonLinearLength());
                                        dxBeam1.SetCumulativeDimensionalLength((dx_old[i] as DxBeam).GetCumulativeDimensionalLength());
                                        dxBeam1.SetCumulativeRelativeLength((dx_old[i] as DxBeam).GetCumulativeRelativeLength());
                                        var dxBeamComp = new DoubleComparer<DxBeam>(dx_old[i].GetCumulativePhysicalLength(), dxBeam1, 5e-06);
                                        if (s_combiForces_unique.ContainsKey(dxBeamComp) == false)
                                            s_combiForces_unique.Add(dxBeamComp, 0);
                                    }
                                    foreach (var item in combiForces)
                                    {
                                        // An ArgumentException raised by any insertion abandons
                                        // the rest of that entry, and the loop moves on to the
                                        // next position.
                                        try
                                        {
                                            var key = item.Key;
                                            var version = item.Value;
                                            // Version 0 asks only for a point at key. The key is
                                            // passed to InsertBeamAtPosition only when no existing
                                            // point lies within 0.0001 of it.
                                            if (version == 0)
                                            {
                                                bool typDoPowt = false;
                                                for (int iBeam = 0; iBeam < s_combiForces_unique.Keys.Count; ++iBeam)
                                                {
                                                    if (MathF.Almost(key, s_combiForces_unique.Keys[iBeam].num, 0.0001))
                                                    {
                                                        typDoPowt = true;
                                                        break;
                                                    }
                                                }
                                                if (!typDoPowt)
                                                    InsertBeamAtPosition(s_combiForces_unique, 0d, key, version);
                                            }
                                            // Version 1 asks for a point at key and one just left
                                            // of it at key - 0.00001. Example: with points 0, 1.5
                                            // and 3 and key 1.5, the key matches index 1 and the
                                            // next point (3) differs, so insertLeft stays false
                                            // and 1.49999 is added. A match at the first or last
                                            // point adds nothing, and no match adds both key and
                                            // key - 0.00001.
                                            if (version == 1)
                                            {
                                                bool typDoPowt = false;
                                                bool insertLeft = false;
                                                for (int iBeam = 0; iBeam < s_combiForces_unique.Keys.Count; ++iBeam)
                                                {
                                                    if (MathF.Almost(key, s_combiForces_unique.Keys[iBeam].num, 0.0001))
                                                    {
                                                        typDoPowt = true;
                                                        if (iBeam + 1 < s_combiForces_unique.Keys.Count)
                                                        {
                                                            if (iBeam != 0)
                                                            {
                                                                if (MathF.Almost(key, s_combiForces_unique.Keys[iBeam + 1].num, 0.0001))
                                                                    insertLeft = true;
                                                            }
                                                            else
                                                                insertLeft = true;
                                                        }
                                                        else
                                                            insertLeft = true;
                                                        break;
                                                    }
                                                }
                                                if (!typDoPowt)
                                                    InsertBeamAtPosition(s_combiForces_unique, 0d, key, version);
                                                if (!insertLeft)
                                                    InsertBeamAtPosition(s_combiForces_unique, 0d, key - 0.00001, version);
                                            }
                                            // Version -1 is the mirror case on the right side. It
                                            // adds key + 0.00001 unless the match is at the last
                                            // point or the next point already lies within 0.0001
                                            // of key; with no match it adds both positions.
                                            if (version == -1)
                                            {
                                                bool typDoPowt = false;
                                                bool insertRight = false;
                                                for (int iBeam = 0; iBeam < s_combiForces_unique.Keys.Count; ++iBeam)
                                                {
                                                    if (MathF.Almost(key, s_combiForces_unique.Keys[iBeam].num, 0.0001))
                                                    {
                                                        typDoPowt = true;
                                                        if (iBeam + 1 < s_combiForces_unique.Keys.Count)
                                                        {
                                                            if (iBeam + 1 != s_combiForces_unique.Keys.Count)
                                                            {
                                                                if (MathF.Almost(key, s_combiForces_unique.Keys[iBeam + 1].num, 0.0001))
                                                                    insertRight = true;
                                                            }
                                                            else
                                                                insertRight = true;
                                                        }
                                                        else
                                                            insertRight = true;
                                                        break;
                                                    }
                                                }
                                                if (!typDoPowt)
                                                    InsertBeamAtPosition(s_combiForces_unique, 0d, key, version);
                                                if (!insertRight)
                                                    InsertBeamAtPosition(s_combiForces_unique, 0d, key + 0.00001, version);
                                            }
                                        }
                                        catch (ArgumentException)
                                        {
                                        }
                                    }

                                    // Allocates six values per element slot for each merged point.
                                    // For example, 5 merged points with numElem 2 give 60 floats.
                                    // RSinfo's point count is set to the new count so the later
                                    // loops cover every merged point.
                                    int len1 = s_combiForces_unique.Count * RSinfo.numElem * 6;
                                    pVal = new float[len1];
                                    RSinfo.SetNumWzorcowe(s_combiForces_unique.Count);
                                    int count1 = 0;
                                    float[] va = null;
                                    // Because the list is sorted, pVal blocks and dx entries run
                                    // from the start of the member to its end. Each block is
                                    // interpolated from the old values at that entry's physical
                                    // length.
                                    foreach (var s in s_combiForces_unique)
                                    {
                                        iResultType.GetValues(s.Key.num, ref va);
                                        int Pval_offset = count1 * RSinfo.numElem * 6;
                                        Array.Copy(va, 0, pVal, Pval_offset, 6 * RSinfo.numElem);
                                        ++count1;
                                        dx.Add(s.Key.dx);
                                    }
                                    // posL lists the positions in the same order as the pVal
                                    // blocks. Index k in posL, in pVal and in the provider's
                                    // output therefore all refer to the same point.
                                    posL = s_combiForces_unique.Select((KeyValuePair<DoubleComparer<DxBeam>, int> d) => { return d.Key.num; }).ToList();
                                }
                                else
                                {
                                    // Without combination positions the current dx points are
                                    // used, and pVal keeps its incoming layout.
                                    posL = dx.Select((IIdentSection d) => { return d.GetCumulativePhysicalLength(); }).ToList();
                                }

                                // Caches the two transforms for each point index, since they
                                // depend only on position and are reused for every load case.
                                Dictionary<int, Tuple<CI.Geometry3D.IMatrix44, CI.Geometry3D.IMatrix44>> buffor_dict = new Dictionary<int, Tuple<CI.Geometry3D.IMatrix44, CI.Geometry3D.IMatrix44>>();

                                foreach (var loadCase in loadCases)
                                {
                                    bool[] calculated;
                                    GALVENO.StructModel.Loading.ILoadCase out_loadCase;
                                    // Load cases not found in the model are skipped. iLoadCase
                                    // still advances below, so later cases keep their own slot.
                                    lcContainer.TryGetValue(loadCase.LoadCase, out out_loadCase);
                                    if (out_loadCase != null)
                                    {
                                        // Returns six values for each position in posL order, plus
                                        // calculated flags indexed the same way.
                                        double[] ForcesUserDefined_sum = userForces.GetValues(RSinfo.Elem, out_loadCase, posL, out calculated);

                                        // For the Beam3D solver, the first three components of
                                        // each point form a vector that is passed through both
                                        // transforms at that position and written back. X is
                                        // negated before and after the transform to keep its sign.
                                        // Components 3 to 5 are not changed.
                                        if (resultsSettings.GetInternalForcesSolverTypeDimensional() == InternalForcesSolverDimensional.Beam3D)
                                        {
                                            for (int rs_loadCases = 0; rs_loadCases < RSinfo.numWzorcowych; ++rs_loadCases)
                                            {
                                                Tuple<CI.Geometry3D.IMatrix44, CI.Geometry3D.IMatrix44> buf = null;
                                                CI.Geometry3D.IMatrix44 OPTrans_new;
                                                CI.Geometry3D.IMatrix44 OPRot_new;
                                                if (!buffor_dict.TryGetValue(rs_loadCases, out buf))
                                                {
                                                    // The relative position is posL divided by the
                                                    // member length; for example, 1.5 on a member of
                                                    // length 3 gives 0.5.
                                                    GetMember1DTransforms(analysisModel, RSinfo.Elem as GALVENO.StructModel.Structure.IMember1D, posL[rs_loadCases] / len, out OPTrans_new, out OPRot_new);
                                                    buf = new Tuple<CI.Geometry3D.IMatrix44, CI.Geometry3D.IMatrix44>(OPTrans_new, OPRot_new);
                                                    buffor_dict.Add(rs_loadCases, buf);
                                                }
                                                else
                                                {
                                                    OPTrans_new = buf.Item1;
                                                    OPRot_new = buf.Item2;
                                                }
                                                var pf_all = new CI.Geometry3D.Point3D(-ForcesUserDefined_sum[6 * rs_loadCases + 0], ForcesUserDefined_sum[6 * rs_loadCases + 1], ForcesUserDefined_sum[6 * rs_loadCases + 2]);
                                                var forceForDisplay = TransformPointTwice(pf_all, OPTrans_new, OPRot_new);
                                                ForcesUserDefined_sum[6 * rs_loadCases + 0] = -forceForDisplay.DistX;
                                                ForcesUserDefined_sum[6 * rs_loadCases + 1] = forceForDisplay.DistY;
                                                ForcesUserDefined_sum[6 * rs_loadCases + 2] = forceForDisplay.DistZ;
                                            }
                                        }

                                        // Writes each point's six values into pVal at
                                        // point*(loadedVersion*6) + iLoadCase*6 + component. For
                                        // example, loadedVersion 3, point 2, load case 1 and
                                        // component 4 give index 36 + 6 + 4 = 46.
                                        for (int iLoadCase_points = 0; iLoadCase_points < RSinfo.numWzorcowych; ++iLoadCase_points)
                                        {
                                            for (int iElemNo = 0; iElemNo < 6; ++iElemNo)
                                            {
                                                // A provider value replaces the solver value when it
                                                // is flagged as calculated or when the mode is not
                                                // combination editing. In combination mode,
                                                // unflagged values are added to the solver value
                                                // instead. In both cases, values within 1e-5 of zero
                                                // leave pVal untouched.
                                                if (calculated[iLoadCase_points * 6 + iElemNo] || resultsSettings.GetModeEdit() != ModeEdit.Combinations)
                                                {
                                                    if (MathF.Almost(ForcesUserDefined_sum[iLoadCase_points * 6 + iElemNo], 0.0, 1.0E-5) == false)
                                                        pVal[iLoadCase_points * (loadedVersion * 6) + iLoadCase * 6 + iElemNo] = (float)ForcesUserDefined_sum[iLoadCase_points * 6 + iElemNo];
                                                }
                                                else
                                                {
                                                    if (MathF.Almost(ForcesUserDefined_sum[iLoadCase_points * 6 + iElemNo], 0.0, 1.0E-5) == false)
                                                        pVal[iLoadCase_points * (loadedVersion * 6) + iLoadCase * 6 + iElemNo] += (float)ForcesUserDefined_sum[iLoadCase_points * 6 + iElemNo];
                                                }
                                            }
                                        }
                                    }
                                    // Advances for every coefficient entry, whether or not it was
                                    // found, so the blocks stay aligned with the loadCases order.
                                    ++iLoadCase;
                                }
                                return;
                            }
                        }
                    }
                }

                // Reached when no user-defined values apply to this element. Outside combination
                // mode, the first dx_old.Count*numElem*6 force entries are set to zero; in
                // combination mode the solver values are kept.
                if (RSinfo.numWzorcowych > 0 && (resultsSettings.GetModeEdit() != ModeEdit.Combinations))
                {
                    int v = dx_old.Count * RSinfo.numElem * 6;
                    for (int i = 0; i < v; ++i)
                        pVal[i] = 0;
                }
                return;
            }
        }
        /// <summary>
        /// Adds moment terms built from components 0 to 2 into components 3 to 5 of one point, for
        /// every loaded version block, changing the array in place. With sina 0.6, cosa 0.8 and
        /// component 0 equal to 10, component 4 grows by 8 and component 5 by 6. Component 3 grows
        /// by component 2 times 0.6 minus component 1 times 0.8.
        /// </summary>
        private void AddEccentricMoments
        (
            float[] pxz,
            int iPoints,
            float sina,
            float cosa
        )
        {
            for (int i = 0; i < loadedVersion; ++i)
            {
                pxz[iPoints * (loadedVersion * 6) + (i * 6 + 3)] = pxz[iPoints * (loadedVersion * 6) + (i * 6 + 3)] + pxz[iPoints * (loadedVersion * 6) + (i * 6 + 2)] * sina - pxz[iPoints * (loadedVersion * 6) + (i * 6 + 1)] * cosa;
                pxz[iPoints * (loadedVersion * 6) + (i * 6 + 4)] = pxz[iPoints * (loadedVersion * 6) + (i * 6 + 4)] + pxz[iPoints * (loadedVersion * 6) + (i * 6 + 0)] * cosa;
                pxz[iPoints * (loadedVersion * 6) + (i * 6 + 5)] = pxz[iPoints * (loadedVersion * 6) + (i * 6 + 5)] + pxz[iPoints * (loadedVersion * 6) + (i * 6 + 0)] * sina;
            }
        }
    }
}
