using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// Defines a single calculation set that corresponds to certain loads acting on the model
    /// </summary>
    public partial class ResultsPackage
    {
        /// <summary>
        /// Gets the line graphs for lines in the element id collection filtered for load cases or combinations and surface results provided
        /// </summary>
        /// <param name="elementIds">Element ids of the line elements to include in results. The elements must be a structural line type.</param>
        /// <param name="loadCasesOrCombinations">Element ids for the catalogued load combinations or load case elements</param>
        /// <param name="types">Surface result types to include in results</param>
        /// <returns>List of result surface line graph objects</returns>
        public System.Collections.Generic.IList<SurfaceLineGraph> GetSurfaceLineGraphs(
            System.Collections.Generic.ICollection<ElementId> elementIds,
            System.Collections.Generic.ICollection<ElementId> loadCasesOrCombinations,
            System.Collections.Generic.ICollection<SurfaceResultType> types)
        {
            if (state == State.NotLoaded)
            {
                this.LoadFromESStorage();
            }
            // When a queryable remote provider is attached, it is asked synchronously first so
            // that the results it returns are in local storage before the read below. The query
            // runs only when CanQuery accepts these elements, cases and type names.
            if (state == State.Provided &&
                this.ProviderDescriptor.Type == RemoteResults.ResultsPackageProviderType.Queryable)
            {
                if (this.CanQuery(elementIds, loadCasesOrCombinations, new List<string>(
                    types.Select(r => r.ToString()))))
                {
                    this.QueryAction(
                        () => this.ProviderDescriptor.Provider.Query(
                            this, 
                            elementIds, 
                            ToSimpleCases(loadCasesOrCombinations), 
                            types, 
                            this.resultsAccess.Document,
                            RemoteResults.ControlType.Sync));
                }
            }
            List<SurfaceLineGraph> returnList = new List<SurfaceLineGraph>();
            #region collect all supported nodes on the line
            List<SurfaceNodeResult> nodesOnLines = new List<SurfaceNodeResult>();
            foreach (SurfaceResultType rType in types)
            {
                // Each result type is fetched in its own call because, with line results, the
                // reader picks its coordinate measurements from the first requested type only.
                // Reaction types use the LineReaction axes and all other types use the Load axes.
                // Mixing both kinds in one call would place some values on the wrong coordinates.
                nodesOnLines.AddRange(this.GetSurfaceNodeResults_(elementIds, loadCasesOrCombinations, new List<SurfaceResultType>() { rType }, UnitsSystem.Unknown, true));
            }
            #endregion
            List<XYZ> nodesPoints = new List<XYZ>();
            List<double> nodesValues = new List<double>();
            // Nodes are grouped by element, then by load id, then by result type. Each graph
            // therefore holds one element, one load and one type.
            foreach (var lineList in nodesOnLines.GroupBy<SurfaceNodeResult, ElementId>(e => e.ElementId))
            {
                #region get cases and group by load cases
                foreach (var loadList in lineList.GroupBy<SurfaceNodeResult, ElementId>(e => e.LoadId))
                {
                    #region group by result type
                    foreach (IList<SurfaceNodeResult> resultTypeList in loadList.GroupBy<SurfaceNodeResult, SurfaceResultType>(e => e.ResultType))
                    {
                        SurfaceNodeResult first = resultTypeList.First<SurfaceNodeResult>();
                        bool isReac = first.ResultType == SurfaceResultType.LineReactionX
                            || first.ResultType == SurfaceResultType.LineReactionY
                            || first.ResultType == SurfaceResultType.LineReactionZ;

                        #region determine length of continuous lines
                        // The run lengths say how many consecutive nodes form one unbroken line.
                        // Reaction and load results keep separate length lists.
                        IList<int> lengths = null;
                        // In provided mode the lengths come from the in-memory results tree.
                        // Otherwise they are read from the element's extensible storage entity.
                        if (state == State.Provided && resultsTreeStorage != null && resultsTreeStorage.ContainsKey(first.ElementId.IntegerValue) && resultsTreeStorage[first.ElementId.IntegerValue].ContainsKey(first.LoadId.IntegerValue))
                        {
                            if (isReac)
                            {
                                lengths = resultsTreeStorage[first.ElementId.IntegerValue][first.LoadId.IntegerValue].reacsLengths;
                            }
                            else
                            {
                                lengths = resultsTreeStorage[first.ElementId.IntegerValue][first.LoadId.IntegerValue].loadsLengths;
                            }
                        }
                        else
                        {
                            lengths = this.GetLinesLengths(first.ElementId, first.LoadId, isReac);
                        }
                        #endregion
                        // With no length data, or a single run, every node of the group goes into
                        // one graph.
                        if (lengths == null || lengths.Count <= 1)
                        {
                            #region no discontinuities
                            SurfaceLineGraph graph = new SurfaceLineGraph(
                            resultTypeList.Select<SurfaceNodeResult, XYZ>(t => new XYZ(t.X, t.Y, t.Z)),
                            resultTypeList.Select<SurfaceNodeResult, double>(t => t.Value),
                            first.ElementId,
                            first.LoadId,
                            first.ResultType,
                            first.DomainDisplayUnitType,
                            first.ValueDisplayUnitType);

                            returnList.Add(graph);
                            #endregion
                        }
                        else
                        {
                            #region create split linegraphs
                            // The counter walks through the group's nodes across all runs, so each
                            // run starts where the previous one ended. For example, lengths [3, 2]
                            // over 5 nodes give one graph of nodes 0–2 and one of nodes 3–4.
                            int counter = 0;
                            for (int i = 0; i < lengths.Count; i++)
                            {
                                nodesPoints.Clear();
                                nodesValues.Clear();
                                for (int j = 0; j < lengths[i]; j++)
                                {
                                    // If the lengths add up to more than the available nodes, the
                                    // run stops early at the last node.
                                    if (counter < resultTypeList.Count)
                                    {
                                        nodesPoints.Add(new XYZ(resultTypeList[counter].X, resultTypeList[counter].Y, resultTypeList[counter].Z));
                                        nodesValues.Add(resultTypeList[counter].Value);
                                        counter++;
                                    }
                                    else break;
                                }
                                // A run that got no nodes does not produce a graph.
                                if (nodesPoints.Count > 0)
                                {
                                    SurfaceLineGraph graph = new SurfaceLineGraph(
                                        nodesPoints,
                                        nodesValues,
                                        first.ElementId,
                                        first.LoadId,
                                        first.ResultType,
                                        first.DomainDisplayUnitType,
                                        first.ValueDisplayUnitType);
                                    returnList.Add(graph);
                                }
                            }
                            #endregion
                        }
                    }
                    #endregion
                }
                #endregion
            }
            return returnList;

        }

        /// <summary>
        /// Reads the stored run lengths for one element and one load case. Reaction lengths need a
        /// values schema version of at least 17, and line lengths need at least 16. On a missing
        /// element, entity or case, or an older schema, the list returned is empty rather than
        /// null, and the caller then builds a single graph.
        /// </summary>
        private IList<int> GetLinesLengths(ElementId elemId, ElementId loadId, bool isReac)
        {
            List<int> lengths = new List<int>();
            Element elem = this.resultsAccess.doc.GetElement(elemId);
            if (elem != null)
            {
                Schema schema = this.BuildSchemaForElement();
                Entity entity = elem.GetEntity(schema);
                if (entity.IsValid())
                {
                    IDictionary<ElementId, Entity> lcMap = entity.Get<IDictionary<ElementId, Entity>>(this.fieldLoadCasesMap);
                    // Only cases stored when the results were written are in this map.
                    if (lcMap.ContainsKey(loadId))
                    {
                        Entity valEntity = lcMap[loadId];
                        if (valEntity.IsValid())
                        {
                            if (isReac)
                            {
                                if (ResultsAccess.ParseExtensibleStorageVersion(valEntity.Schema) >= 17)
                                {
                                    lengths = new List<int>(valEntity.Get<IList<int>>(this.fieldNameReacsLengths));
                                }
                            }
                            else
                            {
                                if (ResultsAccess.ParseExtensibleStorageVersion(valEntity.Schema) >= 16)
                                {
                                    lengths = new List<int>(valEntity.Get<IList<int>>(this.fieldNameLinesLengths));
                                }
                            }
                        }
                    }
                }
            }
            return lengths;
        }

        /// <summary>
        /// Queries the minimum/maximum surface node results within the collection of elementIds, resultsType and loadCases
        /// </summary>
        /// <remarks>Following an extraneous calculation, loadcases and resultstypes are indexed in the model as they were when the calculation was done.
        /// Therefore, if more loadcases or resultstypes were added to the model, they are not included in the query
        /// </remarks>
        /// <param name="loadCases">Ids of load case elements</param>
        /// <param name="resultsTypes">Types of results to include in the query. This includes the surface results of measurements only.</param>
        /// <param name="min">Minimum value among results.</param>
        /// <param name="max">Maximum value among results.</param>
        /// <returns>True if some element matched the criteria. False otherwise.</returns>
        public bool GetSurfaceNodeResultsExtremes(ICollection<ElementId> loadCases, ICollection<SurfaceResultType> resultsTypes, out double min, out double max)
        {
            // The search covers every element of the package, not a caller-chosen subset.
            IList<SurfaceNodeResult> results = this.GetSurfaceNodeResults(this.elements, loadCases, resultsTypes);
            // When nothing matches, min and max both stay 0 and the method returns false.
            min = 0;
            max = 0;
            int count = results.Count;
            if (count > 0)
            {
                // Seeding with the first value lets all-negative or all-positive data work. For
                // example, values -4, 2 and 7 give min -4 and max 7.
                max = results[0].Value;
                min = results[0].Value;
                for (int i = 1; i < count; i++)
                {
                    max = Math.Max(max, results[i].Value);
                    min = Math.Min(min, results[i].Value);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Queries surface results in a filtered view
        /// </summary>
        /// <param name="elementIds">Element ids of the elements that are going to be included in the results.</param>
        /// <param name="loadCasesOrCombinations">Load cases or catalogued load combinations included in the result.</param>
        /// <param name="types">Types of results to include in the query. This includes the surface results of measurements only.</param>
        /// <returns>Returns a list of all results including the geometry information pertaining to each result.</returns>
        public IList<SurfaceNodeResult> GetSurfaceNodeResults(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, ICollection<SurfaceResultType> types)
        {
            return this.GetSurfaceNodeResults(elementIds, loadCasesOrCombinations, types, UnitsSystem.Unknown);
        }

        /// <summary>
        /// Queries surface results in a filtered view
        /// </summary>
        /// <param name="elementIds">Element ids of the elements that are going to be included in the results.</param>
        /// <param name="loadCasesOrCombinations">Load cases or catalogued load combinations included in the result.</param>
        /// <param name="types">Types of results to include in the query. This includes the surface results of measurements only.</param>
        /// <param name="unitsSystem">For each measurement a special unit type can be used which can be converted in different unit systems. This method
        /// tries to convert from measurement stored original values to the proper unit system. If the proper unit system was not stored, the results are in original unit.</param>
        /// <param name="lineResults">If true, the node results returned are the ones on control lines. If false, the node results returned are the ones on surface nodes</param>
        /// <returns>Returns a list of all results including the geometry information pertaining to each result.</returns>
        internal IList<SurfaceNodeResult> GetSurfaceNodeResults_(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, ICollection<SurfaceResultType> types, UnitsSystem unitsSystem, bool lineResults)
        {
            // Caches load case ids by name for the whole call. A name with no matching load case
            // is stored as the invalid id, so the search is not repeated.
            Dictionary<string, ElementId> loadCaseNames = new Dictionary<string, ElementId>();
            // The capacity is only an initial guess of one result per element and case. The list
            // grows as nodes are added.
            List<SurfaceNodeResult> surfaceResults = new List<SurfaceNodeResult>(elementIds.Count * loadCasesOrCombinations.Count);
            
            // In provided mode every read goes through the results tree. Without a tree there is
            // nothing to read, so an empty list is returned.
            if (state == State.Provided)
            {
                if (this.resultsTreeStorage == null)
                {
                    return surfaceResults;
                }
            }


            #region HEAVY LOOP CODE
            foreach (ElementId elemId in elementIds)
            {
                Element elem = this.resultsAccess.doc.GetElement(elemId);
                // Ids that no longer resolve to an element in the document are skipped.
                if (elem == null)
                {
                    continue;
                }
                Entity elemEntity;
                // Provided mode does not use the element entity. The element must instead appear
                // in the tree, keyed by its integer id.
                if (state == State.Provided)
                {
                    elemEntity = null;
                    if (!resultsTreeStorage.ContainsKey(elem.Id.IntegerValue))
                    {
                        continue;
                    }
                }
                else
                {
                    Schema elemSchema = this.BuildSchemaForElement();
                    elemEntity = elem.GetEntity(elemSchema);
                    // Elements with no results entity under this package's schema are skipped.
                    if (!elemEntity.IsValid())
                    {
                        continue;
                    }
                }

                foreach (ElementId loadCaseOrCombination in loadCasesOrCombinations)
                {
                    // Null ids in the case collection are ignored.
                    if (loadCaseOrCombination == null)
                    {
                        continue;
                    }
                    /// Computing values over catalogued load combinations. In <paramref name="lcIds"/> all load cases
                    /// will have their sum over their compatious value. This principle is not yet sufficient for uncatalogued load combinations.
                    /// We also have to take into account factors. This dictionary takes into account both the numbers of individual load cases in an
                    /// uncatalogued load combination. The multiplication by its compatious value will be done later.
                    Dictionary<ElementId, double> lcIds = new Dictionary<ElementId, double>();

                    /// Following lines take into account the factors of individual load cases in an uncatalogued load combination.
                    Element elemm = this.resultsAccess.doc.GetElement(loadCaseOrCombination);
                    // A load combination of the Combination type is expanded into its components.
                    // Each component is resolved by name to a load case and weighted by its
                    // factor. Any other id is treated as a plain load case with factor 1.
                    LoadCombination lc = elemm as LoadCombination;
                    if (lc != null)
                    {
                        // A LoadCombination of any other type adds no entries. It is then dropped
                        // by the empty check below.
                        if (lc.Type == LoadCombinationType.Combination)
                        {
                            IList<LoadComponent> comps = lc.GetComponents();
                            int cdm = comps.Count;
                            #region take into account factors of individual load cases in an uncatalogued load combination
                            for (int i = 0; i < cdm; i++)
                            {
                                // Components are matched to load cases by name, not by id.
                                String name = lc.Document.GetElement(comps[i].LoadCaseOrCombinationId).Name;
                                ElementId thisId;
                                if (loadCaseNames.ContainsKey(name))
                                {
                                    thisId = loadCaseNames[name];
                                }
                                else
                                {
                                    LoadCase thisLc = this.FindLoadCaseByName(name);
                                    if (thisLc != null)
                                    {
                                        thisId = thisLc.Id;
                                    }
                                    else
                                    {
                                        thisId = ElementId.InvalidElementId;
                                    }
                                    loadCaseNames.Add(name, thisId);
                                }
                                // Components whose name matches no load case add nothing.
                                if (thisId != ElementId.InvalidElementId)
                                {
                                    if (lcIds.ContainsKey(thisId))
                                    {
                                        // A case that appears in several components gets the sum
                                        // of their factors. For example, two components of the
                                        // same case with factors 1.2 and 0.8 give a factor of 2.0.
                                        lcIds[thisId] += lc.GetComponents()[i].Factor;
                                    }
                                    else
                                    {
                                        lcIds.Add(thisId, lc.GetComponents()[i].Factor);
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        lcIds.Add(loadCaseOrCombination, 1);
                    }
                    /// This dictionary contains key-value pairs of element Ids as keys and entity as values. The entities are needed
                    /// to get exact result types for specific element. The map contains only those key-value pairs which are mathcing
                    /// currently requested load case Ids.
                    if (lcIds.Count <= 0)
                    {
                        continue;
                    }
                    IDictionary<ElementId, Entity> lcMap;
                    if (state == State.Provided)
                    {
                        // In provided mode the storage map is not read, because values come from
                        // the tree.
                        lcMap = null;
                    }
                    else
                    {
                        lcMap = elemEntity.Get<IDictionary<ElementId, Entity>>(this.fieldLoadCasesMap);
                    }
                    bool res = false;
                    DomainResultType DTXType = DomainResultType.XN;
                    DomainResultType DTYType = DomainResultType.YN;
                    DomainResultType DTZType = DomainResultType.ZN;
                    // Surface results use the XN, YN and ZN axes. Line results use either the
                    // reaction or the load axes, chosen by the first requested type.
                    if (lineResults)
                    {
                        SurfaceResultType type = types.FirstOrDefault();
                        bool isReac = type == SurfaceResultType.LineReactionX || type == SurfaceResultType.LineReactionY || type == SurfaceResultType.LineReactionZ;
                        DTXType = isReac ? DomainResultType.XR : DomainResultType.XL;
                        DTYType = isReac ? DomainResultType.YR : DomainResultType.YL;
                        DTZType = isReac ? DomainResultType.ZR : DomainResultType.ZL;
                    }
                    // Per type: the values summed over the cases, and how the last case's nodes
                    // emit them.
                    Dictionary<SurfaceResultType, IList<double>> sumsMap = new Dictionary<SurfaceResultType, IList<double>>();
                    Dictionary<SurfaceResultType, Action<IList<double>>> nodesMap = new Dictionary<SurfaceResultType, Action<IList<double>>>();
                    /// This is a core part of this function. It loops though all load cases or catalog combinations (<paramref name="lcIds"/> local variable of dictionary type)
                    /// and extracts node results at particular nodes based on values stored in extensible storage for load cases or catalogued combinations
                    foreach (KeyValuePair<ElementId, double> kvp in lcIds)
                    {
                        #region Get values extensible storage for X, Y and Z coordinates
                        int xi;
                        if (lineResults)
                        {
                            xi = this.FindMeasurementIndex(DTXType.ToString(), MeasurementResultType.Domain);
                        }
                        else
                        {
                            xi = this.FindMeasurementIndex(DTXType.ToString(), MeasurementResultType.Domain);
                        }
                        // If any coordinate measurement is not registered in this package, the
                        // whole case is skipped, because node positions cannot be built without
                        // it.
                        if (xi < 0 || xi >= this.measurements.Count)
                        {
                            continue;
                        }
                        int yi;
                        if (lineResults)
                        {
                            yi = this.FindMeasurementIndex(DTYType.ToString(), MeasurementResultType.Domain);
                        }
                        else
                        {
                            yi = this.FindMeasurementIndex(DTYType.ToString(), MeasurementResultType.Domain);
                        }
                        if (yi < 0 || yi >= this.measurements.Count)
                        {
                            continue;
                        }
                        int zi;
                        if (lineResults)
                        {
                            zi = this.FindMeasurementIndex(DTZType.ToString(), MeasurementResultType.Domain);
                        }
                        else
                        {
                            zi = this.FindMeasurementIndex(DTZType.ToString(), MeasurementResultType.Domain);
                        }
                        if (zi < 0 || zi >= this.measurements.Count)
                        {
                            continue;
                        }

                        IList<double> valuesX = null;
                        IList<double> valuesY = null;
                        IList<double> valuesZ = null;
                        DisplayUnitType unitTypeX = DisplayUnitType.DUT_UNDEFINED;
                        if (state == State.Provided)
                        {
                            // The tree is indexed as element, then load case, then measurement
                            // index. A missing level skips this case.
                            if (!resultsTreeStorage[elem.Id.IntegerValue].ContainsKey(kvp.Key.IntegerValue)) { continue; }
                            if (!resultsTreeStorage[elem.Id.IntegerValue][kvp.Key.IntegerValue].data.ContainsKey(xi))
                            {
                                continue;
                            }
                            valuesX = resultsTreeStorage[elem.Id.IntegerValue][kvp.Key.IntegerValue].data[xi];
                            if (!resultsTreeStorage[elem.Id.IntegerValue][kvp.Key.IntegerValue].data.ContainsKey(yi))
                            {
                                continue;
                            }
                            valuesY = resultsTreeStorage[elem.Id.IntegerValue][kvp.Key.IntegerValue].data[yi];
                            if (!resultsTreeStorage[elem.Id.IntegerValue][kvp.Key.IntegerValue].data.ContainsKey(zi))
                            {
                                continue;
                            }
                            valuesZ = resultsTreeStorage[elem.Id.IntegerValue][kvp.Key.IntegerValue].data[zi];
                        }
                        else
                        {
                            // Cases not present in the stored map were not part of the
                            // calculation, so they are skipped.
                            if (!lcMap.ContainsKey(kvp.Key)) { continue; }
                            Entity valEntity = lcMap[kvp.Key];
                            if (!valEntity.IsValid())
                            {
                                continue;
                            }
                            // Each measurement has its own values schema. The mode and array
                            // fields must therefore be taken from the schema built for that index.
                            Schema valSchema = this.BuildSchemaForValues(xi);
                            Field valFldMode = valSchema.GetField(this.fieldNameValuesMode);
                            Field valFldArray = valSchema.GetField(this.fieldNameValuesArray);
                            Entity valEntityX = valEntity.Get<Entity>(MeasurementDescriptionFieldName(xi));
                            if (!valEntityX.IsValid())
                            {
                                continue;
                            }
                            Schema valSchemaY = this.BuildSchemaForValues(yi);
                            Field valFldModeY = valSchemaY.GetField(this.fieldNameValuesMode);
                            Field valFldArrayY = valSchemaY.GetField(this.fieldNameValuesArray);
                            Entity valEntityY = valEntity.Get<Entity>(MeasurementDescriptionFieldName(yi));
                            if (!valEntityY.IsValid())
                            {
                                continue;
                            }
                            Schema valSchemaZ = this.BuildSchemaForValues(zi);
                            Field valFldModeZ = valSchemaZ.GetField(this.fieldNameValuesMode);
                            Field valFldArrayZ = valSchemaZ.GetField(this.fieldNameValuesArray);
                            Entity valEntityZ = valEntity.Get<Entity>(MeasurementDescriptionFieldName(zi));
                            if (!valEntityZ.IsValid())
                            {
                                continue;
                            }
                            unitTypeX = this.measurements[xi].DisplayUnitType;
                            ValuesMode valMode = (ValuesMode)valEntityX.Get<Int32>(valFldMode);
                            ValuesMode valModeY = (ValuesMode)valEntityY.Get<Int32>(valFldModeY);
                            ValuesMode valModeZ = (ValuesMode)valEntityZ.Get<Int32>(valFldModeZ);
                            // If any coordinate is stored in Zero mode, no arrays are read. The
                            // coordinate lists then stay null, and every result type for this case
                            // is skipped below.
                            if (valMode != ValuesMode.Zero && valModeY != ValuesMode.Zero && valModeZ != ValuesMode.Zero)
                            {
                                Dictionary<UnitType, DisplayUnitType> displayUnitTypesMap = null;
                                // Unknown keeps the unit stored with the measurement. Imperial or
                                // Metric replaces it only when the default map has an entry for
                                // the measurement's unit type.
                                switch (unitsSystem)
                                {
                                    case UnitsSystem.Unknown:
                                        break;
                                    case UnitsSystem.Imperial:
                                        displayUnitTypesMap = GetDefaultImperialUnitsMap();
                                        break;
                                    case UnitsSystem.Metric:
                                        displayUnitTypesMap = GetDefaultMetricUnitsMap();
                                        break;
                                }
                                if (displayUnitTypesMap != null)
                                {
                                    if (displayUnitTypesMap.ContainsKey(this.measurements[xi].UnitType))
                                    {
                                        unitTypeX = displayUnitTypesMap[this.measurements[xi].UnitType];
                                    }
                                }

                                // All three coordinates are converted with the unit type chosen
                                // for X.
                                valuesX = valEntityX.Get<IList<double>>(valFldArray, unitTypeX);
                                valuesY = valEntityY.Get<IList<double>>(valFldArrayY, unitTypeX);
                                valuesZ = valEntityZ.Get<IList<double>>(valFldArrayZ, unitTypeX);
                            }
                        }
                        #endregion

                        #region Get values from extensible storage for all requested surface results types
                        foreach (SurfaceResultType rType in types)
                        {
                            int i;
                            if (lineResults)
                            {
                                // Line results and surface results are looked up under different
                                // measurement kinds, even when they share a type name.
                                i = this.FindMeasurementIndex(rType.ToString(), MeasurementResultType.ControlLineResult);
                            }
                            else
                            {
                                i = this.FindMeasurementIndex(rType.ToString(), MeasurementResultType.SurfaceResult);
                            }

                            if (i < 0 || i >= this.measurements.Count)
                            {
                                continue;
                            }
                            // Without coordinates, values cannot be placed on nodes, so the type
                            // is skipped.
                            if (valuesX == null)
                            {
                                continue;
                            }
                            if (valuesY == null)
                            {
                                continue;
                            }
                            if (valuesZ == null)
                            {
                                continue;
                            }
                            SurfaceResultType resType = SurfaceResultType.Unknown;
                            SurfaceResultType parsedType;
                            // The result type is taken from the stored measurement name. A name
                            // that does not parse yields Unknown.
                            if (Enum.TryParse<SurfaceResultType>(this.measurements[i].Name, out parsedType))
                            {
                                resType = parsedType;
                            }

                            DisplayUnitType unitType = DisplayUnitType.DUT_UNDEFINED;
                            // One list a type is kept across the cases, so the scaled values of
                            // a combination's components add up to one result a node.
                            if (!sumsMap.TryGetValue(rType, out IList<double> values))
                            {
                                values = new List<double>();
                                sumsMap.Add(rType, values);
                            }
                            IList<double> otherValues = null;
                            if (state == State.Provided)
                            {
                                if (!resultsTreeStorage[elem.Id.IntegerValue].ContainsKey(kvp.Key.IntegerValue)) { continue; }
                                if (!resultsTreeStorage[elem.Id.IntegerValue][kvp.Key.IntegerValue].data.ContainsKey(i)) { continue; }
                                otherValues = resultsTreeStorage[elem.Id.IntegerValue][kvp.Key.IntegerValue].data[i];
                                // The flag is set once the values are found. A missing entry
                                // leaves it as it was.
                                res = true;
                            }
                            else
                            {
                                if (!lcMap.ContainsKey(kvp.Key)) { continue; }
                                Entity valEntity = lcMap[kvp.Key];
                                if (!valEntity.IsValid())
                                {
                                    continue;
                                }
                                Schema valSchema = this.BuildSchemaForValues(i);
                                Field valFldMode = valSchema.GetField(this.fieldNameValuesMode);
                                Field valFldArray = valSchema.GetField(this.fieldNameValuesArray);
                                Entity valEntityRes = valEntity.Get<Entity>(MeasurementDescriptionFieldName(i));
                                if (!valEntityRes.IsValid())
                                {
                                    continue;
                                }
                                unitType = this.measurements[i].DisplayUnitType;
                                // The flag is set even when the mode is Zero. In that case the
                                // values stay empty and match only empty coordinate lists.
                                res = true;
                                ValuesMode valMode = (ValuesMode)valEntityRes.Get<Int32>(valFldMode);
                                // In Zero mode no array is read.
                                if (valMode != ValuesMode.Zero)
                                {
                                    Dictionary<UnitType, DisplayUnitType> displayUnitTypesMap = null;
                                    switch (unitsSystem)
                                    {
                                        case UnitsSystem.Unknown:
                                            break;
                                        case UnitsSystem.Imperial:
                                            displayUnitTypesMap = GetDefaultImperialUnitsMap();
                                            break;
                                        case UnitsSystem.Metric:
                                            displayUnitTypesMap = GetDefaultMetricUnitsMap();
                                            break;
                                    }
                                    if (displayUnitTypesMap != null)
                                    {
                                        if (displayUnitTypesMap.ContainsKey(this.measurements[i].UnitType))
                                        {
                                            unitType = displayUnitTypesMap[this.measurements[i].UnitType];
                                        }
                                    }

                                    // The values are read already converted to the chosen display
                                    // unit. In provided mode the unit stays undefined.
                                    otherValues = valEntityRes.Get<IList<double>>(valFldArray, unitType);
                                }
                                
                            }
                            if (otherValues != null)
                            {
                                if (otherValues.Count > 0)
                                {
                                    while (values.Count < otherValues.Count) values.Add(0);
                                    for (int j = 0; j < otherValues.Count; j++)
                                    {
                                        // Each stored value is scaled by the case factor. For
                                        // example, a factor of 1.5 on a value of 2.0 gives 3.0,
                                        // and a plain load case keeps its value because its factor
                                        // is 1.
                                        values[j] += kvp.Value * otherValues[j];
                                    }
                                }
                            }

                            /// Collet results (once every case is summed)
                            nodesMap[rType] = sums =>
                            {
                                // Nodes are emitted only when the X, Y and Z lists and the values
                                // have the same count, so each value pairs with the coordinates at
                                // the same index.
                                if (res && valuesX.Count == sums.Count && valuesY.Count == sums.Count && valuesZ.Count == sums.Count)
                                {
                                    for (int j = 0; j < sums.Count; j++)
                                    {
                                        surfaceResults.Add(new SurfaceNodeResult(elemId, loadCaseOrCombination, valuesX[j], valuesY[j], valuesZ[j], sums[j], resType, unitTypeX, unitType));
                                    }
                                }
                            };
                        }


                        #endregion Collect load cases or catalogued combinations values for all requested surface results types
                    }
                    foreach (KeyValuePair<SurfaceResultType, Action<IList<double>>> nodes in nodesMap)
                    {
                        nodes.Value(sumsMap[nodes.Key]);
                    }
                    
                }
            }

            #endregion HEAVY LOOP CODE
            return surfaceResults;
        }

        /// <summary>
        /// Queries the surface node results in a filtered view
        /// </summary>
        /// <param name="elementIds">Element ids of the elements that are going to be included in the results.</param>
        /// <param name="loadCasesOrCombinations">Load cases or catalogued load combinations included in the result.</param>
        /// <param name="types">Types of results to include in the query. This includes the surface results of measurements only.</param>
        /// <param name="unitsSystem">For each measurement a special unit type can be used which can be converted in different unit systems. This method
        /// tries to convert from measurement stored original values to the proper unit system. If the proper unit system was not stored, the results are in original unit.</param>
        /// <returns>Returns a list of all results including the geometry information pertaining to each result.</returns>
        public IList<SurfaceNodeResult> GetSurfaceNodeResults(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, ICollection<SurfaceResultType> types, UnitsSystem unitsSystem)
        {
            if (state == State.NotLoaded)
            {
                this.LoadFromESStorage();
            }
            // As with line graphs, a queryable provider is queried first so that local results are
            // current before they are read.
            if (state == State.Provided &&
                this.ProviderDescriptor.Type == RemoteResults.ResultsPackageProviderType.Queryable)
            {
                if (this.CanQuery(elementIds, loadCasesOrCombinations, new List<string>(
                    types.Select(r => r.ToString()))))
                {
                    this.QueryAction(
                        () => this.ProviderDescriptor.Provider.Query(
                            this, 
                            elementIds, 
                            ToSimpleCases(loadCasesOrCombinations), 
                            types, 
                            this.resultsAccess.Document,
                            RemoteResults.ControlType.Sync));
                }
            }
            // False selects surface node measurements, not control line measurements.
            return this.GetSurfaceNodeResults_(elementIds, loadCasesOrCombinations, types, unitsSystem, false);
        }


        /// <summary>
        /// Queries the bar node results in a filtered view
        /// </summary>
        /// <param name="elementIds">Element ids of the elements that are going to be included in the results.</param>
        /// <param name="loadCasesOrCombinations">Load cases or catalogued load combinations included in the result.</param>
        /// <param name="types">Types of results to include in the query. The only accepted result types are <see cref="LinearResultType.LoadX"/>, <see cref="LinearResultType.LoadY"/>, <see cref="LinearResultType.LoadZ"/>, <see cref="LinearResultType.BarMoment"/>, <see cref="LinearResultType.BarShear"/>.</param>
        /// <param name="unitsSystem">For each measurement a special unit type can be used which can be converted in different unit systems. This method
        /// tries to convert from measurement stored original values to the proper unit system. If the proper unit system was not stored, the results are in original unit.</param>
        /// <returns>Returns a list of all results including the geometry information pertaining to each result.</returns>
        public IList<BarNodeResult> GetBarNodeResults(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, ICollection<LinearResultType> types, UnitsSystem unitsSystem)
        {
            // Bar results load the stored package on first use, before deciding whether to query
            // the provider.
            if (state == State.NotLoaded)
            {
                this.LoadFromESStorage();
            }
            if (state == State.Provided &&
                this.ProviderDescriptor.Type == RemoteResults.ResultsPackageProviderType.Queryable)
            {
                if (this.CanQuery(elementIds, loadCasesOrCombinations, new List<string>(
                    types.Select(r => r.ToString()))))
                {
                    this.QueryAction(
                        () => this.ProviderDescriptor.Provider.Query(
                            this, 
                            elementIds, 
                            ToSimpleCases(loadCasesOrCombinations), 
                            types, 
                            this.resultsAccess.Document,
                            RemoteResults.ControlType.Sync));
                }
            }
            // The unit system is passed on so the values can be converted to the requested units.
            return this.GetBarNodeResults_(elementIds, loadCasesOrCombinations, types, unitsSystem);
        }

        /// <summary>
        /// Queries the node results in a filtered view
        /// </summary>
        /// <remarks>
        /// Following an extraneous calculation, loadcases and resultstypes are indexed in the model as they were when the calculation was done.
        /// Therefore, if more loadcases or resultstypes were added to the model, they are not included in the query
        /// Similarly, and elementIds or loadCasesOrCombinations is invalid, it still will not be included in the query
        /// The only accepted result type is <see cref="NodeResultType.Displacement"/>
        /// </remarks>
        /// <param name="elementIds">Element ids of the elements that are going to be included in the results. This source is used for nodal results.</param>
        /// <param name="loadCasesOrCombinations">Load cases or catalogued load combinations included in the result.</param>
        /// <param name="type">Node result type. This class supports only node displacement query.</param>
        /// <param name="unitsSystem">For each measurement a special unit type can be used which can be converted in different unit systems. This method
        /// tries to convert from measurement stored original values to the proper unit system. If the proper unit system was not stored, the results are in original unit.</param>
        /// <returns>Returns a list of all results including the geometry information pertaining to each result.</returns>
        public IList<NodeResult> GetNodeResults(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, string type, UnitsSystem unitsSystem)
        {
            // Node results also load stored data on first use, before any remote query.
            if (this.state == State.NotLoaded)
            {
                this.LoadFromESStorage();
            }
            if (state == State.Provided &&
                this.ProviderDescriptor.Type == RemoteResults.ResultsPackageProviderType.Queryable)
            {
                // The single type name is wrapped in a list because CanQuery and Query both take a
                // collection of type names.
                if (this.CanQuery(elementIds, loadCasesOrCombinations, new List<string>
                {
                    type.ToString()
                }))
                {
                    this.QueryAction(
                        () => this.ProviderDescriptor.Provider.Query(
                            this, 
                            elementIds, 
                            ToSimpleCases(loadCasesOrCombinations), 
                            new List<string>
                            {
                                type
                            },
                            this.resultsAccess.Document,
                            RemoteResults.ControlType.Sync));
                }
            }
            // The reader receives the type as the caller gave it. It is not checked against the
            // accepted node result types here.
            return this.GetNodeResults_(elementIds, loadCasesOrCombinations, type.ToString(), unitsSystem);
        }

    }
    
}
