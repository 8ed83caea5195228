/*
 * Answers the nonlinear design result's queries for min/max envelopes, per-increment stresses,
 * strains, internal forces, bond data and node results. Nearly every per-increment query passes
 * the caller's increment through MapIndex and then hands it to a static builder class or a Core
 * method together with this instance. The overloads without an increment walk every result case of
 * the current design case and query each nonlinear case result at the smallest increment of the
 * Loading and Pushover subcases. They then merge the non-empty lists into one envelope.
 * IsAnyIncrementCoeff may load block results lazily before it reads the shared
 * incrementCoefficients list. GetDataBondLimit1DIncludeEndForcesOld combines bond-limit data with
 * bush end values read at one increment.
 */
using AnalysisModel;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.Geometry3D;
using SyneLin.DRDesign;
using Point = System.Windows.Point;

namespace SyneLin.DRDesignCalculator.Result
{
    public partial class DRDResultNonLinear : DRDResult, IDRDResultNonLinear
    {
        #region IDesignContext

        /// <summary>
        /// Tells whether any stored increment coefficient belongs to the given subcase, so the
        /// answer depends on incrementCoefficients already being filled.
        /// </summary>
        public bool IsAnyIncrementCoeff(SubCaseType subCaseType)
        {
            // An incrementCount of zero is read as nothing loaded yet. Block results are loaded
            // here only in ultimate animation mode; otherwise the check runs against whatever
            // incrementCoefficients holds at the time.
            if (incrementCount == 0)
            {
                if (_isUltimateAnimation)
                {
                    LoadBlockResults();
                }
            }

            // Returns false when no coefficient matches the subcase, including when the list is
            // empty.
            return incrementCoefficients.Any(it => it.SubCaseType == subCaseType);
        }

#endregion

#region IClose
        /// <summary>
        /// Closing DRDesign calculation result
        /// </summary>
        public override void Close()
        {
            // The diagram cache reference is dropped before the unmanaged resources are released.
            diagramCache = null;
            ReleaseUnmanagedResources();
        }
        #endregion

        #region Element1DValue
        public Element1DValues GetElement1DValues(MinMaxValue1D minMaxValue)
        {
            // The whole set of 1D values for one min/max entry is built by BuilderElement1DValues
            // from this result.
            return BuilderElement1DValues.GetElement1DValues(this, minMaxValue);
        }
        /// <summary>
        /// Tendon overload, chosen by the MinMaxTendonValue1D argument type; it uses the same
        /// builder.
        /// </summary>
        public Element1DTendonValues GetElement1DValues(MinMaxTendonValue1D minMaxValue)
        {
            return BuilderElement1DValues.GetElement1DValues(this, minMaxValue);
        }
        #endregion

        #region Element2DValue
        public Element2DValues GetElement2DValues(MinMaxValue2D minMaxValue)
        {
            // Builds the full 2D value set for one min/max entry through BuilderElement2DValues.
            return BuilderElement2DValues.GetElement2DValues(this, minMaxValue);
        }

        /// <summary>
        /// Per-increment query. The increment goes through MapIndex before the builder sees it, so
        /// builders receive mapped indices rather than raw increment numbers.
        /// </summary>
        public IEnumerable<MinMaxValue2D> GetMinMaxValue2D(Element2DValue value, Element2DValueType valueType, IEnumerable<MemberPart2D> parts, int increment)
        {
            return BuilderMinMaxValueElement2D.GetMinMaxValue2D(this, value, valueType, parts, MapIndex(increment));
        }

