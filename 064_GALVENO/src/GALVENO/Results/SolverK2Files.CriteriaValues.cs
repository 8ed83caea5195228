/*
 * Reads result values from solver result files for the structures of an analysis model and reduces
 * them to per-structure maxima or per-node averages. Most methods look up a structure's FEM
 * elements in analysisModel.FemElementDetails by structure id, build per-element result records
 * with BuildTrussResults, BuildBeamResults or BuildSpringResults, and then average or compare
 * them. GetMaxCriteriaValues depends on CollectCriteriaValues to fill a list of strain/stress
 * pairs before it picks the governing pair. Single-node strain reads go through
 * localDeformationSeekTable and filer22, while the 2D node stress and force methods call
 * Initialize(1) and let K2ResultsReader fill location buckets. Structures with no element entry
 * give zeros or empty dictionaries.
 */
using System;
using GALVENO.Results;
using AnalysisModel;
using System.Linq;
using System.Collections.Generic;
using GALVENO.Results.SkewedModel;
using AnalysisModel.AnalData;
using GALVENO.Data.Common.Results;
using GALVENO.LibDbAdapter;
using Singletons;
namespace GALVENO.Results
{
    /// <summary>
    /// Solver file reader class
    /// </summary>
    public partial class SolverK2Files:IDisposable
    {
        /// <summary>
        /// Gets max Criteria values for all load cases
        /// </summary>
        /// <param name="analysisModel">IAnalysismodel object</param>
        /// <param name="elemPlasticDefs">Plastic defromation of the wall</param>
        /// <param name="numLcs">Number of load cases</param>
        public void GetMaxCriteriaValuesAllLCS(IAnalysisModel analysisModel, IList<double> elemPlasticDefs, int numLcs)
        {
            // The list is cleared and refilled with one 0.0 per load case so every index exists
            // before comparison; because the maxima start at zero, a load case whose averaged
            // strains are all negative (say -0.002 everywhere) stays at 0.0.
            Interact.ClearList(elemPlasticDefs);
            for (int i = 0; i < numLcs; i++)
            {
                elemPlasticDefs.Add(0.0);
            }
            foreach (var femElemDetails in analysisModel.FemElementDetails)
            {
                var firstElem = femElemDetails.Value;
                // Structures listed in SkewedBuildingTowers are skipped entirely and add nothing
                // to any load case maximum.
                if (!analysisModel.SkewedBuildingTowers.ContainsKey(femElemDetails.Key))
                    for (int j = 0; j < firstElem.Count; j++)
                    {
                        IFemElement2D cShellElem = firstElem[j];
                        IList<DeformationRecord> cElemDefs = BuildTrussResults(cShellElem);
                        for (int i = 0; i < numLcs; i++)
                        {
                            // Two components are read per load case, so the strain of load case i
                            // sits at index 2*i; load case 3, for example, reads component 6
                            // averaged over the element's records.
                            var d = AverageComponent(cElemDefs, i * 2);//value of strain
                            if (elemPlasticDefs[i] < d)
                            {
                                elemPlasticDefs[i] = d;
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Gets max strain value at all structural nodes belongs to a structure
        /// </summary>
        /// <param name="analysisModel">IAnalysisModel object</param>
        /// <param name="structId">StructureId</param>
        /// <param name="maxStrain">Max Strain out parameter</param>
        public void GetMaxLocalDeformationValues(IAnalysisModel analysisModel, int structId, out float maxStrain)
        {
            // Starting at zero means nodes missing from the seek table, which read as 0, and
            // negative strains never lower the result below zero.
            maxStrain = 0;
            IList<int> structNodesList = structId.GetStructureNodeIds(analysisModel);
            if (structNodesList.Any())
            {
                for (int i = 0; i < structNodesList.Count; i++)
                {
                    
                    float val = this.ReadElementStrain(structNodesList[i]);
                    if (maxStrain < val)
                        maxStrain = val;
                }
            }
        }

        /// <summary>
        /// Fetches strain value in FloatBlockFile
        /// </summary>
        internal float ReadElementStrain(int nodeId)	
        {
            FileSeekFemElem2D fileSeekFemElem2D = new FileSeekFemElem2D();
            // The freshly created instance is overwritten by TryGetValue, and a node without a
            // seek entry returns 0 instead of reading the file.
            if(localDeformationSeekTable.TryGetValue(nodeId, out fileSeekFemElem2D))
            {
                // The seek value stored for the node is the position passed to filer22 when the
                // record is read.
                var seek = (int)fileSeekFemElem2D.Seek;
                float[] data = new float[(int)GALVENO.Results.SkewedModel.FileConstantsSS.LCASELEM2DPLASTICSSTRAINPARAMS];
                for (int i = 0; i < (int)GALVENO.Results.SkewedModel.FileConstantsSS.LCASELEM2DPLASTICSSTRAINPARAMS; i++)
                    filer22.ReadRecordTo(data, seek, 1);

                // Only the first parameter of the record read into data is returned as the strain.
                return (float)data[0];
            }
            return 0;
        }

        /// <summary>
        /// Gets max contact stress for the structure based on wall elements 
        /// </summary>
        /// <param name="analysisModel">IAnalysisModel object</param>
        /// <param name="structId">StructureId</param>
        public double GetMaxContactStress(IAnalysisModel analysisModel, int structId)
        {
            // With a zero start the result is never negative, and a structure without elements
            // returns 0.
            double maxVal = 0f;
            IList<IFemElement2D> elemsList;
            bool found = analysisModel.FemElementDetails.TryGetValue(structId, out elemsList);
            if (found)
            {
                foreach (var elem in elemsList)
                {
                    var stresses = BuildSpringResults(elem);
                    foreach (var stress in stresses)
                    {
                        // Only the first value of each spring result record takes part in the
                        // maximum.
                        maxVal = Math.Max(maxVal, stress.Values[0]);
                    }
                }
            }
            return maxVal;
        }

        /// <summary>
        /// Gets maximum Criteria values for a structure
        /// </summary>
        /// <param name="analysisModel">IAnalysisModel object</param>
        /// <param name="structId">StructureId</param>
        /// <param name="maxStrain">max Strain</param>
        /// <param name="maxStress">max Stress</param>
        public void GetMaxCriteriaValues(IAnalysisModel analysisModel, int structId, out float maxStrain, out float maxStress)
        {
            maxStrain = 0;
            maxStress = 0;
            IList<DeformationRecord> allElemDefs = new List<DeformationRecord>();
            // The list holds one strain/stress pair per element, as averaged by
            // CollectCriteriaValues.
            CollectCriteriaValues(analysisModel, structId, allElemDefs);
            foreach (var strainStress in allElemDefs)
            {
                // Strain governs: a strictly larger strain replaces both outputs, so the stress
                // reported is the one from the element with the highest strain, not the highest
                // stress overall.
                if (maxStrain < strainStress.Values[0])
                {
                    maxStrain = strainStress.Values[0];
                    maxStress = strainStress.Values[1];
                }
                else if (Interact.IsEqual(maxStrain, 0.0f, 1e-10f))
                {
                    if (Interact.IsEqual(strainStress.Values[0], 0.0f, 1e-10f))
                    {
                        if (maxStress < strainStress.Values[1])
                        {
                            maxStrain = strainStress.Values[0];
                            maxStress = strainStress.Values[1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets base shear forces values
        /// </summary>
        /// <param name="analysisModel">IAnalysisModel object</param>
        /// <param name="shearPlateId">Id of shear pladted</param>
        /// <param name="pValR">LCASpringforcesparams array</param>
        public void GetBaseShearForces(IAnalysisModel analysisModel, int shearPlateId,  ref float[] pValR)
        {
            IList<int> resultIds;
            if (analysisModel.GetBaseShearPlatesAllIds(shearPlateId, out resultIds))
            {
                foreach (var spring in analysisModel.Springs)
                {
                    if (resultIds.Contains(spring.Id))
                    {
                        // Seven float values of the spring force result are read for each matching
                        // spring, and only the second one is kept.
                        int numfound = 7;
                        float[] foundStructResults = new float[numfound];
                        ReadResultAt(TypeResults.SPRINGFORCE, spring.Id, numfound, ref foundStructResults);
                        // Load cases are 1-based here, so pValR must be at least as long as the
                        // highest LastUsedLoadCase; a later spring with the same load case
                        // overwrites an earlier one.
                        pValR[spring.LastUsedLoadCase - 1] = foundStructResults[1];
                    }
                }
            }
        }

        /// <summary>
        /// Gets node stress
        /// </summary>
        /// <param name="analysisModel">Ianalysismodel object</param>
        /// <param name="structId">StructureId</param>
        public IDictionary<int,float[]> GetNodeStress2D(IAnalysisModel analysisModel, int structId)
        {
            // Initialize(1) runs on every call, even when the structure turns out to have no
            // elements.
            Initialize(1);
            var tNodeStresses = new Dictionary<int, float[]>();
            var dict = new Dictionary<int, K2ResultsReader.LocationBucket>();
            IList<IFemElement2D> femElems = null;

            // femElems is used only as an existence check; the buckets themselves are filled by
            // K2ResultsReader.CollectResults.
            if (analysisModel.FemElementDetails.TryGetValue(structId,out femElems))
            {
                K2ResultsReader.CollectResults(this, structId, dict, analysisModel);
                // The returned dictionary keeps the bucket keys and takes each bucket's Values
                // array.
                tNodeStresses = dict.ToDictionary((x) => x.Key, (x) => x.Value.Values);
            }
            return tNodeStresses;
        }

        /// <summary>
        /// Gets node2D forces for each load case
        /// </summary>
        /// <param name="analysisModel">IAnalysisModel object</param>
        /// <param name="structId">Structure Id</param>
        /// <returns>Dictionary of node2D forces</returns>
        public IDictionary<int, float[]> GetNodeForces2D(IAnalysisModel analysisModel, int structId)
        {
            Initialize(1);
            var tNodeForces = new Dictionary<int, float[]>();
            var dict = new Dictionary<int, K2ResultsReader.LocationBucket>();
            IList<IFemElement2D> femElems = null;

            if(analysisModel.FemElementDetails.TryGetValue(structId,out femElems))
            {
                // Same pattern as GetNodeStress2D, but the reader fills the buckets with plate
                // forces and the shForces arrays are returned.
                K2ResultsReader.GetPlateForces2D(this, structId, dict, analysisModel);
                tNodeForces = dict.ToDictionary((x) => x.Key, (x) => x.Value.shForces);
            }
            return tNodeForces;
        }

        /// <summary>
        /// Gets strain and thickness values of all elements of a structure
        /// </summary>
        /// <param name="analysisModel">IAnalysisModel object</param>
        /// <param name="structId">StructId</param>
        /// <param name="allElemDefs">StrainStressList</param>
        private void AppendElementCriteria(IAnalysisModel analysisModel, int structId, IList<DeformationRecord> allElemDefs)
        {
            IList<IFemElement2D> elemsList = null;
            if (analysisModel.FemElementDetails.TryGetValue(structId,out elemsList))
            {
                // Elements are walked from last to first, so the appended records come out in
                // reverse element order.
                for (int i = elemsList.Count - 1; i >= 0; i--)
                {
                    IFemElement2D element = elemsList[i];
                    IList<DeformationRecord> elemDefs = BuildBeamResults(element);
                    // Component 0 of the beam results, averaged over the element's records, is
                    // stored as the strain.
                    float valStrain = AverageComponent(elemDefs, 0);
                    DeformationRecord ss = new DeformationRecord(2);
                    ss.Values[0] = valStrain;
                    // The absolute value of the mT property is stored in the second slot, so a
                    // negative mT is reported as positive.
                    ss.Values[1] = Math.Abs(element.GetProperties().mT);
                    ss.Id = element.Id;
                    allElemDefs.Add(ss);
                }
            }
        }

        /// <summary>
        /// Gets Plate stress of foundation nodes of a tower
        /// </summary>
        /// <param name="analysisModel">IAnalysisModel object</param>
        /// <param name="structId">StructureId</param>
        /// <param name="resNodesAvgStress">resNodesAvg stresses</param>
        /// <param name="maxVal">max stress</param>
        public void ReadFoundationStressValuesNodes(IAnalysisModel analysisModel, int structId, IDictionary<int, double> resNodesAvgStress, out
            double maxVal)
        {
            // Each bucket holds numLoadCases * numParams = 3 values, one set of three parameters
            // for a single load case.
            int numParams = 3;
            int numLoadCases = 1;
            maxVal = 0;
            IDictionary<int, K2ResultsReader.LocationBucket> resNodesAvgValues = new Dictionary<int, K2ResultsReader.LocationBucket>();
            IList<IFemElement2D> elems = null;
            if (analysisModel.FemElementDetails.TryGetValue(structId,out elems))
            {
                for (int i = elems.Count - 1; i >= 0; i--)
                {
                    IFemElement2D femElem = elems[i];
                    IList<DeformationRecord> slms = BuildBeamResults(femElem);
                    for (int j = 0; j < slms.Count; j++)
                    {
                        K2ResultsReader.LocationBucket dtnr;
                        // A node shared by several elements gets one bucket: its Divisor is raised
                        // by one and the element's values are added, then the entry is stored back
                        // in the dictionary.
                        if (resNodesAvgValues.TryGetValue(slms[j].Id, out dtnr))
                        {
                            int cnt = dtnr.Divisor;
                            dtnr.Divisor = cnt + 1;
                            dtnr.Add(slms[j].Values);
                            dtnr.Node.Index = 0;
                            dtnr.Node.Id = slms[j].Id;
                            resNodesAvgValues[slms[j].Id] = dtnr;
                        }
                        else
                        {
                            // The first element to touch a node creates its bucket with Divisor 1
                            // and that element's values.
                            dtnr = new K2ResultsReader.LocationBucket(numLoadCases * numParams);
                            dtnr.Divisor = 1;
                            dtnr.Node.Index = 0;
                            dtnr.Node.Id = slms[j].Id;
                            dtnr.Divisor = 1;
                            dtnr.Add(slms[j].Values);
                            resNodesAvgValues.Add(slms[j].Id, dtnr);
                        }
                    }
                }
                foreach (var nrs in resNodesAvgValues)
                {
                    // Only positive node ids are reported; ids of zero or below are left out of
                    // both the maximum and the output dictionary.
                    if (nrs.Key > 0)
                    {
                        // Average is called before Values[0] is read, and that first value becomes
                        // both the node's entry and a candidate for maxVal.
                        nrs.Value.Average();
                        K2ResultsReader.LocationBucket tempNr = nrs.Value;
                        double dia2 = tempNr.Values[0];
                        maxVal = Math.Max(dia2, maxVal);
                        // Add is used, so the caller's dictionary must not already hold any of
                        // these node ids.
                        resNodesAvgStress.Add(nrs.Key, dia2);
                    }
                }
            }
        }

        /// <summary>
        /// Gets strain and stress values of all elements of a structure
        /// </summary>
        /// <param name="analysisModel">IAnalysisModel object</param>
        /// <param name="structId">StructId</param>
        /// <param name="allElemDefs">StrainStressList</param>
        private void CollectCriteriaValues(IAnalysisModel analysisModel, int structId, IList<DeformationRecord> allElemDefs)
        {
            IList<IFemElement2D> elemsList = null;
            if (analysisModel.FemElementDetails.TryGetValue(structId, out elemsList))
            {
                // As in AppendElementCriteria, elements are visited from last to first and give
                // one record each, keyed by element id.
                for (int i = elemsList.Count - 1; i >= 0; i--)
                {
                    IFemElement2D element = elemsList[i];
                    IList<DeformationRecord> elemDefs = BuildTrussResults(element);
                    float valStrain = AverageComponent(elemDefs, 0);
                    // Components 0 and 1 of the truss results are averaged separately over the
                    // element's records to give the strain and the stress of the pair.
                    float valStress = AverageComponent(elemDefs, 1);
                    DeformationRecord ss = new DeformationRecord(2);
                    ss.Values[0] = valStrain;
                    ss.Values[1] = valStress;
                    ss.Id = element.Id;
                    allElemDefs.Add(ss);
                }
            }
        }
    }
}
