/*
 * Builds the deflection result for one point of a 2D concrete model in the DRD editor, either as a
 * tooltip value for the active load increment or as a chart value for each increment read. The
 * method takes the SLS characteristic result and the SLS deflection check, and uses the drawing
 * setup to pick a converter, a value key and a display name. It then reads node results at the
 * nearest mesh node, with long-term results added when the value node asks for them, and passes
 * them through the deflection value node. Each value is paired with its increment's subcase and
 * coefficient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows;
using SyneLin.DRDesign;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Section;
using SyneLin.DRDesignCalculator.Setting;
using SyneLin.DRDesignCalculator.Wrapper;

using SyneLin.DRDesign.Functions;
using CancellationTokenSource = System.Threading.CancellationTokenSource;
using SyneLin.Controls.Settings;
using DRDModeler.Data;
using SyneLin.DRDesignPresenter.Graph;
using SyneLin.DRDesignPresenter;
using System.Windows.Data;
using System.Windows.Controls;
using AnalysisModel;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.SceneDrw2D;
using CI.Geometry3D;
using SyneLin.DRDesignPresenter.Text;
using AnalysisModel.Hatch.Settings;
using CI.DataModel;
using SyneLin.DRDesign.DataModel.RCCrssSect;
using drdModeler.DataProviderService;
using static SyneLin.DRDesignCalculator.Result.ResultNodeReader;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem
    {
        /// <summary>
        /// Returns a ResultTooltipData when tooltip is true and a ResultChartData otherwise. It
        /// returns null when the check, the model element, the readers or the results are missing.
        /// x and y are model coordinates, and y is reported as Z.
        /// </summary>
        private ResultBaseData GetResultDataCheckDeflection(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            // The SLS characteristic result is cast with as, so any other result type gives null
            // here.
            DRDResultSLS drdResult = GetDRDResultForDrawing(model2D, setupData, CombinationType.SLSCharacteristic) as DRDResultSLS;
            IValueConverter conv = null;
            DeflectionCheckResultType dfRType = dRDDrawingSetup.DeflectionCheckResultType;
            // The displacement component is fixed to Deformed, so each inner switch below falls to
            // its default key ("utot", "ult" or "deltau").
            DeflectionResultType dfResult = DeflectionResultType.Deformed;
            SLSDeflectionType dfType = dRDDrawingSetup.SLSDeflectionType;
            CheckMaterialType checkMatType = CheckMaterialType.NotDefined;
            // The check is looked up without a material type. If no deflection check exists,
            // nothing can be drawn.
            OneCheck rCheck = GetSLSResultCheck(CheckSLSType.Deflection, checkMatType);
            if (rCheck == null)
            {
                return null;
            }
            string valueKey = string.Empty;
            string valueName = null;
            ConcreteElement element;
            SyneLin.DRDesign.DRDeflectionLimitData dRDeflectionLimitData = null;
            // Limit data is built only when deflection settings exist; otherwise the value node
            // gets null limits.
            CheckDeflectionSetting deflectionSetings = CheckDispatcher.GetDeflectionSettings(myWsData);
            if (deflectionSetings != null)
            {
                dRDeflectionLimitData = new DRDeflectionLimitData(deflectionSetings.TotalDeflectionCheck, deflectionSetings.TotalDeflectionLimit, deflectionSetings.IncrementDeflectionCheck, deflectionSetings.IncrementDeflectionLimit);
            }

            // The value node uses the check name, the (0, 1) direction and the limits, and decides
            // which node and point readers are needed.
            DeflectionCheckValueNode valueNode = new DeflectionCheckValueNode(rCheck.CheckName, new Vector(0, 1), dRDeflectionLimitData);

            // The Normal model is the default; only the Immediate case below switches to the Long
            // model.
            drdResult.SetActiveModel(DRDResultModelSLS.ModelType.Normal);
            // Infl shows the check ratio rather than a displacement, so it uses
            // CheckValueConverter.
            if (dfRType == DeflectionCheckResultType.Infl)
            {
                conv = new CheckValueConverter();
                valueName = "uz / uz,lim";
                // The ratio view is abandoned when the check is unavailable or neither the total
                // nor the increment check is switched on.
                if (!IsDeflectionCheckAvailable() || (!deflectionSetings.TotalDeflectionCheck && !deflectionSetings.IncrementDeflectionCheck))
                {
                    return null;
                }

                // valueKey stays empty for the total ratio, so the value returned by GetValue is
                // shown. It becomes "deltaucheck" only when the extreme check is the increment
                // one, and that key is then looked up in the node's Values.
                if (GetExtremeCheckDeflectionName(checkResultsData).Equals("deltaucheck"))
                {
                    valueKey = "deltaucheck";
                    valueName = "Δuz / Δuz,lim";
                }
            }
            else
            {
                conv = new DeflectConverter();
                switch (dfType)
                {
                    case SLSDeflectionType.Total:
                        switch (dfResult)
                        {
                            case DeflectionResultType.Ux:
                                valueKey = "uxtot";
                                valueName = "ux";
                                break;
                            case DeflectionResultType.Uy:
                                valueKey = "uztot";
                                valueName = "uz";
                                break;
                            default:
                                valueKey = "utot";
                                valueName = "uz";
                                break;
                        }
                        break;
                    case SLSDeflectionType.LongTerm:
                        {
                            switch (dfResult)
                            {
                                case DeflectionResultType.Ux:
                                    valueKey = "uxlt";
                                    valueName = "ux,lt";
                                    break;
                                case DeflectionResultType.Uy:
                                    valueKey = "uzlt";
                                    valueName = "uz,lt";
                                    break;
                                default:
                                    valueKey = "ult";
                                    valueName = "uz,lt";
                                    break;
                            }
                        }
                        break;
                    case SLSDeflectionType.Increment:
                        {
                            switch (dfResult)
                            {
                                case DeflectionResultType.Ux:
                                    valueKey = "deltaux";
                                    valueName = "Δux";
                                    break;
                                case DeflectionResultType.Uy:
                                    valueKey = "deltauz";
                                    valueName = "Δuz";
                                    break;
                                default:
                                    valueKey = "deltau";
                                    valueName = "Δuz";
                                    break;
                            }
                        }
                        break;
                    // Immediate reuses the total keys, but it reads them from the Long model that
                    // is activated below.
                    case SLSDeflectionType.Immediate:
                        {
                            switch (dfResult)
                            {
                                case DeflectionResultType.Ux:
                                    valueKey = "uxtot";
                                    valueName = "ux,st";
                                    break;
                                case DeflectionResultType.Uy:
                                    valueKey = "uztot";
                                    valueName = "uz,st";
                                    break;
                                default:
                                    valueKey = "utot";
                                    valueName = "uz,st";
                                    break;
                            }
                            drdResult.SetActiveModel(DRDResultModelSLS.ModelType.Long);
                        }
                        break;
                }
            }
            // Only the tooltip resolves the actual increment index for the selected table and SLS
            // model type. The chart passes -1 to the readers.
            int normalIncrementIndex = tooltip ? CheckDispatcher.GetActualIncrementIndexSLS(drdResult, setupData.ActualIncrementIndex, GetSLSModelType(setupData.SelectedTable, setupData.SLSModelType)) : -1;

            // A point outside every concrete element leaves element null, and the method then
            // returns null at the end.
            element = drdResult.ResultMap.GetConcreteElement(x, y);
            if (element != null)
            {
                // Only this single nearest node is read. It becomes the one-item node number list
                // below.
                int node = drdResult.ResultMap.GetNearestNode(element, x, y);

                // Node readers map a value key to a result type and an integer. An empty map means
                // there is nothing to evaluate.
                var valueNodes = valueNode.GetValueNodeReaders();
                if (valueNodes == null || valueNodes.Count == 0) {  return null; }

                List<Tuple<SyneLin.DRDesignCalculator.Result.ResultNodeReader.ResultType, IList<Tuple<string, int>>>> tupleList = new List<Tuple<ResultNodeReader.ResultType, IList<Tuple<string, int>>>>();
                // Keys are grouped by result type, so each result type is read once with all its
                // keys. For example, two keys sharing one type give one tuple holding both (key,
                // integer) pairs. Entries with a null value are skipped.
                foreach (var grouping in valueNodes.Where(it => it.Value != null).GroupBy(it => it.Value.Item1))
                {
                    IList<Tuple<string, int>> tuples = new List<Tuple<string, int>>();

                    foreach (var item in grouping)
                    {
                        tuples.Add(Tuple.Create(item.Key, item.Value.Item2));
                    }

                    var resultTypeTuple = Tuple.Create(grouping.Key, tuples);
                    tupleList.Add(resultTypeTuple);
                }

                var valuePointReaders = valueNode.GetValuePointReaders();
                // Point readers are required as well; with none the method returns null even if
                // node readers exist.
                if (valuePointReaders == null || valuePointReaders.Count == 0) { return null; }

                var tupleList2 = new List<Tuple<ResultPointReader.ResultType, IList<Tuple<string, int>>>>();
                foreach (var grouping in valuePointReaders.Where(it => it.Value != null).GroupBy(it => it.Value.Item1))
                {
                    IList<Tuple<string, int>> tuples = new List<Tuple<string, int>>();

                    foreach (var item in grouping)
                    {
                        tuples.Add(Tuple.Create(item.Key, item.Value.Item2));
                    }

                    var resultTypeTuple = Tuple.Create(grouping.Key, tuples);
                    tupleList2.Add(resultTypeTuple);
                }



                IDictionary<ResultNodeReader.ResultType, List<SyneLin.DRDesignCalculator.Result.ResultNode>> shiftResults = new Dictionary<ResultNodeReader.ResultType, List<SyneLin.DRDesignCalculator.Result.ResultNode>>();
                IDictionary<ResultPointReader.ResultType, List<SyneLin.DRDesignCalculator.Result.ResultNode>> shiftPointResults = new Dictionary<ResultPointReader.ResultType, List<SyneLin.DRDesignCalculator.Result.ResultNode>>();
                IDictionary<ResultNodeReader.ResultType, List<SyneLin.DRDesignCalculator.Result.ResultNode>> lTshiftResults = null;
                IDictionary<ResultPointReader.ResultType, List<SyneLin.DRDesignCalculator.Result.ResultNode>> lTshiftPointResults = null;

                int lTnormalIncrementIndex = -1;

                // The long-term increment is the largest long-term subcase increment index, and it
                // is taken only when it does not exceed the current index. For example, with a
                // current index of 7, a maximum of 5 gives separate long-term reads at 5, a
                // maximum of 7 reuses the normal reads, and a maximum of 9 leaves long-term off.
                // With the chart's -1, a maximum of 0 or more is never taken.
                if (valueNode.PrepareLongTermResult())
                {
                    var subCaseIdx = drdResult.SubCaseIncrementInxs(SubCaseType.LongTerm);

                    if (subCaseIdx.Any())
                    {
                        var lTnormal = subCaseIdx.Max();

                        if (lTnormal <= normalIncrementIndex)
                        {
                            lTnormalIncrementIndex = lTnormal;
                        }

                        // Separate long-term dictionaries are created only for a strictly earlier
                        // increment. The equal case is handled by aliasing after the reads.
                        if (lTnormal < normalIncrementIndex)
                        {
                            lTshiftResults = new Dictionary<ResultNodeReader.ResultType, List<SyneLin.DRDesignCalculator.Result.ResultNode>>();
                            lTshiftPointResults = new Dictionary<ResultPointReader.ResultType, List<SyneLin.DRDesignCalculator.Result.ResultNode>>();
                        }
                    }
                }

                // Node results are read for the nearest node only. The point number list stays
                // empty.
                var numberesLists1 = new List<int>() { node };
                var numberesLists2 = new List<int>();

                foreach (var item in tupleList)
                {
                    var nres = drdResult.GetResultNode(item.Item1, numberesLists1, normalIncrementIndex);
                    if (nres != null)
                    {
                        List<ResultNode> sRes = null;

                        // Lists are created on first use, so several reads of the same result type
                        // add to one list.
                        if (!shiftResults.TryGetValue(item.Item1, out sRes))
                        {
                            sRes = new List<ResultNode>();
                            shiftResults.Add(item.Item1, sRes);
                        }

                        sRes.AddRange(nres);
                    }

                    // LT
                    if (lTnormalIncrementIndex > -1 && lTnormalIncrementIndex < normalIncrementIndex)
                    {
                        nres = drdResult.GetResultNode(item.Item1, numberesLists1, lTnormalIncrementIndex);
                        if (nres != null)
                        {
                            List<ResultNode> sRes = null;

                            if (!lTshiftResults.TryGetValue(item.Item1, out sRes))
                            {
                                sRes = new List<ResultNode>();
                                lTshiftResults.Add(item.Item1, sRes);
                            }

                            sRes.AddRange(nres);
                        }
                    }
                }

                foreach (var item in tupleList2)
                {
                    // Point results go into their own dictionary. The long-term point read is
                    // nested inside the normal read, so it happens only when the normal read
                    // returned results.
                    var nres = drdResult.GetResultPoint(item.Item1, numberesLists2, normalIncrementIndex);
                    if (nres != null)
                    {
                        List<ResultNode> sRes = null;

                        if (!shiftPointResults.TryGetValue(item.Item1, out sRes))
                        {
                            sRes = new List<ResultNode>();
                            shiftPointResults.Add(item.Item1, sRes);
                        }

                        sRes.AddRange(nres);

                        if (lTnormalIncrementIndex > -1 && lTnormalIncrementIndex < normalIncrementIndex)
                        {
                            nres = drdResult.GetResultPoint(item.Item1, numberesLists2, lTnormalIncrementIndex);
                            if (nres != null)
                            {
                                if (!lTshiftPointResults.TryGetValue(item.Item1, out sRes))
                                {
                                    sRes = new List<ResultNode>();
                                    lTshiftPointResults.Add(item.Item1, sRes);
                                }

                                sRes.AddRange(nres);
                            }
                        }
                    }
                }

                // When the long-term increment equals the current one, the normal reads serve as
                // long-term results without a second read.
                if (lTnormalIncrementIndex > -1 && lTnormalIncrementIndex == normalIncrementIndex)
                {
                    lTshiftResults = shiftResults;
                    lTshiftPointResults = shiftPointResults;
                }

                // Each result node is mapped to (shown value, x displacement, y displacement). A
                // repeated node overwrites its earlier entry.
                IDictionary<ResultNode, Tuple<double, double, double>> results = new Dictionary<ResultNode, Tuple<double, double, double>>();

                // The first node result type drives the loop below. First() throws
                // InvalidOperationException if no node reader returned results.
                ResultNodeReader.ResultType frstOfUsedResType = shiftResults.Keys.First();
                // The displacement components follow the value key: long-term keys for "ult",
                // increment keys for "deltau", and total keys in every other case, including the
                // ratio and Immediate views.
                string valueKeyX = "uxtot", valueKeyY = "uytot";

                if (valueKey == "ult")
                {
                    valueKeyX = "uxlt"; valueKeyY = "uylt";
                }
                else
                {
                    if (valueKey == "deltau")
                    {
                        valueKeyX = "deltaux"; valueKeyY = "deltauy";
                    }
                }

                // The analysis map entry that lists the element's structural element supplies its
                // first structural element. The member part referencing it is then passed to
                // GetValue. Both First() calls throw if no match exists.
                var structuralElement = drdResult.AnalysisModel.MapStructuralElem2D.First(ckh => ckh.Value.Any(it => it.Id == element.StructuralElement.Id)).Value[0];
                var memberPart2D = model2D.Member.Parts.OfType<MemberPart2D>().First(it => it.PrimaryReferencedStructuralElement.Id == structuralElement.Id);

                // Result lists of every type are indexed in step. Entry i of each type is taken to
                // belong to the same increment as entry i of the first type.
                for (int i = 0; i < shiftResults[frstOfUsedResType].Count; i++)
                {
                    ResultNode NA = shiftResults[frstOfUsedResType][i];

                    IDictionary<ResultNodeReader.ResultType, ResultNode> useODic = new Dictionary<ResultNodeReader.ResultType, ResultNode>();

                    IDictionary<ResultNodeReader.ResultType, ResultNode> useLTDic = null;

                    foreach (var item in shiftResults.Keys)
                    {
                        useODic.Add(item, shiftResults[item][i]);
                    }

                    // Long-term inputs are passed only when the value node wants them and
                    // long-term results exist; otherwise GetValue receives null for them.
                    if (valueNode.PrepareLongTermResult() && lTshiftResults != null)
                    {
                        useLTDic = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
                        foreach (var item in lTshiftResults.Keys)
                        {
                            useLTDic.Add(item, lTshiftResults[item][i]);
                        }
                    }
                    // GetValue evaluates the current node set and also fills valueNode.Values.
                    // When a value key is set, its entry replaces the return value, and 0.0 is
                    // used if the key is absent.
                    var valNode = valueNode.GetValue(useODic, useLTDic, memberPart2D, model2D, drdResult.CalcCase);
                    if (!string.IsNullOrEmpty(valueKey))
                    {
                        if (!valueNode.Values.TryGetValue(valueKey, out valNode))
                        {
                            valNode = 0.0;
                        }
                    }

                    // Missing displacement components default to 0.0, as the shown value does.
                    if (!valueNode.Values.TryGetValue(valueKeyX, out double deltax))
                    {
                        deltax = 0.0;
                    }

                    if (!valueNode.Values.TryGetValue(valueKeyY, out double deltay))
                    {
                        deltay = 0.0;
                    }


                    results[NA] = Tuple.Create(valNode, deltax, deltay);
                }

                if (results.Count > 0)
                {
                    // The tooltip shows the first stored result, paired with the increment
                    // coefficient at that node's index.
                    if (tooltip)
                    {
                        var ri = results.First();
                        ResultTooltipData result = new ResultTooltipData();
                        result.X = x;
                        result.Z = y;
                        result.Converter = conv;
                        result.ValueName = valueName;
                        // ElementAt uses the node's increment index as a position in
                        // IncrementCoefficients, so that index must be within the coefficient
                        // list.
                        var inc = drdResult.IncrementCoefficients.ElementAt(ri.Key.Index);
                        result.Value = new ChartDataValue()
                        {
                            SubCaseType = inc.SubCase,
                            Coefficient = (double)inc.Coefficient,
                            Value = ri.Value.Item1
                        };

                        return result;
                    }
                    else
                    {
                        ResultChartData result = new ResultChartData();
                        result.X = x;
                        result.Z = y;
                        result.Converter = conv;
                        result.ValueName = valueName;
                        result.Values = new List<ChartDataValue>();
                        // Chart values are ordered by increment index, giving one entry per stored
                        // node with its subcase and coefficient.
                        foreach (var ri in results.OrderBy(it => it.Key.Index))
                        {
                            var inc = drdResult.IncrementCoefficients.ElementAt(ri.Key.Index);

                            var rpt = new ChartDataValue()
                            {
                                SubCaseType = inc.SubCase,
                                Coefficient = (double)inc.Coefficient,
                                Value = ri.Value.Item1
                            };
                            result.Values.Add(rpt);
                        }

                        return result;
                    }
                }
            }

            // Reached when no element lies at the point or no results were collected.
            return null;
        }
    }
}
