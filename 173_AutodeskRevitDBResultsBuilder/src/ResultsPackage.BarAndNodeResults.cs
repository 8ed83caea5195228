using System;
using System.Collections.Generic;
using System.Diagnostics;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Element = Autodesk.Revit.DB.Element;

namespace Autodesk.Revit.DB.ResultsBuilder
{
	/// <summary>
	/// Object that providing a set of Analytical Structural Results.
	/// </summary>
	public partial class ResultsPackage
	{
		/// <summary>
		/// Gets bar node results for given elements, load cases and types.
		/// </summary>
		/// <param name="elementIds">The elements to retrieve results for.</param>
		/// <param name="loadCasesOrCombinations">The load cases or combinations to retrieve results for.</param>
		/// <param name="types">The types of results.</param>
		/// <param name="unitsSystem">Units system used for all units.</param>
		/// <returns></returns>
		internal IList<BarNodeResult> GetBarNodeResults_(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, ICollection<LinearResultType> types, UnitsSystem unitsSystem)
		{
			// will hold the relation of name to id
			Dictionary<string, ElementId> loadCasesMap = new Dictionary<string, ElementId>();

			// for intermediate values
			IList<double> sums = null;
			IList<double> values = null;
			// the result holder
			List<BarNodeResult> results = new List<BarNodeResult>(elementIds.Count * loadCasesOrCombinations.Count);
			// handle each element
			foreach (ElementId elementId in elementIds)
			{
				// get results
				Element element = resultsAccess.doc.GetElement(elementId);
				if (null == element)
				{
					continue;
				}
				Entity results_element;
				// In the Provided state results come from resultsTreeStorage keyed by integer ids,
				// and no extensible storage entity is read.
				if (state == State.Provided)
				{
					results_element = null;
					if (!resultsTreeStorage.ContainsKey(element.Id.IntegerValue))
					{
						continue;
					}
				}
				else
				{
					// Elements without a valid results entity have nothing stored and are skipped.
					Schema resultsSchema = BuildSchemaForElement();
					results_element = element.GetEntity(resultsSchema);
					if (!results_element.IsValid())
					{
						continue;
					}
				}
				foreach (ElementId loadCaseOrCombinationId in loadCasesOrCombinations)
				{
					// null is acceptable value so skip it
					if (null == loadCaseOrCombinationId)
					{
						continue;
					}

					IDictionary<ElementId, double> factorsMap = new Dictionary<ElementId, double>();

					// fill the map of element ids and factors for load cases of combination
					Element elementMeasureOnLoad = resultsAccess.doc.GetElement(loadCaseOrCombinationId);
					Autodesk.Revit.DB.Structure.LoadCombination elementLoadCombination = elementMeasureOnLoad as Autodesk.Revit.DB.Structure.LoadCombination;
					if (null != elementLoadCombination)
					{
						// Only linear combinations are expanded; other combination types leave the
						// factor map empty and are skipped below.
						if (elementLoadCombination.Type == Autodesk.Revit.DB.Structure.LoadCombinationType.Linear)
						{
							// load combination holds real load cases
							IList<Autodesk.Revit.DB.Structure.LoadComponent> loadCases = elementLoadCombination.GetComponents();
							int loadCasesCount = loadCases.Count;
							for (int loadCaseIndex = 0; loadCaseIndex < loadCasesCount; ++loadCaseIndex)
							{
								// current
								string loadCaseName = elementLoadCombination.Document.GetElement(loadCases[loadCaseIndex].LoadCaseOrCombinationId).Name;
								ElementId loadCaseId;
								if (loadCasesMap.ContainsKey(loadCaseName))
								{
									loadCaseId = loadCasesMap[loadCaseName];
								}
								else
								{
									Autodesk.Revit.DB.Structure.LoadCase loadCase = FindLoadCaseByName(loadCaseName);
									if (null != loadCase)
									{
										loadCaseId = loadCase.Id;
									}
									else
									{
										loadCaseId = ElementId.InvalidElementId;
									}

									// Names that match no load case are cached as
									// InvalidElementId, so later components with the same name
									// skip the lookup and are left out of the factors.
									loadCasesMap.Add(loadCaseName, loadCaseId);
								}
								if (ElementId.InvalidElementId != loadCaseId)
								{
									// A load case named more than once in a combination gets its
									// factors summed, e.g. 1.2 and 0.3 give one entry of 1.5.
									if (factorsMap.ContainsKey(loadCaseId))
									{
										factorsMap[loadCaseId] += elementLoadCombination.GetComponents()[loadCaseIndex].Factor;
									}
									else
									{
										factorsMap.Add(loadCaseId, elementLoadCombination.GetComponents()[loadCaseIndex].Factor);
									}
								}
							}
						}
					}
					else
					{
						// combination type is Max/Min so single measure is applied
						factorsMap.Add(loadCaseOrCombinationId, 1.0);
					}

					// if size is zero just skip it
					if (0 == factorsMap.Count)
					{
						continue;
					}

					// get results
					IDictionary<ElementId, Entity> loadCasesStorage;
					if (state == State.Provided)
					{
						loadCasesStorage = null;
					}
					else
					{
						loadCasesStorage = results_element.Get<IDictionary<ElementId, Entity>>(fieldLoadCasesMap);
					}
					bool anyLoadCaseProcessed = false;
					Dictionary<LinearResultType, IList<double>> sumsMap = new Dictionary<LinearResultType, IList<double>>();
					Dictionary<LinearResultType, LinearResultType> resultTypesMap = new Dictionary<LinearResultType, LinearResultType>();
					IList<double> positions = null;

					// Factors are keyed by load case id, so a case listed twice in one combination
					// is read once with the factors added together.
					foreach (KeyValuePair<ElementId, double> loadCaseFactor in factorsMap)
					{
						// check if axial results are required
						int nIndex = FindMeasurementIndex(DomainResultType.XN.ToString(), MeasurementResultType.Domain);
						if (nIndex < 0 || nIndex >= measurements.Count)
						{
							// no axial measurements - no temperature loads can be calculated
							// further calculations are meaningless
							break;
						}

						IList<double> nValues = null;
						if (state == State.Provided)
						{
							if (!resultsTreeStorage[element.Id.IntegerValue].ContainsKey(loadCaseFactor.Key.IntegerValue))
							{
								continue;
							}
							if (!resultsTreeStorage[element.Id.IntegerValue][loadCaseFactor.Key.IntegerValue].data.ContainsKey(nIndex))
							{
								continue;
							}
							nValues = resultsTreeStorage[element.Id.IntegerValue][loadCaseFactor.Key.IntegerValue].data[nIndex];
						}
						else
						{
							if (!loadCasesStorage.ContainsKey(loadCaseFactor.Key))
							{
								continue;
							}
							// retrieve full axial results
							Entity results_load_case = loadCasesStorage[loadCaseFactor.Key];
							if (!results_load_case.IsValid())
							{
								continue;
							}
							Schema results_load_case_schema = BuildSchemaForValues(nIndex);
							Field resultsMode = results_load_case_schema.GetField(fieldNameValuesMode);
							Field resultsArray = results_load_case_schema.GetField(fieldNameValuesArray);
							Entity resultsStorage = results_load_case.Get<Entity>(MeasurementDescriptionFieldName(nIndex));
							if (!resultsStorage.IsValid())
							{
								continue;
							}

							DisplayUnitType nUnitType = measurements[nIndex].DisplayUnitType;

							ValuesMode valuesMode_n = (ValuesMode)resultsStorage.Get<int>(resultsMode);
							// A Zero mode means no array is stored; the load case is skipped
							// because no positions exist to pair with.
							if (ValuesMode.Zero != valuesMode_n)
							{
								// The stored display unit is kept unless the chosen system maps
								// this unit type to a default; Unknown keeps the stored unit.
								switch (unitsSystem)
								{
									case UnitsSystem.Unknown:
										break;
									case UnitsSystem.Imperial:
										if (GetDefaultImperialUnitsMap().ContainsKey(measurements[nIndex].UnitType))
										{
											nUnitType = GetDefaultImperialUnitsMap()[measurements[nIndex].UnitType];
										}
										break;
									case UnitsSystem.Metric:
										if (GetDefaultMetricUnitsMap().ContainsKey(measurements[nIndex].UnitType))
										{
											nUnitType = GetDefaultMetricUnitsMap()[measurements[nIndex].UnitType];
										}
										break;
								}

								nValues = resultsStorage.Get<IList<double>>(resultsArray, nUnitType);
							}
							else
							{
								continue;
							}
						}

						if (null != nValues) positions = nValues;

						// take values in specified order
						foreach (LinearResultType type in types)
						{
							int index = FindMeasurementIndex(type.ToString(), MeasurementResultType.VectorBar);
							if (index < 0 || index >= measurements.Count)
							{
								continue;
							}

							if (null == nValues)
							{
								continue;
							}

							LinearResultType linearResultType = LinearResultType.Unknown;
							if (Enum.TryParse<LinearResultType>(measurements[index].Name, out LinearResultType result))
							{
								linearResultType = result;
							}
							else
							{
								Debug.Assert(false, "Undefined parameter.");
							}

							// Sums are kept per result type across all load cases, so each
							// emitted row holds the running total over the combination.
							if (!sumsMap.TryGetValue(type, out sums))
							{
								sums = new List<double>();
								sumsMap.Add(type, sums);
							}
							resultTypesMap[type] = linearResultType;
							values = null;
							if (state == State.Provided)
							{
								if (!resultsTreeStorage[element.Id.IntegerValue].ContainsKey(loadCaseFactor.Key.IntegerValue))
								{
									continue;
								}
								if (!resultsTreeStorage[element.Id.IntegerValue][loadCaseFactor.Key.IntegerValue].data.ContainsKey(index))
								{
									continue;
								}
								values = resultsTreeStorage[element.Id.IntegerValue][loadCaseFactor.Key.IntegerValue].data[index];
								anyLoadCaseProcessed = true;
							}
							else
							{
								if (!loadCasesStorage.ContainsKey(loadCaseFactor.Key))
								{
									continue;
								}
								Entity results_load_case2 = loadCasesStorage[loadCaseFactor.Key];
								if (!results_load_case2.IsValid())
								{
									continue;
								}
								Schema results_load_case_schema2 = BuildSchemaForValues(index);
								Field resultsMode2 = results_load_case_schema2.GetField(fieldNameValuesMode);
								Field resultsArray2 = results_load_case_schema2.GetField(fieldNameValuesArray);
								Entity resultsStorage2 = results_load_case2.Get<Entity>(MeasurementDescriptionFieldName(index));
								if (!resultsStorage2.IsValid())
								{
									continue;
								}
								DisplayUnitType unitType = measurements[index].DisplayUnitType;

								anyLoadCaseProcessed = true;
								ValuesMode valuesMode = (ValuesMode)resultsStorage2.Get<int>(resultsMode2);
								if (ValuesMode.Zero != valuesMode)
								{
									switch (unitsSystem)
									{
										case UnitsSystem.Unknown:
											break;
										case UnitsSystem.Imperial:
											if (GetDefaultImperialUnitsMap().ContainsKey(measurements[index].UnitType))
											{
												unitType = GetDefaultImperialUnitsMap()[measurements[index].UnitType];
											}
											break;
										case UnitsSystem.Metric:
											if (GetDefaultMetricUnitsMap().ContainsKey(measurements[index].UnitType))
											{
												unitType = GetDefaultMetricUnitsMap()[measurements[index].UnitType];
											}
											break;
									}

									values = resultsStorage2.Get<IList<double>>(resultsArray2, unitType);
								}
							}

							// calculate the sum
							if (null != values && 0 != values.Count)
							{
								while (sums.Count < values.Count) sums.Add(0);
								// Each value is scaled by its factor before adding, e.g. factor
								// 1.5 and stored 2.0 add 3.0 at that position.
								for (int i = 0; i < values.Count; ++i)
								{
									sums[i] += loadCaseFactor.Value * values[i];
								}
							}

						}
					}

					// add result to the storage
					if (anyLoadCaseProcessed && null != positions)
					{
						foreach (LinearResultType type in types)
						{
							if (sumsMap.TryGetValue(type, out sums) && positions.Count == sums.Count)
							{
								for (int sumIndex = 0; sumIndex < sums.Count; ++sumIndex)
								{
									results.Add(new BarNodeResult(elementId, loadCaseOrCombinationId, positions[sumIndex], sums[sumIndex], resultTypesMap[type]));
								}
							}
						}
					}
				}
			}

			return results;
		}

