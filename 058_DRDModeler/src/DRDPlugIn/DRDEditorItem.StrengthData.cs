/*
 * Reads the strength-check result of a nonlinear ultimate-state analysis at a picked point (x, y)
 * and turns it into either one tooltip value or a chart series over the load increments. The
 * method first finds the strength-check data for the given setup, then follows a single branch:
 * concrete when that data has a Concrete part, otherwise reinforcement, otherwise tendon. In each
 * branch the drawing setup's result-type enum picks the result reader, the value taken from each
 * node or position, the value converter and the label. Tooltip mode asks for the setup's current
 * increment and returns the first match. Chart mode collects every returned increment in index
 * order.
 */
using SyneLin.DRDesignDRModel2DClearSript;
using AnalysisModel;
using CI.Math.Matrix;
using CI.SceneDrw2D;
using SyneLin.WsLibCssService;
using SyneLin.DRDesign;
using SyneLin.DRDesignBuilder.BuilderEnums;
using SyneLin.DRDesignCalculatorEnums;
using SyneLin.DRDesignCalculator.Serializable;
using SyneLin.DRDesignDRModel2DClearSript.Common;
using SyneLin.DRDesignDRModel2DClearSript.IfcImport;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Graph;
using SyneLin.DRDesignPresenter.PaletteSettings;
using SyneLin.OpenModel.Code;
using SyneLin.OpenModel.Drawing;
using SyneLin.OpenModel.Geometry;
using SyneLin.OpenModel.SectionGeometry;
using PrideZa.Translation.Common;
using K2Solver;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.Common.Metres;
using CI.Common.Mpa;
using CI.Common.UnitConverters;
using PrideZa.Diagnostics;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.IdeaProject.Drawing;
using SyneLin.IdeaProject.Drawing.TreeScene.DrawingItems;
using SyneLin.IdeaProject.Drawing.TreeScene.DrawingItems.Statica;
using SyneLin.IdeaProject.Drawing.TreeScene.DrawingItems.Statica.Crossections;
using SyneLin.IdeaProject.Drawing.TreeScene.DrawingItems.Statica.LoadEffects;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.ConcreteBuilder.Data;
using SyneLin.ConcreteBuilder.Data.CoBrick;
using SyneLin.ConcreteBuilder.Data.CoPoly;
using SyneLin.DRDesignPresenter.EquationDrawing;
using SyneLin.DRDesignPresenter.Graph.Eyeshot2D;
using SyneLin.DRDesignPresenter.LoadEffects;
using SyneLin.IdeaProject;
using ServicePresentationTypes.Graphics;
using SyneLin.TemplateFileManager;
using SyneLin.DRDesignPresenter.Common;
using SyneLin.DRDesignPresenter.Graph.Action;
using SyneLin.DRDesignPresenter.Graph.Result;
using SyneLin.WsBasicTypes;
using DM = ConnectionIntegration.DataModels;
using ConnectionIntegration;
using DRDModeler.ConnectionIntegration;
using DRDModeler.DRDPlugIn.ConnectionIntegration;
using Point = System.Windows.Point;
using SyneLin.DRDesignPresenter.Cad;
using CI.Geometry3D;
using CI.Geometry2D;
using SyneLin.DRDesignReport;
using System.Windows;
using SyneLin.IdeaProject.Drawing.UndoActions;
using SyneLin.IdeaProject.Drawing.Adapters;
using AnalysisModel.Expressions;
using PrideZa.ReportTools;
using DRDModeler.Common;
using System.Windows.Documents;
using SyneLin.OpenModel.Result;
using SyneLin.DRDesignPresenter.Cad.Designer;
using SyneLin.DRDesignPresenter.ResultTable;
using SyneLin.TemplateFileManagerUI;
using SyneLin.PictureGalleryUI;
using PrideZa.ReportTools.Model;
using SyneLin.DRDesignPresenter.Graph.Adapters;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
		#region Private methods
        
        /// <summary>
        /// Returns a ResultTooltipData when tooltip is true and a ResultChartData otherwise, both
        /// typed as ResultBaseData, or null when no result can be built. The y argument is stored
        /// in the Z property of the output.
        /// </summary>
        private SyneLin.DRDesignPresenter.Graph.ResultBaseData GetResultDataStrength(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            // The setup is copied to a local so the lambda below can capture it.
            var sd = setupData;

            // The null-conditional short-circuits the whole chain, so a null checkResultsData
            // gives a null data and the method ends at the final return null. When several entries
            // share the setup's Id, only the first in enumeration order is used.
            UlsStrengthCheckResData data = checkResultsData?.UlsStrength.Values.FirstOrDefault(d => d.SetupId == sd.Id);

            if (data != null)
            {
                // All three branches read from this ultimate-combination nonlinear result: the
                // element lookup by coordinates, the per-increment result readers and the
                // increment coefficients.
                DRDResultNonLinear drdResult = GetDRDResultForDrawing(model2D, sd, CombinationType.Ultimate) as DRDResultNonLinear;

                // Chart mode passes -1 instead of an increment index. The chart loops then order
                // whatever result elements come back by Index and use all of them, while tooltip
                // mode uses only the first element returned for the setup's increment.
                int actualIndex = tooltip ? GetActualIncrementIndexFromSetup(drdResult, sd) : -1;
                // Declared outside the branches because each switch case assigns the formatter
                // that matches its value kind. Check ratios use CheckValueConverter, strains use
                // StrainConverter, stresses use StressConverter, angles use AngleConverter and the
                // kc2 coefficient uses CoeffConverter.
                System.Windows.Data.IValueConverter converter = null;


                // The branch is chosen by which part of the check data is present, not by which
                // element lies under the point. When Concrete is set but no concrete element is
                // found at (x, y), the reinforcement and tendon branches are not tried and the
                // method returns null.
                if (data.Concrete != null)
                {
                    Func<SyneLin.DRDesignCalculator.Result.ResultElement2DNode, double> resFunc = null;
                    // Finds the 2D concrete analysis element that contains the point; a null
                    // result means the point is outside all concrete elements.
                    IAnalysisElemBase concrete2D = drdResult.ResultMap.GetConcreteElement(x, y);

                    if (concrete2D != null)
                    {
                        // Values are sampled at this single nearest node of the element with no
                        // interpolation. Each result element is later matched to this node by
                        // NodeId.
                        int nodeId = drdResult.ResultMap.GetNearestNode(concrete2D, x, y);
                        IEnumerable<SyneLin.DRDesignCalculator.Result.ResultElement2D> resEle = null;

                        string valName = string.Empty;
                        // Each case fills three things that travel together: resEle (the
                        // per-increment element results), resFunc (the number read from one node
                        // result) and valName (the label). Changing one case's reader without
                        // changing its delegate would read a node property that the reader may not
                        // fill.
                        switch (dRDDrawingSetup.ConcreteUlsResultType)
                        {
                            case ConcreteUlsResultType.CheckStrain:
                                // The first three cases use the concrete checking reader and read
                                // a field of FirstConcreteCheckingResult. The first case gives the
                                // plastic-strain ratio; for example, a ratio of 0.85 means 85
                                // percent of the strain limit.
                                resEle = drdResult.GetCriteriaConcrete2D(
                                    new List<IAnalysisElemBase>() { concrete2D },
                                    actualIndex);
                                converter = new CheckValueConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement2DNode node)
                                {
                                    return node.FirstConcreteCheckingResult.RatioPlasticStrain;
                                };
                                valName = "εc / εc,lim";
                                break;
                            // Same reader as the strain check; the delegate returns the stress
                            // ratio instead of the plastic-strain ratio.
                            case ConcreteUlsResultType.CheckStress:
                                resEle = drdResult.GetCriteriaConcrete2D(
                                    new List<IAnalysisElemBase>() { concrete2D },
                                    actualIndex);
                                converter = new CheckValueConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement2DNode node)
                                {
                                    return node.FirstConcreteCheckingResult.RatioStress;
                                };
                                valName = "σc / σc,lim";
                                break;
                            // Same reader as the two check cases; the delegate returns the Kc2
                            // coefficient, formatted by CoeffConverter rather than as a check
                            // ratio.
                            case ConcreteUlsResultType.CoeffKc:
                                resEle = drdResult.GetCriteriaConcrete2D(
                                    new List<IAnalysisElemBase>() { concrete2D },
                                    actualIndex);
                                converter = new CoeffConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement2DNode node)
                                {
                                    return node.FirstConcreteCheckingResult.Kc2;
                                };
                                valName = "kc2";
                                break;
                            // Strain2Eq and StrainEq share the label "ε eq" but read different
                            // data. This case uses the strain reader and node.Strain. StrainEq
                            // uses the crack-criterion reader and ConrecteCrackCriterionResult.
                            case ConcreteUlsResultType.Strain2Eq:
                                resEle = drdResult.GetStrains2D(
             new List<IAnalysisElemBase>() { concrete2D },
             actualIndex);
                                converter = new StrainConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement2DNode node)
                                {
                                    return node.Strain.EpsilonEq;
                                };
                                valName = "ε eq";
                                break;
                            // Uses the same strain reader as Strain2Eq, but returns the concrete
                            // crack direction angle from the node's nonlinear result, so
                            // AngleConverter formats it.
                            case ConcreteUlsResultType.Directions:
                                resEle = drdResult.GetStrains2D(
             new List<IAnalysisElemBase>() { concrete2D },
             actualIndex);
                                converter = new AngleConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement2DNode node)
                                {
                                    return node.NonLinearResult.ConcreteCrackDirectionAngle;
                                };
                                valName = "α";
                                break;
                            // Crack-criterion reader; the equivalent strain comes from the
                            // criterion result and not from node.Strain.
                            case ConcreteUlsResultType.StrainEq:
                                resEle = drdResult.GetCriteria2D(
                                    new List<IAnalysisElemBase>() { concrete2D },
                                    actualIndex);
                                converter = new StrainConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement2DNode node)
                                {
                                    return node.ConrecteCrackCriterionResult.EpsilonEq;
                                };
                                valName = "ε eq";
                                break;
                            // Same crack-criterion reader as StrainEq; the value is the
                            // criterion's equivalent stress FEq, formatted as a stress.
                            case ConcreteUlsResultType.StressEq:
                                resEle = drdResult.GetCriteria2D(
                                new List<IAnalysisElemBase>() { concrete2D },
                                actualIndex);
                                converter = new StressConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement2DNode node)
                                {
                                    return node.ConrecteCrackCriterionResult.FEq;
                                };
                                valName = "σc";
                                break;
                            // An unhandled result type leaves resEle null, which skips all output
                            // building and ends at return null.
                            default:
                                break;
                        }

                        if (resEle != null)
                        {
                            if (tooltip)
                            {
                                // With a specific increment index requested, the first returned
                                // element is treated as that increment's result.
                                SyneLin.DRDesignCalculator.Result.ResultElement2D elementRes = resEle.FirstOrDefault();
                                SyneLin.DRDesignCalculator.Result.ResultElement2DNode elementNode = elementRes.ResultNodes.FirstOrDefault(nodeRes => nodeRes.NodeId == nodeId);
                                // When the element has no node result for nodeId, nothing is
                                // returned here and control falls through to the final return
                                // null.
                                if (elementNode != null)
                                {
                                    ResultTooltipData _dataEle = new ResultTooltipData()
                                    {
                                        X = x,
                                        Z = y,
                                        Converter = converter,
                                        ValueName = valName,
                                    };
                                    // The element's Index is used as a position in
                                    // IncrementCoefficients, so the two sequences must stay
                                    // aligned. An Index past the end makes ElementAt throw
                                    // ArgumentOutOfRangeException.
                                    var increment = drdResult.IncrementCoefficients.ElementAt(elementRes.Index);
                                    // The value carries the sub-case and load coefficient of its
                                    // increment, so the tooltip shows which load step it belongs
                                    // to. The coefficient is cast to double for ChartDataValue.
                                    _dataEle.Value = new ChartDataValue()
                                    {
                                        SubCaseType = increment.SubCase,
                                        Coefficient = (double)increment.Coefficient,
                                        Value = resFunc(elementNode)
                                    };

                                    return _dataEle;
                                }
                            }
                            else
                            {
                                // Values starts empty. When no increment has a node result for
                                // nodeId, an empty chart is returned rather than null.
                                ResultChartData _data = new ResultChartData()
                                {
                                    X = x,
                                    Z = y,
                                    Converter = converter,
                                    ValueName = valName,
                                    Values = new List<ChartDataValue>(),
                                };

                                // Ordering by Index places the points in increment order whatever
                                // order the reader yields. For example, elements with indices 2, 0
                                // and 1 become points for increments 0, 1 and 2.
                                foreach (var elementRes in resEle.OrderBy(item => item.Index))
                                {
                                    SyneLin.DRDesignCalculator.Result.ResultElement2DNode elementNode = elementRes.ResultNodes.FirstOrDefault(node => node.NodeId == nodeId);
                                    // Increments without a result at the chosen node are skipped,
                                    // so the series can have fewer points than there are
                                    // increments.
                                    if (elementNode != null)
                                    {
                                        var increment = drdResult.IncrementCoefficients.ElementAt(elementRes.Index);
                                        ChartDataValue dataValue = new ChartDataValue()
                                        {
                                            SubCaseType = increment.SubCase,
                                            Coefficient = (double)increment.Coefficient,
                                            Value = resFunc(elementNode)
                                        };
                                        _data.Values.Add(dataValue);
                                    }
                                }
                                return _data;
                            }
                        }
                    }
                }
                else if (data.Reinforcement != null)
                {
                    // Finds the 1D reinforcement analysis element at the point. A null result ends
                    // this branch, and the method returns null.
                    IAnalysisElemReinf1D reinElement = drdResult.ResultMap.GetReinforcementElement(x, y);

                    if (reinElement != null)
                    {
                        IEnumerable<SyneLin.DRDesignCalculator.Result.ResultElement1DBase> resEle = null;

                        Func<SyneLin.DRDesignCalculator.Result.ResultElement1DPosition, double> resFunc = null;

                        string valName = string.Empty;
                        // The reader is chosen by the result type: EpsXApproximated for the strain
                        // cases and SigmaX for the stress cases. Each delegate reads the matching
                        // EpsApproximated or SigmaX property of a position.
                        switch (dRDDrawingSetup.ReinforcementUlsResultType)
                        {
                            case ReinforcementUlsResultType.CheckStrain:
                                // Results are read for this one analysis element ID, at the
                                // setup's increment in tooltip mode or with -1 in chart mode.
                                resEle = drdResult.GetResult1D(
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.EpsXApproximated,
                                    reinElement.ID,
                                    actualIndex);
                                converter = new CheckValueConverter();
                                // Maps the analysis element back to its structural reinforcement
                                // by finding the map entry whose value list holds this element ID.
                                // The entry's Key is the reinforcement ID. First throws
                                // InvalidOperationException when no entry holds the element.
                                var reinf = drdResult.AnalysisModel.MapStructuralElem1D.First(d => d.Value.Any(e => e.ID == reinElement.ID));
                                // reinf, eleDiagnostic and eleDiag are declared in this first case
                                // but assigned in the later check cases too. Switch sections share
                                // one scope, so these declarations must stay in this case for the
                                // other cases to compile.
                                IDictionary<int, SyneLin.DRDesignCalculator.Result.MinMaxStrainStress> eleDiagnostic;
                                // Fills eleDiagnostic with the strain and stress limits of every
                                // analysis element of that reinforcement, keyed by analysis
                                // element ID. The member's reinforcement must have the ID found in
                                // the map.
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetStressStrainLimit(model2D.Member.AllReinforcements.First(d => d.ID == reinf.Key), drdResult, out eleDiagnostic);
                                // The indexer throws KeyNotFoundException when the dictionary
                                // holds no entry for this element.
                                SyneLin.DRDesignCalculator.Result.MinMaxStrainStress eleDiag = eleDiagnostic[reinElement.ID];
                                // The delegate captures eleDiag and divides with double
                                // arithmetic. For example, a strain of 0.004 against a limit of
                                // 0.02 gives 0.2. A zero limit gives an infinite or NaN ratio, not
                                // an exception.
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.EpsApproximated / eleDiag.LimitStrain;
                                };
                                valName = "εs / εs,lim";
                                break;
                            case ReinforcementUlsResultType.CheckStress:
                                // Same as the strain check but reads SigmaX and divides it by
                                // LimitStress. For example, 300 against a limit of 400 gives 0.75.
                                resEle = drdResult.GetResult1D(
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.SigmaX,
                                    reinElement.ID,
                                    actualIndex);
                                converter = new CheckValueConverter();
                                reinf = drdResult.AnalysisModel.MapStructuralElem1D.First(d => d.Value.Any(e => e.ID == reinElement.ID));
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetStressStrainLimit(model2D.Member.AllReinforcements.First(d => d.ID == reinf.Key), drdResult, out eleDiagnostic);
                                eleDiag = eleDiagnostic[reinElement.ID];
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.SigmaX / eleDiag.LimitStress;
                                };
                                valName = "σs / σs,lim";
                                break;
                            // Uses GetYieldStressStrain in place of GetStressStrainLimit, so
                            // LimitStress here holds the yield value and the ratio compares the
                            // stress with yield.
                            case ReinforcementUlsResultType.CheckYieldStress:
                                resEle = drdResult.GetResult1D(
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.SigmaX,
                                    reinElement.ID,
                                    actualIndex);
                                converter = new CheckValueConverter();
                                reinf = drdResult.AnalysisModel.MapStructuralElem1D.First(d => d.Value.Any(e => e.ID == reinElement.ID));
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetYieldStressStrain(model2D.Member.AllReinforcements.First(d => d.ID == reinf.Key), drdResult, out eleDiagnostic);
                                eleDiag = eleDiagnostic[reinElement.ID];
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.SigmaX / eleDiag.LimitStress;
                                };
                                valName = "σs / σs,yield";
                                break;
                            // Plain stress with no limit lookup, so this case needs no
                            // reinforcement mapping or diagnostic dictionary.
                            case ReinforcementUlsResultType.StressX:
                                resEle = drdResult.GetResult1D(
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.SigmaX,
                                    reinElement.ID,
                                    actualIndex);
                                converter = new StressConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.SigmaX;
                                };
                                valName = "σs";
                                break;
                            // Plain approximated strain from the same reader as the strain check,
                            // without division by the limit.
                            case ReinforcementUlsResultType.EpsX:
                                resEle = drdResult.GetResult1D(
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.EpsXApproximated,
                                    reinElement.ID,
                                    actualIndex);
                                converter = new StrainConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.EpsApproximated;
                                };
                                valName = "εs";
                                break;
                            default:
                                break;
                        }
                        // The output below mirrors the concrete branch, except that a 1D result
                        // has no node matching: the first position of each element is used.
                        if (resEle != null)
                        {
                            if (tooltip)
                            {
                                SyneLin.DRDesignCalculator.Result.ResultElement1DBase elementRes = resEle.FirstOrDefault();
                                // Takes the first result position of the element, not the position
                                // nearest to (x, y).
                                SyneLin.DRDesignCalculator.Result.ResultElement1DPosition elementNode = elementRes.ResultPosition.FirstOrDefault();
                                if (elementNode != null)
                                {
                                    ResultTooltipData _dataEle = new ResultTooltipData()
                                    {
                                        X = x,
                                        Z = y,
                                        Converter = converter,
                                        ValueName = valName,
                                    };
                                    // As in the concrete branch, the element's Index must be a
                                    // valid position in IncrementCoefficients.
                                    var increment = drdResult.IncrementCoefficients.ElementAt(elementRes.Index);
                                    _dataEle.Value = new ChartDataValue()
                                    {
                                        SubCaseType = increment.SubCase,
                                        Coefficient = (double)increment.Coefficient,
                                        Value = resFunc(elementNode)
                                    };

                                    return _dataEle;
                                }
                            }
                            else
                            {
                                // Returns an empty series, not null, when no element has a result
                                // position.
                                ResultChartData _data = new ResultChartData()
                                {
                                    X = x,
                                    Z = y,
                                    Converter = converter,
                                    ValueName = valName,
                                    Values = new List<ChartDataValue>(),
                                };

                                // Points are added in ascending increment Index, one per element
                                // that has a result position.
                                foreach (var elementRes in resEle.OrderBy(item => item.Index))
                                {
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DPosition elementNode = elementRes.ResultPosition.FirstOrDefault();
                                    if (elementNode != null)
                                    {
                                        var increment = drdResult.IncrementCoefficients.ElementAt(elementRes.Index);
                                        ChartDataValue dataValue = new ChartDataValue()
                                        {
                                            SubCaseType = increment.SubCase,
                                            Coefficient = (double)increment.Coefficient,
                                            Value = resFunc(elementNode)
                                        };
                                        _data.Values.Add(dataValue);
                                    }
                                }
                                return _data;
                            }
                        }
                    }
                }
                else if (data.Tendon != null)
                {
                    // Tendon lookup by coordinates; tendons are resolved separately from ordinary
                    // reinforcement.
                    IAnalysisElemReinf1D tendonElement = drdResult.ResultMap.GetTendonElement(x, y);
                    if (tendonElement != null)
                    {
                        IEnumerable<SyneLin.DRDesignCalculator.Result.ResultElement1DBase> resEle = null;
                        Func<SyneLin.DRDesignCalculator.Result.ResultElement1DPosition, double> resFunc = null;

                        string valName = string.Empty;
                        // Tendons are also driven by ReinforcementUlsResultType, so one
                        // drawing-setup choice controls both reinforcement and tendon display.
                        switch (dRDDrawingSetup.ReinforcementUlsResultType)
                        {
                            case ReinforcementUlsResultType.CheckStrain:
                                resEle = drdResult.GetResult1D(
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.EpsXApproximated,
                                    tendonElement.ID,
                                    actualIndex);
                                converter = new CheckValueConverter();
                                // The map Key is looked up in model2D.Member.Tendons here, not in
                                // AllReinforcements; the tendon with that ID must exist or First
                                // throws.
                                var tendon = drdResult.AnalysisModel.MapStructuralElem1D.First(d => d.Value.Any(e => e.ID == tendonElement.ID));
                                IDictionary<int, SyneLin.DRDesignCalculator.Result.MinMaxStrainStress> eleDiagnostic;
                                // Same limit lookup as for reinforcement, applied to the tendon's
                                // analysis elements and keyed by tendon element ID.
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetStressStrainLimit(model2D.Member.Tendons.First(d => d.ID == tendon.Key), drdResult, out eleDiagnostic);
                                SyneLin.DRDesignCalculator.Result.MinMaxStrainStress eleDiag = eleDiagnostic[tendonElement.ID];
                                // Tendon strain ratio; for example, 0.006 against a limit of 0.03
                                // gives 0.2.
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.EpsApproximated / eleDiag.LimitStrain;
                                };
                                valName = "εs / εs,lim";
                                break;
                            case ReinforcementUlsResultType.CheckStress:
                                resEle = drdResult.GetResult1D(
                                   SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.SigmaX,
                                   tendonElement.ID,
                                   actualIndex);
                                converter = new CheckValueConverter();
                                tendon = drdResult.AnalysisModel.MapStructuralElem1D.First(d => d.Value.Any(e => e.ID == tendonElement.ID));
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetStressStrainLimit(model2D.Member.Tendons.First(d => d.ID == tendon.Key), drdResult, out eleDiagnostic);
                                eleDiag = eleDiagnostic[tendonElement.ID];
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.SigmaX / eleDiag.LimitStress;
                                };
                                valName = "σs / σs,lim";
                                break;
                            case ReinforcementUlsResultType.CheckYieldStress:
                                resEle = drdResult.GetResult1D(
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.SigmaX,
                                    tendonElement.ID,
                                    actualIndex);
                                converter = new CheckValueConverter();
                                // Yield-based ratio for tendons; the dictionary is filled by
                                // GetYieldStressStrain, so the divisor is the yield stress.
                                tendon = drdResult.AnalysisModel.MapStructuralElem1D.First(d => d.Value.Any(e => e.ID == tendonElement.ID));
                                SyneLin.DRDesignCalculator.Result.ResultElement1DTools.GetYieldStressStrain(model2D.Member.Tendons.First(d => d.ID == tendon.Key), drdResult, out eleDiagnostic);
                                eleDiag = eleDiagnostic[tendonElement.ID];
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.SigmaX / eleDiag.LimitStress;
                                };
                                valName = "σs / σs,yield";
                                break;
                            // Raw tendon stress with no limit lookup.
                            case ReinforcementUlsResultType.StressX:
                                resEle = drdResult.GetResult1D(
                                  SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.SigmaX,
                                  tendonElement.ID,
                                  actualIndex);
                                converter = new StressConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.SigmaX;
                                };
                                valName = "σs";
                                break;
                            // Raw approximated tendon strain, read by the same reader as the
                            // tendon strain check.
                            case ReinforcementUlsResultType.EpsX:
                                resEle = drdResult.GetResult1D(
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DReader.ResultType.EpsXApproximated,
                                    tendonElement.ID,
                                    actualIndex);
                                converter = new StrainConverter();
                                resFunc = delegate (SyneLin.DRDesignCalculator.Result.ResultElement1DPosition ePos)
                                {
                                    return ePos.EpsApproximated;
                                };
                                valName = "εs";
                                break;
                            default:
                                break;
                        }
                        if (resEle != null)
                        {
                            if (tooltip)
                            {
                                // Uses the first element returned for the setup's increment and
                                // that element's first result position.
                                SyneLin.DRDesignCalculator.Result.ResultElement1DBase elementRes = resEle.FirstOrDefault();
                                SyneLin.DRDesignCalculator.Result.ResultElement1DPosition elementNode = elementRes.ResultPosition.FirstOrDefault();
                                if (elementNode != null)
                                {
                                    ResultTooltipData _dataEle = new ResultTooltipData()
                                    {
                                        X = x,
                                        Z = y,
                                        Converter = converter,
                                        ValueName = valName,
                                    };
                                    // The increment's sub-case and coefficient label the tooltip
                                    // value, as in the other branches.
                                    var increment = drdResult.IncrementCoefficients.ElementAt(elementRes.Index);
                                    _dataEle.Value = new ChartDataValue()
                                    {
                                        SubCaseType = increment.SubCase,
                                        Coefficient = (double)increment.Coefficient,
                                        Value = resFunc(elementNode)
                                    };

                                    return _dataEle;
                                }
                            }
                            else
                            {
                                ResultChartData _data = new ResultChartData()
                                {
                                    X = x,
                                    Z = y,
                                    Converter = converter,
                                    ValueName = valName,
                                    Values = new List<ChartDataValue>(),
                                };

                                // Builds one point per increment in ascending Index, skipping
                                // elements that have no result position.
                                foreach (var elementRes in resEle.OrderBy(item => item.Index))
                                {
                                    SyneLin.DRDesignCalculator.Result.ResultElement1DPosition elementNode = elementRes.ResultPosition.FirstOrDefault();
                                    if (elementNode != null)
                                    {
                                        var increment = drdResult.IncrementCoefficients.ElementAt(elementRes.Index);
                                        ChartDataValue dataValue = new ChartDataValue()
                                        {
                                            SubCaseType = increment.SubCase,
                                            Coefficient = (double)increment.Coefficient,
                                            Value = resFunc(elementNode)
                                        };
                                        _data.Values.Add(dataValue);
                                    }
                                }
                                // May be an empty series when no tendon result position exists.
                                return _data;
                            }
                        }
                    }
                }
            }

            // Reached when no strength data matches the setup, when no element lies at the point,
            // when the result type is unhandled, or when a tooltip finds no node or position.
            return null;
        }
		
		#endregion
    }
}
