/*
 * Reads calculation results for single finite elements or member parts from result readers and
 * returns them as lists, optionally narrowed to one result id. The 1D path looks the element up in
 * the analysis model and either reads it directly or, when the id belongs to an anisotropic 2D
 * element, turns the 2D results into two-position 1D results divided by a thickness-based
 * coefficient. The two 2D methods gather results from ordinary and polygon elements, one by member
 * part and one by element id. All three return null when the analysis model or the reader passed
 * in is missing, and an index of -1 keeps every result.
 */
using AnalysisModel;
using GALVENO;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Reads the DRD result
    /// </summary>
    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Gets the resulting forces from a calculation for the defined member part.
        /// </summary>
        /// <param name="femElementId"></param>
        /// <param name="resultReader"></param>
        /// <param name="resultReader2D"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private IList<ResultElement1DBase> GetResult1DBase(int femElementId, ResultElement1DReader resultReader, ResultElement2DReader resultReader2D, int index)
        {
            IList<ResultElement1DBase> res = new List<ResultElement1DBase>();


            // A missing model or 1D reader yields null rather than an empty list; resultReader2D
            // is not checked here.
            if (analysisModel == null || resultReader == null)
            {
                return null;
            }

            IAnalysisElemBase element = analysisModel.GetFemElement1Ds().FirstOrDefault(x => x.Id == femElementId);

            // An id not found among the 1D FEM elements is looked up among the reinforcement bush
            // elements. If neither holds it the method returns null, even when the id is in
            // AnisotropicElements.
            if (element == null)
                element = analysisModel.GetReinfBushElements().FirstOrDefault(x => x.Id == femElementId);
            if (element == null)
                return null;

            IList<ResultElement1DBase> elementResults = null;

            // Ids that map to an anisotropic 2D element take this branch. Their forces come from
            // the 2D reader and are divided by coeff, which stays 1 when the 2D reader passed in
            // is the ResultReader2D property.
            if (analysisModel.AnisotropicElements.TryGetValue(femElementId, out IFemElement2D elementFem))
            {
                float coeff = 1;
                if (resultReader2D != ResultReader2D)
                {
                    // Finds the reinforcement whose list of 1D elements contains this id. With no
                    // match the default pair gives key 0, so the next lookup finds a reinforcement
                    // only if one has Id 0.
                    KeyValuePair<int, IList<IFemElement1D>> reinforcementPair = analysisModel.Reinforcement1DElements.FirstOrDefault(x => x.Value.Any(item => item.Id == femElementId));
                    int reinforcementId = reinforcementPair.Key;
                    Reinforcement2D reinforcement = DRDesignModel.Model.Reinforcements2D.FirstOrDefault(x => x.Id == reinforcementId);

                    // The shell property is found through the element's PropertyId, and its
                    // anisotropic material through the shell's MaterialId. If either is missing,
                    // coeff stays 1.
                    Pshell shell = (analysisModel as AnalysisModelK2).Pshells.FirstOrDefault(x => x.Id == elementFem.PropertyId);
                    if (shell != null)
                    {
                        IMaterialAnisotropic material = (analysisModel as AnalysisModelK2).AnisotropicMaterials.FirstOrDefault(x => x.Id == shell.MaterialId);
                        if (material != null)
                        {
                            // With the 1D reader the divisor is thickness over reinforcement
                            // spacing. For example, thickness 0.2 and spacing 0.1 give coeff 2, so
                            // a force of 10 is stored as 5. If no reinforcement is found, coeff
                            // stays 1. With any other 1D reader the divisor is the thickness
                            // alone.
                            if (resultReader == ResultReader1D)
                            {
                                if (reinforcement != null)
                                    coeff = (float)material.Thickness / (float)reinforcement.Spacing;
                            }
                            else
                                coeff = (float)material.Thickness;
                        }
                    }
                }

                // Maps each 1D force component key to the 2D component index it is read from.
                IDictionary<int, int> nodeMemberMap = resultReader.GetComponentIndexMap();
                IList<ResultElement2D> elementResult2D = resultReader2D.ReadElementResults(elementFem);
                elementResults = new List<ResultElement1DBase>();
                ResultElement2DNode s, e;
                ResultElement2D.GetSTE(elementResult2D, out s, out e);
                IFemElement1D memFemElement1D = analysisModel.GetFemElement1Ds().FirstOrDefault(x => x.Id == femElementId);
                // Each 2D result becomes one 1D result carrying the 2D result's Id, with a start
                // position at 0 and an end position at 1.
                foreach (ResultElement2D result in elementResult2D)
                {
                    ResultElement1D res1D = new ResultElement1D(memFemElement1D, result.Id);
                    ResultElement1DPosition start = resultReader.GetPosition(0f, 0);
                    ResultElement1DPosition end = resultReader.GetPosition(1f, 1);

                    foreach (var pair in nodeMemberMap)
                    {
                        // Both positions take their forces from the first node of the 2D result,
                        // divided by the same coeff.
                        start.AddForce(pair.Key, result.Nodes[0].GetForce(pair.Value) / coeff);
                        end.AddForce(pair.Key, result.Nodes[0].GetForce(pair.Value) / coeff);
                    }
                    res1D.Result.Add(start);
                    res1D.Result.Add(end);
                    elementResults.Add(res1D);
                }
            }
            else
            {
                // Elements without an anisotropic 2D counterpart are read directly by the 1D
                // reader.
                elementResults = resultReader.ReadElementResults(element);
            }

            if (index == -1)
                res.AddRange(elementResults);
            else
            {
                // A specific index selects the first result whose first position has that Id. If
                // nothing matches, res stays empty rather than becoming null.
                ResultElement1DBase r = elementResults.FirstOrDefault(x => x.Result.FirstOrDefault()?.Id == index);
                if (r != null)
                    res.Add(r);
            }
            return res;
        }

        /// <summary>
        /// Gets the resulting forces from a calculation for the defined member part.
        /// </summary>
        /// <param name="part"></param>
        /// <param name="resultReader"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected IEnumerable<ResultElement2D> GetResult2Dbase(MemberPart2D part, ResultElement2DReader resultReader, int index)
        {
            if (analysisModel == null || resultReader == null)
            {
                return null;
            }

            IList<ResultElement2D> res = new List<ResultElement2D>();


            // Ordinary and polygon FEM elements mapped to the part are gathered into one list. A
            // part found in neither map gives an empty list, not null.
            if (analysisModel.MemberPartFemElements2D.TryGetValue(part.Id, out IList<IFemElement2D> femElements))
            {
                foreach (IFemElement2D element in femElements)
                {
                        var resultElements = resultReader.ReadElementResults(element);

                        if (index == -1)
                            res.AddRange(resultElements);
                        else
                        {
                            // For ordinary elements, only the first result with the requested Id
                            // is kept from each element.
                            ResultElement2D r = resultElements.FirstOrDefault(x => x.Id == index);
                            if (r != null)
                                res.Add(r);
                        }
                }
            }

            if (analysisModel.MemberPartFemElements2DPoly.TryGetValue(part.Id, out IList<IFemElement2DPoly> polyElements))
            {
                foreach (IFemElement2DPoly element in polyElements)
                {
                        var resultElements = resultReader.ReadPolyResults(element);

                        if (index == -1)
                        {
                            res.AddRange(resultElements);
                        }
                        else
                        {
                            // For polygon elements, every result with the requested Id is kept, so
                            // one element can contribute several results.
                            IEnumerable<ResultElement2D> r = resultElements.Where(x => x.Id == index);
                            if (r != null)
                            {
                                if (r.Any())
                                    res.AddRange(r);
                            }
                        }
                }
            }
            return res;
        }

        /// <summary>
        /// Gets the resulting forces from a calculation for the defined member part.
        /// </summary>
        /// <param name="femElementId"></param>
        /// <param name="resultReader"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected IEnumerable<ResultElement2D> GetResult2Dbase(int femElementId, ResultElement2DReader resultReader, int index)
        {
            if (analysisModel == null || resultReader == null)
            {
                return null;
            }

            IList<ResultElement2D> res = new List<ResultElement2D>();

            // The id is tried as a polygon element first. It is looked up among ordinary 2D
            // elements only if no polygon element matches.
            IFemElement2DPoly element = analysisModel.GetFemElement2DPolys().FirstOrDefault(x => x.Id == femElementId);
            if (element != null)
            {
                IList<ResultElement2D> resultElements = resultReader.ReadPolyResults(element);

                // A null read from the reader is returned as null. An index with no matching
                // result gives an empty list instead.
                if (resultElements == null)
                    return null;
                if (index == -1)
                    res.AddRange(resultElements);
                else
                {
                    ResultElement2D r = resultElements.FirstOrDefault(x => x.Id == index);
                    if (r != null)
                        res.Add(r);
                }
            }
            else
            {
                // An id found in neither the polygon nor the ordinary 2D elements returns null. A
                // null read is passed on as null here as well.
                IFemElement2D memFemElement = analysisModel.GetFemElement2Ds().FirstOrDefault(x => x.Id == femElementId);
                if (memFemElement != null)
                {

                    IList<ResultElement2D> resultElements = resultReader.ReadElementResults(memFemElement);

                    if (resultElements == null)
                        return null;
                    if (index == -1)
                        res.AddRange(resultElements);
                    else
                    {
                        ResultElement2D r = resultElements.FirstOrDefault(x => x.Id == index);
                        if (r != null)
                            res.Add(r);
                    }
                }
                else
                    return null;
            }


            return res;
        }
    }
}