		/// <summary>
		/// Gets node results for given elements, load cases and type.
		/// </summary>
		/// <param name="elementIds">The elements to retrieve results for.</param>
		/// <param name="loadCasesOrCombinations">The load cases or combinations to retrieve results for.</param>
		/// <param name="type">The type of results.</param>
		/// <param name="unitsSystem">Units system used for all units.</param>
		/// <returns></returns>
		internal IList<NodeResult> GetNodeResults_(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, string type, UnitsSystem unitsSystem)
		{
			// will hold the relation of name to id
			Dictionary<string, ElementId> loadCasesMap = new Dictionary<string, ElementId>();


			NodeResultType nodeResultType = NodeResultType.Unknown;
			// An unknown type name still yields results, tagged as Unknown.
			if (Enum.TryParse<NodeResultType>(type, out NodeResultType result))
			{
				nodeResultType = result;
			}
			else
			{
				Debug.Assert(false, "Undefined parameter.");
			}

			// the result holder
			List<NodeResult> results = new List<NodeResult>(elementIds.Count * loadCasesOrCombinations.Count);
			// handle each element
			foreach (ElementId elementId in elementIds)
			{
				// get results
				Element element = resultsAccess.doc.GetElement(elementId);
				if (null == element)
				{
					continue;
				}
				Entity results_element;
				if (state == State.Provided)
				{
					results_element = null;
					if (!resultsTreeStorage.ContainsKey(element.Id.IntegerValue))
					{
						continue;
					}
				}
				else
				{
					Schema resultsSchema = BuildSchemaForElement();
					results_element = element.GetEntity(resultsSchema);
					if (!results_element.IsValid())
					{
						continue;
					}
				}
				// handle load cases of combination
				foreach (ElementId loadCaseOrCombinationId in loadCasesOrCombinations)
				{
					// null is acceptable value so skip it
					if (null == loadCaseOrCombinationId)
					{
						continue;
					}

					IDictionary<ElementId, double> factorsMap = new Dictionary<ElementId, double>();

					// fill the map of element ids and factors for load cases of combination
					Element elementMeasureOnLoad = resultsAccess.doc.GetElement(loadCaseOrCombinationId);
					Autodesk.Revit.DB.Structure.LoadCombination elementLoadCombination = elementMeasureOnLoad as Autodesk.Revit.DB.Structure.LoadCombination;
					if (null != elementLoadCombination)
					{
						if (elementLoadCombination.Type == Autodesk.Revit.DB.Structure.LoadCombinationType.Linear)
						{
							// load combination holds real load cases
							IList<Autodesk.Revit.DB.Structure.LoadComponent> loadCases = elementLoadCombination.GetComponents();
							int loadCasesCount = loadCases.Count;
							for (int loadCaseIndex = 0; loadCaseIndex < loadCasesCount; ++loadCaseIndex)
							{
								// current
								string loadCaseName = elementLoadCombination.Document.GetElement(loadCases[loadCaseIndex].LoadCaseOrCombinationId).Name;
								ElementId loadCaseId;
								if (loadCasesMap.ContainsKey(loadCaseName))
								{
									loadCaseId = loadCasesMap[loadCaseName];
								}
								else
								{
									Autodesk.Revit.DB.Structure.LoadCase loadCase = FindLoadCaseByName(loadCaseName);
									if (null != loadCase)
									{
										loadCaseId = loadCase.Id;
									}
									else
									{
										loadCaseId = ElementId.InvalidElementId;
									}

									loadCasesMap.Add(loadCaseName, loadCaseId);
								}
								if (ElementId.InvalidElementId != loadCaseId)
								{
									if (factorsMap.ContainsKey(loadCaseId))
									{
										factorsMap[loadCaseId] += elementLoadCombination.GetComponents()[loadCaseIndex].Factor;
									}
									else
									{
										factorsMap.Add(loadCaseId, elementLoadCombination.GetComponents()[loadCaseIndex].Factor);
									}
								}
							}
						}
					}
					else
					{
						// combination type is Max/Min so single measure is applied
						factorsMap.Add(loadCaseOrCombinationId, 1.0);
					}

					// if size is zero just skip it
					if (0 == factorsMap.Count)
					{
						continue;
					}

					// get results
					IDictionary<ElementId, Entity> loadCasesStorage;
					if (state == State.Provided)
					{
						loadCasesStorage = null;
					}
					else
					{
						loadCasesStorage = results_element.Get<IDictionary<ElementId, Entity>>(fieldLoadCasesMap);
					}
					double fx = 0.0;
					double fy = 0.0;
					double fz = 0.0;
					bool anyLoadCaseProccessed = false;
					foreach (KeyValuePair<ElementId, double> loadCaseFactor in factorsMap)
					{
						IList<double> values = null;
						// The same measurement index is used for every load case; in the Provided
						// state a missing index simply skips that case.
						int index = FindMeasurementIndex(type.ToString(), MeasurementResultType.Vector);

						if (state == State.Provided)
						{
							if (!resultsTreeStorage[element.Id.IntegerValue].ContainsKey(loadCaseFactor.Key.IntegerValue))
							{
								continue;
							}
							if (!resultsTreeStorage[element.Id.IntegerValue][loadCaseFactor.Key.IntegerValue].data.ContainsKey(index))
							{
								continue;
							}
							values = resultsTreeStorage[element.Id.IntegerValue][loadCaseFactor.Key.IntegerValue].data[index];
							anyLoadCaseProccessed = true;
						}
						else
						{
							if (!loadCasesStorage.ContainsKey(loadCaseFactor.Key))
							{
								continue;
							}
							Entity results_load_case = loadCasesStorage[loadCaseFactor.Key];
							if (!results_load_case.IsValid())
							{
								continue;
							}
							if (index < 0 || index >= measurements.Count)
							{
								continue;
							}
							Schema results_load_case_schema = BuildSchemaForValues(index);
							Field resultsMode = results_load_case_schema.GetField(fieldNameValuesMode);
							Field resultsArray = results_load_case_schema.GetField(fieldNameValuesArray);
							Entity resultsStorage = results_load_case.Get<Entity>(MeasurementDescriptionFieldName(index));
							if (!resultsStorage.IsValid())
							{
								continue;
							}
							DisplayUnitType unitType = measurements[index].DisplayUnitType;

							// A load case counts as processed once its storage entity is valid,
							// even in Zero mode, so a zero vector is still reported.
							anyLoadCaseProccessed = true;
							ValuesMode valuesMode = (ValuesMode)resultsStorage.Get<int>(resultsMode);
							if (ValuesMode.Zero != valuesMode)
							{
								switch (unitsSystem)
								{
									case UnitsSystem.Unknown:
										break;
									case UnitsSystem.Imperial:
										if (GetDefaultImperialUnitsMap().ContainsKey(measurements[index].UnitType))
										{
											unitType = GetDefaultImperialUnitsMap()[measurements[index].UnitType];
										}
										break;
									case UnitsSystem.Metric:
										if (GetDefaultMetricUnitsMap().ContainsKey(measurements[index].UnitType))
										{
											unitType = GetDefaultMetricUnitsMap()[measurements[index].UnitType];
										}
										break;
								}

								values = resultsStorage.Get<IList<double>>(resultsArray, unitType);
							}
						}

						// Only three-component vectors are summed; other lengths add nothing, but
						// the load case still counts as processed.
						if (null != values && 3 == values.Count)
						{
							fx += loadCaseFactor.Value * values[0];
							fy += loadCaseFactor.Value * values[1];
							fz += loadCaseFactor.Value * values[2];
						}
					}

					// add result to the storage
					if (anyLoadCaseProccessed)
					{
						results.Add(new NodeResult(elementId, loadCaseOrCombinationId, fx, fy, fz, nodeResultType));
					}
				}
			}

			return results;
		}

