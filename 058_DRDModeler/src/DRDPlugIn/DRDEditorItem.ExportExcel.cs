/*
 * Exports nonlinear analysis results of a 2D wall model to Excel workbooks through
 * ResultOutputMakerXls. SaveResultIncrementsExcel writes a single result, builds each file name
 * from the given path and the calculation case name, and for an SLS result writes one workbook per
 * SLS model. SaveActualResultIncrementsExcel writes one workbook for the value currently chosen in
 * the check and drawing setups. There, GetXlsValue turns that choice into an XlsValueType,
 * FilterResults keeps the results that match it, and the SLS crack width and stress limitation
 * check values are built only when that value counts as SLS. Both methods take walls,
 * reinforcement, supports, the first case's impulses, cut lines and setups from the model.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Presentation2D;
using GALVENO.Services;
using GALVENO.Services.NonConformity;
using DRDModeler.Data;
using SyneLin.Common;
using SyneLin.Controls.Error;
using SyneLin.Controls.LogControl;
using SyneLin.Controls.Widgets;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Controlers;
using SyneLin.DRDesignCalculator.Messages;
using SyneLin.DRDesignCalculator.Result;
using System.Linq;
using CI.CalcTaskObjCompositor;
using CI.CalcTaskTypes;
using CI.Common;
using CI.Common.Drawing2D;
using CI.CrossSection;
using CI.DXFReader;
using CI.Geometry2D;
using CI.GraphicModel;
using CI.GraphicModel.CalcTask;
using CI.GraphicModel.DiagramResults;
using CI.LibrariesPresentationWpf;
using CI.Presentation2D.Widgets;
using CI.Presentation2D.Widgets.ViewOptions;
using CI.Presentation2D.Widgets.ViewOptions.Diagrams;
using CI.PresentationCommon;
using CI.SceneDrw2D;
using CI.ServicesPresentTypes;
using DRDModeler.Data.AppContents;
using DRDModeler.Data.SelectionIsolines;
using SyneLin.Contract;
using SyneLin.Contract.UndoStorage;
using DRDModeler.DRDControls.Commands;
using DRDModeler.DRDControls.ViewModels;
using DRDModeler.DRDPlugIn.Analysis;
using DRDModeler.DRDPlugIn.Analysis.Check;
using DRDModeler.DRDPlugIn.Commands;
using DRDModeler.DRDPlugIn.Commands.Design;
using DRDModeler.DRDPlugin.ErrorMessage;
using DRDModeler.ErrorLog;
using SyneLin.DRDesignCalculator.Model;
using SyneLin.DRDesignPresenter.Commands;
using CI.ControlLibraryWpf.Dialogs;
using CI.ControlLibraryWpf.Controllers.Base;
using CI.ControlLibraryWpf.Dialogs.FileBased;
using CI.ControlLibraryWpf.Dialogs.FileBased.Widgets;
using SyneLin.DataAnalysis;
using SyneLin.DRDesign.Endpoints.Support.Spring;
using SyneLin.DRDesignCalculator.Check.Concrete;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Settings;
using IdeaVisualisationForVS.UIIntegration;
using SyneLinDataBase.Materials;
using PrideZa.Diagnostics;
using SyneLin.DRDesignCalculator.Result.Concrete;
using SyneLin.DRDesignCalculator.Result.Concrete.Evaluations;
using SyneLin.DRDesignCalculator.Result.Reinforcement;
using SyneLin.DRDesignCalculator.Result.Tendon;
using EvalThreadParam = DRDModeler.Data.SelectionIsolines.EvalThreadParam;


namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem
    {
        /// <summary>
        /// Writes the given result and returns the path of the file it wrote last. A Standard
        /// combination gives one file and an SLS combination one file per model of the SLS result.
        /// Any other combination type writes nothing and returns the path as passed. The CSA
        /// arguments are forwarded only in the Standard branch.
        /// </summary>
        public string SaveResultIncrementsExcel(SyneLin.DRDesign.IDRModel2D model2D, SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear res, string path, bool useCSA, double csaRadius, double csaMinRatioRadius)
        {
            string ext = System.IO.Path.GetExtension(path);
            // The base path has no extension and is the prefix of every generated file name. For
            // example, "C:\out\res.xlsx" gives the base "C:\out\res" and the extension ".xlsx".
            string defaultPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path));
            if (res.CalcCase.CombinationType == CombinationType.Standard)
            {
                // The case name goes before the extension, so with case "LC1" the example becomes
                // "C:\out\res_LC1.xlsx".
                path = string.Format("{0}_{1}{2}", defaultPath, res.CalcCase.Name, ext);
                string version = SettingsStorage.GetAssemblyVersion(GetType());
                // The output maker gets a list holding only this result, plus the assembly version
                // read just above.
                ResultOutputMakerXls outMaker = new ResultOutputMakerXls(new List<SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear>() { res }, version);

                // get cut lines for wall model
                IList<CutLine2D> cutLines = GetModelCutLines(model2D, DataWs);

                // Impulses always come from the model's first case, whatever case the result
                // belongs to.
                outMaker.CreateOutput(path, model2D.Member.Parts.OfType<Wall2D>(), model2D.Member.AllReinforcements, model2D.Member.AllTendons, model2D.Member.Supports, model2D.Cases.FirstOrDefault().Impulses, model2D.PhysicalParameters, cutLines, useCSA, csaRadius, csaMinRatioRadius, model2D.AnalysisSetup, model2D.ConcreteSetup);
            }
            else if (res.CalcCase.CombinationType == CombinationType.SLS)
            {
                #region Check

                // The crack width check is looked up with no material and a zero combination
                // argument. When it exists, two check values are built from the same short-term
                // and long-term limits and differ only in the model type they carry; the loop
                // below picks one of them for each model.
                OneCheck check = GetSLSResultCheck(CheckSLSType.CrackWidth, CheckMaterialType.NotDefined, 0);
                // Each of the three check values stays null when GetSLSResultCheck finds no
                // matching check, and it is then passed on to CreateOutputSLS as null.
                CrackCheckValue1D sstValShr = null;
                CrackCheckValue1D sstValLt = null;
                if (check != null)
                {
                    // Both limits come from the workspace crack width settings, which are read
                    // once for both check values.
                    CheckCrackWidthSetting crackSett = CheckDispatcher.GetCrackWidthSettings(myWsData);
                    sstValShr = new CrackCheckValue1D(check.CheckName, DRDResultModelSLS.ModelType.ShortTerm, crackSett.GetWstLimit(), crackSett.GetWltLimit());
                    sstValLt = new CrackCheckValue1D(check.CheckName, DRDResultModelSLS.ModelType.LongTerm, crackSett.GetWstLimit(), crackSett.GetWltLimit());
                }

                // The concrete stress check uses the case's predefined check combination and looks
                // up its coefficient by check reference. The reinforcement check below uses zero
                // and looks up its coefficient by check name instead.
                check = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Concrete, res.CalcCase.PredefinedCheckCombination);
                StressLimitationCheckValue2D sdcVal = null;
                if (check != null)
                {
                    sdcVal = new StressLimitationCheckValue2D(check.CheckName, check.CheckReference,
                        SetupCoefficient.GetValue(DRDesignSetup, check.CheckReference));
                }

                check = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Reinforcement, 0);
                StressLimitationCheckValue1D sscVal = null;
                if (check != null)
                    sscVal = new StressLimitationCheckValue1D(check.CheckName,
                        SetupCoefficient.GetValue(DRDesignSetup, check.CheckName));

                #endregion

                // The version is read once and shared by every per-model workbook.
                string version = SettingsStorage.GetAssemblyVersion(GetType());

                // Each SLS model of the result gets its own output maker, which holds only that
                // model's result.
                foreach (DRDResultModelSLS modelRes in (res as DRDResultSLS).Models)
                {
                    // The model type name joins the file name, for example
                    // "C:\out\res_LC1_ShortTerm.xlsx". Because path is reassigned on each pass,
                    // the method returns the last model's file, or the caller's path when there
                    // are no models.
                    path = string.Format("{0}_{1}_{2}{3}", defaultPath, res.CalcCase.Name, modelRes.Model.ToString(), ext);
                    ResultOutputMakerXls outMaker = new ResultOutputMakerXls(new List<SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear>() { modelRes }, version);

                    // get cut lines for wall model
                    IList<CutLine2D> cutLines = GetModelCutLines(model2D, DataWs);

                    // Short-term models get the short-term crack value and every other model gets
                    // the long-term one. Tendons, physical parameters and the CSA arguments are
                    // not part of the SLS output.
                    outMaker.CreateOutputSLS(path, model2D.Member.Parts.OfType<Wall2D>(), model2D.Member.AllReinforcements, model2D.Member.Supports, model2D.Cases.FirstOrDefault().Impulses, cutLines, modelRes.Model == DRDResultModelSLS.ModelType.ShortTerm ? sstValShr : sstValLt, sdcVal, sscVal, model2D.AnalysisSetup, model2D.ConcreteSetup);
                }
            }
            return path;
        }

        /// <summary>
        /// Maps the table selected in the check setup to the XlsValueType the export should write,
        /// using the result type chosen for that table in the drawing setup. For the ULS strength
        /// and stress limitation tables the actual item type is also taken into account. Any
        /// combination without a matching case below returns FluentInterface, including the Summary
        /// table and the reinforcement ratio and reinforcement model type views.
        /// </summary>
        private static ResultOutputMakerXls.XlsValueType GetXlsValue(CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup)
        {
            CheckSetupData.TypeTable type = checkSetupData.SelectedTable;
            // This default is what comes back whenever no inner case assigns a value.
            ResultOutputMakerXls.XlsValueType ret = ResultOutputMakerXls.XlsValueType.FluentInterface;
            CheckSetupData.ItemTableType item;
            switch (type)
            {
                case CheckSetupData.TypeTable.UlsStrength:
                    item = checkSetupData.ActualItemTableType;
                    switch (item)
                    {
                        case CheckSetupData.ItemTableType.Concrete:
                            switch (drawingSetup.ConcreteUlsResultType)
                            {
                                case ConcreteUlsResultType.CheckStress:
                                    ret = ResultOutputMakerXls.XlsValueType.ConcreteStressLimitation;
                                    break;
                                case ConcreteUlsResultType.CheckStrain:
                                    ret = ResultOutputMakerXls.XlsValueType.ConcreteStrainLimitation;
                                    break;
                                case ConcreteUlsResultType.StressEq:
                                    ret = ResultOutputMakerXls.XlsValueType.ConcreteStressEqFuncValue;
                                    break;
                                case ConcreteUlsResultType.StrainEq:
                                    ret = ResultOutputMakerXls.XlsValueType.ConcreteStrainEqFuncValue;
                                    break;
                                case ConcreteUlsResultType.Directions:
                                    ret = ResultOutputMakerXls.XlsValueType.ConcreteInteractionState;
                                    break;
                                case ConcreteUlsResultType.CoeffKc:
                                    ret = ResultOutputMakerXls.XlsValueType.ConcreteNonlinearityCoefficient;
                                    break;
                            }
                            break;
                        case CheckSetupData.ItemTableType.Reinforcement:
                            switch (drawingSetup.ReinforcementUlsResultType)
                            {
                                case ReinforcementUlsResultType.CheckStress:
                                    ret = ResultOutputMakerXls.XlsValueType.ReinforcementStressLimitation;
                                    break;
                                case ReinforcementUlsResultType.CheckStrain:
                                    ret = ResultOutputMakerXls.XlsValueType.ReinforcementStrainLimitation;
                                    break;
                                case ReinforcementUlsResultType.CheckYieldStress:
                                    ret = ResultOutputMakerXls.XlsValueType.ReinforcementYieldStressLimitation;
                                    break;
                                case ReinforcementUlsResultType.EpsX:
                                    ret = ResultOutputMakerXls.XlsValueType.ReinforcementEpsx;
                                    break;
                                case ReinforcementUlsResultType.StressX:
                                    ret = ResultOutputMakerXls.XlsValueType.ReinforcementStressx;
                                    break;
                            }
                            break;
                        // Tendons are chosen by the reinforcement ULS result type, so the same
                        // drawing choice drives both reinforcement and tendon exports.
                        case CheckSetupData.ItemTableType.Tendon:
                            switch (drawingSetup.ReinforcementUlsResultType)
                            {
                                case ReinforcementUlsResultType.CheckStress:
                                    ret = ResultOutputMakerXls.XlsValueType.TendonStressLimitation;
                                    break;
                                case ReinforcementUlsResultType.CheckStrain:
                                    ret = ResultOutputMakerXls.XlsValueType.TendonStrainLimitation;
                                    break;
                                case ReinforcementUlsResultType.CheckYieldStress:
                                    ret = ResultOutputMakerXls.XlsValueType.TendonYieldStressLimitation;
                                    break;
                                case ReinforcementUlsResultType.EpsX:
                                    ret = ResultOutputMakerXls.XlsValueType.TendonEpsx;
                                    break;
                                case ReinforcementUlsResultType.StressX:
                                    ret = ResultOutputMakerXls.XlsValueType.TendonStressx;
                                    break;
                            }
                            break;
                    }
                    break;
                // Bond results depend only on the bond model result type, not on the item type.
                case CheckSetupData.TypeTable.BondModel:
                    switch (drawingSetup.BondModelResultType)
                    {
                        case BondModelResultType.CheckStrain:
                            ret = ResultOutputMakerXls.XlsValueType.BondStrain;
                            break;
                        case BondModelResultType.CheckStress:
                            ret = ResultOutputMakerXls.XlsValueType.BondStress;
                            break;
                        case BondModelResultType.BondForce:
                            ret = ResultOutputMakerXls.XlsValueType.BondBondForce;
                            break;
                        case BondModelResultType.CheckBondForce:
                            ret = ResultOutputMakerXls.XlsValueType.BondForce;
                            break;
                        case BondModelResultType.Stress:
                            ret = ResultOutputMakerXls.XlsValueType.BondStressFromStrain;
                            break;
                        case BondModelResultType.Eps:
                            ret = ResultOutputMakerXls.XlsValueType.ReinforcementStrainLimitation;
                            break;
                    }
                    break;
                case CheckSetupData.TypeTable.CrackWidth:
                    switch (drawingSetup.CrackWidthResultType)
                    {
                        case CrackWidthResultType.CheckValue:
                            ret = ResultOutputMakerXls.XlsValueType.CrackCheckValue;
                            break;
                        case CrackWidthResultType.W:
                            ret = ResultOutputMakerXls.XlsValueType.CrackWk;
                            break;
                        case CrackWidthResultType.Sr:
                            ret = ResultOutputMakerXls.XlsValueType.CrackSrm;
                            break;
                    }
                    break;
                // Only concrete and reinforcement items are mapped here; any other item type keeps
                // the default.
                case CheckSetupData.TypeTable.StressLimitation:
                    item = checkSetupData.ActualItemTableType;
                    switch (item)
                    {
                        case CheckSetupData.ItemTableType.Concrete:
                            switch (drawingSetup.StressLimitationResultType)
                            {
                                case StressLimitationResultType.CheckValue:
                                    ret = ResultOutputMakerXls.XlsValueType.StressLimitationConcreteCheckValue;
                                    break;
                                case StressLimitationResultType.Sigma:
                                    ret = ResultOutputMakerXls.XlsValueType.StressLimitationConcreteSigma;
                                    break;
                            }
                            break;
                        case CheckSetupData.ItemTableType.Reinforcement:
                            switch (drawingSetup.StressLimitationResultType)
                            {
                                case StressLimitationResultType.CheckValue:
                                    ret = ResultOutputMakerXls.XlsValueType.StressLimitationReinforcementCheckValue;
                                    break;
                                case StressLimitationResultType.Sigma:
                                    ret = ResultOutputMakerXls.XlsValueType.StressLimitationReinforcementSigma;
                                    break;
                            }
                            break;
                    }
                    break;
                // Only the Deformation check type is mapped, and its value then depends on which
                // SLS deflection type is chosen.
                case CheckSetupData.TypeTable.CheckDeflection:
                    switch (drawingSetup.DeflectionCheckResultType)
                    {
                        case DeflectionCheckResultType.Deformation:
                            switch (drawingSetup.SLSDeflectionType)
                            {
                                case SLSDeflectionType.Immediate:
                                    ret = ResultOutputMakerXls.XlsValueType.CheckDeflectionImmediate;
                                    break;
                                case SLSDeflectionType.LongTerm:
                                    ret = ResultOutputMakerXls.XlsValueType.CheckDeflectionLongterm;
                                    break;
                                case SLSDeflectionType.Increment:
                                    ret = ResultOutputMakerXls.XlsValueType.CheckDeflectionIncremental;
                                    break;
                                case SLSDeflectionType.Total:
                                    ret = ResultOutputMakerXls.XlsValueType.CheckDeflectionTotal;
                                    break;
                            }
                            break;
                    }
                    break;
                case CheckSetupData.TypeTable.Auxiliary:
                    switch (drawingSetup.AuxiliaryResultType)
                    {
                        case AuxiliaryResultType.DeflectedShape:
                            switch (drawingSetup.DeflectionResultType)
                            {
                                // The deformed shape and isobands views export the x displacement,
                                // the same as Ux.
                                case DeflectionResultType.Deformed:
                                case DeflectionResultType.DeformedIsoBands:
                                case DeflectionResultType.Ux:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryUx;
                                    break;
                                case DeflectionResultType.Uy:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryUy;
                                    break;
                                case DeflectionResultType.Fiz:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryFiz;
                                    break;
                            }
                            break;
                        case AuxiliaryResultType.ReinforcementRatio:
                            switch (drawingSetup.ReinforcementRatioResultType)
                            {
                                // Both ratio types leave ret at its default, and so do the two
                                // reinforcement model types below.
                                case ReinforcementRatioResultType.Effective:
                                    break;
                                case ReinforcementRatioResultType.Geometric:
                                    break;
                            }
                            break;
                        case AuxiliaryResultType.ReinforcementModelTypes:
                            switch (drawingSetup.ReinforcementModelType)
                            {
                                case ReinforcementModelType.TensionStiffening:
                                    break;
                                case ReinforcementModelType.CrackWidth:
                                    break;
                            }
                            break;
                        // Concrete tensor values reuse the concrete ULS result type, and
                        // Directions maps to the same interaction state as in the ULS strength
                        // table.
                        case AuxiliaryResultType.TensorConcrete:
                            switch (drawingSetup.ConcreteUlsResultType)
                            {
                                case ConcreteUlsResultType.Strain1:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStrain1;
                                    break;
                                case ConcreteUlsResultType.Strain2:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStrain2;
                                    break;
                                case ConcreteUlsResultType.Stress1:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStress1;
                                    break;
                                case ConcreteUlsResultType.Stress2:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStress2;
                                    break;
                                case ConcreteUlsResultType.StrainX:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStrainx;
                                    break;
                                case ConcreteUlsResultType.StrainY:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStrainy;
                                    break;
                                case ConcreteUlsResultType.StrainXY:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStrainxy;
                                    break;
                                case ConcreteUlsResultType.StressX:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStressx;
                                    break;
                                case ConcreteUlsResultType.StressY:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStressy;
                                    break;
                                case ConcreteUlsResultType.StressXY:
                                    ret = ResultOutputMakerXls.XlsValueType.AuxiliaryStressxy;
                                    break;
                                case ConcreteUlsResultType.Directions:
                                    ret = ResultOutputMakerXls.XlsValueType.ConcreteInteractionState;
                                    break;
                            }
                            break;
                    }
                    break;
                case CheckSetupData.TypeTable.Summary:
                    break;
            }
            return ret;
        }


        /// <summary>
        /// Keeps the results that match the kind of value being exported and reports through sls
        /// whether that kind is SLS. A static case is kept when its combination's SLS status
        /// matches sls, while a non-static case is kept only for non-SLS values. For example, with
        /// sls false a static Standard result and any non-static result are kept, and a static SLS
        /// result is dropped.
        /// </summary>
        private static IList<SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear> FilterResults(IList<SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear> results, ResultOutputMakerXls.XlsValueType xlsValue, out bool sls)
        {
            List<SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear> ret = new List<SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear>();
            // SLS is decided by enum comparison: every XlsValueType whose underlying value exceeds
            // that of AuxiliaryStressxy counts as SLS. This means the order of values in the enum
            // drives the filter.
            sls = xlsValue > ResultOutputMakerXls.XlsValueType.AuxiliaryStressxy;
            foreach (SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear calcRes in results)
            {
                if (calcRes.CalcCase.CalcCaseType == CalcCaseType.Static)
                {
                    if (!sls && calcRes.CalcCase.CombinationType != CombinationType.SLS)
                        ret.Add(calcRes);
                    else if (sls && calcRes.CalcCase.CombinationType == CombinationType.SLS)
                        ret.Add(calcRes);
                }
                else
                {
                    if (!sls)
                        ret.Add(calcRes);
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes one workbook at the given path, left unchanged, holding every result that
        /// FilterResults keeps for the selected value, and returns that same path. The SLS check
        /// values are built only when the value counts as SLS; otherwise they reach
        /// CreateActualOutput as null.
        /// </summary>
        public string SaveActualResultIncrementsExcel(SyneLin.DRDesign.IDRModel2D model2D, IList<SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear> results, CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, string path, bool useCSA, double csaRadius, double csaMinRatioRadius)
        {
            // The selected value decides both which results are exported and whether the SLS check
            // values are needed.
            ResultOutputMakerXls.XlsValueType xlsValue = GetXlsValue(checkSetupData, drawingSetup);
            bool sls;
            IList <SyneLin.DRDesignCalculator.Result.IDRDResultNonLinear> filtered = FilterResults(results, xlsValue, out sls);

            #region Check
            CrackCheckValue1D sstValShr = null;
            CrackCheckValue1D sstValLt = null;
            if (sls)
            {
                OneCheck check = GetSLSResultCheck(CheckSLSType.CrackWidth, CheckMaterialType.NotDefined, 0);
                if (check != null)
                {
                    CheckCrackWidthSetting crackSett = CheckDispatcher.GetCrackWidthSettings(myWsData);
                    sstValShr = new CrackCheckValue1D(check.CheckName, DRDResultModelSLS.ModelType.ShortTerm, crackSett.GetWstLimit(), crackSett.GetWltLimit());
                    sstValLt = new CrackCheckValue1D(check.CheckName, DRDResultModelSLS.ModelType.LongTerm, crackSett.GetWstLimit(), crackSett.GetWltLimit());
                }
            }

            StressLimitationCheckValue2D sdcVal = null;
            if (sls)
            {
                // Here the concrete stress check uses the fixed argument 65280 in place of a
                // case's PredefinedCheckCombination, which the single-result export uses.
                OneCheck check = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Concrete, 65280);
                if (check != null)
                {
                    sdcVal = new StressLimitationCheckValue2D(check.CheckName, check.CheckReference,
                        SetupCoefficient.GetValue(DRDesignSetup, check.CheckReference));
                }
            }

            StressLimitationCheckValue1D sscVal = null;
            if (sls)
            {
                OneCheck check = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Reinforcement, 0);
                if (check != null)
                    sscVal = new StressLimitationCheckValue1D(check.CheckName, SetupCoefficient.GetValue(DRDesignSetup, check.CheckName));
            }

            #endregion
            string version = SettingsStorage.GetAssemblyVersion(GetType());
            // A single output maker takes the whole filtered list, so all kept results go into the
            // same file.
            ResultOutputMakerXls outMaker = new ResultOutputMakerXls(filtered, version);

            // get cut lines for wall model
            IList<CutLine2D> cutLines = GetModelCutLines(model2D, DataWs);

            // The crack values are passed long-term first, then short-term.
            outMaker.CreateActualOutput(xlsValue, path, model2D.Member.Parts.OfType<Wall2D>(), model2D.Member.AllReinforcements, model2D.Member.AllTendons, model2D.Member.Supports, model2D.Cases.FirstOrDefault().Impulses, model2D.PhysicalParameters, cutLines, useCSA, csaRadius, csaMinRatioRadius, model2D.AnalysisSetup, model2D.ConcreteSetup, sstValLt, sstValShr, sdcVal, sscVal);
            return path;
        }
    }
}
