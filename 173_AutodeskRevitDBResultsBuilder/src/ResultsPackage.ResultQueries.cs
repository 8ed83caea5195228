using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ResultsBuilder.RemoteResults;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    public partial class ResultsPackage
    {
        /// <summary>
        /// Get list of calculated envelopes according to the set of parameters
        /// </summary>
        /// <param name="elementIds">Set of linear elements' ids</param>
        /// <param name="loadCases">Load cases, only single</param>
        /// <param name="resultsTypes">line graph results types</param>
        /// <returns>List of LineGraphEnvelope</returns>
        public IList<LineGraphEnvelope> GetLineGraphsEnvelopes(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadCases,
        ICollection<String> resultsNames,
        LineGraphParameters lineGraphMode)
        {
            // Load ids are broken down into simple cases with a min and max coefficient each. The
            // graphs are then fetched for those cases, not for the requested ids.
            Dictionary<ElementId, EnvelopeCoefficients> outCasesCoefs;
            DecompositeListOfLoadCasesForEnvelopes(loadCases, out outCasesCoefs);

            Dictionary<ElementId, LineGraphEnvelope> graphs = new Dictionary<ElementId, LineGraphEnvelope>();
            IList<LineGraph> gs = GetLineGraphs(elementIds, outCasesCoefs.Keys, resultsNames, lineGraphMode);
            foreach (LineGraph g in gs)
            {
                // Every fetched graph carries one of the decomposed case ids, so this lookup
                // expects the provider to return only the ids it was asked for.
                EnvelopeCoefficients coefs = outCasesCoefs[g.LoadId];
                //for first load case in a group of cases for envelope we create LineGraphEnvelope instance
                if (!graphs.ContainsKey(g.ElementId))
                {
                    // The first graph seen for an element starts its envelope. Each later case
                    // adds its scaled points to the same envelope. For example, coefficients min 0
                    // and max 1.5 add the zero graph and 1.5 times the graph.
                    LineGraph minComponent = g.Multiply(coefs.min, g.LoadId);
                    graphs.Add(g.ElementId, new LineGraphEnvelope(minComponent));
                    // When min equals max only one scaled copy is added, so a case is not counted
                    // twice.
                    if (coefs.max != coefs.min)
                    {
                        LineGraph maxComponent = g.Multiply(coefs.max, g.LoadId);
                        graphs[g.ElementId].AddComponent(maxComponent.Points);
                    }
                }
                else //others are added to existing envelopes
                {
                    LineGraph minComponent = g.Multiply(coefs.min, g.LoadId);
                    graphs[g.ElementId].AddComponent(minComponent.Points);
                    if (coefs.max != coefs.min)
                    {
                        LineGraph maxComponent = g.Multiply(coefs.max, g.LoadId);
                        graphs[g.ElementId].AddComponent(maxComponent.Points);
                    }
                }
            }

            // There is one envelope per element, merged across every case that belongs to it.
            return graphs.Values.ToList<LineGraphEnvelope>();
        }

        /// <summary>
        /// Runs action between the "query started" and "query finished" provider events.
        /// If action breaks in a middle of an execution the finish event is still raised and the exception is rethrown after it.
        /// So this wrapper provide flexible exception registering and garanties the finish event raising.
        /// </summary>
        /// <param name="action">Action to run</param>
        private void QueryAction(Action action)
        {
            Exception ex = null;

            // Start from the last good snapshot taken after a successful query. If an earlier
            // query left the live tree in a bad state, the provider then works on a copy of the saved snapshot.
            if (resultsTreeStorageBase != null)
                resultsTreeStorage = CloneResults(resultsTreeStorageBase);

            RemoteResults.ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(RemoteResults.ResultsProviderEventType.QueryStarted, ControlType.Sync, new List<IResultsProvider>() { ProviderDescriptor.Provider }));
            try
            {
                action();
            }
            catch (Exception e)
            {
                ex = e;
            }
            // Raised whether or not the action threw, so every QueryStarted event is paired with a
            // QueryFinished. The exception is kept and rethrown only after the finish event.
            RemoteResults.ResultsProvidersEventsManager.RaiseResultsProviderEvent(new ResultsProviderEventArgs(RemoteResults.ResultsProviderEventType.QueryFinished, ControlType.Sync, new List<IResultsProvider>() { ProviderDescriptor.Provider }));
            if (ex != null)
                throw ex;
            // A package in the Provided state that ends the query with no results tree means the
            // provider did not fill it in. This is reported as a provider failure rather than left
            // as a null tree for later lookups.
            if (resultsTreeStorage == null && state == State.Provided)
                throw new RemoteResults.ResultsProviderException(providerDescriptor.Provider, "The results package wasn't correctly finished. Query action was failed.\n\"" + providerDescriptor.Provider.Name + "\" didn't respond correctly.");

            // Snapshot the results after each successful query so the next QueryAction can restore
            // from this copy.
            resultsTreeStorageBase = CloneResults(resultsTreeStorage);
            CalculateResultsUnits();
        }

        /// <summary>
        /// Checks the actuality of the dictionary concept 
        /// </summary>
        /// <param name="elementIds">Elements to check for</param>
        /// <param name="loadCases">Load cases to check for</param>
        /// <param name="resultsNames">Results to check for</param>
        /// <returns>True if action is needed, false if otherwise</returns>
        private bool CanQuery(ICollection<ElementId> elementIds, ICollection<ElementId> loadCases, ICollection<String> resultsNames)
        {
            // A provided package with no tree yet must always query. Without this check the
            // lookups below would dereference a null tree.
            if (resultsTreeStorage == null && state == State.Provided)
                return true;

            // Returns true as soon as any element, load case or measurement is missing from the
            // tree. With an empty elementIds collection the answer is false and no query is made.
            foreach (ElementId eId in elementIds)
            {
                if (!resultsTreeStorage.ContainsKey(eId.IntegerValue))
                    return true;

                foreach (ElementId lId in loadCases)
                {
                    if (!resultsTreeStorage[eId.IntegerValue].ContainsKey(lId.IntegerValue))
                        return true;

                    foreach (String name in resultsNames)
                    {
                        int mI = FindMeasurementIndex(name);
                        // Names that match no measurement are skipped, so an unknown name never
                        // forces a query on its own.
                        if (mI > -1)
                        {
                        // A known measurement that holds no results at all forces a query even if
                        // the tree has entries for this element and case.
                        if (!measurements[mI].HasResults)
                            return true;
                        if (!resultsTreeStorage[eId.IntegerValue][lId.IntegerValue].data.ContainsKey(mI))
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Get single graph
        /// </summary>
        /// <param name="elementIds">One bar element ID</param>
        /// <param name="loadCases">Single load case</param>
        /// <param name="resultsNames">set of results types</param>
        /// <returns></returns>
        public IList<LineGraph> GetLineGraphs(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadCases,
        ICollection<String> resultsNames,
        LineGraphParameters lineGraphMode)
        {
            List<LinearResultType> resultsTypes = new List<LinearResultType>();
            List<int> results = new List<int>(resultsNames.Count);
            int mI;
            LinearResultType type;
            foreach (String name in resultsNames)
            {
                mI = FindMeasurementIndex(name, MeasurementResultType.Bar);
                if (mI != -1)
                {
                    results.Add(mI);
                    // Only measurement names that parse as a LinearResultType are passed to the
                    // provider. Every matched index is still read back from the tree.
                    if (Enum.TryParse(measurements[mI].Name, out type))
                    {
                        resultsTypes.Add(type);
                    }
                }
            }

            // Only queryable providers in the Provided state are asked for data. In every other
            // case the results already in the tree are read as they are.
            if (state == State.Provided && ProviderDescriptor.Type == ResultsPackageProviderType.Queryable)
            {
                if (CanQuery(elementIds, loadCases, resultsNames))
                {
                    Action queryAction = () =>
                    {
                        ProviderDescriptor.Provider.Query(
                            this,
                            elementIds,
                            ToSimpleCases(loadCases),
                            resultsTypes,
                            resultsAccess.Document,
                            ControlType.Sync //usually
                        );
                    };

                    QueryAction(queryAction);
                }
            }

            // The call uses the index list so that it resolves to the storage-reading overload
            // rather than recursing into this one.
            IList<LineGraph> graphs = GetLineGraphs(elementIds, loadCases, results, lineGraphMode);

            return graphs;
        }

        /// <summary>
        /// Get graphs according to the sets of parameters asked for (multiple calls of single get graph)
        /// </summary>
        /// <param name="elementIds">Set of linear elements' ids</param>
        /// <param name="loadCases">Set of load cases</param>
        /// <param name="resultsTypes">line graph results types</param>
        /// <returns>Result list</returns>
        public IList<LineGraph> GetLineGraphs(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadCases,
        ICollection<LinearResultType> resultsTypes,
        LineGraphParameters lineGraphMode)
        {
            if (state == State.Provided && ProviderDescriptor.Type == ResultsPackageProviderType.Queryable)
            {
                // Result types are turned into names because CanQuery matches measurements by
                // name.
                if (CanQuery(elementIds, loadCases, new List<string>( resultsTypes.Select(r=> r.ToString()))))
                {
                    Action queryAction = () =>
                    {
                        ProviderDescriptor.Provider.Query(
                            this,
                            elementIds,
                            ToSimpleCases(loadCases),
                            resultsTypes,
                            resultsAccess.Document,
                            ControlType.Sync //usually
                        );
                    };

                    QueryAction(queryAction);
                }
            }

            //Find related measurements
            List<int> results = new List<int>(resultsTypes.Count);
            int mI;
            foreach (LinearResultType rt in resultsTypes)
            {
                mI = FindMeasurementIndex(rt.ToString(), MeasurementResultType.Bar);
                if (mI != -1)
                {
                    results.Add(mI);
                }
            }

            IList<LineGraph> graphs = GetLineGraphs(elementIds, loadCases, results, lineGraphMode);

            return graphs;
        }

        /// <summary>
        /// Get surface graph
        /// </summary>
        /// <param name="elementIds">A set of surface elements' ids</param>
        /// <param name="loadIds">A set of load cases</param>
        /// <param name="resultTypes">A set of surface results types</param>
        /// <returns>Result list</returns>
        public IList<SurfaceGraph> GetSurfaceGraphs(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadIds,
        ICollection<String> resultsNames,
        SurfaceGraphParameters surfaceGraphMode)
        {
            List<int> results = new List<int>(resultsNames.Count);
            int mI;
            foreach (String name in resultsNames)
            {
                mI = FindMeasurementIndex(name, MeasurementResultType.Surface);
                if (mI != -1)
                {
                    results.Add(mI);
                }
            }

           return GetSurfaceGraphs(elementIds, loadIds, results, surfaceGraphMode);
        }

        /// <summary>
        /// Gets theoretical graphs extremal values according to the load cases provided
        /// </summary>
        /// <param name="loadCases">Load cases to calulcate for</param>
        /// <param name="resultsTypes_">Results types to calulcate for</param>
        /// <param name="min">OUT Minimum</param>
        /// <param name="max">OUT Maximum</param>
        /// <returns></returns>
        public bool GetSurfaceGraphsExtremes(
        ICollection<ElementId> loadCases,
        ICollection<SurfaceResultType> resultsTypes_,
        out double min,
        out double max)
        {
            // Surface types are split by the kind of measurement they match. Scalar surface
            // results and vector surface results are enveloped in different ways. Types that match
            // no measurement are dropped.
            List<SurfaceResultType> resultsTypes = new List<SurfaceResultType>();
            List<SurfaceResultType> vectorResults = new List<SurfaceResultType>();
            int index;
            foreach (SurfaceResultType rt in resultsTypes_)
            {
                index = FindMeasurementIndex(rt.ToString());
                if (index >= 0 && index < measurements.Count)
                {
                    if (measurements[index].ResultType == MeasurementResultType.Surface)
                    {
                        resultsTypes.Add(rt);
                    }
                    else if (measurements[index].ResultType == MeasurementResultType.VectorSurface)
                    {
                        vectorResults.Add(rt);
                    }
                }
            }

            min = 0; max = 0;
            bool hasValue = false;
            // Reads the envelopes over the package's own elements field, not over a
            // caller-supplied set.
            IList<SurfaceGraphEnvelope> envelopes = GetSurfaceGraphsEnvelopes(elements, loadCases, resultsTypes);
            int count = envelopes.Count;
            if (count > 0)
            {
                // The first envelope seeds min and max, so the starting zeros never enter the
                // scalar part.
                max = envelopes[0].MaxValues.Max();
                min = envelopes[0].MinValues.Min();
                for (int i = 1; i < count; ++i)
                {
                    max = Math.Max(max, envelopes[i].MaxValues.Max());
                    min = Math.Min(min, envelopes[i].MinValues.Min());
                }

                hasValue = true;
            }

            IList<SurfaceNodeResultEnvelope> vectorEnvelopes = GetSurfaceNodeResultsEnvelope(elements, loadCases, vectorResults);
            count = vectorEnvelopes.Count;
            if(count > 0)
            {
                // Here the vector extremes are merged with the current min and max. When no scalar
                // envelope exists, the first vector envelope seeds them instead.
                max = hasValue ? Math.Max(max, vectorEnvelopes[0].MaxValue) : vectorEnvelopes[0].MaxValue;
                min = hasValue ? Math.Min(min, vectorEnvelopes[0].MinValue) : vectorEnvelopes[0].MinValue;
                hasValue = true;
                for(int i=1;i<count;++i)
                {
                    max = Math.Max(max, vectorEnvelopes[i].MaxValue);
                    min = Math.Min(min, vectorEnvelopes[i].MinValue);
                }
            }

            // False only when neither the scalar nor the vector envelopes produced anything. In
            // that case min and max are both 0.
            return hasValue;
        }

        public IList<SurfaceNodeResultEnvelope> GetSurfaceNodeResultsEnvelope(
        ICollection<ElementId> elements,
        ICollection<ElementId> loadCases,
        ICollection<SurfaceResultType> resultsMapTypes)
        {
            Dictionary<ElementId, EnvelopeCoefficients> outCasesCoefs;
            DecompositeListOfLoadCasesForEnvelopes(loadCases, out outCasesCoefs);

            // Nodes are keyed by element and then by coordinates. Results at the same point from
            // different cases fold into one envelope.
            Dictionary<ElementId, Dictionary<XYZ, SurfaceNodeResultEnvelope>> graphs = new Dictionary<ElementId, Dictionary<XYZ, SurfaceNodeResultEnvelope>>();
            IList<SurfaceNodeResult> vectors = GetSurfaceNodeResults(elements, outCasesCoefs.Keys, resultsMapTypes);
            foreach (SurfaceNodeResult v in vectors)
            {
                EnvelopeCoefficients coefs = outCasesCoefs[v.LoadId];
                //for first load case in a group of cases for envelope we create SurfaceNodeResultEnvelope instance
                if (!graphs.ContainsKey(v.ElementId))
                {
                    // A scalar value is scaled by the case coefficient. For example, a value of 4
                    // with min −1 and max 2 gives components −4 and 8.
                    double minComponent = v.Value * coefs.min;
                    graphs.Add(v.ElementId, new Dictionary<XYZ, SurfaceNodeResultEnvelope>());
                    SurfaceNodeResultEnvelope newEnv = new SurfaceNodeResultEnvelope(v.ElementId, v.LoadId, v.X, v.Y, v.Z, minComponent, minComponent, v.ResultType);

                    if (coefs.max != coefs.min)
                    {
                        double maxComponent = v.Value * coefs.max;
                        newEnv.AddComponenet(maxComponent);
                    }

                    graphs[v.ElementId].Add(new XYZ(v.X, v.Y, v.Z), newEnv);
                }
                else //others are added to existing envelopes
                {
                    double minComponent = v.Value * coefs.min;
                    XYZ key = new XYZ(v.X, v.Y, v.Z);
                    SurfaceNodeResultEnvelope env;

                    // An element already seen may still meet a new node point. That point gets a
                    // fresh envelope, which is stored only after its components are added.
                    bool containes = graphs[v.ElementId].ContainsKey(key);

                    if (containes)
                        env = graphs[v.ElementId][key];
                    else
                        env = new SurfaceNodeResultEnvelope(v.ElementId, v.LoadId, v.X, v.Y, v.Z, minComponent, minComponent, v.ResultType);
                    // On a fresh envelope this adds the min value a second time. It was already
                    // used as the initial bottom and top.
                    env.AddComponenet(minComponent);

                    if (coefs.max != coefs.min)
                    {
                        double maxComponent = v.Value * coefs.max;
                        env.AddComponenet(maxComponent);
                    }

                    if (!containes)
                        graphs[v.ElementId].Add(key, env);
                }
            }

            // All node envelopes of all elements are flattened into a single list.
            List<SurfaceNodeResultEnvelope> combinedEnv = new List<SurfaceNodeResultEnvelope>();

            foreach (Dictionary<XYZ, SurfaceNodeResultEnvelope> dictEnv in graphs.Values)
            {
                combinedEnv.AddRange(dictEnv.Values);
            }

            return combinedEnv;
        }

        /// <summary>
        /// Get list of envelopes for surface graphs according to the set of parameters
        /// </summary>
        /// <param name="elementIds">A set of surface elements' ids</param>
        /// <param name="loadIds">A set of load cases</param>
        /// <param name="resultsTypes">A set of surface results types</param>
        /// <returns>Result list</returns>
        public IList<SurfaceGraphEnvelope> GetSurfaceGraphsEnvelopes(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadIds,
        ICollection<String> resultsNames,
        SurfaceGraphParameters surfaceGraphMode)
        {
            Dictionary<ElementId, EnvelopeCoefficients> outCasesCoefs;
            DecompositeListOfLoadCasesForEnvelopes(loadIds, out outCasesCoefs);

            Dictionary<ElementId, SurfaceGraphEnvelope> graphs = new Dictionary<ElementId, SurfaceGraphEnvelope>();
            IList<SurfaceGraph> smgs = GetSurfaceGraphs(elementIds, outCasesCoefs.Keys, resultsNames, surfaceGraphMode);
            foreach (SurfaceGraph smg in smgs)
            {
                // Each surface graph is scaled by its own case's coefficients and merged into the
                // envelope of its element, in the same way as the line graphs.
                EnvelopeCoefficients coefs = outCasesCoefs[smg.LoadId];
                //for first load case in a group of cases for envelope we create SurfaceGraphEnvelope instance
                if (!graphs.ContainsKey(smg.ElementId))
                {
                    SurfaceGraph minComponent = smg.Multiply(coefs.min, smg.LoadId);
                    graphs.Add(smg.ElementId, new SurfaceGraphEnvelope(minComponent));
                    if (coefs.max != coefs.min)
                    {
                        SurfaceGraph maxComponent = smg.Multiply(coefs.max, smg.LoadId);
                        graphs[smg.ElementId].AddComponent(maxComponent.Values);
                    }
                }
                else //others are added to existing envelopes
                {
                    SurfaceGraph minComponent = smg.Multiply(coefs.min, smg.LoadId);
                    graphs[smg.ElementId].AddComponent(minComponent.Values);
                    if (coefs.max != coefs.min)
                    {
                        SurfaceGraph maxComponent = smg.Multiply(coefs.max, smg.LoadId);
                        graphs[smg.ElementId].AddComponent(maxComponent.Values);
                    }
                }
            }

            return graphs.Values.ToList<SurfaceGraphEnvelope>();
        }

        /// <summary>
        /// Get list of envelopes for surface graphs according to the set of parameters
        /// </summary>
        /// <param name="elementIds">A set of surface elements' ids</param>
        /// <param name="loadIds">A set of load cases</param>
        /// <param name="resultsTypes">A set of surface results types</param>
        /// <returns>Result list</returns>
        public IList<SurfaceGraphEnvelope> GetSurfaceGraphsEnvelopes(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadIds,
        ICollection<SurfaceResultType> resultsTypes)
        {
            // Surface result types are turned into measurement names for the name-based overload.
            // Types without a surface measurement are dropped.
            List<string> results = new List<string>(resultsTypes.Count);
            int mI;
            foreach (SurfaceResultType rt in resultsTypes)
            {
                mI = FindMeasurementIndex(rt.ToString(), MeasurementResultType.Surface);
                if (mI != -1)
                {
                    results.Add(measurements[mI].Name);
                }
            }

            // Uses default surface graph parameters.
            return GetSurfaceGraphsEnvelopes(elementIds, loadIds, results, new SurfaceGraphParameters());
        }

        /// <summary>
        /// Get surface graph
        /// </summary>
        /// <param name="elementIds">A set of surface elements' ids</param>
        /// <param name="loadIds">A set of load cases</param>
        /// <param name="resultsTypes">A set of surface results types</param>
        /// <returns>Result list</returns>
        public IList<SurfaceGraph> GetSurfaceGraphs(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadIds,
        ICollection<SurfaceResultType> resultsTypes)
        {
            if (state == State.Provided && ProviderDescriptor.Type == ResultsPackageProviderType.Queryable)
            {
                if (CanQuery(elementIds, loadIds, new List<string>(resultsTypes.Select(r => r.ToString())) ))
                {
                    Action queryAction = () =>
                    {
                        ProviderDescriptor.Provider.Query(
                            this,
                            elementIds,
                            ToSimpleCases(loadIds),
                            resultsTypes,
                            resultsAccess.Document,
                            ControlType.Sync //usually
                        );
                    };

                    QueryAction(queryAction);
                }
            }

            //Find related measurements
            List<int> results = new List<int>(resultsTypes.Count);
            int mI;
            foreach (SurfaceResultType rt in resultsTypes)
            {
                mI = FindMeasurementIndex(rt.ToString(), MeasurementResultType.Surface);
                if (mI != -1)
                {
                    results.Add(mI);
                }
            }

            // This overload always reads with default surface graph parameters.
            IList<SurfaceGraph> sgs = GetSurfaceGraphs(elementIds, loadIds, results, new SurfaceGraphParameters());

            return sgs;
        }

        /// <summary>
        /// Get graphs according to the sets of parameters asked for (multiple calls of single get graph)
        /// </summary>
        /// <param name="elementIds">Set of linear elements' ids</param>
        /// <param name="loadCases">Set of load cases</param>
        /// <param name="resultsTypes">line graph results types</param>
        /// <returns>Result list</returns>
        public IList<SurfaceGraph> GetSurfaceGraphs(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadIds,
        ICollection<SurfaceResultType> resultsTypes,
        SurfaceGraphParameters surfaceGraphMode)
        {
            if (state == State.Provided && ProviderDescriptor.Type == ResultsPackageProviderType.Queryable)
            {
                if (CanQuery(elementIds, loadIds, new List<string>(resultsTypes.Select(r => r.ToString()))))
                {
                    Action queryAction = () =>
                    {
                        ProviderDescriptor.Provider.Query(
                            this,
                            elementIds,
                            ToSimpleCases(loadIds),
                            resultsTypes,
                            resultsAccess.Document,
                            ControlType.Sync //usually
                        );
                    };

                    QueryAction(queryAction);
                }
            }

            //Find related measurements
            List<int> results = new List<int>(resultsTypes.Count);
            int mI;
            foreach (SurfaceResultType rt in resultsTypes)
            {
                mI = FindMeasurementIndex(rt.ToString(), MeasurementResultType.Surface);
                if (mI != -1)
                {
                    results.Add(mI);
                }
            }

            IList<SurfaceGraph> sgs = GetSurfaceGraphs(elementIds, loadIds, results, surfaceGraphMode);

            return sgs;
        }

        public bool GetNodeResultsExtremes(ICollection<ElementId> loadCases, NodeResultType type, out XYZ min, out XYZ max)
        {
            // These stay 0 when no envelope exists, so the false return comes with two zero
            // vectors.
            double minX = 0, minY = 0, minZ = 0, maxX = 0, maxY = 0, maxZ = 0;
            IList<NodeResultEnvelope> envelopes = GetNodeResultsEnvelope(elements, loadCases, type);
            int count = envelopes.Count;
            if (count > 0)
            {
                // Each axis is reduced on its own, so min and max may combine components from
                // different nodes and need not match any single result.
                maxX = envelopes[0].TopValue.X;
                maxY = envelopes[0].TopValue.Y;
                maxZ = envelopes[0].TopValue.Z;

                minX = envelopes[0].BottomValue.X;
                minY = envelopes[0].BottomValue.Y;
                minZ = envelopes[0].BottomValue.Z;

                for (int i = 1; i < count; ++i)
                {
                    maxX = Math.Max(maxX, envelopes[i].TopValue.X);
                    maxY = Math.Max(maxY, envelopes[i].TopValue.Y);
                    maxZ = Math.Max(maxZ, envelopes[i].TopValue.Z);

                    minX = Math.Min(minX, envelopes[i].BottomValue.X);
                    minY = Math.Min(minY, envelopes[i].BottomValue.Y);
                    minZ = Math.Min(minZ, envelopes[i].BottomValue.Z);
                }
                min = new XYZ(minX, minY, minZ);
                max = new XYZ(maxX, maxY, maxZ);
                return true;

            }
            else
            {
                min = new XYZ(minX, minY, minZ);
                max = new XYZ(maxX, maxY, maxZ);
                return false;
            }
        }

        /// <summary>
        /// Get list of envelopes of element results according to the set of parameters
        /// </summary>
        /// <param name="elementIds">Set of Elements ids</param>
        /// <param name="loadIds">Set of load ids</param>
        /// <param name="type">Results type</param>
        /// <returns>Result list</returns>
        public IList<NodeResultEnvelope> GetNodeResultsEnvelope(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadIds,
        NodeResultType type)
        {
            Dictionary<ElementId, EnvelopeCoefficients> outCasesCoefs;
            DecompositeListOfLoadCasesForEnvelopes(loadIds, out outCasesCoefs);

            IList<NodeResult> vectors = GetNodeResults(elementIds, outCasesCoefs.Keys, type);
            Dictionary<ElementId, NodeResultEnvelope> graphs = new Dictionary<ElementId, NodeResultEnvelope>();
            foreach (NodeResult v in vectors)
            {
                EnvelopeCoefficients coefs = outCasesCoefs[v.LoadId];
                //For first load case in a group of cases for envelope we create NodeResultEnvelope instance
                if (!graphs.ContainsKey(v.ElementId))
                {
                    // A vector result is scaled as a whole by each coefficient. A negative
                    // coefficient flips its direction.
                    XYZ minComponent = v.Value * coefs.min;
                    graphs.Add(v.ElementId, new NodeResultEnvelope(v.ElementId, v.LoadId, minComponent, minComponent, v.ResultType));
                    if (coefs.max != coefs.min)
                    {
                        XYZ maxComponent = v.Value * coefs.max;
                        graphs[v.ElementId].AddComponenet(maxComponent);
                    }
                }
                else //others are added to existing envelopes
                {
                    XYZ minComponent = v.Value * coefs.min;
                    graphs[v.ElementId].AddComponenet(minComponent);
                    if (coefs.max != coefs.min)
                    {
                        XYZ maxComponent = v.Value * coefs.max;
                        graphs[v.ElementId].AddComponenet(maxComponent);
                    }   
                }
            }
            return graphs.Values.ToList<NodeResultEnvelope>();
        }

        /// <summary>
        /// Get node results
        /// </summary>
        /// <param name="elementIds">A set of node elements' ids</param>
        /// <param name="loadCasesOrCombinations">Set of load ids</param>
        /// <param name="type">Results types - currently only "Displacement and Rotation"</param>
        /// <returns>Result list</returns>
        public IList<NodeResult> GetNodeResults(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadCasesOrCombinations,
        NodeResultType type)
        {
            // Delegates with UnitsSystem.Unknown.
            return GetNodeResults(elementIds, loadCasesOrCombinations, type, UnitsSystem.Unknown);
        }

        /// <summary>
        /// Get bar element results (load cases and/or load combinations)
        /// </summary>
        /// <param name="elementIds">Set of Elements ids</param>
        /// <param name="loadCasesOrCombinations">Set of load ids</param>
        /// <param name="types">Set of results types</param>
        /// <returns>Result list</returns>
        public IList<BarNodeResult> GetBarNodeResults(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadCasesOrCombinations,
        ICollection<LinearResultType> types)
        {
            // Delegates with UnitsSystem.Unknown.
            return GetBarNodeResults(elementIds, loadCasesOrCombinations, types, UnitsSystem.Unknown);
        }

        /// <summary>
        /// Get node results
        /// </summary>
        /// <param name="elementIds">A set of node elements' ids</param>
        /// <param name="loadCasesOrCombinations">Set of load ids</param>
        /// <param name="type">Results types - currently only "Displacement and Rotation"</param>
        /// <returns>Result list</returns>
        public IList<NodeResult> GetNodeResults(
        ICollection<ElementId> elementIds,
        ICollection<ElementId> loadCasesOrCombinations,
        NodeResultType type,
        UnitsSystem unitsSystem)
        {
            // Stored results are loaded before the state is checked, so a package that has not
            // been loaded yet can still move to Provided and query.
            if (state == State.NotLoaded)
            {
                LoadFromESStorage();
            }


            if (state == State.Provided && ProviderDescriptor.Type == ResultsPackageProviderType.Queryable)
            {
                ICollection<ElementId> c1 = elementIds;
                ICollection<ElementId> c2 = loadCasesOrCombinations;
                List<string> results = new List<string>();
                results.Add(type.ToString());
                if (CanQuery(c1, c2, results))
                {
                    Action queryAction = () =>
                    {
                        ProviderDescriptor.Provider.Query(
                            this,
                            elementIds,
                            ToSimpleCases(loadCasesOrCombinations),
                            new List<NodeResultType>() { type },
                            resultsAccess.Document,
                            ControlType.Sync //usually
                        );
                    };

                    QueryAction(queryAction);
                }
            }
            // Reads from the tree by type name after any query, using the requested load ids as
            // given.
            return GetNodeResults_(elementIds, loadCasesOrCombinations, type.ToString(), unitsSystem);
        }

        public bool GetSurfaceLineGraphsExtremes(
        ICollection<ElementId> loadCases,
        ICollection<SurfaceResultType> resultsTypes,
        out double min,
        out double max)
        {
            IList<SurfaceLineGraph> graphs = GetSurfaceLineGraphs(elements, loadCases, resultsTypes);
            min = 0; max = 0;
            int count = graphs.Count;
            if (count > 0)
            {
                // The first graph seeds min and max. The return is false, with both at 0, when
                // there are no graphs over the package's elements.
                max = graphs[0].Values.Max();
                min = graphs[0].Values.Min();
                for (int i = 1; i < count; ++i)
                {
                    max = Math.Max(max, graphs[i].Values.Max());
                    min = Math.Min(min, graphs[i].Values.Min());
                }
                return true;
            }
            else return false;
        }
    }
}
