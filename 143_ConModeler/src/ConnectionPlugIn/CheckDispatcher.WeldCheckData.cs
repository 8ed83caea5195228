/*
 * Turns finite-element weld results into WeldCheckResData records, one per weld, for display and
 * for the weld check. ReadWeldCriteria and ReadWeldStresses each return a dictionary keyed by weld
 * plate id and then by element id. The SetDataWeldCheck variants use these to find a weld's
 * critical element and fill its record. Under AISC 360-16 the unity check comes from element
 * forces in WeldResistanceForces; under other codes StoreMaximum derives it from the stresses and
 * the resistances set by SetWeldResistance. StoreMaximum then keeps the worst record per weld
 * across calls, and the code also reads the instance members DesignCode, connectionSetup,
 * conItemFEM and ConnectionModel.
 */
#pragma warning disable 1591
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn.DataProvider;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Tools;
using SyneLin.ConnectionCalculator;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using CdProposerConversion.Data;

namespace ConModeler.ConnectionPlugIn
{

    public partial class CheckDispatcher
    {

        /// <summary>
        /// Static, so one logger is created for the type and shared by every CheckDispatcher
        /// instance.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ConModeler.ConnectionPlugIn.CheckDispatcher", LoggerCreationOptions.Default);


        /// <summary>
        /// Adds the area of each FE element of the weld that has a criteria entry to
        /// PlasticCapacityArea, and that area times the element's criteria[1] to
        /// PlasticCapacityAreaVal. The sums build up across calls and are never reset here.
        /// Example: areas 2 and 3 with values 0.4 and 0.9 add 5 to the area and 0.8 + 2.7 = 3.5 to
        /// the value. Nothing is added unless the weld id is in both the model's weld map and the
        /// criteria dictionary.
        /// </summary>
        private void SetDataWeldCheckCapacity(int weldStructElem2D, WeldCheckResData weldCheckData, IDictionary<int, IDictionary<int, float[]>> weldCriteria, IAnalysisModel analysisModel)
        {


            IList<IFemElement2D> weldalementsIDs = null;
            IDictionary<int, float[]> weldElementsCriteria;
            if (analysisModel.MapWeldElements.TryGetValue(weldStructElem2D, out weldalementsIDs) && weldCriteria.TryGetValue(weldStructElem2D, out weldElementsCriteria))
            {
                for (int cntElm = 0; cntElm < weldalementsIDs.Count; cntElm++)
                {
                    IFemElement2D feElem = weldalementsIDs[cntElm];
                    // Elements that have no criteria entry add neither area nor value, so the two
                    // sums always cover the same elements.
                    if (weldElementsCriteria.TryGetValue(feElem.ID, out float[] criteria))
                    {

                        weldCheckData.PlasticCapacityArea += feElem.Area;
                        weldCheckData.PlasticCapacityAreaVal += feElem.Area * criteria[1];

                    }
                }
            }


        }

        /// <summary>
        /// Copies every entry of src into trg through Add. A key already present in trg makes
        /// Dictionary throw an ArgumentException, so the two sets of weld ids must not overlap.
        /// </summary>
        public static void Append(IDictionary<int, IDictionary<int, float[]>> trg, IDictionary<int, IDictionary<int, float[]>> src)
        {
            foreach (var item in src)
            {
                (trg).Add(item);
            }


        }

        /// <summary>
        /// Dispatches on the design code: only AISC360_16 takes the force-based path and also needs
        /// the element map; every other code takes the EN stress path.
        /// </summary>
        private void SetDataWeldCheck(ICalculator connectionCalculator, WeldCheckResData weldCheckData, IWeld weldData, IDictionary<int, IDictionary<int, float[]>> weldCriteria, IDictionary<int, IDictionary<int, float[]>> weldStresses, string loadCaseName, int loadCaseId, bool opposite, IDictionary<int, IFemElement2D> mappedFemElems)
        {
            if (DesignCode == CodeType.AISC360_16)
            {
                SetDataWeldCheckAISC(connectionCalculator, weldCheckData, weldData, weldCriteria, weldStresses, loadCaseName, loadCaseId, opposite, mappedFemElems);
            }
            else
            {
                SetDataWeldCheckEN(connectionCalculator, weldCheckData, weldData, weldCriteria, weldStresses, loadCaseName, loadCaseId, opposite);
            }

        }

