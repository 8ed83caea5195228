/*
 * Collects helper routines that read the analysis results of a structural member state for
 * display. Some methods test whether results exist for an analysis type or gather reinforced
 * concrete section check results per design member. Others map result, check, calculation,
 * combination and load case enums to UI resource strings. The rest work on nonlinear frame
 * results: they turn one cross-section mesh and its node values into nodes, 2D elements and
 * per-element values with a min/max range, optionally averaged per node, and scan load cases for
 * extreme values. All methods are static and keep no shared state, so they can be called in any
 * order.
 */
using AnalysisModel;
using GALVENO.Analysis;
using CI.DataModel;
using CI.GraphicModel;
using CI.GraphicModel.Mesh;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.Results.Checks;
using GALVENO.Services;
using GALVENO.Services.Checks;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Load;
using GALVENO.StructModel.Loading.Types;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Concrete.Results;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services.RCS;
using ModelStructures.GraphicModel;
using PrideZa.SMemberBasicTypes;
using PrideZa.SMemberStore.States;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PrideZa.SMember.Helpers
{
    public static class ResultsTools
    {
        #region Methods

        /// <summary>
        /// Returns true when the results slot matching the analysis type is non-null.
        /// LateralReadyLoadsAnalysis and CssAnalysis both test CssResults. FrameAxisLinear has no
        /// switch case, so it falls through to the element-count test below, whether or not
        /// CheckResults exists. Any other type, or a missing CheckResults for the switched types,
        /// yields false.
        /// </summary>
        public static bool ExistsResults(SolverAnalysisType analysisType, SMemberState state)
        {
            Results results = state.Results;
            SMemberCheckResults checkResults = results?.CheckResults;
            if (checkResults != null)
            {
                switch (analysisType)
                {
                    case SolverAnalysisType.GlobalElastic:
                        return checkResults.FeResults != null;
                    case SolverAnalysisType.CssAnalysis:
                        return checkResults.CssResults != null;
                    case SolverAnalysisType.FunctionDesignerAnalysis:
                        return checkResults.FunctionDesignerResults != null;
                    case SolverAnalysisType.BimAnalysis:
                        return checkResults.PluginResults != null;
                    case SolverAnalysisType.LateralReadyLoadsAnalysis:
                        return checkResults.CssResults != null;
                    case SolverAnalysisType.GlobalNonlinear:
                        return checkResults.NonlinearResults != null;
                }
            }

            // For FrameAxisLinear, non-null result collections are not enough: the design member
            // model must contain at least one 1D element, or else the global model must. Either
            // one being non-empty makes the result true.
            if (analysisType == SolverAnalysisType.FrameAxisLinear)
            {
                //check if results are not empty
                bool isNonEmptyResults = false;

                //design member analysis
                var elements = state.Results?.FemResults?.DesignMemberModel?.Elements1D;

                if (elements != null)
                    isNonEmptyResults = elements.Count > 0;

                if (!isNonEmptyResults)
                {
                    // global analysis
                    elements = state.Results?.FemResults?.GlobalModel?.Elements1D;

                    if (elements != null)
                        isNonEmptyResults = elements.Count > 0;
                }

                return isNonEmptyResults;
                
            }

            return false;
        }

        /// <summary>
        /// Builds a map from design member id to its RCS check result, always queried for a fixed
        /// load case with Id 1. Returns null when there is no RCS summary, but returns an empty map
        /// when the structure or its members cannot be reached.
        /// </summary>
        public static Dictionary<int, ICheckResult1DKey> GetRcsResults(SMemberState state)
        {
            var result = new Dictionary<int, ICheckResult1DKey>();
            var rcsSummary = state.Results.CheckResults?.RcsCrossSectionsSummary;
            if (rcsSummary == null)
            {
                return null;
            }

            var model = state.MergedData;
            var subStructure = model != null ? model.GetStructure() : null;
            var loadCase = new LoadCase() { Id = 1 };

            var members = subStructure?.SubStructureGeometry?.GetMemberElements();
            if (members != null)
            {
                foreach (var member in members)
                {
                    // Each member is looked up with the same check GUID. Members with no result
                    // for that check are skipped.
                    Guid rcsCheckGuid = RcsSupport.ResConcreteCheckGUID;
                    var rcsCheck = rcsSummary.GetCheckResult1D(rcsCheckGuid, member.DesignMember, loadCase);
                    if (rcsCheck != null)
                    {
                        // Keyed by design member id, so several member elements sharing one design
                        // member leave a single entry: the last non-null result found.
                        result.AddOrUpdate(member.DesignMember.Id, rcsCheck);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same lookup as the state overload, but the substructure is taken from the presentation
        /// data's state container under the input model key. A missing or geometry-less model gives
        /// an empty map, while a missing RCS summary gives null.
        /// </summary>
        public static Dictionary<int, ICheckResult1DKey> GetRcsResults(IPresentationData source)
        {
            var result = new Dictionary<int, ICheckResult1DKey>();
            var rcsSummary = source.Results.CheckResults?.RcsCrossSectionsSummary;
            if (rcsSummary == null)
            {
                return null;
            }

            ISubStructure model;
            var containsModel = source.States.GetContainer<ISubStructure>().TryGetValue(source.InputModelKey, out model);
            if (model != null && model.SubStructureGeometry != null)
            {
                var members = model.SubStructureGeometry.GetMemberElements();
                var loadCase = new LoadCase() { Id = 1 };

                foreach (var member in members)
                {
                    Guid rcsCheckGuid = RcsSupport.ResConcreteCheckGUID;
                    var rcsCheck = rcsSummary.GetCheckResult1D(rcsCheckGuid, member.DesignMember, loadCase);
                    if (rcsCheck != null)
                    {
                        result.AddOrUpdate(member.DesignMember.Id, rcsCheck);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reports availability by querying only the first member element returned by the geometry.
        /// The loop returns on its first pass, so later members are never checked. No summary, no
        /// structure or no members all give false.
        /// </summary>
        public static bool CheckRcsResultsAvailability(SMemberState state)
        {
            var rcsSummary = state.Results.CheckResults?.RcsCrossSectionsSummary;
            if (rcsSummary == null)
            {
                return false;
            }

            var model = state.MergedData;
            var subStructure = model != null ? model.GetStructure() : null;
            var loadCase = new LoadCase() { Id = 1 };

            var members = subStructure?.SubStructureGeometry?.GetMemberElements();
            if (members != null)
            {
                foreach (var member in members)
                {
                    Guid rcsCheckGuid = RcsSupport.ResConcreteCheckGUID;
                    var rcsCheck = rcsSummary.GetCheckResult1D(rcsCheckGuid, member.DesignMember, loadCase);
                    return rcsCheck != null;
                }
            }

            return false;
        }

        /// <summary>
        /// An empty calculator id means the zone result itself is wanted, cast to the base result
        /// type. In that case a zone result that does not implement IResultCheckBase gives null.
        /// Any other id asks the zone for that calculator's result.
        /// </summary>
        public static IResultCheckBase GetResult(IConcreteZoneCheckResult result, Guid calculatorId)
        {
            if (calculatorId == Guid.Empty)
            {
                return result as IResultCheckBase;
            }

            return result.GetCheckResult(calculatorId);
        }

        /// <summary>
        /// Resolves the name of the load case that governs the given result. It returns an empty
        /// string when the loading, zone or specific result is null, when the extreme load case id
        /// is not positive, or when no load case has that id.
        /// </summary>
        public static string GetLoadingExtremeName(ISubStructureLoading subStructureLoading, IConcreteZoneCheckResult zone, IResultCheckBase specificResult)
        {
            string name = string.Empty;
            if (subStructureLoading != null && zone != null)
            {
                if (specificResult != null)
                {
                    // When the specific result is a zone result whose main result is an overall
                    // check, its cyclic result is used instead to find the extreme load case.
                    if (specificResult is IConcreteZoneCheckResult czRes)
                    {
                        if (czRes.MainResult is ResOverallCheck r)
                        {
                            specificResult = r.CyclicResult;
                        }
                    }

                    var idLc = CIExtension.GetExtremeLoadCase(zone, specificResult);
                    if (idLc > 0)
                    {
                        var lc = subStructureLoading.GetAllLoadCases().FirstOrDefault(c => c.Id == idLc);
                        if (lc != null)
                        {
                            name = lc.Name;
                        }
                    }
                }
            }

            return name;
        }


        /// <summary>
        /// Warnings share the OK icon with passed checks. Failures and calculation errors share the
        /// error icon. Every other status, including unlisted values, gets the not-OK icon.
        /// </summary>
        public static string GetResultStatus(CheckResult status)
        {
            switch (status)
            {
                case CheckResult.CheckOk:
                case CheckResult.CheckWarning:
                    return UiRes.IconOk;

                case CheckResult.CheckFailed:
                case CheckResult.CheckCalcError:
                    return UiRes.IconError;

                default:
                    return UiRes.IconNotOk;
            }
        }

        /// <summary>
        /// Gets the name of the result to be used to prefetch translation (CheckResultInx)
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetStringResultType(CheckResultInx type)
        {
            switch (type)
            {
                case CheckResultInx.Unity:
                    return UiRes.UnityUR_UR;

                case CheckResultInx.Capacity:
                    return UiRes.CheckCapacity_CheckCapacity;

                case CheckResultInx.Response:
                    return UiRes.CheckResponse_CheckResponse;

                case CheckResultInx.Shear:
                    return UiRes.CheckShear_CheckShear;

                case CheckResultInx.Torsion:
                    return UiRes.CheckTorsion_CheckTorsion;

                case CheckResultInx.Interaction:
                    return UiRes.CheckInteraction_CheckInteraction;

                case CheckResultInx.StressLimitation:
                    return UiRes.CheckStressLimitation_CheckStressLimitation;

                case CheckResultInx.CrackWidth:
                    return UiRes.CheckCrackWidth_CheckCrackWidth;

                case CheckResultInx.Fatigue:
                    return UiRes.Fatigue_Fatigue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps a check value type to its display string. Types without a case return an empty
        /// string.
        /// </summary>
        public static string GetStringCheckValueType(CheckValueType type)
        {
            switch (type)
            {
                case CheckValueType.ReinfSigmaSk:
                    return UiRes.ReinfSigmaSk_ReinfSigmaSk;

                case CheckValueType.ReinfSigmaS:
                    return UiRes.ReinfSigmaS_ReinfSigmaS;

                case CheckValueType.CoreSigmaC:
                    return UiRes.CoreSigmaC_CoreSigmaC;

                case CheckValueType.CoreWc:
                    return UiRes.CoreWc_CoreWc;

                case CheckValueType.Uc:
                    return UiRes.Uc_Uc;

                case CheckValueType.ReinfLambda:
                    return UiRes.ReinfLambda_ReinfLambda;      

                case CheckValueType.Anchorage:
                    return UiRes.Anchorage_Anchorage_Anchorage;
            }

            return string.Empty;
        }

        /// <summary>
        /// Groups calculation types under the check headings used by GetStringResultType. For
        /// example, all three CheckAindep NxMyMz variants map to the interaction text, and the two
        /// reinforcement stress types plus the concrete stress type map to stress limitation.
        /// Unlisted types return an empty string.
        /// </summary>
        public static string GetStringCalculationType(CalculationType type)
        {
            switch (type)
            {
                case CalculationType.Capacity:
                    return UiRes.CheckCapacity_CheckCapacity;

                case CalculationType.Response:
                    return UiRes.CheckResponse_CheckResponse;

                case CalculationType.Shear:
                    return UiRes.CheckShear_CheckShear;

                case CalculationType.Torsion:
                    return UiRes.CheckTorsion_CheckTorsion;

                case CalculationType.CheckAindepNxMyMzVzVy:
                case CalculationType.CheckAindepNxMyMzVz:
                case CalculationType.CheckAindepNxMyMzVy:
                    return UiRes.CheckInteraction_CheckInteraction;

                case CalculationType.ReinfAindepSigmaSk:
                case CalculationType.ReinfAindepSigmaS:
                case CalculationType.CoreAindepSigmaC:
                    return UiRes.CheckStressLimitation_CheckStressLimitation;

                case CalculationType.CrackWidth:
                    return UiRes.CheckCrackWidth_CheckCrackWidth;

                case CalculationType.Fatigue:
                    return UiRes.Fatigue_Fatigue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Several combination types share one label. For example, plain ULS and ULS with results
        /// at element end both show the straight ULS text, and all six envelope kinds show the
        /// frame envelope text. Unlisted types hit the default and return an empty string.
        /// </summary>
        public static string GetStringCombinationType(CombinationType type)
        {
            switch (type)
            {
                case CombinationType.Uls:
                case CombinationType.UlsRcs_ResAtElemEnd:
                    return UiRes.CombinationTypeUlsStraight;

                case CombinationType.DeformUls:
                    return UiRes.CombinationTypeUlsFlexibility;

                case CombinationType.UlsIshidaRich:
                case CombinationType.UlsIshida:
                case CombinationType.UlsRcs_ResAtElemCrit:
                case CombinationType.UlsTwistingRcs_ResAtElemCrit:
                    return UiRes.CombinationDesign;

                case CombinationType.QprofundUlsNonlinOut:
                case CombinationType.QprofundSlsNonlinOut:
                case CombinationType.UlprofundNonlinQpreviousOut:
                case CombinationType.UlprofundNonlinNquasipOut:
                    return UiRes.CombinationTypeExt;

                case CombinationType.UlsRcs_AlignedRebar:
                    return UiRes.EnvelopeOriented;

                case CombinationType.UlsEnvelope:
                case CombinationType.Envelope:
                case CombinationType.UlsEnvelopeStraight:
                case CombinationType.SlsEnvelope:
                case CombinationType.SlsQpEnvelope:
                case CombinationType.AccEnvelope:
                    return UiRes.EnvelopeFrame;

                case CombinationType.UlsTopBotBySection:
                    return UiRes.UlsTopBotBySection;

                case CombinationType.UlprofundNonlinOut:
                    return UiRes.UlprofundNonlinOut;

                case CombinationType.UlsAcc:
                case CombinationType.UlsAccArmed:
                case CombinationType.UlsSeismic:
                    return UiRes.CombinationTypeAccidental;

                case CombinationType.Sls_ExtrFrame:
                    return UiRes.SlsFrame;

                case CombinationType.SlsQp_ExtrFrame:
                    return UiRes.SlsQpFrame;

                case CombinationType.Creep:
                    return UiRes.CreepGlobal;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fills the out parameters with the mesh of one cross-section result in one load case. The
        /// early returns leave empty collections and NaN min/max when the result is null or the
        /// load case or cross-section id is absent. The mesh is looked up by the result's MeshId
        /// without a presence check.
        /// </summary>
        public static void PreparePresenationObject(
                                                    FrameNLAAnalysisResults result,
                                                    int lcId,
                                                    int cssId,
                                                    CheckValueType valueType,
                                                    bool averageInNode,
                                                    out IDictionary<int, IPoint3D> nodes,
                                                    out IList<IAnalysisElemBase> femElements,
                                                    out IDictionary<int, ElementValuesBase> values,
                                                    out double min,
                                                    out double max)
        {
            min = double.NaN;
            max = double.NaN;
            nodes = new Dictionary<int, IPoint3D>();
            femElements = new List<IAnalysisElemBase>();
            values = new Dictionary<int, ElementValuesBase>();

            if (result == null)
            {
                return;
            }

            if (!result.ConcreteResults.TryGetValue(lcId, out ConcreteResults crs))
            {
                return;
            }

            if (!crs.CssResults.TryGetValue(cssId, out CssResult csResult))
            {
                return;
            }

            CssMesh mesh = result.CssMeshes[csResult.MeshId];

            // exports nodes
            foreach (var node in mesh.Nodes)
            {
                // Mesh nodes are planar, so each becomes a 3D point with Z fixed at 0, keyed by
                // the mesh node id.
                nodes[node.Key] = new Point3D(node.Value.X, node.Value.Y, 0);
            }

            // exports elements
            foreach (var el in mesh.Elements)
            {
                AnalysisModel.FemElement2D nv = new AnalysisModel.FemElement2D();
                nv.Id = el.Id;
                // The CSS flag starts false and is switched to true only when the element reaches
                // a fourth node. A three-node element therefore keeps it false.
                nv.SetCss(false);
                var ev = new ElementValues();

                int index = 0;
                // Each element node entry carries two ids. Its key is the node id stored in the
                // element and value record, while its value selects the node's entry in the
                // cross-section's NodeValues.
                foreach (var node in el.Nodes)
                {
                    float value = csResult.NodeValues[node.Value].Values.GetValue(valueType);
                    // NaN values are stored and ranged as 0, so missing values pull the min/max
                    // toward zero instead of poisoning the range.
                    if (float.IsNaN(value))
                    {
                        value = 0;
                    }

                    // The min/max pair starts as NaN, and the first value seeds both. If the mesh
                    // has no element nodes, both stay NaN.
                    if (double.IsNaN(min))
                    {
                        min = value;
                        max = value;
                    }
                    else
                    {
                        min = Math.Min(min, value);
                        max = Math.Max(max, value);
                    }

                    ev.Set(index, new ValueFloat(node.Key, value));

                    // Only the first four node positions are mapped to element corners. Any
                    // further nodes still get a value entry but no corner assignment.
                    switch (index)
                    {
                        case 0:
                            nv.SetAtNode1(node.Key);
                            break;

                        case 1:
                            nv.SetAtNode2(node.Key);
                            break;

                        case 2:
                            nv.SetAtNode3(node.Key);
                            break;

                        case 3:
                            nv.SetAtNode4(node.Key);
                            nv.SetCss(true);
                            break;
                    }

                    index++;
                }

                femElements.Add(nv);
                values[nv.Id] = ev;
            }

            // Averaging rewrites the values in place and replaces the min/max from the per-element
            // pass with the range of the averaged values.
            if (averageInNode)
            {
                AverageTheValuesInNodes(values, out min, out max);
            }
        }

        /// <summary>
        /// Returns the decimal position of the leading digit by repeated division or multiplication
        /// by 10. For example, 250 becomes 25, 2.5, 0.25 and returns 3, while 0.05 becomes 0.5, 5
        /// and returns -2. Exactly 1 satisfies neither loop and returns 0. An input of 10 divides
        /// once to 1 and returns 1, and the sign of the input is ignored.
        /// </summary>
        public static int FindFirstSignificantDigit(double input)
        {
            int exponent = 0;

            //get absolute value
            double value = Math.Abs(input);

            //zero will be returned as first digit position
            if (value == 0)
                return 0;

            if (value > 1)
            {
                while (value > 1)
                {
                    value /= 10;
                    exponent++;
                }

                return exponent;
            }

            while (value < 1)
            {
                value *= 10;
                exponent++;
            }

            return -1 * exponent;
        }

        /// <summary>
        /// Gets the minimum and maximum values from the Concrete result
        /// </summary>
        /// <returns></returns>
        public static Tuple<double, double> GetOverallMinMaxConcrete(FrameNLAAnalysisResults result, int lcId, CheckValueType valueType)
        {
            // The seeds are MaxValue and MinValue, so a load case whose sections have no element
            // nodes returns that inverted pair. Only a null result or a missing load case returns
            // (0, 0). Unlike PreparePresenationObject, NaN node values are not replaced here.
            double min = double.MaxValue;
            double max = double.MinValue;

            if (result == null)
            {
                return new Tuple<double, double>(0, 0);
            }

            if (!result.ConcreteResults.TryGetValue(lcId, out ConcreteResults crs))
            {
                return new Tuple<double, double>(0, 0);
            }

            // Scans every cross-section of the load case and every node of every element, so
            // shared nodes are visited more than once, which does not change the extremes.
            foreach (var csResult in crs.CssResults.Values)
            {
                var mesh = result.CssMeshes[csResult.MeshId];

                foreach (var el in mesh.Elements)
                {
                    foreach (var node in el.Nodes)
                    {
                        float value = csResult.NodeValues[node.Value].Values.GetValue(valueType);

                        min = Math.Min(min, value);
                        max = Math.Max(max, value);
                    }
                }
            }

            return new Tuple<double, double>(min, max);
        }

        /// <summary>
        /// Gets the minimum and maximum values from the reinforcement results
        /// </summary>
        /// <returns></returns>
        public static Tuple<double, double> GetOverallMinMaxReinforcement(FrameNLAAnalysisResults result, int lcId, CheckValueType valueType)
        {
            // Same contract as the concrete variant, but the values come from each cross-section's
            // checked bar values instead of mesh nodes.
            double min = double.MaxValue;
            double max = double.MinValue;

            if (result == null)
            {
                return new Tuple<double, double>(0, 0);
            }

            if (!result.ConcreteResults.TryGetValue(lcId, out ConcreteResults crs))
            {
                return new Tuple<double, double>(0, 0);
            }

            foreach (var csResult in crs.CssResults.Values)
            {
                var checkValues = csResult.GetCheckedValues().Values;

                foreach (var checkValue in checkValues)
                {
                    double value = checkValue.Values.GetValue(valueType);

                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
            }

            return new Tuple<double, double>(min, max);
        }

        /// <summary>
        /// Picks the load case with the largest absolute extreme over both the concrete and the
        /// reinforcement ranges. For example, concrete (-3, 2) and reinforcement (0, 1) give 3, so
        /// a later case scoring 5 wins. The comparison is strict, so ties keep the earlier case.
        /// The result is -1 when no case scores above 0.
        /// </summary>
        public static int GetExtremeLoadCaseIdFromNLA(FrameNLAAnalysisResults result, CheckValueType valueType)
        {
            int idLc = -1;
            double max = 0;

            foreach (var loadCaseId in result.ConcreteResults.Keys)
            {
                var minMax = GetOverallMinMaxConcrete(result, loadCaseId, valueType);
                var minMaxR = GetOverallMinMaxReinforcement(result, loadCaseId, valueType);

                var val = Math.Max(Math.Abs(minMax.Item1), Math.Abs(minMax.Item2));
                val = Math.Max(val, Math.Abs(minMaxR.Item1));
                val = Math.Max(val, Math.Abs(minMaxR.Item2));

                if (val > max)
                {
                    idLc = loadCaseId;
                    max = val;
                }
            }

            return idLc;
        }

        /// <summary>
        /// Chooses the checked bar with the highest ReinfSigmaS, using a tolerance of 1E-10. When
        /// two bars tie on that stress, the higher ReinfSigmaSk decides. Returns null when there
        /// are no checked values, and otherwise starts from the first entry.
        /// </summary>
        public static ResultValue GetBarWithMaxCheckStress(CssResult result)
        {
            if (result.GetCheckedValues().Count == 0)
                return null;

            var sortple = result.GetCheckedValues();
            var checkStress = sortple.First().Value;
            for (int i = 1; i < sortple.Count; i++)
            {
                var check = sortple.ElementAt(i).Value;
                // A bar without a stored value gets the float default of 0 from TryGetValue, so it
                // competes as zero stress.
                checkStress.Values.TryGetValue(CheckValueType.ReinfSigmaS, out float maxStress);
                check.Values.TryGetValue(CheckValueType.ReinfSigmaS, out float stress);
                if (stress.IsGreaterThan(maxStress, 1E-10F))
                {
                    checkStress = check;
                }

                // This compares against the stress of the previous leader, so it only runs for a
                // genuine tie. A bar that just took the lead by being greater cannot also be
                // equal.
                if (stress.IsEqualTo(maxStress, 1E-10F))
                {
                    checkStress.Values.TryGetValue(CheckValueType.ReinfSigmaSk, out float maxStressSk);
                    check.Values.TryGetValue(CheckValueType.ReinfSigmaSk, out float stressSk);
                    if (stressSk.IsGreaterThan(maxStressSk, 1E-10F))
                    {
                        checkStress = check;
                    }
                }
            }

            return checkStress;
        }
        /// <summary>
        /// Gets the name of member
        /// </summary>
        /// <param name="elementId">Element Id.</param>
        /// <returns></returns>
        public static string GetMemberName(IList<IDesignMemberInSubStructure> realMembers, int elementId)
        {
            // Walks each design member's geometry groups, read as Member1D, and returns the name
            // of the first design member owning an element with the given id. Returns null when
            // none matches.
            foreach (var designMember in realMembers)
            {
                foreach (var item in designMember.DesignMember.GetGeometryGroups())
                {
                    if ((item as Member1D).GetElements().Any(rootCategory => rootCategory.Id == elementId))
                    {
                        return designMember.DesignMember.Name;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A utilization counts as passing when it is at most 1, compared with a tolerance of 1E-4.
        /// </summary>
        public static bool GetCheckResultStatus(double checkStress)
        {
            if (checkStress.IsLessThanOrEqualTo(1, 1E-4))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// avarages the result in nodes
        /// </summary>
        /// <param name="values">values.</param>
        public static void AverageTheValuesInNodes(IDictionary<int, ElementValuesBase> values, out double min, out double max)
        {
            // With no values, min and max stay at MaxValue and MinValue.
            min = double.MaxValue;
            max = double.MinValue;

            // Gathers every value reported for a node id across all elements, then averages them.
            // For example, a node shared by two elements holding 2 and 4 becomes 3 in both.
            Dictionary<int, IList<double>> vals = new Dictionary<int, IList<double>>();
            foreach (var elVal in values)
            {
                foreach (var val in elVal.Value.Values)
                {
                    if (!vals.TryGetValue(val.NodeId, out IList<double> li))
                    {
                        li = new List<double>();
                        vals.Add(val.NodeId, li);
                    }

                    li.Add(val.Value);
                }
            }

            Dictionary<int, double> avarageVals = new Dictionary<int, double>();
            foreach (var node in vals)
            {
                avarageVals.Add(node.Key, node.Value.Average());
            }

            // The write-back goes through Get(i) on each element, so the caller's value objects
            // are changed in place. The range is taken over the averaged values as written.
            foreach (var elVal in values)
            {
                var count = elVal.Value.Values.Count();
                for (int i = 0; i < count; i++)
                {
                    double value = avarageVals[elVal.Value.Get(i).NodeId];
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                    elVal.Value.Get(i).Value = value;
                }
            }
        }

        /// <summary>
        /// Maps a load case check type to its display string. Fatigue takes its text from UiRes,
        /// while the other listed types use SMemberRes. Unlisted types return an empty string.
        /// </summary>
        public static string GetLoadCaseCheckTypeResource(LoadCaseCheckType type)
        {
            switch (type)
            {
                case LoadCaseCheckType.Uls:
                    return SMemberRes.CheckType_ULS;

                case LoadCaseCheckType.Creep:
                    return SMemberRes.CheckType_Creep;

                case LoadCaseCheckType.Fire:
                    return SMemberRes.CheckType_Fire;

                case LoadCaseCheckType.Sls:
                    return SMemberRes.CheckType_SLS;

                case LoadCaseCheckType.Acc:
                    return SMemberRes.CheckType_Accidental;

                case LoadCaseCheckType.Fatigue:
                    return UiRes.Fatigue_Fatigue;
            }

            return string.Empty;
        }

        #endregion Methods
    }
}
