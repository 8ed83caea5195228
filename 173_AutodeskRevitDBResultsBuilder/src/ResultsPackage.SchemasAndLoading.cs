/*
 * Reads and builds the Revit extensible-storage layout of a results package and turns stored
 * results into line graphs. Schema GUIDs are created on first request and then reused, and the
 * schema builders nest: the element schema uses the load-case schema, which uses one values schema
 * per measurement. Package metadata is loaded lazily, only while state is NotLoaded, and fields
 * added in later layouts are read only when the stored layout version reaches them. GetLineGraphs
 * drives ReadLineGraphFromEntity for each element and simple load case, reading either stored
 * entities or the in-memory resultsTreeStorage when state is Provided. It then adds factored sums
 * for linear load combinations.
 */
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB.ResultsBuilder
{
	public partial class ResultsPackage
	{
		/// <summary>
		/// Fills the package fields from the entity on the element identified by dataStorageId,
		/// using the schema found through ResultsPackageSchemaGuid. Does nothing unless state is
		/// NotLoaded and sets Loaded at the end, so repeat calls are cheap. For example, a
		/// layout-10 package reads resultsPackageTypes but gets packageSize 0 and empty password,
		/// provider, model info and analysis info.
		/// </summary>
		private void LoadFromESStorage()
		{
			if (state == State.NotLoaded)
			{
				Schema schema = BuildAnalysisSchema();
				Element element = resultsAccess.doc.GetElement(dataStorageId);
				Entity entity = element.GetEntity(schema);
				phaseId = entity.Get<ElementId>(fieldNamePhaseId);
				designOptionId = entity.Get<ElementId>(fieldNameDesignOptionId);
				name = entity.Get<string>(fieldNameName);
				phaseId = entity.Get<ElementId>(fieldNamePhaseId);
				elements = new List<ElementId>(entity.Get<IList<ElementId>>(fieldElementsId));
				// Invalid ids are dropped from the stored arrays, so later intersections with
				// requested ids see only real elements and loads.
				elements.RemoveAll((ElementId e) => e == ElementId.InvalidElementId);
				loads = new List<ElementId>(entity.Get<IList<ElementId>>(fieldLoadsId));
				loads.RemoveAll((ElementId l) => l == ElementId.InvalidElementId);
				IList<Entity> measurementEntities = entity.Get<IList<Entity>>(fieldMeasurements);
				ElementPackageSchemaGuid = entity.Get<Guid>(fieldNameResultsGuid).ToString();
				LoadsMapSchemaGuid = entity.Get<Guid>(fieldNameLoadsGuid).ToString();
				// The version comes from the schema, not the entity, and gates every
				// version-dependent read below.
				int layoutVersion = ResultsAccess.ParseExtensibleStorageVersion(schema);
				if (layoutVersion < 4)
				{
					// Layouts before 4 store no measurement schema GUID field, so a fixed GUID is
					// used instead.
					MeasurementDescriptionSchemaGuid = "C74B5C3E-D180-404E-A92B-ABFBA5FA9BE4";
				}
				else
				{
					MeasurementDescriptionSchemaGuid = entity.Get<Guid>(fieldNameMeasurementsGuid).ToString();
				}
				// Cleared first so that list indexes follow the order of the stored measurement
				// entities; these indexes later become field-name suffixes through
				// MeasurementDescriptionFieldName.
				measurements.Clear();
				foreach (Entity measurementEntity in measurementEntities)
				{
					string name = measurementEntity.Get<string>(fieldNameMeasurementName);
					DisplayUnitType dut = (DisplayUnitType)measurementEntity.Get<int>(fieldNameUnitType);
					UnitType ut = (UnitType)measurementEntity.Get<int>(fieldNameUnit);
					MeasurementResultType ress = (MeasurementResultType)measurementEntity.Get<int>(fieldNameResultType);
					Guid guid = measurementEntity.Get<Guid>(fieldNameMeasurementGuid);
					// Before layout 8 every measurement counts as load-case dependent, and before
					// layout 9 every measurement counts as having results.
					MeasurementDependencyType depvalue = MeasurementDependencyType.LoadCaseDependent;
					if (layoutVersion >= 8)
					{
						depvalue = (MeasurementDependencyType)measurementEntity.Get<int>(fieldNameDependencyType);
					}
					bool withdata = true;
					if (layoutVersion >= 9)
					{
						withdata = measurementEntity.Get<bool>(fieldNameHasResults);
					}
					measurements.Add(new MeasurementDescription(name, dut, ut, ress, depvalue, guid.ToString(), withdata));
				}
				// Fallback creation time, kept when the layout has no time field or the stored
				// string fails to parse.
				creationTime = new DateTimeOffset(2011, 8, 30, 0, 0, 0, default(TimeSpan));
				if (layoutVersion >= 3)
				{
					string s = entity.Get<string>(fieldNameCreationTime);
					// Invariant culture with round-trip style; a parse failure keeps the fallback
					// instead of throwing.
					if (DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTimeOffset result))
					{
						creationTime = result;
					}
				}
				if (layoutVersion >= 6)
				{
					vendorId = entity.Get<string>(fieldNameVendorId);
					vendorDescription = entity.Get<string>(fieldNameVendorDescription);
					modelName = entity.Get<string>(fieldNameModelName);
					description = entity.Get<string>(fieldNameDescription);
					modelId = entity.Get<Guid>(fieldNameModelId);
				}
				if (layoutVersion >= 7)
				{
					guid = entity.Get<Guid>(fieldNamePackageGuid);
				}
				if (layoutVersion >= 9)
				{
					analysisName = entity.Get<string>(fieldNameAnalysisName);
				}
				if (layoutVersion >= 10)
				{
					resultsPackageTypes = (ResultsPackageTypes)entity.Get<int>(fieldNameResultsPackageType);
				}
				// For older layouts the else branches reset these fields to 0 or empty strings,
				// overwriting any value set earlier on this instance.
				if (layoutVersion >= 11)
				{
					packageSize = entity.Get<int>(fieldNamePackageSize);
				}
				else
				{
					packageSize = 0;
				}
				if (layoutVersion >= 12)
				{
					password = entity.Get<string>(fieldNamePass);
				}
				else
				{
					password = "";
				}
				if (layoutVersion >= 13)
				{
					providerName = entity.Get<string>(fieldNameProviderName);
				}
				else
				{
					providerName = "";
				}
				if (layoutVersion >= 14)
				{
					modelInfo = entity.Get<string>(fieldNameModelInfo);
					analysisInfo = entity.Get<string>(fieldNameAnalysisInfo);
				}
				else
				{
					modelInfo = "";
					analysisInfo = "";
				}
				state = State.Loaded;
			}
		}

		/// <summary>
		/// Scans every LoadCase in the document and returns the first one whose Name equals the
		/// argument exactly, or null when none matches.
		/// </summary>
		private LoadCase FindLoadCaseByName(string loadCaseName)
		{
			FilteredElementCollector filteredElementCollector = new FilteredElementCollector(resultsAccess.doc);
			FilteredElementCollector loadCaseCollector = filteredElementCollector.OfClass(typeof(LoadCase));
			foreach (Element item in loadCaseCollector.ToElements())
			{
				if (item.Name == loadCaseName)
				{
					if (item is LoadCase result)
					{
						return result;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Builds graphs for one element and one load case by pairing the domain measurement at
		/// index ix (U values) with each base measurement (V values). In Provided state the values
		/// come from resultsTreeStorage, keyed by the integer values of the element and load case,
		/// and values_ is ignored. Otherwise they come from sub-entities of values_ named
		/// "Measurement" plus the index. Graphs for a null load case, or for a case in
		/// simpleLoadCases, go to retLineGraphs; all others go to auxLineGraphs.
		/// </summary>
		private void ReadLineGraphFromEntity(Entity values_, int ix, Dictionary<UnitType, DisplayUnitType> unitsMap, List<int> baseResults, List<ElementId> simpleLoadCases, ElementId loadCase, List<LineGraph> retLineGraphs, List<LineGraph> auxLineGraphs, LineGraphParameters lineGraphMode, ElementId elemId)
		{
			Entity domainEntity;
			// Without domain values no graph can be built for this case, so the method returns
			// early.
			if (state == State.Provided)
			{
				domainEntity = null;
				if (!resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data.ContainsKey(ix))
				{
					return;
				}
			}
			else
			{
				domainEntity = values_.Get<Entity>(MeasurementDescriptionFieldName(ix));
				if (!domainEntity.IsValid())
				{
					return;
				}
			}
			// A unitsMap entry for the measurement's unit type overrides its own display unit, so
			// values are read in the requested unit system.
			DisplayUnitType domainUnitType = measurements[ix].DisplayUnitType;
			if (unitsMap != null && unitsMap.ContainsKey(measurements[ix].UnitType))
			{
				domainUnitType = unitsMap[measurements[ix].UnitType];
			}
			IList<double> domainValues;
			if (state == State.Provided)
			{
				domainValues = resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data[ix];
			}
			else
			{
				// Reading with a display unit converts the stored values into that unit.
				domainValues = domainEntity.Get<IList<double>>(fieldNameValuesArray, domainUnitType);
			}
			foreach (int baseResult in baseResults)
			{
				// Filters by dependency. With a null load case (the load-case-independent entity)
				// LoadCaseDependent measurements are skipped. With a load case,
				// LoadCaseIndependent ones are skipped. Any other dependency type passes both
				// checks.
				if (!(loadCase == null) || measurements[baseResult].DependencyType != MeasurementDependencyType.LoadCaseDependent)
				{
					if (!(loadCase != null) || measurements[baseResult].DependencyType != MeasurementDependencyType.LoadCaseIndependent)
					{
						DisplayUnitType baseUnitType = measurements[baseResult].DisplayUnitType;
						if (unitsMap != null && unitsMap.ContainsKey(measurements[baseResult].UnitType))
						{
							baseUnitType = unitsMap[measurements[baseResult].UnitType];
						}
						IList<double> baseValues = null;
						if (state == State.Provided)
						{
							if (!resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data.ContainsKey(baseResult))
							{
								continue;
							}
							baseValues = resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data[baseResult];
						}
						else
						{
							Schema schema = BuildSchemaForValues(baseResult);
							Field modeField = schema.GetField(fieldNameValuesMode);
							Field arrayField = schema.GetField(fieldNameValuesArray);
							Entity baseEntity = values_.Get<Entity>(MeasurementDescriptionFieldName(baseResult));
							if (!baseEntity.IsValid())
							{
								continue;
							}
							baseValues = new List<double>(domainValues.Count);
							// A Zero-mode entity has no array to read and yields zeros as long as
							// the domain, for example 5 zeros for 5 domain points.
							if ((ValuesMode)baseEntity.Get<int>(modeField) == ValuesMode.Zero)
							{
								int i = 0;
								for (int count = domainValues.Count; i < count; i++)
								{
									baseValues.Add(0.0);
								}
							}
							else
							{
								baseValues = baseEntity.Get<IList<double>>(arrayField, baseUnitType);
							}
						}
						// Pairs values point by point up to the domain count, so the base list
						// must hold at least as many values as the domain.
						List<UV> uVs = new List<UV>(domainValues.Count);
						int j = 0;
						for (int count2 = domainValues.Count; j < count2; j++)
						{
							uVs.Add(new UV(domainValues[j], baseValues[j]));
						}
						LinearResultType lrt = LinearResultType.Unknown;
						// The result type is the measurement name parsed as a LinearResultType;
						// names that do not parse give Unknown.
						if (Enum.TryParse(measurements[baseResult].Name, out LinearResultType result))
						{
							lrt = result;
						}
						LineGraph lineGraph = new LineGraph(uVs, elemId, loadCase, lrt, domainUnitType, baseUnitType);
						// Each graph is passed through Convert with lineGraphMode before it is
						// stored.
						if (loadCase == null || simpleLoadCases.LastIndexOf(loadCase) >= 0)
						{
							retLineGraphs.Add(lineGraph.Convert(lineGraphMode));
						}
						else
						{
							auxLineGraphs.Add(lineGraph.Convert(lineGraphMode));
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns line graphs for the requested elements, cases or combinations, and measurement
		/// indexes, loading storage first if needed. Simple cases are read per element. Each
		/// requested combination of type Combination then becomes a factored sum of its component
		/// graphs. Results are concatenated in element order, and auxiliary graphs are dropped once
		/// each element is done.
		/// </summary>
		private IList<LineGraph> GetLineGraphs(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, ICollection<int> resultsIndexes, LineGraphParameters lineGraphMode)
		{
			if (state == State.NotLoaded)
			{
				LoadFromESStorage();
			}
			int forVersion;
			Dictionary<UnitType, DisplayUnitType> unitsMap;
			if (state != State.Provided)
			{
				Schema schema = BuildAnalysisSchema();
				forVersion = ResultsAccess.ParseExtensibleStorageVersion(schema);
			}
			else
			{
				// In Provided state there is no schema to read a version from; -1 is below every
				// version threshold.
				forVersion = -1;
			}
			// Unit systems other than Imperial or Metric leave unitsMap null, so each measurement
			// keeps its own display unit.
			unitsMap = null;
			switch (lineGraphMode.UnitsSystem)
			{
			case UnitsSystem.Imperial:
				unitsMap = GetDefaultImperialUnitsMap();
				break;
			case UnitsSystem.Metric:
				unitsMap = GetDefaultMetricUnitsMap();
				break;
			}
			Schema elementSchema;
			if (state == State.Provided)
			{
				elementSchema = null;
			}
			else
			{
				elementSchema = BuildSchemaForElement();
			}
			List<LineGraph> lineGraphs = new List<LineGraph>(elementIds.Count * loadCasesOrCombinations.Count * resultsIndexes.Count);
			List<ElementId> simpleCases = new List<ElementId>();
			Dictionary<string, ElementId> caseIdsByName = new Dictionary<string, ElementId>();
			// Null ids are skipped and combinations are kept out of simpleCases. Load case names
			// map to their ids, and Dictionary.Add throws if two requested load cases share a
			// name.
			foreach (ElementId caseId in loadCasesOrCombinations)
			{
				if (!(caseId != null))
				{
					continue;
				}
				Element caseElement = resultsAccess.doc.GetElement(caseId);
				if (!(caseElement is LoadCombination))
				{
					simpleCases.Add(caseId);
					if (caseElement is LoadCase)
					{
						caseIdsByName.Add(caseElement.Name, caseId);
					}
				}
			}
			// nsimpleCases decides which stored cases are read below, and ncases maps component
			// names to ids when combinations are summed.
			FillLoadCombinations(simpleCases, loadCasesOrCombinations, ref caseIdsByName, out List<ElementId> nsimpleCases, out Dictionary<string, ElementId> ncases);
			List<int> retMeasIndexes = new List<int>();
			List<int> baseResults = new List<int>();
			List<int> auxResults = new List<int>();
			// Base results are the requested indexes for which IsDerivativeMeasurement is false;
			// only these produce graphs.
			foreach (int resultsIndex in resultsIndexes)
			{
				if (!IsDerivativeMeasurement(resultsIndex, out int _))
				{
					baseResults.Add(resultsIndex);
				}
			}
			foreach (int resultsIndex2 in resultsIndexes)
			{
				if (IsDerivativeMeasurement(resultsIndex2, out int baseIndex))
				{
					retMeasIndexes.Add(resultsIndex2);
					if (baseResults.FindLastIndex((int b) => b == baseIndex) < 0)
					{
						auxResults.Add(resultsIndex2);
					}
				}
			}
			IEnumerable<ElementId> resultElementIds;
			if (state == State.Provided)
			{
				// Only elements that have results are visited: the keys of resultsTreeStorage in
				// Provided state, otherwise the stored elements list.
				resultElementIds = elementIds.Intersect(resultsTreeStorage.Keys.Select((int k) => new ElementId(k)));
			}
			else
			{
				resultElementIds = elementIds.Intersect(elements);
			}
			// The domain measurement is the one named after DomainResultType.X with the Domain
			// result type; its index is passed on as ix.
			int measurementIndex = FindMeasurementIndex(DomainResultType.X.ToString(), MeasurementResultType.Domain);
			foreach (ElementId elementId in resultElementIds)
			{
				List<LineGraph> returnedGraphs = new List<LineGraph>(nsimpleCases.Count * resultsIndexes.Count);
				List<LineGraph> auxGraphs = new List<LineGraph>(nsimpleCases.Count * resultsIndexes.Count);
				Element hostElement = resultsAccess.doc.GetElement(elementId);
				// Ids that no longer resolve to an element in the document are skipped.
				if (hostElement == null)
				{
					continue;
				}
				if (state == State.Provided)
				{
					if (resultsTreeStorage.ContainsKey(elementId.IntegerValue))
					{
						IDictionary<int, ESData> storedCases = resultsTreeStorage[elementId.IntegerValue];
						foreach (int key in storedCases.Keys)
						{
							ElementId loadCase = new ElementId(key);
							// In Provided state every stored case of the element is read whether
							// or not it was requested; simpleCases still decides which list each
							// graph goes to.
							ReadLineGraphFromEntity(null, measurementIndex, unitsMap, baseResults, simpleCases, loadCase, returnedGraphs, auxGraphs, lineGraphMode, elementId);
						}
					}
				}
				else
				{
					Entity elementEntity = hostElement.GetEntity(elementSchema);
					IDictionary<ElementId, Entity> caseEntities = elementEntity.Get<IDictionary<ElementId, Entity>>(fieldLoadCasesMap);
					// Cases come from nsimpleCases, but the split uses the caller's simpleCases. A
					// case found only in nsimpleCases therefore lands in auxGraphs and serves only
					// as a combination component.
					foreach (ElementId simpleCase in nsimpleCases)
					{
						if (!caseEntities.ContainsKey(simpleCase))
						{
							continue;
						}
						Entity caseEntity = caseEntities[simpleCase];
						if (caseEntity.IsValid())
						{
							ReadLineGraphFromEntity(caseEntity, measurementIndex, unitsMap, baseResults, simpleCases, simpleCase, returnedGraphs, auxGraphs, lineGraphMode, elementId);
						}
					}
					// Layouts from 8 on hold a separate load-case-independent entity, read with a
					// null load case so that its graphs always go to returnedGraphs.
					if (forVersion >= 8)
					{
						Entity independentEntity = elementEntity.Get<Entity>(fieldLoadCase);
						if (independentEntity.IsValid())
						{
							ReadLineGraphFromEntity(independentEntity, measurementIndex, unitsMap, baseResults, simpleCases, null, returnedGraphs, auxGraphs, lineGraphMode, elementId);
						}
					}
				}
				// For each requested combination and base result, the graph is the sum of factor
				// times component graph. For example, components A at 1.5 and B at 1.0 give
				// A.Multiply(1.5) and then AddMultiplied(1.0, B). Components whose name is missing
				// from ncases, or that have no graph, are skipped.
				foreach (ElementId caseOrCombination in loadCasesOrCombinations)
				{
					if (caseOrCombination != null && resultsAccess.doc.GetElement(caseOrCombination) is LoadCombination loadCombination)
					{
						foreach (int baseResult in baseResults)
						{
							LinearResultType lrt = LinearResultType.Unknown;
							if (Enum.TryParse(measurements[baseResult].Name, out LinearResultType result))
							{
								lrt = result;
							}
							LineGraph combinationGraph = null;
							// Only linear combinations are summed. Any other combination type
							// leaves combinationGraph null, so it adds no graph.
							if (loadCombination.Type == LoadCombinationType.Combination)
							{
								IList<LoadComponent> components = loadCombination.GetComponents();
								int count = components.Count;
								for (int i = 0; i < count; i++)
								{
									// Components are matched by element name through ncases, not
									// by id, and the returned graphs are searched before the
									// auxiliary ones.
									Element componentElement = loadCombination.Document.GetElement(components[i].LoadCaseOrCombinationId);
									string componentName = componentElement.Name;
									double factor = components[i].Factor;
									if (ncases.ContainsKey(componentName))
									{
										ElementId elem = ncases[componentName];
										LineGraph lineGraph = FindLineGraphByTypeAndCase(returnedGraphs, lrt, elem);
										if (lineGraph == null)
										{
											lineGraph = FindLineGraphByTypeAndCase(auxGraphs, lrt, elem);
										}
										if (lineGraph != null)
										{
											if (combinationGraph == null)
											{
												combinationGraph = lineGraph.Multiply(factor, loadCombination.Id);
											}
											else
											{
												combinationGraph = combinationGraph.AddMultiplied(factor, lineGraph);
											}
										}
									}
								}
							}
							if (combinationGraph != null)
							{
								returnedGraphs.Add(combinationGraph);
							}
						}
					}
				}
				lineGraphs.AddRange(returnedGraphs);
			}
			return lineGraphs;
		}

		/// <summary>
		/// Linear search that returns the first graph with the given result type and load id, or
		/// null.
		/// </summary>
		private static LineGraph FindLineGraphByTypeAndCase(ICollection<LineGraph> lineGraphs, LinearResultType lrt, ElementId loadCaseId)
		{
			foreach (LineGraph lineGraph in lineGraphs)
			{
				if (lineGraph.ResultType == lrt && lineGraph.LoadId == loadCaseId)
				{
					return lineGraph;
				}
			}
			return null;
		}

		/// <summary>
		/// Same search as for line graphs, applied to surface graphs.
		/// </summary>
		private static SurfaceGraph FindSurfaceGraphByTypeAndCase(ICollection<SurfaceGraph> surfaceGraphs, SurfaceResultType srt, ElementId loadCaseId)
		{
			foreach (SurfaceGraph surfaceGraph in surfaceGraphs)
			{
				if (surfaceGraph.ResultType == srt && surfaceGraph.LoadId == loadCaseId)
				{
					return surfaceGraph;
				}
			}
			return null;
		}

		/// <summary>
		/// Gives the field name for measurement i in the load-case schema; invariant formatting
		/// keeps names such as "Measurement12" the same in every locale.
		/// </summary>
		internal static string MeasurementDescriptionFieldName(int i)
		{
			return "Measurement" + i.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Creates a random GUID on the first call and returns the same value afterwards. A package
		/// loaded from storage already has it set by its constructor.
		/// </summary>
		internal string GetResultsPackageSchemaGuid()
		{
			if (string.IsNullOrEmpty(ResultsPackageSchemaGuid))
			{
				ResultsPackageSchemaGuid = Guid.NewGuid().ToString();
			}
			return ResultsPackageSchemaGuid;
		}

		/// <summary>
		/// Splits the given ids in the same way as GetLineGraphs and returns the simple case list
		/// from FillLoadCombinations. Duplicate load case names throw here as well.
		/// </summary>
		internal IList<ElementId> ToSimpleCases(ICollection<ElementId> loadCasesOrCombinations)
		{
			Dictionary<string, ElementId> cases = new Dictionary<string, ElementId>();
			List<ElementId> list = new List<ElementId>();
			foreach (ElementId item in loadCasesOrCombinations)
			{
				if (!(item != null))
				{
					continue;
				}
				Element element = resultsAccess.doc.GetElement(item);
				if (!(element is LoadCombination))
				{
					list.Add(item);
					if (element is LoadCase)
					{
						cases.Add(element.Name, item);
					}
				}
			}
			FillLoadCombinations(list, loadCasesOrCombinations, ref cases, out List<ElementId> nsimpleCases, out Dictionary<string, ElementId> _);
			return nsimpleCases;
		}

		/// <summary>
		/// Same lazy pattern; a value read in LoadFromESStorage is kept rather than replaced.
		/// </summary>
		internal string GetElementPackageSchemaGuid()
		{
			if (string.IsNullOrEmpty(ElementPackageSchemaGuid))
			{
				ElementPackageSchemaGuid = Guid.NewGuid().ToString();
			}
			return ElementPackageSchemaGuid;
		}

		/// <summary>
		/// Same lazy pattern; for layouts before 4, LoadFromESStorage sets the fixed GUID here.
		/// </summary>
		internal string GetMeasurementDescriptionSchemaGuid()
		{
			if (string.IsNullOrEmpty(MeasurementDescriptionSchemaGuid))
			{
				MeasurementDescriptionSchemaGuid = Guid.NewGuid().ToString();
			}
			return MeasurementDescriptionSchemaGuid;
		}

		internal string GetLoadsMapSchemaGuid()
		{
			if (string.IsNullOrEmpty(LoadsMapSchemaGuid))
			{
				LoadsMapSchemaGuid = Guid.NewGuid().ToString();
			}
			return LoadsMapSchemaGuid;
		}

		/// <summary>
		/// Creates a new package in state New, so nothing is read from storage.
		/// </summary>
		internal ResultsPackage(ResultsAccess resultsAccess, string name, Guid guid, UnitsSystem unitSystem, ResultsPackageTypes types, string password)
			: this(resultsAccess, unitSystem, types)
		{
			resultsPackageTypes = types;
			state = State.New;
			this.name = name;
			this.guid = guid;
			this.password = password;
		}

		/// <summary>
		/// Creates a package backed by storage in state NotLoaded, so the first GetLineGraphs call
		/// runs LoadFromESStorage.
		/// </summary>
		internal ResultsPackage(ResultsAccess resultsAccess, Guid schemaGuid, ElementId dataStorageId)
			: this(resultsAccess, UnitsSystem.Unknown, ResultsPackageTypes.None)
		{
			state = State.NotLoaded;
			ResultsPackageSchemaGuid = schemaGuid.ToString();
			this.dataStorageId = dataStorageId;
		}

		internal void SetPhaseId(ElementId phaseId)
		{
			this.phaseId = phaseId;
		}

		internal void SetDesignOptionId(ElementId designOptionId)
		{
			this.designOptionId = designOptionId;
		}

		internal void SetCreationTime(DateTimeOffset creationTime)
		{
			this.creationTime = creationTime;
		}

		internal void SetVendorId(string vendorId)
		{
			this.vendorId = vendorId;
		}

		internal void SetModelName(string modelName)
		{
			this.modelName = modelName;
		}

		internal void SetModelInfo(string modelInfo)
		{
			this.modelInfo = modelInfo;
		}

		internal void SetAnalysisName(string analysisName)
		{
			this.analysisName = analysisName;
		}

		internal void SetProviderName(string providerName)
		{
			this.providerName = providerName;
		}

		internal void SetAnalysisInfo(string analysisInfo)
		{
			this.analysisInfo = analysisInfo;
		}

		internal void SetDescription(string description)
		{
			this.description = description;
		}

		internal void SetModelId(Guid id)
		{
			modelId = id;
		}

		internal void SetVendorDescription(string vendorDescription)
		{
			this.vendorDescription = vendorDescription;
		}

		/// <summary>
		/// Builds the schema only when none is registered under the GUID, so a schema that already
		/// exists keeps the fields it was first built with. The measurements array refers to its
		/// sub-schema by the GUID from GetMeasurementDescriptionSchemaGuid.
		/// </summary>
		internal Schema BuildAnalysisSchema()
		{
			Guid guid = new Guid(GetResultsPackageSchemaGuid());
			Schema schema = Schema.Lookup(guid);
			if (schema == null)
			{
				SchemaBuilder schemaBuilder = new SchemaBuilder(guid);
				ResultsAccess.CommonSchemaBuilderInitialization(schemaBuilder, ResultsAccess.StorageVersionType.LatestVersion);
				schemaBuilder.SetSchemaName("ResultsPackage");
				schemaBuilder.AddSimpleField(fieldGuid, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameName, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameCreationTime, typeof(string));
				schemaBuilder.AddSimpleField(fieldNamePhaseId, typeof(ElementId));
				schemaBuilder.AddSimpleField(fieldNameDesignOptionId, typeof(ElementId));
				schemaBuilder.AddArrayField(fieldElementsId, typeof(ElementId));
				schemaBuilder.AddArrayField(fieldLoadsId, typeof(ElementId));
				schemaBuilder.AddArrayField(fieldMeasurements, typeof(Entity)).SetSubSchemaGUID(new Guid(GetMeasurementDescriptionSchemaGuid()));
				schemaBuilder.AddSimpleField(fieldNameResultsGuid, typeof(Guid));
				schemaBuilder.AddSimpleField(fieldNameLoadsGuid, typeof(Guid));
				schemaBuilder.AddSimpleField(fieldNameMeasurementsGuid, typeof(Guid));
				schemaBuilder.AddSimpleField(fieldNameResultsStatus, typeof(int));
				schemaBuilder.AddSimpleField(fieldNameVendorId, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameVendorDescription, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameModelName, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameDescription, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameModelId, typeof(Guid));
				schemaBuilder.AddSimpleField(fieldNamePackageGuid, typeof(Guid));
				schemaBuilder.AddSimpleField(fieldNameAnalysisName, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameResultsPackageType, typeof(int));
				schemaBuilder.AddSimpleField(fieldNamePackageSize, typeof(int));
				schemaBuilder.AddSimpleField(fieldNamePass, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameProviderName, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameModelInfo, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameAnalysisInfo, typeof(string));
				schema = schemaBuilder.Finish();
			}
			return schema;
		}

		/// <summary>
		/// Gives the layout of each entity in the package's measurements array; LoadFromESStorage
		/// reads these fields by the same names.
		/// </summary>
		internal Schema BuildMesurementsSubSchema()
		{
			Guid guid = new Guid(GetMeasurementDescriptionSchemaGuid());
			Schema schema = Schema.Lookup(guid);
			if (schema == null)
			{
				SchemaBuilder schemaBuilder = new SchemaBuilder(guid);
				ResultsAccess.CommonSchemaBuilderInitialization(schemaBuilder, ResultsAccess.StorageVersionType.LatestVersion);
				schemaBuilder.SetSchemaName("MeasurementDescription");
				schemaBuilder.AddSimpleField(fieldNameMeasurementName, typeof(string));
				schemaBuilder.AddSimpleField(fieldNameUnitType, typeof(int));
				schemaBuilder.AddSimpleField(fieldNameUnit, typeof(int));
				schemaBuilder.AddSimpleField(fieldNameResultType, typeof(int));
				schemaBuilder.AddSimpleField(fieldNameMeasurementGuid, typeof(Guid));
				schemaBuilder.AddSimpleField(fieldNameDependencyType, typeof(int));
				schemaBuilder.AddSimpleField(fieldNameHasResults, typeof(bool));
				schema = schemaBuilder.Finish();
			}
			return schema;
		}

		/// <summary>
		/// Builds one values schema per measurement under that measurement's own GUID. The array's
		/// unit type comes from the measurement, which is what lets reads with a display unit
		/// convert. The mode field marks zero-filled entries.
		/// </summary>
		internal Schema BuildSchemaForValues(int measurementIndex)
		{
			Guid guid = new Guid(measurements[measurementIndex].GetSchemaGuid());
			Schema schema = Schema.Lookup(guid);
			if (schema == null)
			{
				SchemaBuilder schemaBuilder = new SchemaBuilder(guid);
				ResultsAccess.CommonSchemaBuilderInitialization(schemaBuilder, ResultsAccess.StorageVersionType.LatestVersion);
				schemaBuilder.SetSchemaName(ValuesSchemaName);
				schemaBuilder.AddArrayField(fieldNameValuesArray, typeof(double)).SetUnitType(measurements[measurementIndex].UnitType);
				schemaBuilder.AddSimpleField(fieldNameValuesMode, typeof(int));
				schema = schemaBuilder.Finish();
			}
			return schema;
		}

		/// <summary>
		/// Adds one Entity field per measurement, indexed in the order of the measurements list
		/// when the schema is first built. A schema already found under the GUID does not change if
		/// measurements change later.
		/// </summary>
		internal Schema BuildSchemaForLoadCase()
		{
			Guid guid = new Guid(GetLoadsMapSchemaGuid());
			Schema schema = Schema.Lookup(guid);
			if (schema == null)
			{
				SchemaBuilder schemaBuilder = new SchemaBuilder(guid);
				ResultsAccess.StorageVersionType storageVersionType = ResultsAccess.StorageVersionType.StructuralResultsSchema;
				if (resultsPackageTypes == ResultsPackageTypes.Static)
				{
					storageVersionType = ResultsAccess.StorageVersionType.StaticResultsSchema;
				}
				ResultsAccess.CommonSchemaBuilderInitialization(schemaBuilder, ResultsAccess.StorageVersionType.LatestVersion);
				schemaBuilder.SetSchemaName(LoadCasesMapSchemaName);
				for (int i = 0; i < measurements.Count; i++)
				{
					schemaBuilder.AddSimpleField(MeasurementDescriptionFieldName(i), typeof(Entity)).SetSubSchemaGUID(BuildSchemaForValues(i).GUID);
				}
				schemaBuilder.AddSimpleField(fieldNameDirectionX, typeof(XYZ)).SetUnitType(UnitType.UT_Custom);
				schemaBuilder.AddSimpleField(fieldNameDirectionZ, typeof(XYZ)).SetUnitType(UnitType.UT_Custom);
				if (storageVersionType == ResultsAccess.StorageVersionType.LatestVersion)
				{
					schemaBuilder.AddArrayField(fieldNameLinesLengths, typeof(int));
					schemaBuilder.AddArrayField(fieldNameReacsLengths, typeof(int));
				}
				schema = schemaBuilder.Finish();
			}
			return schema;
		}

		/// <summary>
		/// The element schema holds a map from load-case id to load-case entity, plus one single
		/// load-case entity that GetLineGraphs reads as load-case-independent results. Both use the
		/// same load-case schema.
		/// </summary>
		internal Schema BuildSchemaForElement()
		{
			Guid guid = new Guid(GetElementPackageSchemaGuid());
			Schema schema = Schema.Lookup(guid);
			if (schema == null)
			{
				SchemaBuilder schemaBuilder = new SchemaBuilder(guid);
				ResultsAccess.CommonSchemaBuilderInitialization(schemaBuilder, ResultsAccess.StorageVersionType.LatestVersion);
				schemaBuilder.SetSchemaName(AnalysisResultSchemaName);
				Schema loadCaseSchema = BuildSchemaForLoadCase();
				schemaBuilder.AddMapField(fieldLoadCasesMap, typeof(ElementId), typeof(Entity)).SetSubSchemaGUID(loadCaseSchema.GUID);
				schemaBuilder.AddSimpleField(fieldLoadCase, typeof(Entity)).SetSubSchemaGUID(loadCaseSchema.GUID);
				schema = schemaBuilder.Finish();
			}
			return schema;
		}

		/// <summary>
		/// Removes this schema's entity from every element in the document that carries one. This
		/// changes the document, which Revit allows only inside an open transaction.
		/// </summary>
		internal void EraseAllEntities(Schema schema)
		{
			ExtensibleStorageFilter filter = new ExtensibleStorageFilter(schema.GUID);
			FilteredElementCollector filteredElementCollector = new FilteredElementCollector(resultsAccess.doc);
			foreach (Element item in filteredElementCollector.WherePasses(filter))
			{
				item.DeleteEntity(schema);
			}
		}
	}
}
