/*
 * Reads one stored result row set for a single selected item and turns it into flat float values
 * plus matching section positions, so that several members or supports can be chained into one
 * diagram across calls. `ReadResults` fills a raw buffer. Each row is then split into a position
 * and `loadedVersion` blocks of six values, and the positions become `IIdentSection` entries in
 * `dx`. Support and reaction types get their position from the item itself, and blocks whose
 * constraint is not active are zeroed. They are then moved from local coordinates, while moment
 * rows may be re-expressed in local axes and filled with min/max values. `dx` and `elemLenghts`
 * carry state between calls, but `pVal` is replaced on every call.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Results
{
    public partial class SolverK2Files : IDisposable
    {
        /// <summary>
        /// Appends this item's section positions to `dx` and its cumulative length to
        /// `elemLenghts`, and returns a new `pVal` of `currentLoadCase` rows by `loadedVersion * 6`
        /// values. `elemLenghts` must be non-null, and it must be non-empty whenever `dx` already
        /// has entries.
        /// </summary>
        public void ReadAllResults(GALVENO.StructModel.IStructuralModel structuralModel, IAnalysisModel analysisModel,
            IResultsSettings resultsSettings, ResObjectSelectItem rs, 
            ref float[] pVal, ref IList<IIdentSection> dx, ref IList<double> elemLenghts)
        {
            // Output size, one row per `currentLoadCase`. For example, 3 rows and 2 versions give
            // 3 * 2 * 6 = 36 floats.
            var pCount = currentLoadCase * loadedVersion * 6;
            // The raw buffer holds one extra slot per row. With 3 rows and 2 versions it is 3 + 36
            // = 39 floats, a row stride of 13.
            var vysledku = currentLoadCase + currentLoadCase * loadedVersion * 6;
            var listPocetBodu = 0;
            // Stride used to find each row's position value. Support and reaction types never use
            // it, because their position is set to zero below.
            if (resultsSettings.ResType == TypeResults.podmienky_pretvoreni || resultsSettings.ResType == TypeResults.podmienky_pretvoreni_uvolneni_podporove_body || 
                resultsSettings.ResType == TypeResults.podporove_body_deformace_posunuti_boucene_uhly || resultsSettings.ResType == TypeResults.Reakce)
                listPocetBodu = loadedVersion * 6;
            else
                listPocetBodu = loadedVersion * 6 + 1;

            // Number of values copied per row: six per loaded version.
            var pocetBodu = loadedVersion * 6;
            pVal = new float[pCount];
            var values = new float[vysledku];
            // Fills `values` with `vysledku` raw floats for the requested result type and item id.
            ReadResults(resultsSettings.ResType, rs.Id, vysledku, ref values);

            // Absolute position along this item for each row, measured from the item's start.
            var memberResults = new double[currentLoadCase];
            IContainer<IConstructionStage> constructionStages = null;
            IContainer<IPoint3D> points = null;
            IContainer<IPointSupportNode> supportPoints = null;
            IList<GALVENO.StructModel.Loading.ILoadCase> allLoadCases = null;
            // The model containers are only fetched for support and reaction types. All later uses
            // of them sit inside branches limited to those types, so they stay null otherwise.
            if (resultsSettings.ResType == TypeResults.podmienky_pretvoreni || resultsSettings.ResType == TypeResults.podmienky_pretvoreni_uvolneni_podporove_body || 
                resultsSettings.ResType == TypeResults.podporove_body_deformace_posunuti_boucene_uhly || resultsSettings.ResType == TypeResults.Reakce)
            {
                constructionStages = structuralModel.Model.GetContainer<IConstructionStage>();
                allLoadCases = structuralModel.Model.GetContainer<GALVENO.StructModel.Loading.ILoadCase>().Items.Values.ToList();
                points = structuralModel.Model.GetContainer<IPoint3D>();
                supportPoints = structuralModel.Model.GetContainer<IPointSupportNode>();
            }
            double currentlocalX = 0.0;
            double currentlocalxModif = 0.0;
            bool firstInRow = true;
            // When earlier items were already read, the new item starts at the cumulative length
            // reached so far. The boundary is split so the two coincident points stay ordered:
            // with a length of 3.0, the previous last entry moves to 2.99999 and this item's first
            // entry lands at 3.00001.
            if (dx == null)
            {
                dx = new List<IIdentSection>();
            }
            else if (dx.Count > 0)
            {
                // The last entry of `elemLenghts` is read before this item's own length is
                // appended below.
                currentlocalX = elemLenghts[elemLenghts.Count - 1];
                currentlocalxModif = currentlocalX;
                dx[dx.Count - 1].SetLocalX(currentlocalX - 1e-5);
                currentlocalX = currentlocalX + 1e-5;
            }

            // The member's geometric length is used later to turn a row position back into a
            // relative position for the local-axes transform.
            double prutOffsetX = 0.0;
            if (resultsSettings.ResType == TypeResults.Moment)
                prutOffsetX = GeomOperation.GetLength((rs.Element as IMember1D).Segment);
            // Stores cumulative lengths. For example, [2.0] plus a `SoucetDelek` of 1.5 gives
            // [2.0, 3.5], and that last entry is the start offset for the next call.
            if (elemLenghts.Any())
                elemLenghts.Add(elemLenghts[elemLenghts.Count - 1] + rs.SoucetDelek);
            else
                elemLenghts.Add(rs.SoucetDelek);
            // One pass per result row. Each pass adds one section to `dx` and fills, then
            // post-processes, `pVal` row `delkaIndex`.
            for (int delkaIndex = 0; delkaIndex < currentLoadCase; delkaIndex++)
            {
                IIdentSection aktX = DataModelImpl.Factory.CreateIdentificationByX();
                if (resultsSettings.ResType == TypeResults.podmienky_pretvoreni || resultsSettings.ResType == TypeResults.podmienky_pretvoreni_uvolneni_podporove_body || 
                    resultsSettings.ResType == TypeResults.podporove_body_deformace_posunuti_boucene_uhly || resultsSettings.ResType == TypeResults.Reakce)
                {
                    // Line support segments are identified by a point, taken from the item's
                    // element coordinates, rather than by an x position.
                    if (rs.ElemId is ILineSupportSegment)
                    {
                        aktX = DataModelImpl.Factory.CreateIdentificationByPoint();
                        aktX.SetCalibrationPoint((rs.Element as IPoint3D).X, (rs.Element as IPoint3D).Y, (rs.Element as IPoint3D).Z);
                    }
                    aktX.SetSection(rs.Section);
                    aktX.SetSectionId(rs.Id);
                    // Support and reaction rows have no position along the item, so every row sits
                    // at the current offset.
                    aktX.SetX(0);
                    memberResults[delkaIndex] = 0;
                }
                else
                {
                    // The raw value is scaled by the item length. For example, with one version
                    // (stride 7), row 2 reads `values[14]`, and a raw 0.25 with `SoucetDelek` 4
                    // gives 1.0.
                    memberResults[delkaIndex] = values[listPocetBodu * delkaIndex] * rs.SoucetDelek;
                }
                // The absolute diagram position is the row position plus the running offset.
                aktX.SetLocalX(memberResults[delkaIndex] + currentlocalX);
                if (resultsSettings.ResType == TypeResults.Moment)
                {
                    aktX.SetSection(rs.Section);
                    aktX.SetSectionId(rs.Id);
                    // Dividing the scaled position by the same length recovers the raw relative
                    // value, for example 1.0 / 4 = 0.25.
                    aktX.SetX((float)(memberResults[delkaIndex] / rs.SoucetDelek));
                }
                // Only the first row uses the offset shifted by 1e-5. Every later row goes back to
                // the unshifted start so that positions match the cumulative lengths.
                if (firstInRow)
                {
                    currentlocalX = currentlocalxModif;
                    firstInRow = false;
                }
                dx.Add(aktX);

                // Copies one row into `pVal` row `delkaIndex`. The raw rows are `pocetBodu + 1`
                // long, so with one version row 2 begins at `values[14]`.
                for (int pointId = 0; pointId < pocetBodu; pointId++)
                {
                    if (resultsSettings.ResType == TypeResults.podmienky_pretvoreni || resultsSettings.ResType == TypeResults.podmienky_pretvoreni_uvolneni_podporove_body || 
                        resultsSettings.ResType == TypeResults.podporove_body_deformace_posunuti_boucene_uhly || resultsSettings.ResType == TypeResults.Reakce)
                    {
                        // For support and reaction types, the copy takes `pocetBodu` values
                        // starting at the row's first slot, `values[14..19]` in the example.
                        pVal[delkaIndex * pocetBodu + pointId] = Convert.ToSingle(values[delkaIndex + pocetBodu * delkaIndex + pointId]);
                    }
                    else
                    {
                        // For the other types, the copy skips the position slot, so row 2 takes
                        // `values[15..20]` into `pVal[12..17]`.
                        pVal[delkaIndex * pocetBodu + pointId] = Convert.ToSingle(values[1 + delkaIndex + pocetBodu * delkaIndex + pointId]);
                    }

                }
                // For line support segments, each load case's six-value block is either kept and
                // transformed or zeroed, depending on whether the segment's constraint is active
                // in that load case.
                if (resultsSettings.ResType == TypeResults.podporove_body_deformace_posunuti_boucene_uhly || resultsSettings.ResType == TypeResults.podmienky_pretvoreni ||
                    resultsSettings.ResType == TypeResults.podmienky_pretvoreni_uvolneni_podporove_body)
                {
                    if (rs.ElemId is ILineSupportSegment)
                    {
                        // The field list of load case coefficients takes precedence, and the model
                        // defaults are used only when it is null.
                        var constructionLocalLoads = this.LoadCaseCoeffs;
                        int loadCaseCounter = 0;
                        if (constructionLocalLoads == null)
                        {
                            constructionLocalLoads = GetDefaultLoadCaseCoeffs(structuralModel);
                        }
                        foreach (var loadCaseCoeff in constructionLocalLoads)
                        {
                            // Only load cases that belong to some construction stage are checked.
                            // The blocks of other load cases are left as read.
                            var constructionStage = constructionStages.Items.FirstOrDefault(kv => kv.Value.LoadCases.FirstOrDefault(lc => lc.Id == loadCaseCoeff.Id) != null).Value;
                            if (constructionStage != null)
                            {
                                analysisModel.SinglePointConstraints.TryGetValue(loadCaseCoeff.Id, out var constraints);
                                analysisModel.ConstraintCases.TryGetValue(loadCaseCoeff.Id, out var prutConstraintCases);

                                IList<ISinglePointConstraint> prutConstraints = null;
                                if (prutConstraintCases != null)
                                {
                                    // Looks up the constraints recorded for this supporting
                                    // element in the current load case.
                                    prutConstraintCases.TryGetValue(rs.ElemId.Id, out prutConstraints);
                                }
                                if (prutConstraints != null &&
                                    constraints != null)
                                {
                                    var OK = false;
                                    // A block counts as active only if a constraint of the element
                                    // also appears in the load case's constraint list and belongs
                                    // to this item id.
                                    var matchingConstraints = prutConstraints.Where(c => constraints.Contains(c));
                                    if (matchingConstraints != null)
                                        OK = matchingConstraints.FirstOrDefault(c => c.ElementId == rs.Id) != null;
                                    if (!OK)
                                    {
                                        // Zeroes the six values of block `loadCaseCounter`. For
                                        // example, with 3 versions, row 2 and counter 1, that is
                                        // indices 36 + 6 = 42 to 47.
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 1] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 2] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 3] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 4] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 5] = 0;
                                        // The counter advances on every path, so block positions
                                        // follow the order of the coefficient list.
                                        loadCaseCounter++;
                                        continue;
                                    }
                                    // Active blocks are transformed in place inside `pVal`.
                                    TransformPointsFromLocalOnModelAnalysisSlab(analysisModel, rs, pVal, delkaIndex, loadCaseCounter);
                                }
                            }
                            loadCaseCounter++;
                        }
                    }
                }
                // Same active-or-zero rule for point supports, but the support constraint cases
                // give a single constraint per element, and it must be the same instance as one in
                // the load case's list.
                if (resultsSettings.ResType == TypeResults.podmienky_pretvoreni || resultsSettings.ResType == TypeResults.podmienky_pretvoreni_uvolneni_podporove_body)
                {
                    if (rs.ElemId is IPointSupportNode)
                    {
                        var constructionLocalLoads = this.LoadCaseCoeffs;
                        if (constructionLocalLoads == null)
                        {
                            constructionLocalLoads = GetDefaultLoadCaseCoeffs(structuralModel);
                        }
                        int loadCaseCounter = 0;
                        foreach (var loadCaseCoeff in constructionLocalLoads)
                        {
                            var constructionStage = constructionStages.Items.FirstOrDefault(kv => kv.Value.LoadCases.FirstOrDefault(lc => lc.Id == loadCaseCoeff.Id) != null).Value;
                            if (constructionStage != null)
                            {
                                analysisModel.SinglePointConstraints.TryGetValue(loadCaseCoeff.Id, out var supconstraints);
                                analysisModel.SupportConstraintCases.TryGetValue(loadCaseCoeff.Id, out var podpointConstraintCases);

                                ISinglePointConstraint podpointConstraint = null;
                                if (podpointConstraintCases != null)
                                {
                                    // With no entry for this element, `podpointConstraint` stays
                                    // null and the block is kept unchanged.
                                    podpointConstraintCases.TryGetValue(rs.ElemId.Id, out podpointConstraint);
                                }
                                if (supconstraints != null &&
                                    podpointConstraint != null)
                                {
                                    bool okdd = false;
                                    var matchingConstraints = supconstraints.Where(c => c == podpointConstraint);
                                    if (matchingConstraints != null)
                                        okdd = matchingConstraints.FirstOrDefault(c => c.ElementId == rs.Id) != null;
                                    if (!okdd)
                                    {
                                        // Zeroes the six values of this load case's block in row
                                        // `delkaIndex`, using the same indexing as the
                                        // line-support branch.
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 1] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 2] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 3] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 4] = 0;
                                        pVal[delkaIndex * (loadedVersion * 6) + loadCaseCounter * 6 + 5] = 0;
                                        loadCaseCounter++;
                                        continue;
                                    }
                                    TransformPointsFromLocalOnModelAnalysisSlab(analysisModel, rs, pVal, delkaIndex, loadCaseCounter);
                                }
                            }
                            loadCaseCounter++;
                        }
                    }
                }
                if (resultsSettings.ResType == TypeResults.podmienky_pretvoreni || resultsSettings.ResType == TypeResults.podmienky_pretvoreni_uvolneni_podporove_body ||
                    resultsSettings.ResType == TypeResults.podporove_body_deformace_posunuti_boucene_uhly || resultsSettings.ResType == TypeResults.Reakce)
                {
                    // This runs for each row and is given a copy of that row only (pocetBodu
                    // values), which is then written back.
                    {
                        //transform lokalni souradnice na (globalni pokud je zeď soubezná s globalni XY), pokud je kolmá je lokalni
                        var rowVal = new float[pocetBodu];
                        // `Array.Copy` moves exactly one row of `pocetBodu` floats, so
                        // neighbouring rows are not touched.
                        Array.Copy(pVal, delkaIndex * pocetBodu, rowVal, 0, pocetBodu);
                        TransformPointsFromLocalOnModel(analysisModel, rs.Id, pocetBodu, rowVal);
                        Array.Copy(rowVal, 0, pVal, delkaIndex * pocetBodu, pocetBodu);
                    }
                }
                if (resultsSettings.ResType == TypeResults.podmienky_pretvoreni_uvolneni_podporove_body || resultsSettings.ResType == TypeResults.Reakce)
                {
                    // Each version's block is handled as two 3D triples, values 0-2 and 3-5, both
                    // transformed through the same matrix.
                    for (int i = 0; i < loadedVersion; i++)
                    {
                        //transform lokalni souradnice na (globalni pokud je zeď soubezná s globalni XY), pokud je kolmá je lokalni
                        IMatrix44 mat;
                        // The matrix depends on the version index, the supporting element and the
                        // current section.
                        GetMatrixByPrutIdTwoMatrixs(analysisModel, points, supportPoints, allLoadCases, i, rs.ElemId, aktX, out mat);
                        // With no matrix, the block keeps the values from the previous steps.
                        if (mat != null)
                        {
                            // The block start is `delkaIndex * loadedVersion * 6 + i * 6`. For
                            // example, with 2 versions, row 1 and version 1, it starts at index
                            // 18.
                            var ptsD = new Point3D(pVal[delkaIndex * (loadedVersion * 6) + i * 6], pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 1], pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 2]);
                            var tsDGlobal = TransformPoint(ptsD, mat);
                            var ptsP = new Point3D(pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 3], pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 4], pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 5]);
                            var ptsPGlobal = TransformPoint(ptsP, mat);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6] = Convert.ToSingle(tsDGlobal.X);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 1] = Convert.ToSingle(tsDGlobal.Y);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 2] = Convert.ToSingle(tsDGlobal.Z);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 3] = Convert.ToSingle(ptsPGlobal.X);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 4] = Convert.ToSingle(ptsPGlobal.Y);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 5] = Convert.ToSingle(ptsPGlobal.Z);
                        }
                    }
                }
                //transform prevod z globalnich souradnic na souradnice v pouzitem bode
                if (resultsSettings.ResType == TypeResults.Moment)
                {
                    // Local-axes output only. With other settings the moment rows stay as read.
                    if (resultsSettings.Parameters.InternalForces.SolverDimensional == InternalForcesSolverDimensional.Local)
                    {
                        IMatrix44 matG;
                        IMatrix44 matForce;
                        // The position within this member is divided by the member length to give
                        // a relative position along the member for the matrix lookup.
                        GetMatrixByPrutId(analysisModel, rs.Element as IMember1D, memberResults[delkaIndex] / prutOffsetX, out matG, out matForce);
                        // Without both matrices, `continue` skips the rest of this row, including
                        // the min/max fill below, although the section and raw values were already
                        // stored.
                        if (matG == null || matForce == null)
                        {
                            continue;
                        }
                        for (int i = 0; i < loadedVersion; i++)
                        {
                            // Only the first three values of each block are transformed, and the x
                            // component is negated before and after the transform. Values 3-5 are
                            // left unchanged.
                            var pts = new Point3D(-pVal[delkaIndex * (loadedVersion * 6) + i * 6], pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 1], pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 2]);
                            var ptsGlobal = TransformPoint(pts, matG, matForce);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6] = -Convert.ToSingle(ptsGlobal.X);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 1] = Convert.ToSingle(ptsGlobal.Y);
                            pVal[delkaIndex * (loadedVersion * 6) + i * 6 + 2] = Convert.ToSingle(ptsGlobal.Z);

                        }

                    }
                }
                if (resultsSettings.ResType == TypeResults.Moment)
                {
                    // Extra min/max values are only produced when results are requested on bars.
                    if (InternalForcesCelkove_NaCasti.OnBars == resultsSettings.Parameters.InternalForces.CelkoveNaCasti)
                    {
                        double min = 0;
                        double max = 0;
                        // Min and max are looked up for this row at its absolute diagram position,
                        // and the reinforcement direction setting is passed along.
                        GetMaxMinMinmax(resultsSettings.Parameters.InternalForces.LongitudinalReinforcementDirection, rs.Id, delkaIndex, memberResults[delkaIndex] + currentlocalX, ref min, ref max);
                        // The found min and max are written into `pVal` for row `delkaIndex` as
                        // floats.
                        FillResultsCombAdd(pVal, delkaIndex, (float)min, (float)max);
                    }
                }

            }
        }
    }
}