		#region Utilities for analytical model result params conversion
		/// <summary>
		/// Checks if given measure name corresponds to one of convertable measurements within three: xx,yy,xy
		/// </summary>
		/// <param name="measurementName">
		/// Full name of the measurement being checked
		/// </param>
		/// <param name="nameXX">
		/// Corresponding for XX result name
		/// </param>
		/// <param name="nameYY">
		/// Corresponding for YY result name
		/// </param>
		/// <param name="nameXY">
		/// Corresponding for XY result name
		/// </param>
		/// <returns>
		/// True if given result is a corresponding part of three, otherwise false
		/// </returns>
		private static bool IsConvertableMeasurement3(string measurementName, out string nameXX, out string nameYY, out string nameXY)
		{
			// Each row of threes holds one group of related names; the first row holding the name
			// wins.
			for (int i = 0; i < threes.GetLength(0); i++)
			{
				if (measurementName == threes[i, 0] || measurementName == threes[i, 1] ||
					measurementName == threes[i, 2])
				{
					nameXX = threes[i, 0];
					nameYY = threes[i, 1];
					nameXY = threes[i, 2];
					return true;
				}
			}
			// Empty names are returned when no group matches, and the method returns false.
			nameXX = "";
			nameYY = "";
			nameXY = "";
			return false;
		}

