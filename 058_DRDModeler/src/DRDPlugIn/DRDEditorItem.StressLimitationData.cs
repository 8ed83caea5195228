/*
 * Builds the stress-limitation result for a point (x, y) in the 2D drawing, either as one tooltip
 * value or as a chart of values over load increments. The SLS result for the normal combination is
 * switched to the model type recorded in the stress check results. It is then queried for the
 * concrete element or the reinforcement element under the point, depending on the active item
 * table. Raw results are fetched once per result type, turned into check values and paired with
 * each increment's sub-case and coefficient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using AnalysisModel;
using CI.Common;
using CI.Common.DRDesign;
using CI.Common.DRDesign.Scripting;
using CI.Common.Managers;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Presentation2D;
using GALVENO.Presenter;
using CI.ServiceTypes;
using DRDModeler.Data;
using SyneLin.DRDesign;
using SyneLin.DRDesignBuilder;
using SyneLin.DRDesignBuilder.Draw;
using SyneLin.DRDesignBuilder.Result.Geometry;
using SyneLin.DRDesignBuilder.Result.Graph;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.DRPlugIn;
using SyneLin.DRDesignPresenter.Graph;
using PrideZa.Translation;

namespace DRDModeler.DRDPlugIn;

public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
{
	/// <summary>
	/// Returns null whenever nothing matches: an item table other than concrete or reinforcement,
	/// no element at the point, no check, or no results. Callers get a tooltip when tooltip is true
	/// and a chart otherwise.
	/// </summary>
	private ResultBaseData GetResultDataStresLimitation(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup drawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
	{
		// Both branches below read this SLS result, so it is fetched before the item table type is
		// tested.
		DRDResultSLS slsResult = GetDRDResultForDrawing(model2D, setupData, CombinationType.Normal) as DRDResultSLS;
		if (setupData.ActualItemTableType == CheckSetupData.ItemTableType.Concrete)
		{
			IValueConverter converter = null;
			string valueName = "";
			// The first stress entry that has concrete data provides the model type of its extreme
			// value. Activating that model makes the drawn results come from the same model the
			// check reported.
			StressCheckResData stressCheckResData = checkResultsData?.Stress.Values.FirstOrDefault((StressCheckResData it) => it.Concrete != null);
			string modelTypeName = ((stressCheckResData != null && stressCheckResData.Concrete != null && stressCheckResData.Concrete.Extreme != null) ? stressCheckResData.Concrete.Extreme.ModelType : null);
			if (!string.IsNullOrEmpty(modelTypeName))
			{
				slsResult.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelTypeName));
			}
			// Charts pass -1 instead of a specific increment, and the chart path below then loops
			// over every increment index it gets back. Tooltips resolve the increment currently
			// selected in the setup.
			int increment = ((!tooltip) ? (-1) : CheckDispatcher.GetActualIncrementIndexSLS(slsResult, setupData.ActualIncrementIndex, GetSLSModelType(setupData.SelectedTable, setupData.SLSModelType)));
			if (slsResult.ResultMap.GetConcreteElement(x, y) is IResultElement2DReader concreteElement)
			{
				// Values are read only at the element node nearest to the pointed position.
				var idNode = slsResult.ResultMap.GetNearestNode(concreteElement, x, y);
				CheckValue2D checkValue2D = GetCheckValue2D(CheckSLSType.CheckStress, CheckMaterialType.Concrete, slsResult.CalcCase.PredefinedCheckCombination);
				// Each reader maps a value name to a result type and a column.
				IDictionary<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, int>> valueReaders = checkValue2D.GetValueReaders();
				List<Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> readerGroups = new List<Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
				// Grouping by result type means each type is fetched only once. For example,
				// readers a → (T, 3) and b → (T, 5) become the single group (T, [(a, 3), (b, 5)]).
				// Readers with no entry are skipped.
				foreach (IGrouping<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, KeyValuePair<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, int>>> grouping in from it in valueReaders
					where it.Value != null
					group it by it.Value.Item1)
				{
					List<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, int>> reader in grouping)
					{
						readerColumns.Add(Tuple.Create(reader.Key, reader.Value.Item2));
					}
					readerGroups.Add(Tuple.Create(grouping.Key, (IList<Tuple<string, int>>)readerColumns));
				}
				Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, List<ResultElement2D>> resultsByType = new Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, List<ResultElement2D>>();
				foreach (Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, IList<Tuple<string, int>>> readerGroup in readerGroups)
				{
					// A null result for a type is ignored. A type that appears again appends to
					// the list already stored for it.
					IEnumerable<ResultElement2D> result2D = slsResult.GetResult2D(readerGroup.Item1, concreteElement.ID, increment);
					if (result2D != null)
					{
						if (!resultsByType.TryGetValue(readerGroup.Item1, out var results))
						{
							results = new List<ResultElement2D>();
							resultsByType.Add(readerGroup.Item1, results);
						}
						results.AddRange(result2D);
					}
				}
				// Pivots the results into increment index → (result type → node result at the
				// nearest node), so that one check value can be computed per increment from all of
				// its result types.
				Dictionary<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>> nodeResultsByIncrement = new Dictionary<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>>();
				foreach (SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType resultType in resultsByType.Keys)
				{
					for (int i = 0; i < resultsByType[resultType].Count; i++)
					{
						if (resultsByType[resultType][i].ResultNodes.FirstOrDefault((ResultElement2DNode it) => it.ID == idNode) is ResultElement2DNode resultNode)
						{
							if (!nodeResultsByIncrement.TryGetValue(resultsByType[resultType][i].Index, out var nodeResults))
							{
								nodeResults = new Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>();
								nodeResultsByIncrement.Add(resultsByType[resultType][i].Index, nodeResults);
							}
							nodeResults.Add(resultType, resultNode);
						}
					}
				}
				// If the nearest node appears in no result, this branch falls through to the final
				// null.
				if (nodeResultsByIncrement.Count > 0)
				{
					// Maps the FEM element back to its structural element, then finds the member
					// part whose element is the first FEM element of that mapping. Both First
					// calls throw if no match exists.
					KeyValuePair<int, IList<IFemElement2D>> elementMapping = slsResult.AnalysisModel.MapStructuralElem2D.First((KeyValuePair<int, IList<IFemElement2D>> it1) => it1.Value.Any((IFemElement2D it2) => it2.ID == concreteElement.ID));
					MemberPart2D member = model2D.Member.Parts.OfType<MemberPart2D>().First((MemberPart2D it) => it.GetElement() == elementMapping.Value[0]);
					// Picks the display converter and label. Any other result type leaves the
					// converter null and the label empty.
					switch (drawingSetup.StressLimitationResultType)
					{
					case StressLimitationResultType.CheckValue:
						converter = new CheckValueConverter();
						valueName = "σ2 / σlim";
						break;
					case StressLimitationResultType.Sigma:
						converter = new StressConverter();
						valueName = "σ2";
						break;
					}
					if (tooltip)
					{
						// A tooltip uses only the first entry of the increment dictionary.
						KeyValuePair<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>> firstIncrement = nodeResultsByIncrement.First();
						double nodeValue = checkValue2D.GetValue(firstIncrement.Value, member, model2D, slsResult.CalcCase);
						// For Sigma, the shown value is the check value's "sigma2" entry rather
						// than the GetValue result. If that entry is missing, the value falls back
						// to 0.
						if (drawingSetup.StressLimitationResultType == StressLimitationResultType.Sigma && !checkValue2D.Values.TryGetValue("sigma2", out nodeValue))
						{
							nodeValue = 0.0;
						}
						// The sub-case and coefficient are taken from the increment index of the
						// first result of the first result type.
						ResultTooltipData resultTooltipData = new ResultTooltipData
						{
							X = x,
							Z = y,
							Converter = converter,
							ValueName = valueName,
							Value = new ChartDataValue
							{
								SubCaseType = slsResult.IncrementCoefficients.ElementAt(resultsByType.First().Value[0].Index).SubCase,
								Coefficient = slsResult.IncrementCoefficients.ElementAt(resultsByType.First().Value[0].Index).Coefficient,
								Value = nodeValue
							}
						};
						return resultTooltipData;
					}
					ResultChartData resultChartData = new ResultChartData
					{
						X = x,
						Z = y,
						Converter = converter,
						ValueName = valueName,
						Values = new List<ChartDataValue>()
					};
					// Sorting by increment index keeps the chart points in increment order. Each
					// index is also the position looked up in IncrementCoefficients through
					// ElementAt.
					foreach (KeyValuePair<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>> incrementResults in nodeResultsByIncrement.OrderBy((KeyValuePair<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>> it) => it.Key))
					{
						double nodeValue = checkValue2D.GetValue(incrementResults.Value, member, model2D, slsResult.CalcCase);
						IncrementCoefficient incrementCoefficient = slsResult.IncrementCoefficients.ElementAt(incrementResults.Key);
						ChartDataValue chartValue = new ChartDataValue
						{
							SubCaseType = incrementCoefficient.SubCase,
							Coefficient = incrementCoefficient.Coefficient,
							Value = nodeValue
						};
						resultChartData.Values.Add(chartValue);
					}
					return resultChartData;
				}
			}
		}
		else if (setupData.ActualItemTableType == CheckSetupData.ItemTableType.Reinforcement)
		{
			// Mirrors the concrete branch, but uses the reinforcement part of the stress results
			// and 1D elements.
			StressCheckResData stressCheckResData = checkResultsData?.Stress.Values.FirstOrDefault((StressCheckResData it) => it.Reinforcement != null);
			string modelTypeName = ((stressCheckResData != null && stressCheckResData.Reinforcement != null && stressCheckResData.Reinforcement.Extreme != null) ? stressCheckResData.Reinforcement.Extreme.ModelType : null);
			if (!string.IsNullOrEmpty(modelTypeName))
			{
				slsResult.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelTypeName));
			}
			int increment = ((!tooltip) ? (-1) : CheckDispatcher.GetActualIncrementIndexSLS(slsResult, setupData.ActualIncrementIndex, GetSLSModelType(setupData.SelectedTable, setupData.SLSModelType)));
			if (slsResult.ResultMap.GetReinforcementElement(x, y) is IResultElement1DReader element)
			{
				// Reads the reinforcement stress check at position 0. If there is no such check,
				// the method ends with null.
				OneCheck slsResultCheck = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Reinforcement, 0);
				if (slsResultCheck != null)
				{
					string unit = string.Empty;
					// The 1D check value is built from the check's name and from the setup
					// coefficient stored under the check's reference.
					CheckValue1D checkValue1D = new StressLimitationCheckValue1D(slsResultCheck.CheckName, SetupCoefficient.GetValue(DRDesignSetup, slsResultCheck.CheckReference));
					IDictionary<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, int>> valueReaders = checkValue1D.GetValueReaders();
					List<Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> readerGroups = new List<Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
					// Groups the readers by result type, as in the concrete branch, but here
					// entries are not filtered for null.
					foreach (IGrouping<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, KeyValuePair<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, int>>> grouping in from it in valueReaders
						group it by it.Value.Item1)
					{
						IList<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
						foreach (KeyValuePair<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, int>> reader in grouping)
						{
							readerColumns.Add(Tuple.Create(reader.Key, reader.Value.Item2));
						}
						readerGroups.Add(Tuple.Create(grouping.Key, readerColumns));
					}
					// Follows the FEM element to its structural mapping, then uses the label id of
					// the first mapped element to find the reinforcement bar. Each First throws
					// when nothing matches.
					KeyValuePair<int, IList<IFemElement1D>> elementMapping = slsResult.AnalysisModel.MapStructuralElem1D.First((KeyValuePair<int, IList<IFemElement1D>> it1) => it1.Value.Any((IFemElement1D it2) => it2.ID == element.ID));
					int id = elementMapping.Value[0].Label.Id;
					IReinforcement2D bar = model2D.Member.AllReinforcements.First((IReinforcement2D it) => it.ID == id);
					Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, List<Tuple<IBaseBar2D, ResultElement1D>>> resultsByType = new Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, List<Tuple<IBaseBar2D, ResultElement1D>>>();
					// Set only when at least one result is a ResultElement1D. Other
					// ResultElement1DBase kinds are dropped by OfType.
					bool hasResults = false;
					foreach (Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, IList<Tuple<string, int>>> readerGroup in readerGroups)
					{
						IEnumerable<ResultElement1DBase> result1D = slsResult.GetResult1D(readerGroup.Item1, element.ID, increment);
						if (result1D != null)
						{
							if (!resultsByType.TryGetValue(readerGroup.Item1, out var results))
							{
								results = new List<Tuple<IBaseBar2D, ResultElement1D>>();
								resultsByType.Add(readerGroup.Item1, results);
							}
							// Every result is paired with the same bar, because the shared call
							// below takes bar/result pairs.
							foreach (ResultElement1D resultElement in result1D.OfType<ResultElement1D>())
							{
								hasResults = true;
								results.Add(Tuple.Create((IBaseBar2D)bar, resultElement));
							}
						}
					}
					if (hasResults)
					{
						string valueName = null;
						IValueConverter converter = null;
						// valueName is passed to TheValuesInElement and is set only for Sigma.
						// unit is the label that is actually shown.
						switch (drawingSetup.StressLimitationResultType)
						{
						case StressLimitationResultType.CheckValue:
							converter = new CheckValueConverter();
							unit = "σs / σlim";
							break;
						case StressLimitationResultType.Sigma:
							valueName = "sigmas";
							converter = new StressConverter();
							unit = "σs";
							break;
						}
						// Computes the displayed values per bar result. Both the tooltip and the
						// chart below read them from the result's first position, at index 0.
						IEnumerable<Tuple<IBaseBar2D, ResultElement1D>> barResults = CheckValue1DTools.TheValuesInElement(resultsByType, checkValue1D, valueName, slsResult, slsResult.CalcCase);
						if (tooltip)
						{
							// A tooltip takes only the first computed bar result. Its increment
							// coefficient is found through that result's Index.
							double value = barResults.First().Item2.ResultPosition[0].GetValue(0);
							ResultTooltipData resultTooltipData = new ResultTooltipData
							{
								X = x,
								Z = y,
								Converter = converter,
								ValueName = unit
							};
							IncrementCoefficient incrementCoefficient = slsResult.IncrementCoefficients.ElementAt(barResults.First().Item2.Index);
							resultTooltipData.Value = new ChartDataValue
							{
								SubCaseType = incrementCoefficient.SubCase,
								Coefficient = incrementCoefficient.Coefficient,
								Value = value
							};
							return resultTooltipData;
						}
						ResultChartData resultChartData = new ResultChartData
						{
							X = x,
							Z = y,
							Converter = converter,
							ValueName = unit,
							Values = new List<ChartDataValue>()
						};
						// Ordered by increment index, as in the concrete chart, so the points
						// follow the increment sequence.
						foreach (Tuple<IBaseBar2D, ResultElement1D> barResult in barResults.OrderBy((Tuple<IBaseBar2D, ResultElement1D> it) => it.Item2.Index))
						{
							double value = barResult.Item2.ResultPosition[0].GetValue(0);
							IncrementCoefficient incrementCoefficient = slsResult.IncrementCoefficients.ElementAt(barResult.Item2.Index);
							ChartDataValue chartValue = new ChartDataValue
							{
								SubCaseType = incrementCoefficient.SubCase,
								Coefficient = incrementCoefficient.Coefficient,
								Value = value
							};
							resultChartData.Values.Add(chartValue);
						}
						return resultChartData;
					}
				}
			}
		}
		// Reached when no branch returned a tooltip or a chart.
		return null;
	}
}
