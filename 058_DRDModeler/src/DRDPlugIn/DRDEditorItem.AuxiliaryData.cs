/*
 * Turns a point picked on the 2D model drawing into result values for the auxiliary result view
 * (deflected shape, reinforcement ratio and concrete stress or strain tensors), and reports which
 * result type choices can be drawn for the selected check table. GetResultDataAuxilary chooses a
 * helper from the drawing setup's auxiliary result type. Each helper takes the ULS nonlinear
 * result, finds the finite element under the point, and reads one quantity through a selector
 * delegate, adding a unit converter and a symbol for display. In tooltip mode a single value is
 * produced for the increment chosen in the setup; in chart mode one value is produced per load
 * increment, so the chart runs along the loading history. A small helper turns a position inside
 * one finite element into a distance along its whole member, and a separate method builds the bill
 * of materials scheme with a fixed presenter setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

using AnalysisModel;
using CI.BasicTypes;
using CI.Common;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;

using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.DRModel2DPresenter;
using SyneLin.DRDesignPresenter.Graph;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region Results
        /// <summary>
        /// Dispatches on the drawing setup's auxiliary result type and returns a tooltip or chart
        /// payload for the point (x, y), or null when there is nothing to show at that point.
        /// </summary>
        private ResultBaseData GetResultDataAuxilary(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            switch (dRDDrawingSetup.AuxiliaryResultType)
            {
                case AuxiliaryResultType.DeflectedShape:
                    return GetResultDataDeflection(model2D, setupData, dRDDrawingSetup, x, y, tooltip);
                case AuxiliaryResultType.TensileStrain:
                    // Tensile strain has no point data here, which agrees with ResultDataAvailable
                    // returning false for this type.
                    return null;
                case AuxiliaryResultType.ReinforcementRatio:
                    return GetResultDataReinforcementRatio(model2D, setupData, dRDDrawingSetup, paletteSetting, checkResultsData, x, y, tooltip);
                case AuxiliaryResultType.TensorConcrete:
                    return GetResultDataAuxilaryTensorConcrete(model2D, setupData, dRDDrawingSetup, x, y, tooltip);
            }
            // Any auxiliary type not listed above also gives null, so callers must handle a null
            // result.
            return null;
        }

        /// <summary>
        /// Reads the effective or geometric reinforcement ratio of the reinforcement bar or tendon
        /// under the point, from the tension stiffening data of the ULS nonlinear result.
        /// </summary>
        private ResultBaseData GetResultDataReinforcementRatio(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
        {
            // A ULS strength record must exist for the selected item: item id, command id and
            // table type must all match. When checkResultsData is null or nothing matches, the
            // method ends with null.
            var usData = checkResultsData?.UlsStrength.Values.FirstOrDefault(ky => ky.ActualItemData.ItemId == setupData.ActualItemId && ky.ActualItemData.CommandId == setupData.ActualItemCommandId && ky.ActualItemData.ActualItemTableType == setupData.ActualItemTableType);
            if (usData != null)
            {
                DRDResultNonLinear result = GetDRDResultForDrawing(model2D, setupData, CombinationType.ULS) as DRDResultNonLinear;
                // Tooltips need the increment chosen in the setup. Charts pass -1 and take values
                // for every increment coefficient instead.
                int incrementIndex = tooltip ? GetActualIncrementIndexFromSetup(result, setupData) : -1;
                IValueConverter converter = null;
                ValueFuncData valueFunc = null;
                bool reinforced = true;
                // Reinforcement bars are searched first and tendons only when no bar lies at the
                // point. The reinforced flag records which of the two was hit, so the matching
                // model collection is used below.
                var element = result.ResultMap.GetReinforcementElement(x, y);
                if (element == null)
                {
                    element = result.ResultMap.GetTendonElement(x, y);
                    reinforced = false;
                }
                if (element != null)
                {
                    // MapStructuralElem1D maps a member key to the finite elements it is split
                    // into. The key whose list contains the hit element identifies the member.
                    // First requires that the element is listed under some key.
                    int femelem1D = result.AnalysisModel.MapStructuralElem1D.First(j => j.Value.Contains(element)).Key;
                    DataElement1D data1D = null;
                    var name = string.Empty;
                    // Both ratio types are shown through the same ratio converter, so only the
                    // selector and the label depend on the chosen type.
                    converter = new ReinfRatioConverter();
                    if (reinforced)
                    {
                        // The model bar whose Femelem1D equals the member key supplies the tension
                        // stiffening records. The matching entry is then picked by the hit
                        // element's own ID.
                        var reinf = model2D.Member.AllReinforcements.First(j => j.Femelem1D == femelem1D);
                        data1D = result.GetDataTensionStiffening1D(reinf).FirstOrDefault(i => i.FemelemID == element.ID);
                    }
                    else
                    {
                        // Same lookup as for bars, but through the tendon list of the member.
                        var tendon = model2D.Member.Tendons.First(j => j.Femelem1D == femelem1D);
                        data1D = result.GetDataTensionStiffening1D(tendon).FirstOrDefault(i => i.FemelemID == element.ID);
                    }
                    // No tension stiffening entry for this element means there is no ratio to
                    // report.
                    if (data1D == null)
                    {
                        return null;
                    }
                    // The selector decides which ratio field of the data record becomes the value.
                    // The label uses the symbol ρ plus a suffix for effective or geometric.
                    switch (dRDDrawingSetup.ReinforcementRatioResultType)
                    {
                        case ReinforcementRatioResultType.Effective:
                            valueFunc = (i) => i.ReinfRatioEff;
                            name = "ρ eff";
                            break;
                        case ReinforcementRatioResultType.Geometric:
                            valueFunc = (i) => i.ReinfRatioGeo;
                            name = "ρ geo";
                            break;
                    }
                    if (data1D != null)
                    {
                        // Tooltip and chart payloads carry the same position, converter and label.
                        // They differ only in holding one value or a list of values.
                        if (tooltip)
                        {
                            var resultTooltip = new ResultTooltipData();
                            resultTooltip.X = x;
                            resultTooltip.Z = y;
                            resultTooltip.Converter = converter;
                            resultTooltip.ValueName = name;
                            // The increment chosen in the setup indexes IncrementCoefficients, and
                            // that entry supplies the subcase and load coefficient shown next to
                            // the value.
                            var item = result.IncrementCoefficients.ElementAt(incrementIndex);
                            resultTooltip.Value = new ChartDataValue()
                            {
                                SubCaseType = item.SubCase,
                                Coefficient = item.Coefficient,
                                Value = valueFunc(data1D)
                            };
                            return resultTooltip;
                        }
                        else
                        {
                            var resultChart = new ResultChartData();
                            resultChart.X = x;
                            resultChart.Z = y;
                            resultChart.Converter = converter;
                            resultChart.ValueName = name;
                            resultChart.Values = new List<ChartDataValue>();
                            // Adds one chart entry per stored increment coefficient, in the stored
                            // order, each tagged with that increment's subcase and coefficient.
                            foreach (var item in result.IncrementCoefficients)
                            {
                                ChartDataValue val = new ChartDataValue()
                                {
                                    SubCaseType = item.SubCase,
                                    Coefficient = item.Coefficient,
                                    Value = valueFunc(data1D)
                                };
                                resultChart.Values.Add(val);
                            }
                            return resultChart;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads one concrete stress or strain component at the mesh node nearest to the point,
        /// either for the chosen increment (tooltip) or across all returned increments (chart).
        /// </summary>
        private ResultBaseData GetResultDataAuxilaryTensorConcrete(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, double x, double y, bool tooltip)
        {
            // Concrete tensor values are always taken from the ULS nonlinear result.
            DRDResultNonLinear result = GetDRDResultForDrawing(model2D, setupData, CombinationType.ULS) as DRDResultNonLinear;
            int incrementIndex = tooltip ? GetActualIncrementIndexFromSetup(result, setupData) : -1;
            IValueConverter converter = null;
            ValueFuncElementNode valueFunc = null;
            // Only concrete elements are searched; when the point is outside the concrete mesh the
            // method returns null.
            var element = result.ResultMap.GetConcreteElement(x, y);
            if (element != null)
            {
                string valueName = string.Empty;
                // Values are reported per node, so the node of the hit element nearest to (x, y)
                // selects which node result is read.
                int idNode = result.ResultMap.GetNearestNode(element, x, y);
                IEnumerable<ResultElement2D> results = null;
                // Stress types request stress records and strain types request strain records,
                // each for a one-element list holding the hit element. The selector then picks the
                // component, for example σz from StressZ and γxz from StrainXZ. Directions reads
                // the Angle field from the strain records and shows it through the angle
                // converter.
                switch (dRDDrawingSetup.ConcreteUlsResultType)
                {
                    case ConcreteUlsResultType.Stress1:
                        results = result.GetStresses2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StressConverter();
                        valueFunc = (i) => i.StressX;
                        valueName = "σ1";
                        break;
                    case ConcreteUlsResultType.Stress2:
                        results = result.GetStresses2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StressConverter();
                        valueFunc = (i) => i.StressY;
                        valueName = "σ2";
                        break;
                    case ConcreteUlsResultType.StressX:
                        results = result.GetStresses2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StressConverter();
                        valueFunc = (i) => i.Stress;
                        valueName = "σx";
                        break;
                    case ConcreteUlsResultType.StressY:
                        results = result.GetStresses2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StressConverter();
                        valueFunc = (i) => i.StressZ;
                        valueName = "σz";
                        break;
                    case ConcreteUlsResultType.StressXY:
                        results = result.GetStresses2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StressConverter();
                        valueFunc = (i) => i.StressXZ;
                        valueName = "τxz";
                        break;
                    case ConcreteUlsResultType.Strain1:
                        results = result.GetStrains2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StrainConverter();
                        valueFunc = (i) => i.StrainX;
                        valueName = "ε1";
                        break;
                    case ConcreteUlsResultType.Strain2:
                        results = result.GetStrains2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StrainConverter();
                        valueFunc = (i) => i.StrainY;
                        valueName = "ε2";
                        break;
                    case ConcreteUlsResultType.StrainX:
                        results = result.GetStrains2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StrainConverter();
                        valueFunc = (i) => i.Strain;
                        valueName = "εx";
                        break;
                    case ConcreteUlsResultType.StrainY:
                        results = result.GetStrains2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StrainConverter();
                        valueFunc = (i) => i.StrainZ;
                        valueName = "εz";
                        break;
                    case ConcreteUlsResultType.StrainXY:
                        results = result.GetStrains2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new StrainConverter();
                        valueFunc = (i) => i.StrainXZ;
                        valueName = "γxz";
                        break;
                    case ConcreteUlsResultType.Directions:
                        results = result.GetStrains2D(new List<IAnalysisElemBase>() { element }, incrementIndex);
                        converter = new AngleConverter();
                        valueFunc = (i) => i.Angle;
                        valueName = "α";
                        break;
                }
                // results stays null for concrete types this switch does not handle, and then the
                // method returns null.
                if (results != null)
                {
                    if (tooltip)
                    {
                        // For a tooltip the first returned record is used. Its Index, not the
                        // requested index, selects the increment coefficient shown with the value.
                        var r = results.FirstOrDefault();
                        // The record holds values for every node of the element; only the nearest
                        // node is used. If that node is absent, nothing is returned.
                        var node = r.ResultNodes.FirstOrDefault(em => em.IdNode == idNode);
                        if (node != null)
                        {
                            var resultTooltip = new ResultTooltipData();
                            resultTooltip.X = x;
                            resultTooltip.Z = y;
                            resultTooltip.Converter = converter;
                            resultTooltip.ValueName = valueName;
                            var item = result.IncrementCoefficients.ElementAt(r.Index);
                            resultTooltip.Value = new ChartDataValue()
                            {
                                SubCaseType = item.SubCase,
                                Coefficient = item.Coefficient,
                                Value = valueFunc(node)
                            };
                            return resultTooltip;
                        }
                    }
                    else
                    {

                        var resultChart = new ResultChartData();
                        resultChart.X = x;
                        resultChart.Z = y;
                        resultChart.Converter = converter;
                        resultChart.ValueName = valueName;                        
                        resultChart.Values = new List<ChartDataValue>();
                        // Records are sorted by Index so the chart values follow the increment
                        // order. Records that lack the nearest node are skipped, so the chart can
                        // hold fewer values than there are increments.
                        foreach (var r in results.OrderBy(cas => cas.Index))
                        {
                            var node = r.ResultNodes.FirstOrDefault(em => em.IdNode == idNode);
                            if (node != null)
                            {
                                // Each record's Index is a position in IncrementCoefficients,
                                // which supplies the subcase and load coefficient for that chart
                                // point.
                                var item = result.IncrementCoefficients.ElementAt(r.Index);
                                var val = new ChartDataValue()
                                {
                                    SubCaseType = item.SubCase,
                                    Coefficient = item.Coefficient,
                                    Value = valueFunc(node)
                                };
                                resultChart.Values.Add(val);
                            }
                        }
                        return resultChart;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the nodal deflection at the mesh node nearest to the point, for one increment
        /// (tooltip) or for every returned increment (chart), from the ULS nonlinear result.
        /// </summary>
        private ResultBaseData GetResultDataDeflection(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, double x, double y, bool tooltip)
        {
            DRDResultNonLinear result = GetDRDResultForDrawing(model2D, setupData, CombinationType.ULS) as DRDResultNonLinear;
            int incrementIndex = tooltip ? GetActualIncrementIndexFromSetup(result, setupData) : -1;
            IValueConverter converter = null;
            ValueFuncNode valueFunc = null;
            // The concrete element under the point only serves to find a nearby node. Deflections
            // are node results, not element results.
            var element = result.ResultMap.GetConcreteElement(x, y);
            if (element != null)
            {
                string valueName = string.Empty;
                int idNode = result.ResultMap.GetNearestNode(element, x, y);
                IEnumerable<ResultNode> results = null;
                switch (dRDDrawingSetup.DeflectionResultType)
                {
                    case DeflectionResultType.Ux:
                        // Deformation is requested for a single node id, so every returned record
                        // refers to that node, one record per increment.
                        results = result.GetDeformationNodes(new List<int>() { idNode }, incrementIndex);
                        converter = new DeflectConverter();
                        valueFunc = (i) => i.Deflection;
                        valueName = "ux";
                        break;
                    case DeflectionResultType.Uy:
                        results = result.GetDeformationNodes(new List<int>() { idNode }, incrementIndex);
                        converter = new DeflectConverter();
                        valueFunc = (i) => i.Deflection;
                        valueName = "uz";
                        break;
                }
                if (results != null)
                {
                    if (tooltip)
                    {
                        // For a tooltip the first record is used, and its Index picks the
                        // increment coefficient. An empty result yields null.
                        var r = results.FirstOrDefault();
                        if (r != null)
                        {
                            var resultTooltip = new ResultTooltipData();
                            resultTooltip.X = x;
                            resultTooltip.Z = y;
                            resultTooltip.Converter = converter;
                            resultTooltip.ValueName = valueName;
                            var item = result.IncrementCoefficients.ElementAt(r.Index);
                            resultTooltip.Value = new ChartDataValue()
                            {
                                SubCaseType = item.SubCase,
                                Coefficient = item.Coefficient,
                                Value = valueFunc(r)
                            };
                            return resultTooltip;
                        }
                    }
                    else
                    {
                        var resultChart = new ResultChartData();
                        resultChart.X = x;
                        resultChart.Z = y;
                        resultChart.Converter = converter;
                        resultChart.ValueName = valueName;
                        resultChart.Values = new List<ChartDataValue>();
                        // Chart values are ordered by increment Index. Unlike the tensor chart, no
                        // node filter is needed because only one node was requested.
                        foreach (var r in results.OrderBy(cas => cas.Index))
                        {
                            var item = result.IncrementCoefficients.ElementAt(r.Index);
                            var val = new ChartDataValue()
                            {
                                SubCaseType = item.SubCase,
                                Coefficient = item.Coefficient,
                                Value = valueFunc(r)
                            };
                            resultChart.Values.Add(val);
                        }
                        return resultChart;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tells whether point result data can be shown for the selected check table and result
        /// type. It returns true only for the listed type combinations and false for everything
        /// else, including an unknown table.
        /// </summary>
        public bool ResultDataAvailable(IDRModel2D model2D, CheckSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, CheckResultsData checkResultsData)
        {
            switch (setupData.SelectedTable)
            {
                case CheckSetupData.TypeTable.UlsStrength:
                    // The ULS table needs a strength record that matches the selected item's id,
                    // command id and table type. A null checkResultsData or no match leads to
                    // false.
                    var usData = checkResultsData?.UlsStrength.Values.FirstOrDefault(ky => ky.ActualItemData.ItemId == setupData.ActualItemId && ky.ActualItemData.CommandId == setupData.ActualItemCommandId && ky.ActualItemData.ActualItemTableType == setupData.ActualItemTableType);
                    if (usData != null)
                    {
                        // Concrete takes precedence over reinforcement, and reinforcement over
                        // tendon. Once Concrete is non-null, only the concrete type decides, even
                        // if that type is not listed.
                        if (usData.Concrete != null)
                            switch (dRDDrawingSetup.ConcreteUlsResultType)
                            {
                                case ConcreteUlsResultType.Stress1:
                                case ConcreteUlsResultType.Stress2:
                                case ConcreteUlsResultType.Strain1:
                                case ConcreteUlsResultType.Strain2:
                                case ConcreteUlsResultType.CoeffKc:
                                case ConcreteUlsResultType.Neutral:
                                case ConcreteUlsResultType.SlabCoeff:
                                    return true;
                            }
                        else if (usData.Reinforcement != null)
                            switch (dRDDrawingSetup.ReinforcementUlsResultType)
                            {
                                case ReinforcementUlsResultType.CoeffKzLimit:
                                case ReinforcementUlsResultType.CoeffKzToMax:
                                case ReinforcementUlsResultType.Ductility:
                                case ReinforcementUlsResultType.CoeffAlfa:
                                case ReinforcementUlsResultType.ReinforcementStress:
                                    return true;
                            }
                        else if (usData.Tendon != null)
                            switch (dRDDrawingSetup.ReinforcementUlsResultType)
                            {
                                case ReinforcementUlsResultType.CoeffKzLimit:
                                case ReinforcementUlsResultType.CoeffKzToMax:
                                case ReinforcementUlsResultType.Ductility:
                                case ReinforcementUlsResultType.CoeffAlfa:
                                case ReinforcementUlsResultType.ReinforcementStress:
                                    return true;
                            }
                    }
                    // Reaching a break means no listed type matched, which ends in the final
                    // false.
                    break;
                case CheckSetupData.TypeTable.BondModel:
                    var fatResult = checkResultsData?.UlsStrength.Values.FirstOrDefault(ky => ky.ActualItemData.ItemId == setupData.ActualItemId && ky.ActualItemData.CommandId == setupData.ActualItemCommandId && ky.ActualItemData.ActualItemTableType == setupData.ActualItemTableType);
                    if (fatResult != null)
                        switch (dRDDrawingSetup.BondModelResultType)
                        {
                            case BondModelResultType.BondStress1:
                            case BondModelResultType.BondStress2:
                            case BondModelResultType.BondStress3:
                            case BondModelResultType.Slip:
                            case BondModelResultType.SlippingStrainDiff:
                            case BondModelResultType.SlippingStrain:
                                return true;
                        }
                    break;
                case CheckSetupData.TypeTable.CrackWidth:
                    // Crack width values are available only when the selected item is a
                    // reinforcement item.
                    if (setupData.ActualItemTableType == CheckSetupData.ItemTableType.Reinforcement)
                        switch (dRDDrawingSetup.CrackWidthResultType)
                        {
                            case CrackWidthResultType.CrackWidthMax:
                            case CrackWidthResultType.CrackWidthX:
                            case CrackWidthResultType.CrackWidthZ:
                                return true;
                        }
                    break;
                // Stress limitation and deflection checks need no stored result lookup; the
                // selected result type alone decides.
                case CheckSetupData.TypeTable.StressLimitation:
                    switch (dRDDrawingSetup.StressLimitationResultType)
                    {
                        case StressLimitationResultType.SigmaC:
                        case StressLimitationResultType.SigmaS:
                            return true;
                    }
                    break;
                case CheckSetupData.TypeTable.CheckDeflection:
                    switch (dRDDrawingSetup.SLSDeflectionType)
                    {
                        case SLSDeflectionType.Deflection:
                        case SLSDeflectionType.DeflectionDiff:
                        case SLSDeflectionType.UltimateCurvature:
                        case SLSDeflectionType.UltimateCurvatureDiff:
                            return true;
                    }
                    break;
                // The auxiliary branch first checks the auxiliary type, then the sub type that the
                // matching GetResultData helper switches on.
                case CheckSetupData.TypeTable.Auxiliary:
                    switch (dRDDrawingSetup.AuxiliaryResultType)
                    {
                        case AuxiliaryResultType.DeflectedShape:
                            switch (dRDDrawingSetup.DeflectionResultType)
                            {
                                case DeflectionResultType.Ux:
                                case DeflectionResultType.Uy:
                                    return true;
                            }
                            break;
                        case AuxiliaryResultType.TensileStrain:
                            // Tensile strain is never available, consistent with
                            // GetResultDataAuxilary returning null for it.
                            return false;
                        case AuxiliaryResultType.ReinforcementRatio:
                            switch (dRDDrawingSetup.ReinforcementRatioResultType)
                            {
                                case ReinforcementRatioResultType.Effective:
                                case ReinforcementRatioResultType.Geometric:
                                    return true;
                            }
                            break;
                        case AuxiliaryResultType.TensorConcrete:
                            switch (dRDDrawingSetup.ConcreteUlsResultType)
                            {
                                case ConcreteUlsResultType.StressX:
                                case ConcreteUlsResultType.StressY:
                                case ConcreteUlsResultType.StressXY:
                                case ConcreteUlsResultType.StrainX:
                                case ConcreteUlsResultType.StrainY:
                                case ConcreteUlsResultType.StrainXY:
                                case ConcreteUlsResultType.DistcutnError:
                                case ConcreteUlsResultType.MuVed:
                                case ConcreteUlsResultType.Sigma1:
                                case ConcreteUlsResultType.Sigma2:
                                case ConcreteUlsResultType.Directions:
                                    return true;
                            }
                            break;
                    }
                    break;
            }
            // Default for every combination not listed above.
            return false;
        }

        /// <summary>
        /// Converts a relative position inside one finite element into a distance from the start of
        /// the member that contains it. For example, with elements of lengths 2, 3 and 4, the
        /// second element at position 0.5 gives 2 + 0.5 × 3 = 3.5.
        /// </summary>
        private double GetPosition(IDRDResult result, int femelem1D, double position)
        {
            foreach(var item in result.AnalysisModel.MapStructuralElem1D)
            {
                // A member is walked only if its element list contains the requested id, so the
                // inner loop always reaches that element and returns.
                if(item.Value.Any(el => el.ID == femelem1D))
                {
                    double length = 0.0;
                    foreach(var el in item.Value)
                    {
                        if(el.ID == femelem1D)
                        {
                            // Lengths of the elements before the target were already summed in
                            // list order, so the order of the mapped list defines the distance.
                            length += position * el.Length;
                            return length;
                        }else
                            length += el.Length;
                    }
                }
            }            
            // NaN signals that no member contains the given element id.
            return double.NaN;
        }

        #endregion
        private void WriteData_Report(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
           
        }
        #region BOM

        /// <summary>
        /// Builds the bill of materials drawing for the model, using presenter settings chosen for
        /// a schematic view.
        /// </summary>
        public Scene2D BillOfMaterialScene(IDRModel2D model2D, BOMSetupData bomSetupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting)
        {
            Scene2D scene2D = new Scene2D();

            // The presenter shows supports and filled regions with detailed bar ends. Grid, loads,
            // cut lines, reinforcement, solver data, local axes and item name labels are turned
            // off, and no item id or command id is set.
            DRModel2DPresenterSetup setup = new DRModel2DPresenterSetup()
            {
                //presenter properties
                DrawGrid = false,
                DrawInputLoad = false,
                DrawCutLine = false,
                DrawReinforcement = false,
                DrawSupports = true,
                DrawSolverData = false,
                ActualItemId = -1,
                ActualItemCommandId = Guid.Empty,
                TypeIdentStr = "drdBOM",
                LabelModelItemName = false,
                PaletteSetting = new PaletteSettingData(paletteSetting),
                FillRegion = true,
                DrawLcs = false,
                BarEndsDrawingType = BarEndsDrawingType.Detail,
            };

            // The scene is produced by the BOM scheme presenter; the Scene2D created above is not
            // the one returned.
            return new DRModel2DPresenter_BOMScheme(model2D, setup,0,700).PresentBOMScheme();
        }
        #endregion
    }
}