		/// <summary>
		///  Checks if given measure name corresponds to one of convertable measurements within four: xx,yy,xy,param
		/// </summary>
		/// <param name="measurementName">
		/// Full name of the measurement being checked
		/// </param>
		/// <param name="nameX1">
		/// Corresponding for XX result name
		/// </param>
		/// <param name="nameY1">
		/// Corresponding for YY result name
		/// </param>
		/// <param name="nameX2">
		/// Corresponding for XY result name
		/// </param>
		/// <param name="nameY2">
		/// Corresponding for Param result name
		/// </param>
		/// <returns>
		/// True if given result is a corresponding part of four, otherwise false
		/// </returns>
		private static bool IsConvertableMeasurement4(string measurementName, out string nameX1, out string nameY1, out string nameX2, out string nameY2)
		{
			// Each row of fours holds one group of four related names; the first matching row
			// wins.
			for (int i = 0; i < fours.GetLength(0); i++)
			{
				if (measurementName == fours[i, 0] ||
					measurementName == fours[i, 1] ||
					measurementName == fours[i, 2] ||
					measurementName == fours[i, 3])
				{
					nameX1 = fours[i, 0];
					nameY1 = fours[i, 1];
					nameX2 = fours[i, 2];
					nameY2 = fours[i, 3];
					return true;
				}
			}
			nameX1 = "";
			nameY1 = "";
			nameX2 = "";
			nameY2 = "";
			return false;
		}

