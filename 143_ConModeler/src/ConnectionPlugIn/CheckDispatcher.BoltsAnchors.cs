/*
 * Computes per-bolt and per-anchor check results for a connection from finite-element bolt forces,
 * one load case at a time. The two entry paths share one flow. For each filtered load case that
 * has a result path, they point the shared analysis model's Directory at that case's folder and
 * call SolverStatus. If that returns true, they read the bolt forces and evaluate every bolt on a
 * fresh copy of its stored result. The stored entry takes the copy's values only when that case
 * gives a higher maximum unity check. After all cases, a status method turns the unity checks into
 * pass or fail. The remaining methods are helpers for shear resultants, bearing data, anchor
 * interaction, anchor consistency and the geometry terms that these checks use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using GALVENO;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;

namespace ConModeler.ConnectionPlugIn
{
    public partial class CheckDispatcher
    {
        /// <summary>
        /// Builds the worst-case results for friction (preloaded) bolts in preBolt. Resistances are
        /// written first, then each load case is checked and finally PreBoltCheckStatus sets pass
        /// or fail.
        /// </summary>
        private void SetCheckResultsPreBolts(Dictionary<int, BoltCheckResData> preBolt, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, ICalculator connectionCalculator, ICalculatorFormulas connectionCalculatorFormulas, IConnectionSetup connectionSetup)
        {
            // The loop below reads BoltTensionResistance and BoltPunchingResistance from the
            // stored entries and skips bolts that have no entry. Resistances must therefore be
            // filled in before any load case is processed.
            CalculateResistances(false, BoltShearType.Friction, preBolt, calcCasesFiltered, connectionCalculator, connectionCalculatorFormulas, connectionSetup);
            ISolverStatus solverStatus;
            // Computed once and passed to every CreateBoltData call in all load cases.
            IList<int> plateNotConnected = GetPlateNotConnected(ConnectionModel);

            foreach (KeyValuePair<int, ConnectionCalcCase> calcCase in calcCasesFiltered)
            {
                string loadCaseName = calcCase.Value.Name;
                int loadCaseId = calcCase.Key;
                string nasPath = string.Empty;
                // A load case with no result path is skipped, so it can never become a bolt's
                // governing case.
                if (!nasPaths.TryGetValue(loadCaseId, out nasPath))
                {
                    continue;
                }

                // Directory is shared state on the analysis model. It is pointed at this case's
                // folder before SolverStatus and GetBoltMemberForces are called on the same model,
                // so each case is read with the model set to its own folder.
                conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                if (!conItemFEM.AnalysisModel.SolverStatus(out solverStatus))
                {
                    continue;
                }

                // Maps a bolt's unique id to a list with one float array per shear plane. Index 0
                // is used as the tension force and indexes 1 and 2 as the two shear components.
                IDictionary<int, IList<float[]>> boltForces = GetBoltMemberForces(conItemFEM.AnalysisModel);

                foreach (IBoltGrid boltGrid in ConnectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
                {
                    // Only grids whose ApplyInteractionBolt is Friction are evaluated in this
                    // method.
                    if (boltGrid.ApplyInteractionBolt != BoltShearType.Friction)
                    {
                        continue;
                    }

                    foreach (IConnector bolt in boltGrid.Fasteners)
                    {
                        BoltData boltData = CreateBoltData(bolt.Properties, boltGrid, false, connectionSetup.ApplyBetapInfluence, plateNotConnected);
                        int boltId = bolt.UniqueId;
                        BoltCheckResData boltResult;
                        if (!preBolt.TryGetValue(boltId, out boltResult))
                        {
                            continue;
                        }

                        // Each case is evaluated on a copy, so the stored entry changes only if
                        // this case governs.
                        BoltCheckResData current = new BoltCheckResData();
                        BoltCheckResData.CopySourceData(boltResult, current);

                        IList<float[]> planeForces;
                        if (!boltForces.TryGetValue(boltId, out planeForces))
                        {
                            continue;
                        }

                        // Assumes the bolt has at least one plane entry. The first plane's forces
                        // are the only ones stored in ForcesAllLoadCases for this case.
                        float[] firstPlaneForces = planeForces[0];
                        current.NumberShearPlate = planeForces.Count;
                        // This dictionary holds just the current case. It reaches the stored entry
                        // only through the Copy call below, when this case governs.
                        current.ForcesAllLoadCases = new Dictionary<int, float[]>();
                        current.ForcesAllLoadCases.Add(loadCaseId, firstPlaneForces);

                        // Tension is the largest axial value over all planes, keeping its sign.
                        // For example, planes with 12 and 15 give 15, and planes with -5 and -3
                        // give -3.
                        double tensionForce = firstPlaneForces[0];
                        foreach (float[] forces in planeForces)
                        {
                            tensionForce = Math.Max(tensionForce, forces[0]);
                        }

                        // The governing tension resistance taken from tension and punching
                        // resistance. It becomes the divisor of UnityCheckTension after the plane
                        // loop.
                        double tensionResistance = MinimalValue(boltResult.BoltTensionResistance, boltResult.BoltPunchingResistance, 0d);

                        current.BoltTensionForce = tensionForce;
                        current.BoltTensionForceLoadcase = loadCaseName;
                        current.BoltTensionForceLoadcaseId = loadCaseId;
                        current.BoltShearForceLoadcase = loadCaseName;
                        current.BoltShearForceLoadcaseId = loadCaseId;
                        current.LoadCaseId = loadCaseId;
                        current.LoadCase = loadCaseName;
                        current.Detailing = true;
                        current.Name = boltResult.Name;
                        current.Id = boltResult.Id;
                        current.BoltAssemblyName = boltResult.BoltAssemblyName;
                        SetDataShearPlanes(current, planeForces);
                        SetMaxShearPlanes(current, planeForces);
                        current.BoltTensionResistance = boltResult.BoltTensionResistance;
                        current.BoltPunchingResistance = boltResult.BoltPunchingResistance;
                        current.SlipResistanceCoeff = connectionSetup.FrictionCoefficientPbolt;

                        // A hole size factor above 1 counts as an oversized hole for both the slip
                        // resistance and the formula data.
                        bool oversizedHoles = bolt.Properties.SizeFactor > 1d;
                        double resistanceFactor = 1d;
                        double gammaM3 = connectionSetup.GammaM3;
                        // The preload is computed once per bolt and case and reused for every
                        // shear plane.
                        double preloadForce = connectionCalculator.PreloadBoltPretesionForce(connectionSetup.FactorPreloadBolt, boltData, 1d);

                        // Each plane gets its own slip resistance, because its own tension
                        // forces[0] is passed in. The plane with the highest shear-to-resistance
                        // ratio is kept. For example, plane A at 20/50 = 0.4 and plane B at 30/60
                        // = 0.5 leave B's 30, 60 and 0.5. With <=, a tie goes to the later plane.
                        foreach (float[] forces in planeForces)
                        {
                            double shearY = forces[1];
                            double shearZ = forces[2];
                            // Vector resultant of the two shear components. For example, 3 and 4
                            // give 5.
                            double shearForce = Math.Sqrt(shearY * shearY + shearZ * shearZ);
                            double shearResistance = connectionCalculator.PreloadBoltShearResistance(oversizedHoles, resistanceFactor, connectionSetup.FrictionCoefficientPbolt, preloadForce, forces[0], gammaM3);
                            // A zero resistance makes the double division give infinity, or NaN
                            // when the shear is also zero. NaN never passes the comparison below.
                            double unityShear = shearForce / shearResistance;
                            if (current.UnityCheckShear <= unityShear)
                            {
                                current.CriticalShearPreloaded = shearForce;
                                current.BoltShearResistance = shearResistance;
                                current.UnityCheckShear = unityShear;
                                current.CriticalTensionPreloaded = forces[0];
                            }
                        }

                        // Called after the plane loop, so current already holds the critical
                        // plane's shear, resistance and tension.
                        connectionCalculatorFormulas.SetFormulaDataFriction(current, preloadForce, gammaM3, oversizedHoles, connectionSetup.FrictionCoefficientPbolt);
                        current.UnityCheckTension = current.BoltTensionForce / tensionResistance;
                        // The two unused slots of MaxValue are filled with zeros.
                        double maxUnityCheck = MaxValue(current.UnityCheckTension, current.UnityCheckShear, 0d, 0d);
                        // Strict comparison: a later case that only equals the stored maximum does
                        // not replace it. Copy writes the whole copy, including the MaxUnityCheck
                        // just set, into the stored entry.
                        if (boltResult.MaxUnityCheck < maxUnityCheck)
                        {
                            current.MaxUnityCheck = maxUnityCheck;
                            BoltCheckResData.Copy(current, boltResult);
                        }
                    }
                }
            }

            // Status is set once, after every load case has had its chance to govern.
            PreBoltCheckStatus(preBolt, false);
        }

        /// <summary>
        /// Builds the worst-case results for bearing-type bolts in all non-timber grids. Bearing
        /// values come from the per-case results in tempBoltData, while forces come from the
        /// analysis model. Unlike the friction path, the stored entry is updated field by field
        /// when a case governs.
        /// </summary>
        private void SetCheckResultsBolts(Dictionary<int, BoltCheckResData> boltCheckDatas, IDictionary<int, IDictionary<int, IBaseCheckResData>> tempBoltData, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, ICalculator connectionCalculator, ICalculatorFormulas connectionCalculatorFormulas, IConnectionSetup connectionSetup)
        {
            // Clearing first ensures that entries from an earlier run cannot survive.
            // CalculateResistances then refills the dictionary for the bolts it handles.
            boltCheckDatas.Clear();
            CalculateResistances(false, BoltShearType.Bearing, boltCheckDatas, calcCasesFiltered, connectionCalculator, connectionCalculatorFormulas, connectionSetup);
            ISolverStatus solverStatus;
            IList<int> plateNotConnected = GetPlateNotConnected(ConnectionModel);

            foreach (KeyValuePair<int, ConnectionCalcCase> calcCase in calcCasesFiltered)
            {
                string loadCaseName = calcCase.Value.Name;
                int loadCaseId = calcCase.Key;
                IDictionary<int, IBaseCheckResData> tempResults;
                if (!tempBoltData.TryGetValue(loadCaseId, out tempResults))
                {
                    // A load case without per-case results is logged and skipped before any forces
                    // are read for it.
                    ideaLogger.LogDebug("tempBoltData for LC not found");
                    continue;
                }

                // Keyed the same way as tempResults. Every bolt checked below must have an entry
                // here, because the indexer lookup throws KeyNotFoundException for a missing key.
                IDictionary<int, BearingData> bearingDatas = CollectBearingDataFromBoltCalculatorEN(tempResults);
                string nasPath = string.Empty;
                if (!nasPaths.TryGetValue(loadCaseId, out nasPath))
                {
                    continue;
                }

                conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                if (!conItemFEM.AnalysisModel.SolverStatus(out solverStatus))
                {
                    continue;
                }

                IDictionary<int, IList<float[]>> boltForces = GetBoltMemberForces(conItemFEM.AnalysisModel);
                // Runs for every case after that case's forces are read and before any bolt in it
                // is evaluated.
                CalculateBearingAlfab(connectionSetup.ApplyBearingCheck, ConnectionModel.ConnectorGrids, boltForces, conItemFEM.AnalysisModel);

                foreach (IBoltGrid boltGrid in ConnectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
                {
                    // Timber grids are excluded from this steel bolt check.
                    if (AnalysisModelCreatorOperations.IsTimberGrid(boltGrid))
                    {
                        continue;
                    }

                    foreach (IConnector bolt in boltGrid.Fasteners)
                    {
                        BoltData boltData = CreateBoltData(bolt.Properties, boltGrid, false, connectionSetup.ApplyBetapInfluence, plateNotConnected);
                        int boltId = bolt.UniqueId;
                        BoltCheckResData boltResult;
                        if (!boltCheckDatas.TryGetValue(boltId, out boltResult))
                        {
                            continue;
                        }

                        BoltCheckResData current = new BoltCheckResData();
                        BoltCheckResData.CopySourceData(boltResult, current);

                        IList<float[]> planeForces;
                        if (!boltForces.TryGetValue(boltId, out planeForces))
                        {
                            continue;
                        }

                        // The plane used for tension, stored forces and the reported shear is the
                        // first connected part with a steel plate, or 0 when there is none. The
                        // force list must have an entry at that index.
                        int steelPartIndex = SteelPartInx(boltGrid);
                        float[] steelPartForces = planeForces[steelPartIndex];
                        current.NumberShearPlate = planeForces.Count;
                        // Written straight into the stored entry for every case, whether or not
                        // the case governs. Dictionary.Add throws on a duplicate key, so each load
                        // case id may be added once per bolt.
                        boltResult.ForcesAllLoadCases.Add(loadCaseId, steelPartForces);
                        boltResult.NumberShearPlate = planeForces.Count;

                        double tensionForce = steelPartForces[0];
                        current.BoltTensionForce = tensionForce;
                        current.BoltTensionForceLoadcase = loadCaseName;
                        current.BoltTensionForceLoadcaseId = loadCaseId;

                        // The largest resultant over all planes feeds the shear unity and
                        // interaction checks. BoltShearForce, by contrast, stores only the steel
                        // plane's resultant.
                        double maxShearForce = MaxResShearForce(planeForces);
                        ResShearForceBearing(planeForces);

                        double shearY = steelPartForces[1];
                        double shearZ = steelPartForces[2];
                        double shearForce = Math.Sqrt(shearY * shearY + shearZ * shearZ);
                        current.BoltShearForce = shearForce;
                        current.BoltShearForceLoadcase = loadCaseName;
                        current.BoltShearForceLoadcaseId = loadCaseId;
                        SetDataShearPlanes(current, planeForces);

                        // Bearing resistance and force come from the per-case results, not from
                        // the plane forces. The shear load case fields set just above are replaced
                        // by the bearing data's load case.
                        BearingData bearing = bearingDatas[bolt.UniqueId];
                        current.BoltBearingResistance = bearing.Fbrd;
                        current.BoltBearingForce = bearing.BearingForce;
                        current.UnityCheckBearing = bearing.BearingForce / bearing.Fbrd;
                        current.BoltShearForceLoadcase = bearing.LoadCase;
                        current.BoltShearForceLoadcaseId = bearing.LoadCaseId;
                        connectionCalculatorFormulas.SetFormulasDataBearing(current, bearing);

                        // Each ratio uses the resistances stored by CalculateResistances. For
                        // example, a tension force of 40 against a tension resistance of 100 and a
                        // punching resistance of 160 gives 0.4 and 0.25.
                        double unityPunching = current.BoltTensionForce / boltResult.BoltPunchingResistance;
                        double unityShear = maxShearForce / boltResult.BoltShearResistance;
                        double unityTension = current.BoltTensionForce / boltResult.BoltTensionResistance;
                        double interaction = connectionCalculator.InteractionTensionShear(maxShearForce, boltResult.BoltShearResistance, tensionForce, boltResult.BoltTensionResistance, boltData);
                        connectionCalculatorFormulas.InteractionTensionShear(current, maxShearForce, boltResult.BoltShearResistance, tensionForce, boltResult.BoltTensionResistance, boltData);
                        // Interaction is computed and its formula data recorded for every grid. It
                        // counts toward the maximum only when the grid's type is Interaction.
                        if (boltGrid.ApplyInteractionBolt != BoltShearType.Interaction)
                        {
                            interaction = 0d;
                        }

                        // The governing value over punching, shear, tension, interaction and
                        // bearing. For example, 0.25, 0.7, 0.4, 0 and 0.9 give 0.9.
                        double maxUnityCheck = Math.Max(unityPunching, MaxValue(unityShear, unityTension, interaction, current.UnityCheckBearing));
                        // Only a case with a strictly higher maximum rewrites the stored fields,
                        // so the reported forces, load cases and ratios all come from the same
                        // governing case.
                        if (boltResult.MaxUnityCheck < maxUnityCheck)
                        {
                            BoltCheckResData.CopySourceData(current, boltResult);
                            boltResult.UnityCheckBearing = current.UnityCheckBearing;
                            boltResult.BoltBearingResistance = current.BoltBearingResistance;
                            boltResult.BoltShearForce = current.BoltShearForce;
                            boltResult.BoltShearForceLoadcase = current.BoltShearForceLoadcase;
                            boltResult.BoltShearForceLoadcaseId = current.BoltShearForceLoadcaseId;
                            SetDataShearPlanes(boltResult, planeForces);
                            boltResult.InteractionTensionShear = interaction;
                            boltResult.BoltInteractionLoadcase = loadCaseName;
                            boltResult.BoltInteractionLoadcaseId = loadCaseId;
                            boltResult.MaxUnityCheck = maxUnityCheck;
                            boltResult.UnityCheckTension = unityTension;
                            boltResult.BoltTensionForce = current.BoltTensionForce;
                            boltResult.BoltTensionForceLoadcase = current.BoltTensionForceLoadcase;
                            boltResult.BoltTensionForceLoadcaseId = current.BoltTensionForceLoadcaseId;
                        }
                    }
                }
            }

            // Runs after all cases, using the stored worst-case values.
            BoltCheckStatus(boltCheckDatas, false);
        }

        /// <summary>
        /// All four limits must hold together. For example, with d0 = 18 they need e1 &gt;= 18, p1
        /// &gt;= 54, e2 &gt;= 27 and p2 &gt;= 54. The caller passes the edge and inter distances in
        /// the order e1, p1, e2, p2.
        /// </summary>
        private bool AreBearingDistancesWithinRecommendedRanges(double e1, double p1, double e2, double p2, double d0)
        {
            return e1 >= d0 && p1 >= 3d * d0 && e2 >= 1.5 * d0 && p2 >= 3d * d0;
        }

        /// <summary>
        /// Converts each per-case result into a BearingData under the same key. Every value must be
        /// a BoltCheckResDataExt, because a failed as-cast leaves checkData null and the first
        /// property read then throws.
        /// </summary>
        private IDictionary<int, BearingData> CollectBearingDataFromBoltCalculatorEN(IDictionary<int, IBaseCheckResData> boltCheckDatas)
        {
            IDictionary<int, BearingData> bearingDatas = new Dictionary<int, BearingData>();
            foreach (KeyValuePair<int, IBaseCheckResData> pair in boltCheckDatas)
            {
                BoltCheckResDataExt checkData = pair.Value as BoltCheckResDataExt;
                BearingData bearing = new BearingData()
                {
                    Fbrd = checkData.BearingResistance_Bolt,
                    D_fbrd = checkData.ConnectorDiameter,
                    d0 = checkData.BoreHoleDiameter,
                    Th_fbrd = checkData.BearingPlateThickness,
                    Fu = checkData.BearingPlateFu,
                    K1 = checkData.BearingCoeffK1_EN,
                    Kt = checkData.BearingCoeffKt_EN,
                    Alpha_b = checkData.BearingAlphaB_EN,
                    BearingForce = checkData.BearingForce,
                    LoadCase = checkData.LoadCase,
                    LoadCaseId = checkData.LoadCaseId,
                    BearingEdgeDist_e1_EN = checkData.BearingEdgeDist_e1_EN,
                    BearingEdgeDist_e2_EN = checkData.BearingEdgeDist_e2_EN,
                    BearingInterDist_p1_EN = checkData.BearingInterDist_p1_EN,
                    BearingInterDist_p2_EN = checkData.BearingInterDist_p2_EN,
                    ApplyBearingCheck = checkData.ApplyBearingCheck,
                    SlottedHole = checkData.AreHolesSlotted
                };
                bearingDatas.Add(pair.Key, bearing);
            }

            return bearingDatas;
        }

        /// <summary>
        /// Returns the index of the first connected part whose plate material is IMatSteel, or 0
        /// when none is. For example, parts ordered timber then steel give 1.
        /// </summary>
        private int SteelPartInx(IBoltGrid grid)
        {
            for (int i = 0; i < grid.ConnectedParts.Count; i++)
            {
                if (grid.ConnectedParts[i].Plate.Material is IMatSteel)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Pairs each force with the resistance at the same index, so the force list must be at
        /// least as long as the resistance list. Returns the highest ratio. criticallBearing is
        /// reset first and then set to the governing entry with its BearingForce set. If no ratio
        /// exceeds 0, the result is 0 together with a new BearingData.
        /// </summary>
        private double CalcUnityBearing(IList<double> resShearForceBearing, IList<BearingData> boltBearingResistances, ref BearingData criticallBearing)
        {
            criticallBearing = new BearingData();
            double maxUnity = 0d;
            for (int i = 0; i < boltBearingResistances.Count; i++)
            {
                double unity = resShearForceBearing[i] / boltBearingResistances[i].Fbrd;
                if (maxUnity < unity)
                {
                    maxUnity = unity;
                    criticallBearing = boltBearingResistances[i];
                    criticallBearing.BearingForce = resShearForceBearing[i];
                }
            }

            return maxUnity;
        }

        /// <summary>
        /// Only indexes 1 and 2 are used; the axial value at index 0 is ignored.
        /// </summary>
        private double Resultant(float[] vec)
        {
            double y = vec[1];
            double z = vec[2];
            return Math.Sqrt(y * y + z * z);
        }

        /// <summary>
        /// Returns one more value than there are planes: the first plane's resultant, then the
        /// resultant of the difference between each pair of neighbouring planes, then the last
        /// plane's resultant. For example, planes (0,3,4) and (0,0,0) give 5, 5, 0. A single plane
        /// gives its resultant twice, and an empty list gives an empty result.
        /// </summary>
        private IList<double> ResShearForceBearing(IList<float[]> vecs)
        {
            IList<double> resultants = new List<double>();
            if (vecs.Count == 1)
            {
                double resultant = Resultant(vecs[0]);
                resultants.Add(resultant);
                resultants.Add(resultant);
            }
            else
            {
                if (vecs.Count > 0)
                {
                    resultants.Add(Resultant(vecs[0]));
                }

                for (int i = 0; i < vecs.Count - 1; i++)
                {
                    float[] current = vecs[i];
                    float[] next = vecs[i + 1];
                    float differenceY = current[1] - next[1];
                    float differenceZ = current[2] - next[2];
                    float[] difference = new float[] { 0f, differenceY, differenceZ };
                    resultants.Add(Resultant(difference));
                }

                if (vecs.Count > 1)
                {
                    resultants.Add(Resultant(vecs[vecs.Count - 1]));
                }
            }

            return resultants;
        }

        /// <summary>
        /// Largest shear resultant over the planes, or 0 for an empty list. For example, (3,4) and
        /// (6,8) give 10.
        /// </summary>
        private double MaxResShearForce(IList<float[]> vecs)
        {
            double maxForce = 0d;
            foreach (float[] vec in vecs)
            {
                double y = vec[1];
                double z = vec[2];
                double force = Math.Sqrt(y * y + z * z);
                if (maxForce < force)
                {
                    maxForce = force;
                }
            }

            return maxForce;
        }

        /// <summary>
        /// Lengths below 0.001 are raised to 0.01. For example, 0 and 0.0005 both become 0.01,
        /// while 0.001 is kept.
        /// </summary>
        private void CheckAnchorLength(ref double length)
        {
            if (length < 0.001)
            {
                length = 0.01;
            }
        }

        /// <summary>
        /// Returns false as soon as any grid with fasteners differs from the reference grid in
        /// diameter (tolerance 0.001), modulus (tolerance 100), anchor type, or any anchor length
        /// compared with the reference's first fastener (tolerance 0.001). An empty block, or one
        /// without a usable reference grid, returns true.
        /// </summary>
        private bool CheckStiffnessAnchorsInBlock(IList<IAnchorGrid> anchoringBlock)
        {
            if (anchoringBlock.Any())
            {
                IAnchorGrid referenceGrid = null;
                // The loop does not stop at the first match, so the reference is the last grid
                // that has fasteners and fastener properties.
                foreach (IAnchorGrid grid in anchoringBlock)
                {
                    if (grid.Fasteners != null && grid.FastenerProperties != null && grid.Fasteners.Any())
                    {
                        referenceGrid = grid;
                    }
                }

                if (referenceGrid != null && referenceGrid.Fasteners.Any())
                {
                    double referenceLength = referenceGrid.Fasteners.FirstOrDefault().Length;
                    AnchorType referenceType = referenceGrid.AnchorTypeData;
                    double referenceDiameter = referenceGrid.FastenerProperties.Diameter;
                    double referenceE = referenceGrid.FastenerProperties.E;

                    foreach (IAnchorGrid grid in anchoringBlock)
                    {
                        // Every grid in the block needs a non-null Fasteners collection here;
                        // grids with no fasteners are not compared.
                        if (!grid.Fasteners.Any())
                        {
                            continue;
                        }

                        AnchorType anchorType = grid.AnchorTypeData;
                        double diameter = grid.FastenerProperties.Diameter;
                        double modulus = grid.FastenerProperties.E;
                        if (!Extension.IsEqual(diameter, referenceDiameter, 0.001))
                        {
                            return false;
                        }

                        if (!Extension.IsEqual(modulus, referenceE, 100d))
                        {
                            return false;
                        }

                        if (anchorType != referenceType)
                        {
                            return false;
                        }

                        foreach (IConnector anchor in grid.Fasteners)
                        {
                            if (!Extension.IsEqual(referenceLength, anchor.Length, 0.001))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A circular washer gives π/4·(s²−d²) and a rectangular one gives s²−π·d²/4, where s is
        /// the washer size and d the diameter. Other anchor types give 0. For example, s = 0.05 and
        /// d = 0.02 give about 0.00165 for circular and 0.00219 for rectangular.
        /// </summary>
        private double BearingAreaPullOut(IAnchorGrid grid)
        {
            double diameter = grid.FastenerProperties.Diameter;
            double washerSize = grid.AnchorTypeDataSize;
            double area = 0d;
            if (grid.AnchorTypeData == AnchorType.CircularWasher)
            {
                area = Math.PI * (washerSize * washerSize - diameter * diameter) * 0.25;
            }
            else if (grid.AnchorTypeData == AnchorType.RectangularWasher)
            {
                area = washerSize * washerSize - Math.PI * (diameter * diameter) * 0.25;
            }

            return area;
        }

        /// <summary>
        /// For anchor grids whose base plate contact is a shear iron, drops the results of anchors
        /// whose maximum unity check is zero within 1e-10. Anchors in other grids, and anchors with
        /// no entry, are left alone.
        /// </summary>
        private void RemoveCompression(Dictionary<int, BoltCheckResData> boltCheckDatas)
        {
            foreach (IAnchorGrid grid in ConnectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                if (grid.BasePlateContact == null || grid.BasePlateContact.Type != BasePlateContactType.ShearIron)
                {
                    continue;
                }

                foreach (IConnector anchor in grid.Fasteners)
                {
                    BoltCheckResData checkData;
                    if (boltCheckDatas.TryGetValue(anchor.UniqueId, out checkData) && Extension.IsEqual(checkData.MaxUnityCheck, 0d, 1e-10))
                    {
                        boltCheckDatas.Remove(anchor.UniqueId);
                    }
                }
            }
        }

        /// <summary>
        /// For each stored result that has a temporary counterpart, recomputes the temporary
        /// result's anchor interaction and unity checks. The counterpart is copied over the stored
        /// one only when its largest check is strictly higher. The temporary entries are modified
        /// in place.
        /// </summary>
        private void CheckTemps(Dictionary<int, BoltCheckResData> boltCheckDatas, Dictionary<int, BoltCheckResData> boltCheckDataTemps, bool anchorsShear, ICalculatorFormulas calculatorFormulas)
        {
            foreach (KeyValuePair<int, BoltCheckResData> pair in boltCheckDatas)
            {
                BoltCheckResData temp = null;
                if (!boltCheckDataTemps.TryGetValue(pair.Key, out temp))
                {
                    continue;
                }

                temp.InteractionTensionShearAnchor = InteractionAnchors(temp, anchorsShear, calculatorFormulas);
                // Tension is checked against the smallest of steel, punching, cone breakout and
                // pull-out resistance.
                double tensionResistance = MinimalValue(temp.BoltTensionResistance, temp.BoltPunchingResistance, temp.ConeBreakoutResistance, temp.PullOutResistance);
                temp.UnityCheckTension = temp.BoltTensionForce / tensionResistance;
                temp.UnityCheckShear = 0d;
                // Shear unity stays 0 unless anchor shear applies. When it does, it is the larger
                // of the stored BetaV value and the bearing unity.
                if (anchorsShear)
                {
                    double shearForce = GetMaxShearForce(temp);
                    temp.BoltShearForce = shearForce;
                    double betaV = temp.Interaction_BetaV;
                    double unityBearing = temp.UnityCheckBearing;
                    temp.UnityCheckShear = Math.Max(betaV, unityBearing);
                }

                double tempUnity = MaxValue(temp.InteractionTensionShearAnchor, temp.UnityCheckTension, temp.UnityCheckShear, 0d);
                if (MaxValue(pair.Value.InteractionTensionShearAnchor, pair.Value.UnityCheckTension, pair.Value.UnityCheckShear, 0d) < tempUnity)
                {
                    BoltCheckResData.Copy(temp, pair.Value);
                }
            }
        }

        /// <summary>
        /// Recomputes tension and shear unity for non-anchor results, picks the load case to report
        /// and sets pass or fail. Anchors are handled by BoltCheckStatusAnchor.
        /// </summary>
        private void BoltCheckStatus(Dictionary<int, BoltCheckResData> boltCheckDatas, bool anchorsShear)
        {
            foreach (KeyValuePair<int, BoltCheckResData> pair in boltCheckDatas)
            {
                BoltCheckResData checkData = pair.Value;
                if (checkData.Anchor)
                {
                    continue;
                }

                double tensionResistance = MinimalValue(checkData.BoltTensionResistance, checkData.BoltPunchingResistance, 0d);
                checkData.UnityCheckTension = checkData.BoltTensionForce / tensionResistance;
                // Shear is the largest of the stored shear force and every per-plane shear force,
                // and that value is written back to BoltShearForce.
                double shearForce = GetMaxShearForce(checkData);
                checkData.BoltShearForce = shearForce;
                double shearResistance = checkData.BoltShearResistance;
                double unityShear = shearForce / shearResistance;
                double unityBearing = checkData.UnityCheckBearing;
                checkData.UnityCheckShear = Math.Max(unityShear, unityBearing);

                // The reported case is the tension case by default. It becomes the shear case if
                // shear unity is higher, and the interaction case if interaction exceeds both. For
                // example, tension 0.6, shear 0.8 and interaction 0.9 report the interaction case.
                checkData.LoadCase = checkData.BoltTensionForceLoadcase;
                checkData.LoadCaseId = checkData.BoltTensionForceLoadcaseId;
                if (checkData.UnityCheckTension < checkData.UnityCheckShear)
                {
                    checkData.LoadCase = checkData.BoltShearForceLoadcase;
                    checkData.LoadCaseId = checkData.BoltShearForceLoadcaseId;
                }

                if (checkData.UnityCheckTension < checkData.InteractionTensionShear && checkData.UnityCheckShear < checkData.InteractionTensionShear)
                {
                    checkData.LoadCase = checkData.BoltInteractionLoadcase;
                    checkData.LoadCaseId = checkData.BoltInteractionLoadcaseId;
                }

                checkData.CheckStatus = true;
                if (checkData.UnityCheckTension > 1d)
                {
                    checkData.CheckStatus = false;
                }

                if (checkData.UnityCheckShear > 1d)
                {
                    checkData.CheckStatus = false;
                }

                if (checkData.InteractionTensionShear > 1d)
                {
                    checkData.CheckStatus = false;
                }

                // Uses the class's connectionSetup member, not a method parameter. A nonzero
                // thickness below 0.003 fails the check when the bearing distances are outside the
                // recommended ranges.
                if (connectionSetup.ApplyBearingCheck || DesignCode == CodeType.ECCZ)
                {
                    if (checkData.Th_fbrd != 0d && checkData.Th_fbrd < 0.003 && !AreBearingDistancesWithinRecommendedRanges(checkData.BearingEdgeDist_e1_EN, checkData.BearingInterDist_p1_EN, checkData.BearingEdgeDist_e2_EN, checkData.BearingInterDist_p2_EN, checkData.BoreHoleDiameter))
                    {
                        checkData.CheckStatus = false;
                    }
                }

                if (anchorsShear)
                {
                    if (!checkData.ConcretePryOutfailure)
                    {
                        checkData.CheckStatus = false;
                    }

                    if (!checkData.ConcreteEdgefailure)
                    {
                        checkData.CheckStatus = false;
                    }

                    if (checkData.InteractionTensionShearAnchor > 1d)
                    {
                        checkData.CheckStatus = false;
                    }
                }
            }
        }

        /// <summary>
        /// The preloaded status depends only on tension and shear unity, each of which must not
        /// exceed 1.
        /// </summary>
        private void PreBoltCheckStatus(Dictionary<int, BoltCheckResData> boltCheckDatas, bool anchorsShear)
        {
            foreach (KeyValuePair<int, BoltCheckResData> pair in boltCheckDatas)
            {
                pair.Value.CheckStatus = true;
                if (pair.Value.UnityCheckTension > 1d)
                {
                    pair.Value.CheckStatus = false;
                }

                if (pair.Value.UnityCheckShear > 1d)
                {
                    pair.Value.CheckStatus = false;
                }
            }
        }

        /// <summary>
        /// For anchor results only: sets MaxUnityCheck to the largest of breakout, bearing, shear,
        /// tension and anchor interaction, then fails the anchor on any unity above 1 or on a
        /// stiffness mismatch. When anchor shear applies, a cleared pry-out or edge flag or an
        /// anchor interaction above 1 also fails it.
        /// </summary>
        private void BoltCheckStatusAnchor(Dictionary<int, BoltCheckResData> boltCheckDatas, bool anchorsShear)
        {
            foreach (KeyValuePair<int, BoltCheckResData> pair in boltCheckDatas)
            {
                BoltCheckResData checkData = pair.Value;
                if (!checkData.Anchor)
                {
                    continue;
                }

                checkData.MaxUnityCheck = Math.Max(Math.Max(Math.Max(Math.Max(checkData.UnityCheckTensionBreakout, checkData.UnityCheckBearing), checkData.UnityCheckShear), checkData.UnityCheckTension), checkData.InteractionTensionShearAnchor);
                checkData.CheckStatus = true;
                if (checkData.UnityCheckTension > 1d)
                {
                    checkData.CheckStatus = false;
                }

                if (checkData.UnityCheckShear > 1d)
                {
                    checkData.CheckStatus = false;
                }

                if (checkData.InteractionTensionShear > 1d)
                {
                    checkData.CheckStatus = false;
                }

                if (!checkData.StiffnessAnchorOK)
                {
                    checkData.CheckStatus = false;
                }

                if (anchorsShear)
                {
                    if (!checkData.ConcretePryOutfailure)
                    {
                        checkData.CheckStatus = false;
                    }

                    if (!checkData.ConcreteEdgefailure)
                    {
                        checkData.CheckStatus = false;
                    }

                    if (checkData.InteractionTensionShearAnchor > 1d)
                    {
                        checkData.CheckStatus = false;
                    }
                }
            }
        }

        /// <summary>
        /// Largest of the stored shear force and the per-plane shear forces.
        /// </summary>
        private double GetMaxShearForce(BoltCheckResData boltCheckResData)
        {
            double maxForce = boltCheckResData.BoltShearForce;
            foreach (double shearForce in boltCheckResData.BoltShearForces)
            {
                maxForce = Math.Max(maxForce, shearForce);
            }

            return maxForce;
        }

        /// <summary>
        /// Returns 0 for the ECCZ code or when anchor shear does not apply. Otherwise it returns
        /// tensionRatio^k + shearRatio^k and records the formula data.
        /// </summary>
        private double InteractionAnchors(BoltCheckResData boltCheckData, bool anchorsShear, ICalculatorFormulas calculatorFormulas)
        {
            if (DesignCode == CodeType.ECCZ)
            {
                return 0d;
            }

            if (!anchorsShear)
            {
                return 0d;
            }

            double concreteShearResistance = MinimalValue(boltCheckData.ConcreteEdgeFailureResistance, boltCheckData.ConcretePryOutfailureResistance, 0d);
            double anchorShearResistance = boltCheckData.BoltShearResistanceAnchor;
            double steelShearResistance = MinimalValue(anchorShearResistance, boltCheckData.BoltBearingResistance, concreteShearResistance);
            double shearForce = boltCheckData.BoltShearForce;
            double shearResistance = MinimalValue(boltCheckData.ConcreteEdgeFailureResistance, boltCheckData.ConcretePryOutfailureResistance, steelShearResistance);
            double tensionResistance = MinimalValue(boltCheckData.BoltTensionResistance, boltCheckData.ConeBreakoutResistance, boltCheckData.BoltPunchingResistance);

            foreach (double force in boltCheckData.BoltShearForces)
            {
                // The shear force becomes the largest of the stored value and each per-plane
                // force.
                shearForce = shearForce < force ? force : shearForce;
            }

            // k is 2 only when steel tension resistance is below cone breakout and anchor shear
            // resistance is below concrete shear resistance; otherwise it is 1.5. For example,
            // ratios 0.6 and 0.5 give about 0.818 with 1.5 and 0.61 with 2.
            double exponent = 1.5;
            if (boltCheckData.BoltTensionResistance < boltCheckData.ConeBreakoutResistance && boltCheckData.BoltShearResistanceAnchor < concreteShearResistance)
            {
                exponent = 2d;
            }

            double tensionRatio = 0d;
            double shearRatio = 0d;
            if (tensionResistance > 0.0001)
            {
                double tensionForce = boltCheckData.BoltTensionForce;
                // Tension forces below 1 count as zero. A resistance at or below 0.0001 leaves its
                // ratio at 0 instead of dividing.
                if (boltCheckData.BoltTensionForce < 1d)
                {
                    tensionForce = 0d;
                }

                tensionRatio = tensionForce / tensionResistance;
            }

            if (shearResistance > 0.0001)
            {
                shearRatio = shearForce / shearResistance;
            }

            double interaction = Math.Pow(tensionRatio, exponent) + Math.Pow(shearRatio, exponent);
            calculatorFormulas.SetAnchorInteraction(boltCheckData, tensionRatio, shearRatio, exponent);
            return interaction;
        }

        /// <summary>
        /// Only forces larger than 1000 in magnitude can clear the pry-out and edge flags, and the
        /// flags are only ever cleared here, never set back to true. For example, -1500 with
        /// concreteEdgefailure false clears that flag, while 800 changes nothing.
        /// </summary>
        private void FailureEvaluationInDirrection(BoltCheckResData boltCheckResData, bool concretePryOutfailure, bool concreteEdgefailure, float force)
        {
            double forceLimit = 1000d;
            if (Math.Abs(force) > forceLimit)
            {
                if (!concretePryOutfailure)
                {
                    boltCheckResData.ConcretePryOutfailure = false;
                }

                if (!concreteEdgefailure)
                {
                    boltCheckResData.ConcreteEdgefailure = false;
                }
            }
        }

        /// <summary>
        /// Square root of 1.5·c/hh, never below 1. For example, c = 2 and hh = 1 give about 1.732,
        /// while c = 0.5 and hh = 1 give 0.866, which is raised to 1.
        /// </summary>
        private double PsiHV(double c, double hh)
        {
            double psi = Math.Sqrt(1.5 * c / hh);
            if (psi < 1d)
            {
                psi = 1d;
            }

            return psi;
        }

        /// <summary>
        /// Returns min(p·cx, cy) + p·cx. For example, p = 1.5, cx = 0.1 and cy = 0.12 give 0.12 +
        /// 0.15 = 0.27.
        /// </summary>
        private double WidthEdge(double p, double cx, double cy)
        {
            double first = p * cx;
            double second = p * cx;
            if (first > cy)
            {
                first = cy;
            }

            return first + second;
        }
    }
}
