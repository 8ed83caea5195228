/*
 * Builds the bond-model result shown for a point of the 2D drawing: a single tooltip value or a
 * chart series over load increments, for the reinforcement or tendon element found at that point.
 * The method reads the non-linear ultimate limit state result and locates the element under (x,
 * y), trying reinforcement before tendons. The drawing setup's BondModelResultType then picks
 * which 1D result list to read, the unit converter, the caption and a per-position value function.
 * Those choices are finally packaged either as ResultTooltipData for one increment or as
 * ResultChartData with one value per result element, ordered by increment index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Graph;
using AnalysisModel;
using CI.Common.UnitConverters;
using System.Windows.Data;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem
    {
        private ResultBaseData GetResultDataBondModel(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup,
          PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            // Work is done only when strength results exist and at least one ULS strength value is
            // not a fatigue check; otherwise the method falls through to return null.
            if (checkResultsData?.UlsStrength.Values.FirstOrDefault(el => !el.IsFatigue) != null)
            {
                const CombinationType combinationType = CombinationType.UltimateLimitState;
                DRDResultNonLinear resultNonLinear = GetDRDResultForDrawing(model2D, setupData, combinationType) as DRDResultNonLinear;
                // A tooltip reads the increment chosen in the setup, while a chart passes -1
                // instead of a specific increment and later iterates over every element returned.
                int currentIncrement = tooltip ? GetActualIncrementIndexFromSetup(resultNonLinear, setupData) : -1;
                IValueConverter converter = null;
                ResultBaseData result = null;
                ResultElement1DBase baseElement = null;
                ResultElement1DPosition resultElemPos = null;
                List<ResultElement1DBase> gessms = null;
                string valueName = string.Empty;
                // posIndex is never changed, so only the first result position of each 1D element
                // is ever read.
                int posIndex = 0;
                Func<ResultElement1DPosition, double> valueFunc = null;
                AnalysisModel.IAnalysisElemBase element = null;
                bool isReinforcement = true;
                // A point lying on both a reinforcement bar and a tendon resolves to the bar;
                // isReinforcement remembers which lookup succeeded, because the bond branches
                // below search different member collections.
                element = resultNonLinear.ResultMap.GetReinforcementElement(x, y);
                if (element == null)
                {
                    element = resultNonLinear.ResultMap.GetTendonElement(x, y);
                    isReinforcement = false;
                }

                // With no element at the point, result stays null and null is returned.
                if (element != null)
                {
                    switch (dRDDrawingSetup.BondModelResultType)
                    {
                        // None, like the default branch, leaves gessms null, so no result is
                        // built.
                        case BondModelResultType.None:
                            break;
                        case BondModelResultType.CheckStress:
                            valueName = "τb / fbd";
                            gessms = resultNonLinear.GetBondStresses1D(element.ID, currentIncrement).ToList();
                            converter = new CheckValueConverter();

                            // The map entry for this element ID must exist, since First throws
                            // InvalidOperationException otherwise; its first mapped FE element
                            // supplies the nodes used to find the owning bar or tendon.
                            KeyValuePair<int, IList<IFemElement1D>> reinf = resultNonLinear.AnalysisModel.MapStructuralElem1D.First(o => o.Key == element.ID);
                            
                            DataElement1D dataBond = null;
                            if (isReinforcement)
                            {
                                // The owning bar is the first reinforcement whose start or end
                                // node ID matches any node of that FE element.
                                var reinfNonlinear = model2D.Member.AllReinforcements.First(r => reinf.Value.First().Nodes.Any(n => n.ID == r.NodeEnd.ID || n.ID == r.NodeStart.ID));
                                dataBond = resultNonLinear.GetDataBond1D(reinfNonlinear).FirstOrDefault(el => el.ElementID == element.ID);
                            }
                            else
                            {
                                var tendon = model2D.Member.Tendons.First(t => reinf.Value.First().Nodes.Any(n => n.ID == t.NodeEnd.ID || n.ID == t.NodeStart.ID));
                                dataBond = resultNonLinear.GetDataBond1D(tendon).FirstOrDefault(el => el.ElementID == element.ID);
                            }

                            // Missing bond data for this element ends the whole call with null
                            // rather than a partial result.
                            if (dataBond == null)
                                    return null;

                            var bondData = dataBond as DataBondElement1D;
                            double AlphaBondStrainLimitCoeff = resultNonLinear.ModelDR2D.AnalysisSetup.AlphaBondStrainLimitCoeff;
                            // Example: Fbd = 2, Gb = 1, Rf = 0.5, EpsMax = 0.4 and
                            // AlphaBondStrainLimitCoeff = 2 give 2 + 1 × 0.5 × (0.4 / 2) − 0.5 =
                            // 1.6.
                            double bondStrait = (bondData.Fbd + (bondData.Gb * bondData.Rf * (bondData.EpsMax / AlphaBondStrainLimitCoeff)) - bondData.Rf);
                           
                            var val = (float) bondStrait;
                            // The value is computed once from the bond data, so the function
                            // ignores its position argument and every increment or tooltip shows
                            // the same number.
                            valueFunc = el => val;
                            break;
                        case BondModelResultType.CheckStrain:
                            valueName = "δ / δlim";
                            gessms = resultNonLinear.GetBondStrains1D(element.ID, currentIncrement).ToList();
                            converter = new CheckValueConverter();
                           KeyValuePair<int, IList<IFemElement1D>> reinf2 = resultNonLinear.AnalysisModel.MapStructuralElem1D.First(o => o.Key == element.ID);

                            DataElement1D bondData2 = null;
                            if (isReinforcement)
                            {
                                var reinfNonlinear = model2D.Member.AllReinforcements.First(r => reinf2.Value.First().Nodes.Any(n => n.ID == r.NodeEnd.ID || n.ID == r.NodeStart.ID));
                                bondData2 = resultNonLinear.GetDataBond1D(reinfNonlinear).FirstOrDefault(el => el.ElementID == element.ID);
                            }
                            else
                            {
                                var tendon = model2D.Member.Tendons.First(t => reinf2.Value.First().Nodes.Any(n => n.ID == t.NodeEnd.ID || n.ID == t.NodeStart.ID));
                                bondData2 = resultNonLinear.GetDataBond1D(tendon).FirstOrDefault(el => el.ElementID == element.ID);
                            }

                            if (bondData2 == null)
                                return null;

                            // As with the stress check, the strain check plots the element's
                            // constant EpsMax, not a per-increment value.
                            var BondElem7 = bondData2 as DataBondElement1D;
                            valueFunc = el => (float) BondElem7.EpsMax;


                            break;
                        case BondModelResultType.BondForce:
                            valueName = "Ftot";
                            gessms = resultNonLinear.GetInternalForces1D(element.ID, currentIncrement).ToList();
                            converter = new ForceConverter();
                            // Bond force is read directly from each result position and converted
                            // as a force.
                            valueFunc = el => el.BondForce;
                            break;
                        case BondModelResultType.CheckBondForce:
                            valueName = "Ftot / Flim";
                            gessms = resultNonLinear.GetInternalForces1D(element.ID, currentIncrement).ToList();

                            // The check divides each increment's MaxBondForce by the allowed force
                            // range of the whole bar or tendon, which is derived below.
                            KeyValuePair<int, IList<IFemElement1D>> reinf3 = resultNonLinear.AnalysisModel.MapStructuralElem1D.First(o => o.Key == element.ID);
                            double xtotal = 0d;
                            double minVal = 0;
                            if (isReinforcement)
                            {
                                var reinfNonlinear = model2D.Member.AllReinforcements.First(r => reinf3.Value.First().Nodes.Any(n => n.ID == r.NodeEnd.ID || n.ID == r.NodeStart.ID));

                                IDictionary<int, MinMaxStrainStress> minMaExpected;
                                ResultElement1DTools.GetStressStrainLimit(reinfNonlinear, resultNonLinear, out minMaExpected);
                                // The element ID must be a key of the limit dictionary, because
                                // the indexer throws KeyNotFoundException otherwise.
                                var ele = minMaExpected[element.ID];
                                IDictionary<int, System.Tuple<double, double>> endlimits = resultNonLinear.GetDataBondLimit1DIncludeEndLimit(reinfNonlinear, currentIncrement);

                                // Stress limits become force limits by multiplying by the bar's
                                // total area. For example, stresses of 500 and −500 on an area of
                                // 0.001 give forces of 0.5 and −0.5.
                                xtotal = ele.MaxStress*reinfNonlinear.TotalArea;
                                minVal = ele.MinStress*reinfNonlinear.TotalArea;
                                System.Tuple<double, double> endlimit;
                                if (endlimits.TryGetValue(element.ID, out endlimit))
                                {
                                    // End limits, when present for this element, only narrow the
                                    // range. Continuing the example, an end limit of (−0.3, 0.4)
                                    // gives minVal −0.3 and xtotal 0.4, a range of 0.7.
                                    minVal = Math.Max(minVal, endlimit.Item1);
                                    xtotal = Math.Min(xtotal, endlimit.Item2);
                                }
                        }
                            else
                            {
                                // The tendon branch repeats the same limit derivation using the
                                // matching tendon and its total area.
                                var reinfNonlinear = model2D.Member.Tendons.First(r => reinf3.Value.First().Nodes.Any(n => n.ID == r.NodeEnd.ID || n.ID == r.NodeStart.ID));

                                IDictionary<int, MinMaxStrainStress> minMaExpected;
                                ResultElement1DTools.GetStressStrainLimit(reinfNonlinear, resultNonLinear, out minMaExpected);
                                var ele = minMaExpected[element.ID];
                                IDictionary<int, System.Tuple<double, double>> endlimits = resultNonLinear.GetDataBondLimit1DIncludeEndLimit(reinfNonlinear, currentIncrement);

                                xtotal = ele.MaxStress*reinfNonlinear.TotalArea;
                                minVal = ele.MinStress*reinfNonlinear.TotalArea;
                                System.Tuple<double, double> endlimit;
                                if (endlimits.TryGetValue(element.ID, out endlimit))
                                {
                                    minVal = Math.Max(minVal, endlimit.Item1);
                                    xtotal = Math.Min(xtotal, endlimit.Item2);
                                }
                            }
                            converter = new CheckValueConverter();
                            // The lambda captures the final xtotal and minVal, so with a range of
                            // 0.7 a MaxBondForce of 0.35 plots as 0.5.
                            valueFunc = el => (el.MaxBondForce/(xtotal - minVal));
                            break;
                        case BondModelResultType.Stress:
                            valueName = "τb";
                            gessms = resultNonLinear.GetBondStresses1D(element.ID, currentIncrement).ToList();
                            converter = new StressConverter();
                            valueFunc = el => el.BondStress;
                            break;
                        case BondModelResultType.Eps:
                            valueName = "δ";
                            gessms = resultNonLinear.GetBondStrains1D(element.ID, currentIncrement).ToList();
                            converter = new ReinforcementSlipConverter();
                            valueFunc = el => el.BondStrain;
                            break;
                        default:
                            break;
                    }
                    // gessms is null only for None or an unhandled type, so every handled result
                    // type reaches the packaging below.
                    if (gessms != null)
                    {
                        if (tooltip)
                        {
                            // Only the first returned element is used, relying on the list having
                            // been fetched for the single increment chosen in the setup.
                            baseElement = gessms.FirstOrDefault();
                            resultElemPos = baseElement.ResultPosition[posIndex];
                            if (resultElemPos != null)
                            {
                                var tmpResult = new ResultTooltipData()
                                {
                                    X = x,
                                    Z = y,
                                    Converter = converter,
                                    ValueName = valueName
                                };

                                // IncrementCoefficients is indexed by the element's Index, which
                                // supplies the subcase and load coefficient labels for the value.
                                var inc = resultNonLinear.IncrementCoefficients.ElementAt(baseElement.Index);
                                tmpResult.Value = new ChartDataValue()
                                {
                                    SubCaseType = inc.SubCase,
                                    Coefficient = inc.Coefficient,
                                    Value = valueFunc(resultElemPos)
                                };
                                
                                // If the first position is null, result stays null and the tooltip
                                // shows nothing.
                                result = tmpResult;
                            }
                        }
                        else
                        {
                            var resChart = new ResultChartData()
                            {
                                X = x,
                                Z = y,
                                Converter = converter,
                                ValueName = valueName
                            };
                            resChart.Values = new List<ChartDataValue>();
                            // Ordering by Index keeps chart values in increment order regardless
                            // of the order in which the results came back.
                            foreach (var item in gessms.OrderBy(el => el.Index))
                            {
                                var bondElement = item;
                                ResultElement1DPosition resultElem = bondElement.ResultPosition[posIndex];
                                // Elements without a first position are skipped, so the chart can
                                // hold fewer values than gessms.
                                if (resultElem != null)
                                {
                                    var inc = resultNonLinear.IncrementCoefficients.ElementAt(bondElement.Index);
                                    var chartDataValue = new ChartDataValue()
                                    {
                                        SubCaseType = inc.SubCase,
                                        Coefficient = inc.Coefficient,
                                        Value = valueFunc(resultElem)
                                    };
                                    resChart.Values.Add(chartDataValue);
                                }
                            }

                            result = resChart;
                        }
                    }
                }

                // Result is null here when no element was found, the type was None, or the tooltip
                // position was missing.
                return result;
            }
            return null;
        }
    }
}