		/// <summary>
		/// Gets measurement indices of results that was not provided, but available through parameters conversion.
		/// </summary>
		/// <param name="resultsIndexes"></param>
		/// <returns></returns>
		private List<int> GetAuxResultsIndexes(ICollection<int> resultsIndexes)
		{
			List<int> auxResultsIndexes = new List<int>();
			foreach (int index in resultsIndexes)
			{
				// Only surface measurements can be derived from others, so other result types add
				// nothing.
				if (this.measurements[index].ResultType == MeasurementResultType.Surface)
				{
					if (IsConvertableMeasurement4(this.measurements[index].Name, out string name1, out string name2, out string name3, out string name4))
					{
						int indexX1 = this.FindMeasurementIndex(name1, MeasurementResultType.Surface);
						int indexX2 = this.FindMeasurementIndex(name2, MeasurementResultType.Surface);
						int indexY1 = this.FindMeasurementIndex(name3, MeasurementResultType.Surface);
						int indexY2 = this.FindMeasurementIndex(name4, MeasurementResultType.Surface);
						// Related indices already requested or already added are skipped, so each
						// index appears once in the list.
						if (!resultsIndexes.Contains(indexX1) && !auxResultsIndexes.Contains(indexX1)) auxResultsIndexes.Add(indexX1);
						if (!resultsIndexes.Contains(indexY1) && !auxResultsIndexes.Contains(indexY1)) auxResultsIndexes.Add(indexY1);
						if (!resultsIndexes.Contains(indexX2) && !auxResultsIndexes.Contains(indexX2)) auxResultsIndexes.Add(indexX2);
						if (!resultsIndexes.Contains(indexY2) && !auxResultsIndexes.Contains(indexY2)) auxResultsIndexes.Add(indexY2);
					}

					// A name can belong to both a group of four and a group of three, so both are
					// checked.
					if (IsConvertableMeasurement3(this.measurements[index].Name, out string name5, out string name6, out string name7))
					{
						int indexXX = this.FindMeasurementIndex(name5, MeasurementResultType.Surface);
						int indexYY = this.FindMeasurementIndex(name6, MeasurementResultType.Surface);
						int indexXY = this.FindMeasurementIndex(name7, MeasurementResultType.Surface);
						if (!resultsIndexes.Contains(indexXX) && !auxResultsIndexes.Contains(indexXX)) auxResultsIndexes.Add(indexXX);
						if (!resultsIndexes.Contains(indexYY) && !auxResultsIndexes.Contains(indexYY)) auxResultsIndexes.Add(indexYY);
						if (!resultsIndexes.Contains(indexXY) && !auxResultsIndexes.Contains(indexXY)) auxResultsIndexes.Add(indexXY);
					}
				}
			}
			return auxResultsIndexes;
		}