        /// <summary>
        /// Returns min and max values based for specified member part
        /// </summary>
        /// <param name="value"> OutElasticStrainXX,OutElasticStrainYY,OutElasticStrainXY,
        /// OutCrackCsiX,OutCrackCsiY,OutCrackStrain,OutCrackStress,
        /// OutStressXX,OutStressYY,OutStressXY,
        /// OutCriteriaTension, OutCriteriaCompression </param>
        /// <param name="valueType"> where the value is from - Elastic stiffness, Concrete, Reinforcement </param>
        /// <param name="parts"> 2D member part where the value is specified </param>
        /// <returns>MinMaxValue including solution step for increment</returns>
        public IEnumerable<MinMaxValue2D> GetMinMaxValue2D(Element2DValue value, Element2DValueType valueType, IEnumerable<MemberPart2D> parts)
        {
            // Holds one non-empty list per result case and subcase; these are merged at the end.
            List<IEnumerable<MinMaxValue2D>> result = new List<IEnumerable<MinMaxValue2D>>();

            // Every limit-state result case of CurrentDRDesignCase is visited, and a case whose
            // GetResult returns null is skipped.
            foreach (var drdResultCase in GetLsResultCases(CurrentDRDesignCase))
            {
                var current = GetResult(drdResultCase);
                if (current != null)
                {
                    // min/max indivual for each subcase
                    foreach (SubCaseType subCaseType in new SubCaseType[] { SubCaseType.Loading, SubCaseType.Pushover })
                    {
                        // The coefficients are read through this instance's
                        // GetIncrementCoefficients, not from the case result. A subcase with no
                        // coefficients adds nothing.
                        var increments = GetIncrementCoefficients(subCaseType);
                        if (increments.Any())
                        {
                            // Only nonlinear case results can answer the per-increment overload;
                            // results of any other type are passed over.
                            if (current is DRDResultNonLinear wrk)
                            {
                                // The smallest DRDIncrement of the subcase is queried. For
                                // example, coefficients with DRDIncrement 3, 5 and 8 lead to a
                                // query at 3, which the per-increment overload then maps through
                                // MapIndex.
                                IEnumerable<MinMaxValue2D> tmp = wrk.GetMinMaxValue2D(value, valueType, parts, increments.Select(it => it.DRDIncrement).Min());
                                // Null lists and empty lists are both dropped, so the merge sees
                                // only lists with at least one entry.
                                if (tmp != null)
                                {
                                    if (tmp.Any())
                                    {
                                        result.Add(tmp);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // MergeMinMax combines the per-case, per-subcase lists into one envelope. If every
            // case was skipped, it receives an empty list.
            return ResultMinMaxValuesElement2D.MergeMinMax(result);
        }
        #endregion

        #region Element1DValue
        public IEnumerable<MinMaxValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<IReinforcement2D> reinforcements, int increment)
        {
            // Reinforcement variant of the per-increment query; the increment is mapped here
            // before BuilderMinMaxValueElement1D runs.
            return BuilderMinMaxValueElement1D.GetMinMaxValue1D(this, value, reinforcements, MapIndex(increment));
        }

        /// <summary>
        /// Same aggregation as the 2D overload, applied to reinforcement values: each case and
        /// subcase is queried at its smallest increment, and the non-empty lists are merged.
        /// </summary>
        public IEnumerable<MinMaxValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<IReinforcement2D> reinforcements)
        {
            List<IEnumerable<MinMaxValue1D>> result = new List<IEnumerable<MinMaxValue1D>>();

            foreach (var drdResultCase in GetLsResultCases(CurrentDRDesignCase))
            {
                var current = GetResult(drdResultCase);
                if (current != null)
                {
                    // min/max indivual for each subcase
                    foreach (SubCaseType subCaseType in new SubCaseType[] { SubCaseType.Loading, SubCaseType.Pushover })
                    {
                        // Again the increment coefficients come from this instance, looked up once
                        // per subcase inside each case.
                        var increments = GetIncrementCoefficients(subCaseType);
                        if (increments.Any())
                        {
                            if (current is DRDResultNonLinear wrk)
                            {
                                // Queries the case result at the smallest DRDIncrement of the
                                // subcase. For example, increments 2 and 6 give a query at 2.
                                IEnumerable<MinMaxValue1D> tmp = wrk.GetMinMaxValue1D(value, reinforcements, increments.Select(it => it.DRDIncrement).Min());
                                if (tmp != null)
                                {
                                    if (tmp.Any())
                                    {
                                        result.Add(tmp);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The merge runs even when no list was collected, in which case it receives an empty
            // list.
            return ResultMinMaxValuesElement1D.MergeMinMax(result);
        }
        #endregion

        #region Element1DValue Tendons
        /// <summary>
        /// Return results in generator for tendons.
        /// </summary>
        /// <param name="value">Element1DValue</param>
        /// <param name="tendons">Tendons to get result.</param>
        /// <param name="increment">Calculation step.</param>
        /// <returns>Enumerable of values.</returns>
        public IEnumerable<MinMaxTendonValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<ITendon2D> tendons, int increment)
        {
            // Tendon overload; it is selected by the ITendon2D sequence and returns
            // tendon-specific min/max entries.
            return BuilderMinMaxValueElement1D.GetMinMaxValue1D(this, value, tendons, MapIndex(increment));
        }

        /// <summary>
        /// Tendon variant of the aggregation. It does not test the case result for null up front
        /// and relies on the null-conditional call below instead.
        /// </summary>
        public IEnumerable<MinMaxTendonValue1D> GetMinMaxValue1D(Element1DValue value, IEnumerable<ITendon2D> tendons)
        {
            List<IEnumerable<MinMaxTendonValue1D>> result = new List<IEnumerable<MinMaxTendonValue1D>>();

            foreach (var drdResultCase in GetLsResultCases(CurrentDRDesignCase))
            {
                var current = GetResult(drdResultCase);

                // repeat for each subcase
                for (int i = 0; i < 2; i++)
                {
                    // Index 0 stands for Loading and 1 for Pushover, the same subcase order as the
                    // other aggregations.
                    SubCaseType subCaseType = i == 0 ? SubCaseType.Loading : SubCaseType.Pushover;
                    var increments = GetIncrementCoefficients(subCaseType);
                    if (increments.Any())
                    {
                        // A null case result, or one that is not DRDResultNonLinear, yields null
                        // here, and the check below discards it.
                        IEnumerable<MinMaxTendonValue1D> values = (current as DRDResultNonLinear)?.GetMinMaxValue1D(
                            value,
                            tendons,
                            increments.Select(it => it.DRDIncrement).Min());

                        if (values != null)
                        {
                            if (values.Any())
                            {
                                result.Add(values);
                            }
                        }
                    }
                }
            }

            // Merges the collected tendon lists with the tendon-specific MergeMinMax.
            return ResultMinMaxTendonValuesElement1D.MergeMinMax(result);
        }
        #endregion

        #region Node
        public IEnumerable<MinMaxValueNode> GetMinMaxValueNode(NodeValue value, IEnumerable<MemberPart2D> parts, int increment)
        {
            // Node min/max values for the given parts, at the mapped increment.
            return BuilderMinMaxValueNode.GetMinMaxValueNode(this, value, parts, MapIndex(increment));
        }
        #endregion

        #region ResultElement2D
        /// <summary>
        /// The stress, strain and criteria accessors below differ only in the Core method or
        /// builder they call; each maps the increment first.
        /// </summary>
        public IEnumerable<ResultElement2D> GetStresses2D(MemberPart2D part, int increment)
        {
            return GetStresses2DCore(part, MapIndex(increment));
        }

        public IEnumerable<ResultElement2D> GetStresses2D(IEnumerable<IAnalysisElemBase> elements, int increment)
        {
            return GetStresses2DCore(elements, MapIndex(increment));
        }

        public IEnumerable<ResultElement2D> GetStrains2D(MemberPart2D part, int increment)
        {
            return GetStrains2DCore(part, MapIndex(increment));
        }

        public IEnumerable<ResultElement2D> GetStrains2D(IEnumerable<IAnalysisElemBase> elements, int increment)
        {
            return GetStrains2DCore(elements, MapIndex(increment));
        }

        public IEnumerable<ResultElement2D> GetInternalForces2D(MemberPart2D part, int increment)
        {
            // Internal forces for a 2D part are built by BuilderResultElement2D rather than a Core
            // method.
            return BuilderResultElement2D.GetInternalForces2D(this, part, MapIndex(increment));
        }

        public IEnumerable<ResultElement2D> GetCriteria2D(MemberPart2D part, int increment)
        {
            return GetCriteria2DCore(part, MapIndex(increment));
        }

        public IEnumerable<ResultElement2D> GetCriteria2D(IEnumerable<IAnalysisElemBase> elements, int increment)
        {
            return GetCriteria2DCore(elements, MapIndex(increment));
        }

        public IEnumerable<ResultElement2D> GetCriteriaConcrete2D(MemberPart2D part, int increment)
        {
            return GetCriteriaConcrete2DCore(part, MapIndex(increment));
        }

        public IEnumerable<ResultElement2D> GetCriteriaConcrete2D(IEnumerable<IAnalysisElemBase> elements, int increment)
        {
            return GetCriteriaConcrete2DCore(elements, MapIndex(increment));
        }
        #endregion

        #region ResultElement1D
        public IEnumerable<ResultElement1D> GetInternalForces1D(IReinforcement2D reinforcement, int increment)
        {
            return GetInternalForces1DCore(reinforcement, MapIndex(increment));
        }

        /// <summary>
        /// The FEM element id overload returns the base result type, unlike the reinforcement and
        /// tendon overloads.
        /// </summary>
        public IEnumerable<ResultElement1DBase> GetInternalForces1D(int femElementId, int increment)
        {
            return GetInternalForces1DCore(femElementId, MapIndex(increment));
        }

        public IEnumerable<ResultElement1D> GetInternalForces1D(ITendon2D tendon, int increment)
        {
            return GetInternalForces1DCore(tendon, MapIndex(increment));
        }

        public IEnumerable<ResultElement1D> GetStrains1D(IReinforcement2D reinforcement, int increment)
        {
            return GetStrains1DCore(reinforcement, MapIndex(increment));
        }
        public IEnumerable<ResultElement1D> GetStrains1D(ITendon2D tendon, int increment)
        {
            return GetStrains1DCore(tendon, MapIndex(increment));
        }

        public IEnumerable<ResultElement1D> GetStresses1D(IReinforcement2D reinforcement, int increment)
        {
            return GetStresses1DCore(reinforcement, MapIndex(increment));
        }

        public IEnumerable<ResultElement1D> GetStresses1D(ITendon2D tendon, int increment)
        {
            return GetStresses1DCore(tendon, MapIndex(increment));
        }

        public IEnumerable<ResultElement1D> GetBondStresses1D(IReinforcement2D reinforcement, int increment)
        {
            // Bond stresses are built by BuilderResultElement1D for a reinforcement, an element id
            // or a tendon, always at the mapped increment.
            return BuilderResultElement1D.GetBondStresses1D(this, reinforcement, MapIndex(increment));
        }
        public IEnumerable<ResultElement1D> GetBondStresses1D(int femElement1D, int increment)
        {
            return BuilderResultElement1D.GetBondStresses1D(this, femElement1D, MapIndex(increment));
        }
        public IEnumerable<ResultElement1D> GetBondStresses1D(ITendon2D tendon, int increment)
        {
            return BuilderResultElement1D.GetBondStresses1D(this, tendon, MapIndex(increment));
        }

        public IEnumerable<ResultElement1D> GetBondStrains1D(IReinforcement2D reinforcement, int increment)
        {
            // Bond strains follow the same three overloads and the same mapping as bond stresses.
            return BuilderResultElement1D.GetBondStrains1D(this, reinforcement, MapIndex(increment));
        }
        public IEnumerable<ResultElement1D> GetBondStrains1D(int femElementId, int increment)
        {
            return BuilderResultElement1D.GetBondStrains1D(this, femElementId, MapIndex(increment));
        }
        public IEnumerable<ResultElement1D> GetBondStrains1D(ITendon2D tendon, int increment)
        {
            return BuilderResultElement1D.GetBondStrains1D(this, tendon, MapIndex(increment));
        }

        public IList<Tuple<ResultElement1DBase, ResultElement1DBase>> GetBushResult1D(IReinforcement2D reinforcement, int increment)
        {
            // Returns pairs of bush results. GetDataBondLimit1DIncludeEndForcesOld reads the first
            // pair's two items as begin and end values.
            return BuilderResultElement1D.GetBushResult1D(this, reinforcement, MapIndex(increment));
        }

        public IList<Tuple<ResultElement1DBase, ResultElement1DBase>> GetBushResult1D(ITendon2D tendon, int increment)
        {
            return BuilderResultElement1D.GetBushResult1D(this, tendon, MapIndex(increment));
        }
        #endregion

        #region DataElement1D
        /// <summary>
        /// Returns data in Bond results. (Finite element 1d rebar bond)
        /// </summary>
        /// <param name="reinforcement">Reinforcement to get the result.</param>
        /// <returns>Return the result in enumeration.</returns>
        public IEnumerable<DataElement1D> GetDataBond1D(IReinforcement2D reinforcement)
        {
            // Takes no increment: the bond data comes straight from GetDataBond1DCore.
            return GetDataBond1DCore(reinforcement);
        }

        /// <summary>
        /// Returns data in Bond results. (Finite element 1d rebar bond)
        /// </summary>
        /// <param name="tendon">Tendon to get the result.</param>
        /// <returns>Return the result in enumeration.</returns>
        public IEnumerable<DataElement1D> GetDataBond1D(ITendon2D tendon)
        {
            return GetDataBond1DCore(tendon);
        }

        /// <summary>
        /// Returns data in BondLimit results. (Finite element 1d rebar limit bond)
        /// </summary>
        /// <param name="reinforcement">Reinforcement to get the result.</param>
        /// <returns>Return the result in enumeration.</returns>
        public IEnumerable<DataElement1D> GetDataBondLimit1D(IReinforcement2D reinforcement)
        {
            // Bond-limit data without an increment, also the starting point of the end-force
            // variant below.
            return GetDataBondLimit1DCore(reinforcement);
        }

        /// <summary>
        /// Returns data in TensionStiffeningstiffness results. (Finite element 1d rebar tension stiffness)
        /// </summary>
        /// <param name="reinforcement">Reinforcement to get the result.</param>
        /// <returns>Return the result in enumeration.</returns>
        public IEnumerable<DataElement1D> GetDataTensionStiffening1D(IReinforcement2D reinforcement)
        {
            // Tension stiffening data for a reinforcement; the overload below does the same for a
            // tendon.
            return GetDataTensionStiffening1DCore(reinforcement);
        }

        public IEnumerable<DataElement1D> GetDataTensionStiffening1D(ITendon2D tendon)
        {
            return GetDataTensionStiffening1DCore(tendon);
        }
        #endregion

        #region Nodes
        public IEnumerable<ResultNode> GetDeformationNodes(MemberPart2D part, int increment)
        {
            return GetDeformationNodesCore(part, MapIndex(increment));
        }

        public IEnumerable<ResultNode> GetDeformationNodes(IEnumerable<int> nodeIds, int increment)
        {
            return GetDeformationNodesCore(nodeIds, MapIndex(increment));
        }

        public IEnumerable<ResultNode> GetDeformationNodes(IEnumerable<IPoint3D> nodes, int increment)
        {
            // Point-based lookup goes to BuilderResultNode instead of a Core method.
            return BuilderResultNode.GetDeformationNodes(this, nodes, MapIndex(increment));
        }

        public IEnumerable<ResultNode> GetDeformationPoints(MemberPart2D part, int increment)
        {
            return GetDeformationPointsCore(part, MapIndex(increment));
        }

        public IEnumerable<ResultNode> GetDeformationPoints(IEnumerable<IVertex> points, int increment)
        {
            // Deformations at vertices are computed by BuilderResultNode at the mapped increment.
            return BuilderResultNode.GetDeformationPoints(this, points, MapIndex(increment));
        }

        /// <summary>
        /// Find a nodal reaction result in support and increment.
        /// </summary>
        public IEnumerable<ResultNode> GetSupportReaction(Support2D support, int supportIndex, int increment)
        {
            // The support index is passed unchanged along with the support; only the increment is
            // mapped.
            return BuilderResultNode.GetSupportReaction(this, support, supportIndex, MapIndex(increment));
        }

        /// <summary>
        /// Get the result of internal forces in load-displacement diagram.
        /// </summary>
        public InternalForce GetSupportReactionResult(IEnumerable<Support2D> supports, Point point, int increment)
        {
            // The point is passed with the supports and the mapped increment to BuilderResultNode,
            // which builds the single internal force.
            return BuilderResultNode.GetSupportReactionResult(this, supports, point, MapIndex(increment));
        }
        #endregion

        #region DataBondLimitElement1D
        /// <summary>
        /// Returns bond-limit data for a reinforcement with bush end values added to each element's
        /// first value. It falls back to the plain data whenever no usable bush values exist.
        /// </summary>
        public IEnumerable<DataElement1D> GetDataBondLimit1DIncludeEndForcesOld(IReinforcement2D reinforcement, int increment)
        {
            IEnumerable<DataElement1D> wrk = GetDataBondLimit1D(reinforcement);
            // Bush results are requested with the raw increment, because GetBushResult1D applies
            // MapIndex itself.
            var results = GetBushResult1D(reinforcement, increment);
            // With no bush results, the plain bond-limit data is returned unchanged.
            if (results == null || results.Count() == 0)
            {
                return wrk;
            }

            // Only the first bush pair is used; any further pairs are ignored.
            var tmp = results.ElementAt(0);
            if (tmp == null)
            {
                return wrk;
            }

            double valueB = 0.0;
            double valueE = 0.0;
            if (tmp != null)
            {
                if (tmp.Item1 != null)
                {
                    // The begin value is the first entry of the first value row of Item1; a
                    // missing item leaves it at 0.
                    valueB = tmp.Item1.Values[0][0];
                }
                if (tmp.Item2 != null)
                {
                    // The end value is read the same way from Item2.
                    valueE = tmp.Item2.Values[0][0];
                }
            }

            // Both end values below 1e-9 in magnitude count as zero. Adding them would change
            // nothing, so the plain data is returned.
            if (Math.Abs(valueB) < 1e-9)
            {
                if (Math.Abs(valueE) < 1e-9)
                {
                    return wrk;
                }
            }

            // The element ids of the reinforcement's main result container set the order of the
            // output list.
            var elementsIds = Model.Elements1D.GetElementIds(reinforcement.MainResultContainer);

            List<DataElement1D> wrk2 = new List<DataElement1D>();
            // Holds the previous element's first value, starting at 0, so the first element is
            // compared against 0.
            float value = 0.0f;
            for (var index = 0; index < elementsIds.Count; index++)
            {
                // Each element id is matched to its bond-limit entry by Index.
                var current = wrk.FirstOrDefault(x => x.Index == elementsIds[index]);
                float value1D = current.GetValue(0);

                // The new element reuses the source element's points; only its first value is
                // replaced.
                DataBondLimitElement1D dataBondLimitElement1D = new DataBondLimitElement1D(current.Points);
                // Setting only begin-value as the end-forces are needed
                if (IsGreater(value1D, value, 1.0))
                {
                    // Where IsGreater(value1D, value, 1.0) holds, the begin value is added. For
                    // example, value1D 5 with valueB 2 gives 7.
                    dataBondLimitElement1D.SetValue(0, (float)(value1D + valueB));
                }
                else
                {
                    // Otherwise the end value is added. For example, value1D 5 with valueE -1
                    // gives 4.
                    dataBondLimitElement1D.SetValue(0, (float)(value1D + valueE));
                }

                wrk2.Add(dataBondLimitElement1D);
                // The unmodified value, not the adjusted one, is kept for the next element's
                // comparison.
                value = value1D;
            }
            // The result has one entry per element id, in container order.
            return wrk2;
        }
        #endregion
    }
}