        /// <summary>
        /// Computes one element's unity check as force over resistance and copies it into
        /// weldCheckData only if it is not below the value already stored. vecBeg holds force per
        /// unit length; it is scaled back by welLength before its magnitude is taken. Returns true
        /// when the record was updated, which tells the caller to fill in the rest of the record.
        /// </summary>
        private bool WeldResistanceForces(Vector3D vecBeg, double weldThickness, double weldLegSize, double welLength, IMaterial weldMat, ICalculator connectionCalculator, WeldCheckResData weldCheckData, IMatrix44 weldPlaneLCS)
        {


            // fu stays 0 for any other material type. If a material implements both interfaces,
            // the welding-material value wins because it is assigned second.
            double fu = 0;
            if (weldMat is IMatSteel)
            {
                fu = (weldMat as IMatSteel).fu;
            }
            if (weldMat is IWeldingMaterial)
            {
                fu = (weldMat as IWeldingMaterial).fu;
            }

            // Angle between the force direction and the X axis of the weld plane. A result above π
            // is reduced by π, so 4.0 rad becomes about 0.858 rad.
            double angleRad = vecBeg.Normalize.GetAngle(weldPlaneLCS.AxisX);
            if (angleRad > Math.PI)
            {
                angleRad = angleRad - Math.PI;
            }


            bool designResistance = connectionSetup.WeldEvaluationData == WeldEvaluation.WeldResistanceCoeff || connectionSetup.WeldEvaluationData == WeldEvaluation.WeldResistanceCoeffRho;

            // Both values are passed by ref, and WeldResistance may change them. Their updated
            // values are then passed to WeldForm so that the formula text matches the resistance
            // actually used.
            double cantedLegsizeLeg = welLength;
            double crk_alpha_C = 1;
            double nomStress = connectionCalculator.WeldNominalStress(fu, angleRad);

            double wResistance = connectionCalculator.WeldResistance(nomStress, welLength, weldThickness, weldLegSize, ref cantedLegsizeLeg, ref crk_alpha_C);

            // Example: force (3, 4, 0) on an element of length 2 arrives as (1.5, 2, 0).
            // Multiplying by 2 gives magnitude 5, and with a resistance of 10 the unity check is
            // 0.5.
            vecBeg *= welLength;
            double welResistanceForce = vecBeg.Magnitude;
            double unityCheckWelds = welResistanceForce / wResistance;
            // A NaN resistance would make the ratio NaN. Both are zeroed so that the comparison
            // below stays meaningful.
            if (wResistance.Equals(double.NaN))
            {
                unityCheckWelds = 0.0;
                wResistance = 0.0;
            }
            // Using <= lets an equal value replace the stored one, so ties still return true and
            // refresh the form text.
            if (weldCheckData.UnityCheckStress <= unityCheckWelds)
            {
                weldCheckData.MaxUnityCheck = unityCheckWelds;
                weldCheckData.UnityCheckStress = unityCheckWelds;
                weldCheckData.Rnd = wResistance;
                weldCheckData.Fn = welResistanceForce;
                weldCheckData.Form = connectionCalculator.WeldForm(nomStress, fu, angleRad, cantedLegsizeLeg, weldThickness, crk_alpha_C, welResistanceForce, wResistance, unityCheckWelds, designResistance);
                // This only sets CheckStatus to false; it is never set back to true here, so one
                // failing element marks the whole record as failed.
                if(weldCheckData.UnityCheckStress > 1.0)
                {
                    weldCheckData.CheckStatus = false;                
                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// AISC path: takes the element with the highest criteria[1] for the weld's plate and
        /// builds its force vector from the stresses times the element area. It then runs the force
        /// check and fills the descriptive fields only when that check updated the record. If the
        /// plate has criteria but no stress entry, or the element is not in mappedFemElems, the
        /// record is left untouched.
        /// </summary>
        private void SetDataWeldCheckAISC(ICalculator connectionCalculator, WeldCheckResData weldCheckDataTemp, IWeld weldData, IDictionary<int, IDictionary<int, float[]>> weldCriteria, IDictionary<int, IDictionary<int, float[]>> weldStresses, string loadCaseName, int loadCaseId, bool opposite, IDictionary<int, IFemElement2D> mappedFemElems)
        {

            // An identity matrix, so the angle in WeldResistanceForces is measured against the
            // global X axis.
            Matrix44 weldPlaneLCS = new Matrix44();
            weldPlaneLCS.SetToIdentity();
            // The opposite flag selects which plate id of the weld the results are looked up
            // under.
            int plateID = AnalysisModelCreatorOperations.GetProperWeldPlateId(weldData, opposite);
            IDictionary<int, float[]> weldElementCriteria;
            if (weldCriteria.TryGetValue(plateID, out weldElementCriteria))
            {
                int maxElementID = 0;
                float maxEqStress = 0;
                float maxEgStrain = 0;
                GetCriticalWeldCriteria(weldElementCriteria, out maxElementID, out maxEqStress, out maxEgStrain);

                IDictionary<int, float[]> weldElementsStress;
                if (weldStresses.TryGetValue(plateID, out weldElementsStress))
                {
                    float sigmaPerpendicular, taux, tauy;
                    GetWeldStresses(weldElementsStress, maxElementID, out sigmaPerpendicular, out taux, out tauy);

                    IFemElement2D FEelem = null;
                    if (mappedFemElems.TryGetValue(maxElementID, out FEelem))
                    {

                        IPoint3D node0;
                        conItemFEM.AnalysisModel.MapedNodes.TryGetValue(FEelem.IdNode0, out node0);
                        IPoint3D node1;
                        conItemFEM.AnalysisModel.MapedNodes.TryGetValue(FEelem.IdNode1, out node1);

                        // Element length between its two mapped nodes; it is used both to spread
                        // the force per unit length and as the length for the resistance.
                        double elLength = node0.Distance(node1);

                        double sigmaPerpendicularForce = sigmaPerpendicular * FEelem.Area;
                        double tauxForce = taux * FEelem.Area;
                        double tauyForce = tauy * FEelem.Area;

                        // Component order: the two shear forces in X and Y, then the perpendicular
                        // force in Z.
                        Vector3D fORCE = new Vector3D(tauxForce, tauyForce, sigmaPerpendicularForce);

                        Vector3D unitVector = fORCE / elLength;

                        double weldLegSize = GetWeldLegSizeElastic(weldData);

                        if (WeldResistanceForces(unitVector, weldData.Size, weldLegSize, elLength, weldData.Material, connectionCalculator, weldCheckDataTemp, weldPlaneLCS))
                        {
                            weldCheckDataTemp.WeldEval = 4;
                            IWeldGeometry geometry = weldData.WeldType.HasFlag(WeldTypeCode.WeldIntermittant) ? (weldData as IIntermittentWeld).GetIntermittentSegments() : weldData.Geometry;
                            weldCheckDataTemp.Length = geometry.Line1.GetLength();
                            weldCheckDataTemp.LengthElem = elLength;
                            weldCheckDataTemp.LoadCase = loadCaseName;
                            weldCheckDataTemp.LoadCaseId = loadCaseId;

                            weldCheckDataTemp.Items.Add(weldData.UniqueId);
                            weldCheckDataTemp.MaterialName = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetCriticalMaterialName(weldData);
                            weldCheckDataTemp.PlasticStrain = maxEgStrain;
                            weldCheckDataTemp.MaxEquivalentStress = maxEqStress;
                            // SetWeldStresses clears and rebuilds ForcesAllItems for this plate
                            // only.
                            SetWeldStresses(weldCheckDataTemp, conItemFEM, plateID, weldElementCriteria, weldElementsStress);
                            SetPlateName(weldData, weldCheckDataTemp, opposite);
                            SetWeldProperty(weldData, weldCheckDataTemp, opposite);
                            SetWeldResistance(weldData, weldCheckDataTemp, connectionCalculator);

                            return;
                        }
                    }
                }
            }
            else
            {
                // No criteria for this plate: every result is set to NaN and only the names,
                // geometry and properties are filled, so the weld still appears with empty
                // results.
                weldCheckDataTemp.PlasticStrain = Double.NaN;
                weldCheckDataTemp.MaxEquivalentStress = Double.NaN;
                weldCheckDataTemp.SigmaPerpendicularResistance = Double.NaN;
                weldCheckDataTemp.SigmaPerpendicular = Double.NaN;
                weldCheckDataTemp.Taux = Double.NaN;
                weldCheckDataTemp.Tauy = Double.NaN;
                weldCheckDataTemp.UnityCheckStress = Double.NaN;
                weldCheckDataTemp.PlasticCapacity = Double.NaN;
                weldCheckDataTemp.WeldType2 = WeldTypeCode.WeldFull;
                weldCheckDataTemp.Fn = Double.NaN;
                weldCheckDataTemp.Form = string.Empty;

                weldCheckDataTemp.Items.Add(weldData.UniqueId);
                weldCheckDataTemp.LoadCase = loadCaseName;
                weldCheckDataTemp.LoadCaseId = loadCaseId;
                weldCheckDataTemp.Name = weldData.Name;
                IWeldGeometry geometry = weldData.WeldType.HasFlag(WeldTypeCode.WeldIntermittant) ? (weldData as IIntermittentWeld).GetIntermittentSegments() : weldData.Geometry;
                weldCheckDataTemp.Length = geometry.Line1.GetLength(); ;
                weldCheckDataTemp.MaterialName = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetCriticalMaterialName(weldData);
                // Always uses the non-opposite side here, so the WeldBackIntermittant blanking in
                // SetPlateName never applies on this branch.
                SetPlateName(weldData, weldCheckDataTemp, false);
                SetWeldProperty(weldData, weldCheckDataTemp, false);
            }
        }

        /// <summary>
        /// Only acts on welds whose type has the WeldFull flag. Those get NaN for every stress,
        /// capacity and resistance value, and only the name, material and weld properties are set.
        /// Other weld types are left unchanged.
        /// </summary>
        private void SetBevel(IWeld weld, WeldCheckResData weldCheckDataTemp)
        {

            if (weld.WeldType.HasFlag(WeldTypeCode.WeldFull))
            {
                weldCheckDataTemp.PlasticStrain = Double.NaN;
                weldCheckDataTemp.MaxEquivalentStress = Double.NaN;
                weldCheckDataTemp.LengthElem = Double.NaN;
                weldCheckDataTemp.SigmaPerpendicularResistance = Double.NaN;
                weldCheckDataTemp.SigmaPerpendicular = Double.NaN;
                weldCheckDataTemp.Taux = Double.NaN;
                weldCheckDataTemp.Tauy = Double.NaN;
                weldCheckDataTemp.UnityCheckStress = Double.NaN;
                weldCheckDataTemp.PlasticCapacity = Double.NaN;
                weldCheckDataTemp.WeldType2 = WeldTypeCode.WeldFull;
                weldCheckDataTemp.Fn = Double.NaN;
                weldCheckDataTemp.Form = string.Empty;
                weldCheckDataTemp.Name = weld.Name;
                weldCheckDataTemp.MaterialName = weld.Material.Name;
                weldCheckDataTemp.Rnd = double.NaN;
                // The name falls back to the weld name when the first connected part is not a
                // plate.
                IPlate plate1 = weld.ConnectedParts[0] as IPlate;
                if (plate1 != null)
                {
                    weldCheckDataTemp.Name = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetPlateName(plate1, ConnectionModel);
                }
                SetWeldProperty(weld, weldCheckDataTemp, false);
            }
        }

        /// <summary>
        /// EN path: copies the stresses of the element with the highest criteria[1] straight into
        /// the record and adds resistances through SetWeldResistance. The unity check is not
        /// computed here; StoreMaximum derives it later from these fields. If criteria exist but
        /// stresses do not, nothing is written.
        /// </summary>
        private void SetDataWeldCheckEN(ICalculator connectionCalculator, WeldCheckResData weldCheckDataTemp, IWeld weldData, IDictionary<int, IDictionary<int, float[]>> weldCriteria, IDictionary<int, IDictionary<int, float[]>> weldStresses, string loadCaseName, int loadCaseId, bool opposite)
        {

            int plateID = AnalysisModelCreatorOperations.GetProperWeldPlateId(weldData, opposite);
            IDictionary<int, float[]> weldElementCriteria;
            if (weldCriteria.TryGetValue(plateID, out weldElementCriteria))
            {
                int maxElementID;
                float maxEqStress;
                float maxEgStrain;
                GetCriticalWeldCriteria(weldElementCriteria, out maxElementID, out maxEqStress, out maxEgStrain);

                IDictionary<int, float[]> weldElementsStress;
                if (weldStresses.TryGetValue(plateID, out weldElementsStress))
                {
                    float sigmaPerpendicular, taux, tauy;
                    GetWeldStresses(weldElementsStress, maxElementID, out sigmaPerpendicular, out taux, out tauy);

                    weldCheckDataTemp.WeldEval = 4;
                    weldCheckDataTemp.PlasticStrain = maxEgStrain;
                    weldCheckDataTemp.MaxEquivalentStress = maxEqStress;
                    weldCheckDataTemp.SigmaPerpendicular = sigmaPerpendicular;
                    weldCheckDataTemp.Taux = taux;
                    weldCheckDataTemp.Tauy = tauy;

                    weldCheckDataTemp.Items.Add(weldData.UniqueId);
                    weldCheckDataTemp.LoadCase = loadCaseName;
                    weldCheckDataTemp.LoadCaseId = loadCaseId;
                    weldCheckDataTemp.Name = weldData.Name;
                    IWeldGeometry geometry = weldData.WeldType.HasFlag(WeldTypeCode.WeldIntermittant) ? (weldData as IIntermittentWeld).GetIntermittentSegments() : weldData.Geometry;
                    weldCheckDataTemp.Length = geometry.Line1.GetLength();
                    weldCheckDataTemp.MaterialName = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetCriticalMaterialName(weldData);
                    SetWeldStresses(weldCheckDataTemp, conItemFEM, plateID, weldElementCriteria, weldElementsStress);
                    SetPlateName(weldData, weldCheckDataTemp, opposite);
                    SetWeldProperty(weldData, weldCheckDataTemp, opposite);
                    SetWeldResistance(weldData, weldCheckDataTemp, connectionCalculator);

                    return;

                }
            }
            else
            {
                // Unlike the AISC branch, this also sets MaxUnityCheck to NaN, but it does not
                // touch WeldType2, Fn or Form.
                weldCheckDataTemp.MaxEquivalentStress = Double.NaN;
                weldCheckDataTemp.PlasticStrain = Double.NaN;
                weldCheckDataTemp.SigmaPerpendicularResistance = Double.NaN;
                weldCheckDataTemp.SigmaPerpendicular = Double.NaN;
                weldCheckDataTemp.Taux = Double.NaN;
                weldCheckDataTemp.Tauy = Double.NaN;
                weldCheckDataTemp.UnityCheckStress = Double.NaN;
                weldCheckDataTemp.MaxUnityCheck = Double.NaN;
                weldCheckDataTemp.PlasticCapacity = Double.NaN;
                weldCheckDataTemp.Items.Add(weldData.UniqueId);
                weldCheckDataTemp.LoadCase = loadCaseName;
                weldCheckDataTemp.LoadCaseId = loadCaseId;
                weldCheckDataTemp.Name = weldData.Name;
                IWeldGeometry geometry = weldData.WeldType.HasFlag(WeldTypeCode.WeldIntermittant) ? (weldData as IIntermittentWeld).GetIntermittentSegments() : weldData.Geometry;
                weldCheckDataTemp.Length = geometry.Line1.GetLength();
                weldCheckDataTemp.MaterialName = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetCriticalMaterialName(weldData);
                SetPlateName(weldData, weldCheckDataTemp, false);
                SetWeldProperty(weldData, weldCheckDataTemp, false);

            }
        }

        /// <summary>
        /// Rebuilds ForcesAllItems as a single entry for this plate id. That entry maps node ids to
        /// six-value arrays, where index 3 holds the current element's criteria[1] and index 4 the
        /// previous element's value. The arrays follow the element order of the weld map, and a gap
        /// between elements adds an extra node entry that closes the previous run.
        /// </summary>
        public static void SetWeldStresses(WeldCheckResData weldCheckData, IConItemFEM conItemFEM, int weldStructElem2D, IDictionary<int, float[]> weldElementCriteria, IDictionary<int, float[]> weldElementsStress)
        {

            // Cleared first, so data from an earlier weld never remains when the weld id is
            // missing from the map.
            weldCheckData.ForcesAllItems.Clear();
            IList<IFemElement2D> weldalementsIDs;
            if (conItemFEM.AnalysisModel.MapWeldElements.TryGetValue(weldStructElem2D, out weldalementsIDs))
            {
                IDictionary<int, float[]> forces = new Dictionary<int, float[]>();
                weldCheckData.ForcesAllItems.Add(weldStructElem2D, forces);

                //unity check stress for out of node element

                float outdc = 0f;
                IPoint3D ppt = null;
                int outn = 0;
                
                for (int cntElm = 0; cntElm < weldalementsIDs.Count; cntElm++)
                {
                    IFemElement2D feElem = weldalementsIDs[cntElm];
                    float[] weldElement, criteria;
                    if (weldElementCriteria.TryGetValue(feElem.ID, out criteria))
                    {
                        if (weldElementsStress.TryGetValue(feElem.ID, out weldElement))
                        {
                            IPoint3D node0;
                            conItemFEM.AnalysisModel.MapedNodes.TryGetValue(feElem.IdNode0, out node0);
                            IPoint3D node1;
                            conItemFEM.AnalysisModel.MapedNodes.TryGetValue(feElem.IdNode1, out node1);

                            // Only the element at list index 0 seeds outdc with its own value. If
                            // that element has no criteria, outdc starts at 0.
                            if (cntElm == 0)
                            {
                                outdc = criteria[1];
                            }
                            // When the previous element's end node is more than 0.002 from this
                            // start node, the previous end node gets an entry with only index 4
                            // set, and outdc resets to 0. Example: A (n1→n2, 0.5) then B (n2→n3,
                            // 0.8) give n1 {0.5, 0.5}, n2 {0.8, 0.5}, n3 {0.8, 0.8} at indices 3
                            // and 4.
                            if (WeldGap(ppt, node0))
                            {
                                forces.Add(outn, new float[] { 0f, 0f, 0f, 0f, outdc, 0f });
                                outdc = 0f;
                            }

                            // Dictionary.Add throws if a node id repeats, so each start node, gap
                            // node and final end node must be distinct.
                            forces.Add(feElem.IdNode0, new float[] { 0f, 0f, 0f, criteria[1], outdc, 0f });
                            outdc = criteria[1];

                            // The closing end-node entry is added only when the last element in
                            // the list itself had criteria and stresses.
                            if (cntElm == weldalementsIDs.Count - 1)
                            {
                                forces.Add(feElem.IdNode1, new float[] { 0f, 0f, 0f, criteria[1], outdc, 0f });
                            }

                            ppt = node1;
                            outn = feElem.IdNode1;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when both points exist and lie more than 0.002 apart, so the first element,
        /// whose previous point is null, never counts as a gap.
        /// </summary>
        internal static bool WeldGap(IPoint3D tt,IPoint3D pt)
        {
            if (tt != null && pt != null && tt.Distance(pt) > 0.002)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills the resistances and correlation coefficient from the weld's fu. For a material
        /// that is not IMatSteel these fields keep their previous values, which for the EN path is
        /// what StoreMaximum divides by.
        /// </summary>
        private void SetWeldResistance(IWeld weldData, WeldCheckResData weldCheckDataTemp, ICalculator connectionCalculator)
        {
            if (weldData.Material is IMatSteel)
            {
                double fu = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.WeldFu(weldData);
                weldCheckDataTemp.SigmaPerpendicularResistance = connectionCalculator.WeldPerpendicularResistance(fu);
                weldCheckDataTemp.EquivalentStressResistance = connectionCalculator.WeldEquivalentStressResistance(fu);
                weldCheckDataTemp.MaterialFu = fu;
                weldCheckDataTemp.BetaW = connectionCalculator.GetCorelationCoeff(fu);
            }
        }

        /// <summary>
        /// The leg size is the weld size times √2, so a size of 5 gives about 7.07.
        /// </summary>
        public static double LegSize(IWeld weldData, bool opposite)
        {
            return weldData.Size * Math.Sqrt(2);
        }

        private void SetWeldProperty(IWeld weldData, WeldCheckResData weldCheckDataTemp, bool opposite)
        {
            weldCheckDataTemp.LegSize = LegSize(weldData, opposite);
            weldCheckDataTemp.DesignedThickness = weldData.Size;
            weldCheckDataTemp.WeldType2 = weldData.WeldType;
        }

        /// <summary>
        /// Reads indices 1, 2 and 7 of the element's stress array into the three outputs. If the
        /// element id is missing, all three stay 0.
        /// </summary>
        private void GetWeldStresses(IDictionary<int, float[]> weldStresses, int maxElementID, out float sigmaPerpendicular, out float taux, out float tauy)
        {
            sigmaPerpendicular = taux = tauy = 0f;
            float[] weldStress;
            if (weldStresses.TryGetValue(maxElementID, out weldStress))
            {
                sigmaPerpendicular = weldStress[1];
                taux = weldStress[2];
                tauy = weldStress[7];
            }
        }

        /// <summary>
        /// Scans for the largest value at index 1, taking index 0 of the same array as the strain.
        /// Because the comparison is strict, ties keep the earlier entry. If no value is above 0,
        /// the id is the first key, both values are 0 and the method returns false. If the
        /// dictionary is empty, the id is 0.
        /// </summary>
        private bool GetCriticalWeldCriteria(IDictionary<int, float[]> weldElements, out int maxElementID, out float maxEqStress, out float maxEgStrain)
        {

            bool fnd = false;

            maxElementID = weldElements.Keys.FirstOrDefault();
            maxEqStress = 0f;
            maxEgStrain = 0f;
            foreach (var item in weldElements)
            {
                if (maxEqStress < item.Value[1])
                {
                    maxEgStrain = item.Value[0];
                    maxEqStress = item.Value[1];
                    maxElementID = item.Key;
                    fnd = true;
                }
            }
            return fnd;
        }

        /// <summary>
        /// Name comes from the first connected part and JoinedItemName from the second, when each
        /// is a plate. Both are blanked on the opposite side of a WeldBackIntermittant weld, but
        /// only when the second part is a plate.
        /// </summary>
        private void SetPlateName(IWeld weldData, WeldCheckResData weldCheckDataTemp, bool opposite)
        {
            IPlate plate1 = weldData.ConnectedParts[0] as IPlate;
            IPlate plate2 = weldData.ConnectedParts[1] as IPlate;
            if (plate1 != null)
            {
                weldCheckDataTemp.Name = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetPlateName(plate1, ConnectionModel);
            }
            if (plate2 != null)
            {
                weldCheckDataTemp.JoinedItemName = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetPlateName(plate2, ConnectionModel);
                if (opposite && weldData.WeldType.HasFlag(WeldTypeCode.WeldBackIntermittant))
                {
                    weldCheckDataTemp.Name = string.Empty;
                    weldCheckDataTemp.JoinedItemName = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same rule as StoreMaximum (two-argument): replaces the stored record when the new
        /// equivalent stress is strictly higher. The stored area sums are saved before the copy and
        /// restored after it, so they keep accumulating across replacements.
        /// </summary>
        private bool StoreMaximumSaveAreas(WeldCheckResData weldCheckDataMaxOperation, WeldCheckResData weldCheckData)
        {
            if (weldCheckDataMaxOperation.MaxEquivalentStress < weldCheckData.MaxEquivalentStress)
            {

                double area = weldCheckDataMaxOperation.PlasticCapacityArea;
                double areaValue = weldCheckDataMaxOperation.PlasticCapacityAreaVal;
                WeldCheckResData.Copy(weldCheckData, weldCheckDataMaxOperation);
                weldCheckDataMaxOperation.PlasticCapacityArea = area;
                weldCheckDataMaxOperation.PlasticCapacityAreaVal = areaValue;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the stored record with the new one only when its equivalent stress is strictly
        /// higher. Returns whether it did.
        /// </summary>
        private bool StoreMaximum(WeldCheckResData weldCheckDataMaxOperation, WeldCheckResData weldCheckData)
        {
            if (weldCheckDataMaxOperation.MaxEquivalentStress < weldCheckData.MaxEquivalentStress)
            {
                WeldCheckResData.Copy(weldCheckData, weldCheckDataMaxOperation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the worst record per weld id. Records whose designed thickness is below 0.0001 are
        /// ignored. For IS800 and EN1993_1_8 the unity check is first computed as the larger of
        /// |σ⊥| over its resistance and the equivalent stress over its resistance. Other codes
        /// compare the UnityCheckStress that is already set.
        /// </summary>
        private void StoreMaximum(int weldStructElem2D, Dictionary<int, WeldCheckResData> weldCheckDatas, WeldCheckResData weldCheckDataTemp)
        {
            //throat thikness is 0.0
            if (weldCheckDataTemp.DesignedThickness < 0.0001)
            {
                return;
            }
            WeldCheckResData weldCheckDataResulting;
            if (weldCheckDatas.TryGetValue(weldStructElem2D, out weldCheckDataResulting))
            {
                bool unity = false;
                if (DesignCode == CodeType.IS800 || DesignCode == CodeType.EN1993_1_8)
                {
                    // Example: σ⊥ = −200 with a resistance of 400 gives 0.5; an equivalent stress
                    // of 300 with a resistance of 360 gives about 0.833; the unity check is 0.833.
                    double first_check = Math.Abs(weldCheckDataTemp.SigmaPerpendicular) / weldCheckDataTemp.SigmaPerpendicularResistance;
                    double second_check = weldCheckDataTemp.MaxEquivalentStress / weldCheckDataTemp.EquivalentStressResistance;
                    weldCheckDataTemp.UnityCheckStress = Math.Max(first_check, second_check);
                    // A strictly higher value is needed to replace the stored record, so on a tie
                    // the first record stays.
                    unity = weldCheckDataResulting.UnityCheckStress < weldCheckDataTemp.UnityCheckStress;
                }
                else
                {
                    unity = weldCheckDataResulting.UnityCheckStress < weldCheckDataTemp.UnityCheckStress;
                }
                if (unity)
                {
                    WeldCheckResData.Copy(weldCheckDataTemp, weldCheckDataResulting);
                }
            }
            else
            {
                if (DesignCode == CodeType.IS800 || DesignCode == CodeType.EN1993_1_8)
                {
                    double first_check = Math.Abs(weldCheckDataTemp.SigmaPerpendicular) / weldCheckDataTemp.SigmaPerpendicularResistance;
                    double second_check = weldCheckDataTemp.MaxEquivalentStress / weldCheckDataTemp.EquivalentStressResistance;
                    weldCheckDataTemp.UnityCheckStress = Math.Max(first_check, second_check);
                }
                // The temporary instance itself is stored rather than a copy, so later writes to
                // it change the kept result, and later winners are copied into it.
                weldCheckDatas.Add(weldStructElem2D, weldCheckDataTemp);
            }
        }

        /// <summary>
        /// Asks the result manager for the weld stress-vector reader and applies the current result
        /// settings before reading. Returns a new dictionary keyed by plate id and then by element
        /// id, filled from the analysis model.
        /// </summary>
        public static IDictionary<int, IDictionary<int, float[]>> ReadWeldStresses(IConItemFEM conItemFEM, IConnectionModel ConnectionModel)
        {


            IGeneralResultsReader reader = conItemFEM.ResultManagerFEM.GetReader(TypeResults.WeldStressVectors);
            reader.ResultSettings = conItemFEM.ResultsData.ResultsSettings;
            var weldElementsStresses = new Dictionary<int, IDictionary<int, float[]>>();
            reader.GetWeldValueStressElements(conItemFEM.AnalysisModel, weldElementsStresses);
            return weldElementsStresses;
        }

        /// <summary>
        /// Like ReadWeldStresses, but reads the weld criteria. The inner arrays are the ones whose
        /// index 0 and 1 GetCriticalWeldCriteria treats as strain and equivalent stress.
        /// </summary>
        public static IDictionary<int, IDictionary<int, float[]>> ReadWeldCriteria(IConItemFEM conItemFEM, IConnectionModel ConnectionModel)
        {

    
            IGeneralResultsReader reader = conItemFEM.ResultManagerFEM.GetReader(TypeResults.WeldCriteria);
            reader.ResultSettings = conItemFEM.ResultsData.ResultsSettings;
            var weldElementsCriteria = new Dictionary<int, IDictionary<int, float[]>>();
            reader.GetWeldValueCriteriaElements(conItemFEM.AnalysisModel, weldElementsCriteria);
            return weldElementsCriteria;
        }
    }
}