		/// <summary>
		/// Fills loadCaseMap argument with load cases and then recursively it's combination to retrieve full list of available load cases.
		/// </summary>
		/// <param name="simpleLoadCases">List of load cases which is not a combination.</param>
		/// <param name="loadCasesOrCombinations"></param>
		/// <param name="mapNameToSimpleLoadCaseId"></param>
		/// <param name="allLoadCases"></param>
		/// <param name="mapNameToAllLoadCasesId">Loadcase map to fill</param>
		private void FillLoadCombinations(IList<ElementId> simpleLoadCases, ICollection<ElementId> loadCasesOrCombinations, ref Dictionary<string, ElementId> mapNameToSimpleLoadCaseId, out List<ElementId> allLoadCases, out Dictionary<string, ElementId> mapNameToAllLoadCasesId)
		{
			// Both outputs start as copies of the inputs, so the caller's list and map are not
			// changed.
			allLoadCases = new List<ElementId>(simpleLoadCases);
			mapNameToAllLoadCasesId = new Dictionary<string, ElementId>(mapNameToSimpleLoadCaseId);

			foreach (ElementId loadCaseOrCombinationId in loadCasesOrCombinations)
			{
				if (null != loadCaseOrCombinationId)
				{
					Autodesk.Revit.DB.Structure.LoadCombination combination = resultsAccess.doc.GetElement(loadCaseOrCombinationId) as Autodesk.Revit.DB.Structure.LoadCombination;
					if (null != combination)
					{
						if (combination.Type == Autodesk.Revit.DB.Structure.LoadCombinationType.Linear)
						{
							// deal with real load cases
							IList<Autodesk.Revit.DB.Structure.LoadComponent> loadCases = combination.GetComponents();
							int loadCasesCount = loadCases.Count;
							for (int loadCaseIndex = 0; loadCaseIndex < loadCasesCount; ++loadCaseIndex)
							{
								// current
								string loadCaseName = combination.Document.
									GetElement(loadCases[loadCaseIndex].LoadCaseOrCombinationId).Name;
								// Names already known as simple load cases are not added again;
								// new ones are added to allLoadCases each time they occur, while
								// the name map keeps only the first id.
								if (!mapNameToSimpleLoadCaseId.ContainsKey(loadCaseName))
								{
									Autodesk.Revit.DB.Structure.LoadCase loadCase = FindLoadCaseByName(loadCaseName);
									if (null != loadCase)
									{
										allLoadCases.Add(loadCase.Id);
										if (!mapNameToAllLoadCasesId.ContainsKey(loadCase.Name))
										{
											mapNameToAllLoadCasesId.Add(loadCase.Name, loadCase.Id);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
