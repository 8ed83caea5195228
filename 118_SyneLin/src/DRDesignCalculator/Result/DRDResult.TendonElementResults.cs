/*
 * Converts the results of the bond elements and 2D concrete elements that a tendon is embedded in
 * into 1D results attached to the tendon's own elements. The method first walks the tendon's 1D
 * elements and looks up the bond index of each. It sorts the targets found into bond elements and
 * 2D elements, remembering for each target the last tendon element that referred to it. It then
 * reads each target's results through the 2D reader, optionally narrowed to one component. For
 * each result it builds a ResultElement1D with a start and an end position, filled from the result
 * nodes that share the tendon element's begin and end nodes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using AnalysisModel;
using AnalysisModel.SupportingData;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.WsBasicTypes;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Creates 1D elements results for single tendon
        /// </summary>
        /// <param name="tendon">Tendon</param>
        /// <param name="reader">Results reader</param>
        /// <param name="resultType">Type of result</param>
        /// <param name="positions">Pairs of result index and component index</param>
        /// <param name="componentIndex">Index of the component, -1 for all components</param>
        /// <returns>List of results</returns>
        private IEnumerable<ResultElement1D> CollectElementResults(ITendon2D tendon, ResultElement2DReader reader, ResultElement1DReader.ResultType resultType, IList<Tuple<int, int>> positions, int componentIndex)
        {
            // Null rather than an empty list signals that nothing could be collected; the same
            // null comes back when TryGetTendonElements finds no elements for the tendon.
            if (analysisModel == null || reader == null) return null;
            IList<IFemElement1D> tendonElements;
            if (!TryGetTendonElements(analysisModel.GetFemElements(), tendon.Id, out tendonElements)) return null;
            IList<ResultElement1D> results = new List<ResultElement1D>();

            IList<IConcreteReinforcementBondElement> resultBondElements = new List<IConcreteReinforcementBondElement>();
            IList<IFemElement2D> resultConcreteElements = new List<IFemElement2D>();

            // Maps a target id to the tendon element that refers to it; later entries overwrite
            // earlier ones, so each target ends up linked to the last tendon element in list
            // order. Example: tendon elements 10, 11, 12 pointing to targets 5, 5, 7 give targets
            // [5, 7] and the map {5: 11, 7: 12}.
            IDictionary<int, int> tendonLastElementIndices = new Dictionary<int, int>();

            foreach (IFemElement1D reinforcement in tendonElements)
            {
                int bondId;
                // Tendon elements with no entry in the bond index table are skipped and produce no
                // result.
                if (analysisModel.GetReinforcementBondIndices().TryGetValue(reinforcement.Id, out bondId))
                {
                    var lastElem = analysisModel.GetConcreteReinforcementBondElements().FirstOrDefault(e => e.Id == bondId);
                    if (lastElem != null)
                    {
                        // The ContainsKey check must run before the assignment below, so that a
                        // target referred to by several tendon elements is listed only once.
                        if (!tendonLastElementIndices.ContainsKey(bondId))
                            resultBondElements.Add(lastElem);
                        tendonLastElementIndices[bondId] = reinforcement.Id;
                    }
                    else
                    {
                        // A 2D element is searched only when no bond element has this id, so an id
                        // never ends up in both lists.
                        IFemElement2D lastConcreteElement = analysisModel.GetFemElements2D().FirstOrDefault(e => e.Id == bondId);
                        if (lastConcreteElement != null)
                        {
                            if (!tendonLastElementIndices.ContainsKey(bondId))
                                resultConcreteElements.Add(lastConcreteElement);
                            tendonLastElementIndices[bondId] = reinforcement.Id;
                        }
                    }
                }
            }

            // result for reinforcement FemElement1D
            foreach (IConcreteReinforcementBondElement bond in resultBondElements)
            {
                // Each bond element is read once, however many tendon elements share it.
                IList<ResultBondElement2D> resultEmbElem = reader.ReadBondResults(bond);
                IList<ResultBondElement2D> resultEmbElemForTendon = new List<ResultBondElement2D>();
                // With -1 the reader's list is used as is. Otherwise at most one entry is kept,
                // and none is kept when no entry has the requested component index.
                if (componentIndex == -1)
                    resultEmbElemForTendon = resultEmbElem;
                else
                {
                    var matchEmb = resultEmbElem.FirstOrDefault(e => e.ComponentIndex == componentIndex);
                    if (matchEmb != null)
                        resultEmbElemForTendon.Add(matchEmb);
                }

                foreach (ResultBondElement2D res in resultEmbElemForTendon)
                {
                    int elementId;
                    // The result's FEM element id is the key, so it has to equal the bond id
                    // stored above; when it is absent, elementId stays 0 and the search below
                    // looks for id 0.
                    tendonLastElementIndices.TryGetValue(res.FemElement.Id, out elementId);

                    var embElement1D = tendonElements.FirstOrDefault(e => e.Id == elementId);
                    // The result keeps the reader's result id, while its element is the tendon
                    // element found above.
                    ResultElement1D result = new ResultElement1D(embElement1D, res.Id);
                    ResultElement1DPosition resultPosition = null;
                    // result1D.Position in referential coordinates
                    if (resultType == ResultElement1DReader.ResultType.Strains)
                        resultPosition = new ResultElement1DStrainPosition(0f, 0);
                    else if (resultType == ResultElement1DReader.ResultType.Stresses)
                        resultPosition = new ResultElement1DStressPosition(0f, 0);
                    // The start position takes its values from the result node lying on the tendon
                    // element's begin node; when none matches, resNode is null and is passed on as
                    // is.
                    var resNode = res.GetNodes().FirstOrDefault(e => e.NodeId == embElement1D.BeginNode.Id);
                    foreach (var position in positions)
                    {
                        // In each pair, Item1 is the slot filled in the position and Item2 the
                        // component read from the node, so the pairs fix both which values are
                        // taken and where they go.
                        DRDResultsCalculator.CalculateDRDResultsExtension(resulArray: resultPosition, pos: position.Item1, reinf: AnalysisModelExtension.GetComponentsResults(resNode, position.Item2));
                    }

                    result.Positions.Add(resultPosition);

                    // A new position object at coordinate 1 is created for the end, so the start
                    // position already added keeps its values.
                    if (resultType == ResultElement1DReader.ResultType.Strains)
                        resultPosition = new ResultElement1DStrainPosition(1f, 1);
                    else if (resultType == ResultElement1DReader.ResultType.Stresses)
                        resultPosition = new ResultElement1DStressPosition(1f, 1);

                    resNode = res.GetNodes().FirstOrDefault(e => e.NodeId == embElement1D.EndNode.Id);
                    foreach (var position in positions)
                    {
                        DRDResultsCalculator.CalculateDRDResultsExtension(resulArray: resultPosition, pos: position.Item1, reinf: AnalysisModelExtension.GetComponentsResults(resNode, position.Item2));
                    }
                    result.Positions.Add(resultPosition);
                    results.Add(result);
                }
            }

            // result for reinforcement FemElement2D
            foreach (IFemElement2D concreteElement in resultConcreteElements)
            {
                // This branch mirrors the bond branch, but narrows the reader's list by
                // PropertyNumber instead of ComponentIndex.
                IList<ResultElement2D> results2DElem = reader.ReadElementResults(concreteElement);
                IList<ResultElement2D> results2DElemForTendon = new List<ResultElement2D>();
                // With -1 the whole list is used; otherwise only the first entry with the
                // requested number is kept, or none.
                if (componentIndex == -1)
                    results2DElemForTendon = results2DElem;
                else
                {
                    var match2D = results2DElem.FirstOrDefault(e => e.PropertyNumber == componentIndex);
                    if (match2D != null)
                        results2DElemForTendon.Add(match2D);
                }

                foreach (ResultElement2D result2D in results2DElemForTendon)
                {
                    int elementId;
                    tendonLastElementIndices.TryGetValue(result2D.FemElement.Id, out elementId);

                    var embElement1D = tendonElements.FirstOrDefault(e => e.Id == elementId);
                    ResultElement1D result = new ResultElement1D(embElement1D, result2D.Id);
                    ResultElement1DPosition resultPosition = null;
                    // result1D.Position in referential coordinates
                    if (resultType == ResultElement1DReader.ResultType.Strains)
                        resultPosition = new ResultElement1DStrainPosition(0f, 0);
                    else if (resultType == ResultElement1DReader.ResultType.Stresses)
                        resultPosition = new ResultElement1DStressPosition(0f, 0);
                    // As in the bond branch, node matching relies on the 2D result nodes carrying
                    // the same ids as the tendon element's nodes.
                    var resNode = result2D.GetNodes().FirstOrDefault(e => e.NodeId == embElement1D.BeginNode.Id);
                    foreach (var position in positions)
                    {
                        DRDResultsCalculator.CalculateDRDResultsExtension(resulArray: resultPosition, pos: position.Item1, reinf: AnalysisModelExtension.GetComponentsResults(resNode, position.Item2));
                    }
                    result.Positions.Add(resultPosition);

                    if (resultType == ResultElement1DReader.ResultType.Strains)
                        resultPosition = new ResultElement1DStrainPosition(1f, 1);
                    else if (resultType == ResultElement1DReader.ResultType.Stresses)
                        resultPosition = new ResultElement1DStressPosition(1f, 1);

                    resNode = result2D.GetNodes().FirstOrDefault(e => e.NodeId == embElement1D.EndNode.Id);
                    foreach (var position in positions)
                    {
                        DRDResultsCalculator.CalculateDRDResultsExtension(resulArray: resultPosition, pos: position.Item1, reinf: AnalysisModelExtension.GetComponentsResults(resNode, position.Item2));
                    }
                    result.Positions.Add(resultPosition);
                    results.Add(result);
                }
            }
            // All bond-element results come first, in the order their bond elements were first
            // met, followed by the 2D results; each entry holds two positions, start then end.
            return results;
        }
    }
}
