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
	private ResultBaseData GetResultDataStresLimitation(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
	{
		DRDResultSLS dRDResultSLS = GetDRDResultForDrawing(model2D, setupData, CombinationType.Normal) as DRDResultSLS;
		if (setupData.ActualItemTableType == CheckSetupData.ItemTableType.Concrete)
		{
			IValueConverter converter = null;
			string valueName = "";
			StressCheckResData stressCheckResData = checkResultsData?.Stress.Values.FirstOrDefault((StressCheckResData it) => it.Concrete != null);
			string modelTypeName = ((stressCheckResData != null && stressCheckResData.Concrete != null && stressCheckResData.Concrete.Extreme != null) ? stressCheckResData.Concrete.Extreme.ModelType : null);
			if (!string.IsNullOrEmpty(modelTypeName))
			{
				dRDResultSLS.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelTypeName));
			}
			int increment = ((!tooltip) ? (-1) : CheckDispatcher.GetActualIncrementIndexSLS(dRDResultSLS, setupData.ActualIncrementIndex, GetSLSModelType(setupData.SelectedTable, setupData.SLSModelType)));
			if (dRDResultSLS.ResultMap.GetConcreteElement(x, y) is IResultElement2DReader iResultElement2DReader)
			{
				var idNode = dRDResultSLS.ResultMap.GetNearestNode(iResultElement2DReader, x, y);
				CheckValue2D checkValue2D = GetCheckValue2D(CheckSLSType.CheckStress, CheckMaterialType.Concrete, dRDResultSLS.CalcCase.PredefinedCheckCombination);
				IDictionary<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, int>> valueReaders = checkValue2D.GetValueReaders();
				List<Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> readerGroups = new List<Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
				foreach (IGrouping<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, KeyValuePair<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, int>>> item2 in from it in valueReaders
					where it.Value != null
					group it by it.Value.Item1)
				{
					List<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
					foreach (KeyValuePair<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, int>> item3 in item2)
					{
						readerColumns.Add(Tuple.Create(item3.Key, item3.Value.Item2));
					}
					Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, IList<Tuple<string, int>>> item = Tuple.Create(item2.Key, (IList<Tuple<string, int>>)readerColumns);
					readerGroups.Add(item);
				}
				Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, List<ResultElement2D>> dictionary = new Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, List<ResultElement2D>>();
				foreach (Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, IList<Tuple<string, int>>> item4 in readerGroups)
				{
					IEnumerable<ResultElement2D> result2D = dRDResultSLS.GetResult2D(item4.Item1, iResultElement2DReader.ID, increment);
					if (result2D != null)
					{
						if (!dictionary.TryGetValue(item4.Item1, out var value))
						{
							value = new List<ResultElement2D>();
							dictionary.Add(item4.Item1, value);
						}
						value.AddRange(result2D);
					}
				}
				Dictionary<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>> dictionary2 = new Dictionary<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>>();
				foreach (SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType key in dictionary.Keys)
				{
					for (int i = 0; i < dictionary[key].Count; i++)
					{
						if (dictionary[key][i].ResultNodes.FirstOrDefault((ResultElement2DNode it) => it.ID == idNode) is ResultElement2DNode value2)
						{
							if (!dictionary2.TryGetValue(dictionary[key][i].Index, out var value3))
							{
								value3 = new Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>();
								dictionary2.Add(dictionary[key][i].Index, value3);
							}
							value3.Add(key, value2);
						}
					}
				}
				if (dictionary2.Count > 0)
				{
					KeyValuePair<int, IList<IFemElement2D>> keyValuePair = dRDResultSLS.AnalysisModel.MapStructuralElem2D.First((KeyValuePair<int, IList<IFemElement2D>> it1) => it1.Value.Any((IFemElement2D it2) => it2.ID == iResultElement2DReader.ID));
					MemberPart2D member = model2D.Member.Parts.OfType<MemberPart2D>().First((MemberPart2D it) => it.GetElement() == keyValuePair.Value[0]);
					switch (dRDDrawingSetup.StressLimitationResultType)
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
						KeyValuePair<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>> keyValuePair2 = dictionary2.First();
						double value4 = checkValue2D.GetValue(keyValuePair2.Value, member, model2D, dRDResultSLS.CalcCase);
						if (dRDDrawingSetup.StressLimitationResultType == StressLimitationResultType.Sigma && !checkValue2D.Values.TryGetValue("sigma2", out value4))
						{
							value4 = 0.0;
						}
						ResultTooltipData resultTooltipData = new ResultTooltipData
						{
							X = x,
							Z = y,
							Converter = converter,
							ValueName = valueName,
							Value = new ChartDataValue
							{
								SubCaseType = dRDResultSLS.IncrementCoefficients.ElementAt(dictionary.First().Value[0].Index).SubCase,
								Coefficient = dRDResultSLS.IncrementCoefficients.ElementAt(dictionary.First().Value[0].Index).Coefficient,
								Value = value4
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
					foreach (KeyValuePair<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>> item5 in dictionary2.OrderBy((KeyValuePair<int, IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode>> it) => it.Key))
					{
						double value5 = checkValue2D.GetValue(item5.Value, member, model2D, dRDResultSLS.CalcCase);
						IncrementCoefficient incrementCoefficient = dRDResultSLS.IncrementCoefficients.ElementAt(item5.Key);
						ChartDataValue item = new ChartDataValue
						{
							SubCaseType = incrementCoefficient.SubCase,
							Coefficient = incrementCoefficient.Coefficient,
							Value = value5
						};
						resultChartData.Values.Add(item);
					}
					return resultChartData;
				}
			}
		}
		else if (setupData.ActualItemTableType == CheckSetupData.ItemTableType.Reinforcement)
		{
			StressCheckResData stressCheckResData2 = checkResultsData?.Stress.Values.FirstOrDefault((StressCheckResData it) => it.Reinforcement != null);
			string modelTypeName = ((stressCheckResData2 != null && stressCheckResData2.Reinforcement != null && stressCheckResData2.Reinforcement.Extreme != null) ? stressCheckResData2.Reinforcement.Extreme.ModelType : null);
			if (!string.IsNullOrEmpty(modelTypeName))
			{
				dRDResultSLS.SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelTypeName));
			}
			int increment = ((!tooltip) ? (-1) : CheckDispatcher.GetActualIncrementIndexSLS(dRDResultSLS, setupData.ActualIncrementIndex, GetSLSModelType(setupData.SelectedTable, setupData.SLSModelType)));
			if (dRDResultSLS.ResultMap.GetReinforcementElement(x, y) is IResultElement1DReader element)
			{
				OneCheck sLSResultCheck = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Reinforcement, 0);
				if (sLSResultCheck != null)
				{
					string unit2 = string.Empty;
					CheckValue1D checkValue1D = new StressLimitationCheckValue1D(sLSResultCheck.CheckName, SetupCoefficient.GetValue(DRDesignSetup, sLSResultCheck.CheckReference));
					IDictionary<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, int>> valueReaders2 = checkValue1D.GetValueReaders();
					List<Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, IList<Tuple<string, int>>>> readerGroups = new List<Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, IList<Tuple<string, int>>>>();
					foreach (IGrouping<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, KeyValuePair<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, int>>> item6 in from it in valueReaders2
						group it by it.Value.Item1)
					{
						IList<Tuple<string, int>> readerColumns = new List<Tuple<string, int>>();
						foreach (KeyValuePair<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, int>> item7 in item6)
						{
							readerColumns.Add(Tuple.Create(item7.Key, item7.Value.Item2));
						}
						Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, IList<Tuple<string, int>>> item8 = Tuple.Create(item6.Key, readerColumns);
						readerGroups.Add(item8);
					}
					KeyValuePair<int, IList<IFemElement1D>> keyValuePair4 = dRDResultSLS.AnalysisModel.MapStructuralElem1D.First((KeyValuePair<int, IList<IFemElement1D>> it1) => it1.Value.Any((IFemElement1D it2) => it2.ID == element.ID));
					int id = keyValuePair4.Value[0].Label.Id;
					IReinforcement2D bar = model2D.Member.AllReinforcements.First((IReinforcement2D it) => it.ID == id);
					Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, List<Tuple<IBaseBar2D, ResultElement1D>>> dictionary3 = new Dictionary<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, List<Tuple<IBaseBar2D, ResultElement1D>>>();
					bool flag = false;
					foreach (Tuple<SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType, IList<Tuple<string, int>>> item9 in readerGroups)
					{
						IEnumerable<ResultElement1DBase> result1D = dRDResultSLS.GetResult1D(item9.Item1, element.ID, increment);
						if (result1D != null)
						{
							if (!dictionary3.TryGetValue(item9.Item1, out var value6))
							{
								value6 = new List<Tuple<IBaseBar2D, ResultElement1D>>();
								dictionary3.Add(item9.Item1, value6);
							}
							foreach (ResultElement1D item10 in result1D.OfType<ResultElement1D>())
							{
								flag = true;
								value6.Add(Tuple.Create((IBaseBar2D)bar, item10));
							}
						}
					}
					if (flag)
					{
						string valueName2 = null;
						IValueConverter converter2 = null;
						switch (dRDDrawingSetup.StressLimitationResultType)
						{
						case StressLimitationResultType.CheckValue:
							converter2 = new CheckValueConverter();
							unit2 = "σs / σlim";
							break;
						case StressLimitationResultType.Sigma:
							valueName2 = "sigmas";
							converter2 = new StressConverter();
							unit2 = "σs";
							break;
						}
						IEnumerable<Tuple<IBaseBar2D, ResultElement1D>> source = CheckValue1DTools.TheValuesInElement(dictionary3, checkValue1D, valueName2, dRDResultSLS, dRDResultSLS.CalcCase);
						if (tooltip)
						{
							double y2 = source.First().Item2.ResultPosition[0].GetValue(0);
							ResultTooltipData resultTooltipData2 = new ResultTooltipData
							{
								X = x,
								Z = y,
								Converter = converter2,
								ValueName = unit2
							};
							IncrementCoefficient incrementCoefficient2 = dRDResultSLS.IncrementCoefficients.ElementAt(source.First().Item2.Index);
							resultTooltipData2.Value = new ChartDataValue
							{
								SubCaseType = incrementCoefficient2.SubCase,
								Coefficient = incrementCoefficient2.Coefficient,
								Value = y2
							};
							return resultTooltipData2;
						}
						ResultChartData resultChartData2 = new ResultChartData
						{
							X = x,
							Z = y,
							Converter = converter2,
							ValueName = unit2,
							Values = new List<ChartDataValue>()
						};
						foreach (Tuple<IBaseBar2D, ResultElement1D> item11 in source.OrderBy((Tuple<IBaseBar2D, ResultElement1D> it) => it.Item2.Index))
						{
							double value7 = item11.Item2.ResultPosition[0].GetValue(0);
							IncrementCoefficient incrementCoefficient3 = dRDResultSLS.IncrementCoefficients.ElementAt(item11.Item2.Index);
							ChartDataValue item = new ChartDataValue
							{
								SubCaseType = incrementCoefficient3.SubCase,
								Coefficient = incrementCoefficient3.Coefficient,
								Value = value7
							};
							resultChartData2.Values.Add(item);
						}
						return resultChartData2;
					}
				}
			}
		}
		return null;
	}
}
