/*
 * Exposes the nonlinear design results of the 2D model to scripts, to check tables and to .xlsx
 * spreadsheet export. DRDResultsIncrements builds the increment-coefficient lists for each
 * calculation case, and GetCheckResultsData fills a CheckResultsData through a fixed sequence of
 * CheckDispatcher calls. GetLoadResultant sums the load of one case about a reference point. The
 * export methods ask for a file name, show a wait cursor and pass the results to writers that
 * produce one workbook per increment. The isDeletedResults flag is shared state:
 * SetFlagClearResultItem sets it, and GetCheckResultsData clears the stored results and resets it
 * the next time check results are found.
 */
using GALVENO.StructModel.CrossSection;
using GALVENO.StructModel.DataModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Material.Concrete;
using GALVENO.StructModel.Reinforcement;
using GALVENO.StructModel.Representation.Wpf;
using DRDModeler.Data;
using DRDModeler.ReportOutput;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Enums;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Calculator;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Drw2D;
using SyneLin.OpenModel.BuilderCode;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.DataModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Reinforcement;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Section;
using SyneLin.PictureGalleryUI;
using SyneLin.TemplateFileManagerUI;
using SyneLin.WsBase;
using SyneLin.WsDRDesignServiceBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.ReportTools;
using PrideZa.Translation;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Point = System.Windows.Point;
using SyneLin.OpenModel.Connection;
namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDRDEditorContext, IDRDesignDataRepository, IDisposable
    {
        //DRDesignDRModel2DClearSript.IScriptExecutionContext Members
        public Dictionary<int, Dictionary<SubCaseType, List<float>>> DRDResultsIncrements(CheckSetupData checkSetupData)
        {
            // The lookup holds the increments taken from the setup under key 0 and the increments
            // reported by each case's result under that case's Id; both the model and the case map
            // must exist or null is returned.
            var calcCases = GetCalcCasesInModel();
            if (this.DRDesignModel2D != null && calcCases != null)
            {
                // Keys are added with Add, so a calculation case whose Id is 0 or repeats another
                // case's Id makes Add throw.
                var inc = new Dictionary<int, Dictionary<SubCaseType, List<float>>>();

                // The setup-derived entry under key 0 is built only when no setup is given or the
                // selection is not ForCurrent; in ForCurrent mode the result holds only the
                // current case's entry.
                if (checkSetupData == null || checkSetupData.CurrentExtremCaseItemData != CaseCaseSelectType.ForCurrent)
                {
                    // One list per subcase: prestressing, permanent and variable. A list stays
                    // empty when the model has no loads of that kind.
                    List<float> lpre = new List<float>();
                    List<float> lpot = new List<float>();
                    List<float> lmv = new List<float>();

                    bool hasDRDesignSetupInc = (DRDesignSetup.NonEquidistantIncrementPrestressing != null
                        && DRDesignSetup.NonEquidistantIncrementPrestressing.Count > 0);
                    bool hasDRDesignSetup1 = (DRDesignSetup.NonEquidistantIncrement != null
                        && DRDesignSetup.NonEquidistantIncrement.Count > 0);                        
                    bool hasDRDesignSetup2 = (DRDesignSetup.NonEquidistantIncrementVariable != null
                        && DRDesignSetup.NonEquidistantIncrementVariable.Count > 0);
                    
                    // Explicit non-equidistant lists are used only when the option is on and all
                    // three lists are non-empty; if any one is missing, every kind falls back to
                    // equal steps.
                    if (DRDesignSetup.UseNonEquidistantIncrements && (hasDRDesignSetupInc && hasDRDesignSetup1 && hasDRDesignSetup2))
                    {
                        if (DRDesignModel2D.Cases.Any(lc => lc.PrestressingImpulses.Any()) || DRDesignModel2D.Cases.Any(lc => lc.Tendons.Any()))
                        {
                            foreach (var x in DRDesignSetup.NonEquidistantIncrementPrestressing)
                                lpre.Add((float)x);
                        }
                            // Plain Impulses count as both permanent and variable load, so a model
                            // with only plain impulses fills both the permanent and the variable
                            // list.
                            if (DRDesignModel2D.Cases.Any(lc => lc.PermanentImpulses.Any()) || DRDesignModel2D.Cases.Any(lc => lc.Impulses.Any()))
                        {
                            foreach (var x in DRDesignSetup.NonEquidistantIncrement)
                                lpot.Add((float)x);
                        }
                        if (DRDesignModel2D.Cases.Any(lc => lc.VariableImpulses.Any()) || DRDesignModel2D.Cases.Any(lc => lc.Impulses.Any()))
                        {
                            foreach (var x in DRDesignSetup.NonEquidistantIncrementVariable)
                                lmv.Add((float)x);
                        }
                    }
                    else
                    {
                        // Equal steps are i/n for i = 1..n, with n raised to at least 1. For
                        // example, NumberOfIncrement = 4 gives 0.25, 0.5, 0.75, 1.0, and 0 gives
                        // the single step 1.0, so the last step is always full load.
                        if (DRDesignModel2D.Cases.Any(lc => lc.PrestressingImpulses.Any()) || DRDesignModel2D.Cases.Any(lc => lc.Tendons.Any()))
                        {
                            for (int i = 1; i <= Math.Max(this.DRDesignSetup.NumberOfIncrementPrestressing, 1); i++)
                                lpre.Add((float)(i * 1.0) / Math.Max(this.DRDesignSetup.NumberOfIncrementPrestressing, 1));
                        }
                        if (DRDesignModel2D.Cases.Any(lc => lc.PermanentImpulses.Any()) || DRDesignModel2D.Cases.Any(lc => lc.Impulses.Any()))
                        {
                            for (int i = 1; i <= Math.Max(this.DRDesignSetup.NumberOfIncrement, 1); i++)
                                lpot.Add((float)(i * 1.0) / Math.Max(this.DRDesignSetup.NumberOfIncrement, 1));
                        }
                        if (DRDesignModel2D.Cases.Any(lc => lc.VariableImpulses.Any()) || DRDesignModel2D.Cases.Any(lc => lc.Impulses.Any()))
                        {
                            for (int i = 1; i <= Math.Max(this.DRDesignSetup.NumberOfIncrementVariable, 1); i++)
                                lmv.Add((float)(i * 1.0) / Math.Max(this.DRDesignSetup.NumberOfIncrementVariable, 1));
                        }
                    }
                    // Stored under key 0 even when all three lists are empty, so this entry alone
                    // makes the result non-null.
                    inc.Add(0, new Dictionary<SubCaseType, List<float>> { { SubCaseType.SCC_Prest_0, lpre }, { SubCaseType.SCC_Perm_0, lpot }, { SubCaseType.SCC_Var_0, lmv } });
                }

                foreach (var calcCase in calcCases)
                {
                    // In ForCurrent mode only the case matching ActualIdLoadCase is processed;
                    // otherwise every case in the model is.
                    if (checkSetupData == null || checkSetupData.CurrentExtremCaseItemData != CaseCaseSelectType.ForCurrent
                        || calcCase.Key == checkSetupData.ActualIdLoadCase)
                    {
                        // The result is requested for a map holding just this one case, so each
                        // entry reflects a single case's own increments.
                        var lcDic = new Dictionary<int, DRCalcCase> { { calcCase.Key, calcCase.Value } };
                        // Every combination type other than SLS is treated as ULS when the result
                        // is fetched.
                        var combinType = (calcCase.Value.CombinationType == CombinationType.SLS ? CombinationType.SLS : CombinationType.ULS);

                        var mr = GetDRDResultForDrawing(this.DRDesignModel2D, lcDic, combinType);
                        // Cases with no computed result or no increment coefficients get no entry.
                        if (mr != null && mr.IncrementCoeffs != null && mr.IncrementCoeffs.Any())
                        {
                            var dic = new Dictionary<SubCaseType, List<float>>();

                            // Each subcase's list is kept only for matching case types:
                            // prestressing for SLS or Mix, permanent for Constant or Mix, variable
                            // for Variable or Mix.
                            var ilist = mr.SubCaseIncrementCoeffs(SubCaseType.SCC_Prest_0);
                            if (ilist != null && ilist.Any() && (mr.CalcCase.CalcCaseType == CalcCaseType.SLS || mr.CalcCase.CalcCaseType == CalcCaseType.Mix))
                            {
                                dic.Add(SubCaseType.SCC_Prest_0, ilist.ToList());
                            }
                            ilist = mr.SubCaseIncrementCoeffs(SubCaseType.SCC_Perm_0);
                            if (ilist != null && ilist.Any() && (mr.CalcCase.CalcCaseType == CalcCaseType.Constant || mr.CalcCase.CalcCaseType == CalcCaseType.Mix))
                            {
                                dic.Add(SubCaseType.SCC_Perm_0, ilist.ToList());
                            }
                            ilist = mr.SubCaseIncrementCoeffs(SubCaseType.SCC_Var_0);
                            if (ilist != null && ilist.Any() && (mr.CalcCase.CalcCaseType == CalcCaseType.Variable || mr.CalcCase.CalcCaseType == CalcCaseType.Mix))
                            {
                                dic.Add(SubCaseType.SCC_Var_0, ilist.ToList());
                            }

                            // The entry is keyed by the result's own case Id, which may differ
                            // from the loop key; the inner map can be empty when no subcase passes
                            // its filter.
                            inc.Add(mr.CalcCase.Id, dic);
                        }
                    }
                }
                int count = inc.Count;
                // Callers get null rather than an empty dictionary when nothing was collected.
                return (count > 0 ? inc : null);
            }
            return null;
        }

        //DRDesignDRModel2DClearSript.IScriptExecutionContext Members
        public IDRDSetup GetDrdSetup()
        {
            return this.DRDesignSetup;
        }

        //DRDesignDRModel2DClearSript.IScriptExecutionContext Members
        public LibItemData GetDefaultConcreteSetupData(GuidParam codeType)
        {
            // The code-specific setup object is created from the owner's container for the
            // requested code type GUID, and its InitData supplies the default library data
            // returned below.
            var csi = new CodeSetupFactory(myOwner.Container).CreateType(codeType.Value);

            WsLibData initLibData = new WsLibData
            {
                TypeId = codeType.Value,
                LibData = csi.CreateDefine().InitData
            };

            var drdSetup = new DRDSetup();
            // The code type is matched against the Eurocode and ACI concrete setup GUIDs to pick
            // the matching concrete setup object.
            var testGuid1 = new Guid(CodeSetupGUID.GetID(CodeType.ConcreteEurocode));
            var testGuid2 = new Guid(CodeSetupGUID.GetID(CodeType.ConcreteACI));
            if (codeType.Value.Equals(testGuid1))
                drdSetup.ConcreteSetup = new GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2();
            else if (codeType.Value.Equals(testGuid2))
                drdSetup.ConcreteSetup = new GALVENO.Services.Setup.Concrete.ACI.ConcSetupACI();
            else
            {
                // Any other code type throws here, after the factory and its define data have
                // already been created.
                throw new NotImplementedException("CreateDesignCode");
            }

            // Runs the code setup's FromSM on the library data and the DRDSetup holding the chosen
            // concrete setup, before the library data is returned.
            csi.FromSM(initLibData.LibData, drdSetup);

            return initLibData.LibData;
        }

        //DRDesignDRModel2DClearSript.IScriptExecutionContext Members
        public void SetFlagClearResultItem()
        {
            // Only sets the flag; the stored results are cleared later by GetCheckResultsData,
            // once check results are present.
            this.isDeletedResults = true;
        }

        public CheckResultsData GetCheckResultsData(CheckSetupData setup, bool summaryInfo)
        {

            // Without a model provider nothing is computed and null is returned.
            if (this.ModelProvider != null)
            {
                CheckResultsData ci = CheckResultsData.Default;

                // The cases to check are chosen from the setup; an empty or null map takes the
                // summary-only branch below, or skips the dispatcher entirely.
                IDictionary<int, DRCalcCase> calcCases = GetCalcCases(setup);

                if (calcCases != null && calcCases.Count > 0)
                {
                    // The lambda defers getting the model provider until the dispatcher needs it.
                    var cD = new CheckDispatcher(() => { return this.CalcController.GetModelProvider(this.ModelProvider.ModelDR2D, true); }, DataWs, DRDesignSetup);
                    // All later dispatcher calls depend on this one having loaded the results; if
                    // it reports none, the check tables stay at their defaults but nonconformities
                    // are still added below.
                    bool haveResults = cD.SetCheckResults(calcCases);
                    if (haveResults)
                    {
                        // A pending clear requested through SetFlagClearResultItem runs here,
                        // after fresh results were found, and the flag is reset so it runs once.
                        if (this.isDeletedResults)
                        {
                            this.ClearResults(true, true);
                            this.isDeletedResults = false;
                        }
                        // The increment index and arc-length increment type from the setup select
                        // the load step that every table below reports.
                        int actIncremntIndex = setup.ActualIncrementIndex;
                        ArcLengthIncremetType actArcLengthIncremetType = setup.ArcLengthIncremetType;

                        //
                        // Summary
                        //
                        cD.SetCheckResultSummary(ci, calcCases, actIncremntIndex, actArcLengthIncremetType, summaryInfo, IsDeflectionCheckAvailable());

                        // With summaryInfo set, only the summary and the nonconformities are
                        // filled; the detailed ULS, bond, reaction, auxiliary and SLS tables are
                        // skipped.
                        if (!summaryInfo)
                        {
                            //
                            // Ultimate Limit States Strength
                            //
                            cD.SetCheckResultUlsStrength(ci, calcCases, actIncremntIndex, actArcLengthIncremetType, setup.ResultTableExtreme);

                            //
                            // Bond model
                            //
                            if (DRDesignSetup != null && DRDesignSetup.UseBondModel)
                            {
                                // The flag passed to the bond model check is true unless the table
                                // is set to local extremes.
                                var bLocalMax = setup.ResultTableExtreme != LabelValueType.LocalExtreme;
                                cD.SetCheckResultBondModel(ci, calcCases, actIncremntIndex, actArcLengthIncremetType, bLocalMax);
                            }

                            //
                            // Reaction
                            //
                            cD.SetCheckResultReaction(ci, calcCases, actIncremntIndex, actArcLengthIncremetType);

                            //
                            // Auxilirary results
                            //
                            cD.SetAuxiliraryResults(ci, calcCases, actIncremntIndex, actArcLengthIncremetType);

                            //
                            // Service limit states
                            //

                            //
                            // Code select
                            //
                            CheckData check = new CheckData(myWsData.HeaderData.DesignCode);
                            //
                            // Stress
                            //
                            cD.SetCheckResultStress(ci, calcCases, actIncremntIndex, check, GetSLSModelType(CheckSetupData.TypeTable.StressLimitation, setup.SLSModelType));
                            //
                            // Crack Width
                            //
                            cD.SetCheckResultCrackWidth(ci, calcCases, actIncremntIndex, check, GetSLSModelType(CheckSetupData.TypeTable.CrackWidth, setup.SLSModelType), -1);
                            //
                            // Deflection
                            //     
                            cD.SetCheckResultDeflection(ci, calcCases, actIncremntIndex, check, IsDeflectionCheckAvailable(), false);
                        }

                        //
                        // Nonconformities
                        //
                        cD.SetCheckResultNonconformities(ci, calcCases);
                    }
                }
                else if (summaryInfo)
                {
                    // With no cases to check, a summary is still produced for index -1 and the
                    // Failure increment type, passing the null or empty case map.
                    var cD = new CheckDispatcher(() => { return this.CalcController.GetModelProvider(this.ModelProvider.ModelDR2D, true); }, DataWs, DRDesignSetup);
                    cD.SetCheckResultSummary(ci, calcCases, -1, ArcLengthIncremetType.Failure, summaryInfo, IsDeflectionCheckAvailable());
                }

                // Model nonconformities
                SetModelNonconformities(ci, setup, summaryInfo);

                // Optimization nonconformities
                SetOptimizationResultNonconformities(ci);

                return ci;
            }

            return null;
        }

        private static SLSModelType GetSLSModelType(CheckSetupData.TypeTable table, SLSModelType setupModelType)
        {
            // Delegates to the dispatcher so the model type chosen for each table matches the one
            // used inside CheckDispatcher.
            return CheckDispatcher.GetSLSModelType(table, setupModelType);
        }

        public CheckResultsData GetLoadResultant(DRDDrawingSetup drawingSetup, int refPointOperationId)
        {
            if (this.DRDesignModel2D != null)
            {
                // Only the case selected in the drawing setup is evaluated; an unknown Id yields
                // null.
                DRCalcCase actualCalcCase = this.GetCalcCase(drawingSetup.ActualIdLoadCase);

                if (actualCalcCase != null)
                {
                    var cTools = new DRDCalculationTools(DRDesignModel2D);
                    Point refPoint = new Point();
                    // The reference point stays at the origin unless the Id matches a point
                    // support; supports of other kinds are ignored by the cast.
                    if (refPointOperationId > 0)
                    {
                        var poInSupport = DRDesignModel2D.Member.Supports.FirstOrDefault(s => s.OperationId == refPointOperationId) as PointSupport2D;
                        if (poInSupport != null)
                            refPoint = poInSupport.Point.Point;
                    }

                    LoadImpulse loadImpulse = new LoadImpulse();
                    LoadImpulse impulse = new LoadImpulse();
                    // A coefficient of 1.0 evaluates the full load of the case, not an
                    // intermediate increment.
                    double incrementCoeff = 1.0;
                    // Fills loadImpulse with the summed forces and impulse with the moment about
                    // refPoint.
                    cTools.CalculateResult(actualCalcCase, refPoint, incrementCoeff, ref loadImpulse, ref impulse);

                    CheckResultsData ci = CheckResultsData.Default;
                    // The in-plane Y component is reported as Fz and the Z component of the moment
                    // as My, in a single reaction row with Id 1.
                    ci.Reaction.Add(1, new ReactionResData() { Id = 1, Type = ReactionResData.ReactionType.Load, Fx = loadImpulse.X, Fz = loadImpulse.Y, My = impulse.Z });
                    return ci;
                }
            }
            return null;
        }

        public bool ExportResultsExcel(IDRModel2D model2D, CheckSetupData checkSetupData, BoolParam useCSA, DoubleParam csaRadius, DoubleParam csaMinRatioRadius)
        {
            // ULS results are preferred; SLS results are used only when no ULS result exists for
            // the checked case.
            var mr = this.GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.ULS);

            if (mr == null)
                mr = this.GetDRDResultForDrawing(model2D, checkSetupData, CombinationType.SLS);

            if (mr != null)
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                if (saveFileDialog.ShowDialog() == true)
                {
                    // The current override cursor is saved so the finally block can restore it on
                    // success, on error and on the early return inside the try.
                    Cursor cursor = System.Windows.Input.Mouse.OverrideCursor;
                    try
                    {
                        System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                        // The check is case-sensitive, so a name ending in XLSX writes nothing and
                        // the method returns false.
                        if (saveFileDialog.FileName.EndsWith("xlsx"))
                        {
                            // Whatever path the writer returns is passed straight to
                            // Process.Start.
                            Process.Start(this.SaveResultIncrementsExcel(model2D, mr, saveFileDialog.FileName, useCSA.Value, csaRadius.Value, csaMinRatioRadius.Value));
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An export error is logged and shown to the user instead of being thrown,
                        // and the method then returns false.
                        ideaLogger.LogWarning("Export xls", ex, null);
                        MessageBox.Show(Properties.Resources.ExcelExportError, Properties.Resources.ExcelExport, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        System.Windows.Input.Mouse.OverrideCursor = cursor;
                    }
                }
            }

            return false;
        }

        public bool ExportActualResultsExcel(IDRModel2D model2D, CheckSetupData checkSetupData, DRDDrawingSetup drawingSetup, BoolParam useCSA, DoubleParam csaRadius, DoubleParam csaMinRatioRadius)
        {
            // Unlike ExportResultsExcel, this collects every result of the model; with none, no
            // dialog opens and false is returned.
            var mr = this.GetAllDRDResults(model2D);

            if (mr == null || mr.Count == 0)
                return false;

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
            if (saveFileDialog.ShowDialog() == true)
            {
                Cursor cursor = System.Windows.Input.Mouse.OverrideCursor;
                try
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    if (saveFileDialog.FileName.EndsWith("xlsx"))
                    {
                        // The check and drawing setups go to the writer here, which
                        // ExportResultsExcel does not pass.
                        Process.Start(this.SaveActualResultIncrementsExcel(model2D, mr, checkSetupData, drawingSetup, saveFileDialog.FileName, useCSA.Value, csaRadius.Value, csaMinRatioRadius.Value));
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    ideaLogger.LogWarning("Export xls", ex, null);
                    MessageBox.Show(Properties.Resources.ExcelExportError, Properties.Resources.ExcelExport, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    System.Windows.Input.Mouse.OverrideCursor = cursor;
                }
            }

            return false;
        }

        public void GetResultsSingleCalcCase(IDRModel2D model2D, string path)
        {
            // Writes workbooks for every case next to the given path, with CSA off; the paths
            // returned by SaveResultsExcel are not used.
            var calcCases = this.GetCalcCasesInModel();
            if (calcCases != null)
            {
                foreach (var calcCase in calcCases)
                {
                    // Each case is fetched with its own combination type rather than one mapped to
                    // ULS or SLS.
                    var mr = this.GetDRDResultForDrawing(model2D, new Dictionary<int, DRCalcCase> { { calcCase.Key, calcCase.Value } }, calcCase.Value.CombinationType);
                    if (mr != null)
                        SaveResultsExcel(model2D,mr, path, false, 0, 0);
                }
            }
        }

        public string SaveResultsExcel(IDRModel2D model2D, IDRDResultNonLinear res, string path, bool useCSA, double csaRadius, double csaMinRatioRadius)
        {
            // Despite its name, fullFileName holds only the extension, e.g. ".xlsx", which is
            // appended to each generated file name.
            string fullFileName = System.IO.Path.GetExtension(path);
            // The base is the path without its extension, e.g. "out\res.xlsx" gives "out\res", so
            // generated files land beside the chosen file.
            string directoryName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path));
            int incrementIndex = -1;

            // Only ULS and SLS results are written; for any other combination type no file is
            // written and the input path is returned.
            if (res.CalcCase.CombinationType == CombinationType.ULS)
            {
                // One workbook per increment coefficient. For example, case "LC1" at a
                // prestressing or permanent step of 0.5 gives "out\res_LC1_P_0.500.xlsx".
                foreach (var increment in res.IncrementCoeffs)
                {
                    incrementIndex++;
                    // Only variable-load steps are tagged "V"; prestressing and permanent steps
                    // share the tag "P", so those steps would share a file name if their
                    // coefficients matched.
                    var infoType = (res.GetSubCaseTypeByIncrement(incrementIndex) == SubCaseType.SCC_Var_0) ? "V" : "P";
                    // Invariant culture keeps a dot as the decimal separator in file names
                    // whatever the user's locale.
                    var infoIncrement = String.Format(CultureInfo.InvariantCulture, "{0:F3}", increment);
                    path = String.Format("{0}_{1}_{2}_{3}{4}", directoryName, res.CalcCase.Name, infoType, infoIncrement, fullFileName);

                    string currentAssemblyVersion = SettingsStorage.GetAssemblyVersion(GetType());
                    var dataMaker = new ResultOutputMakerXls(new List<IDRDResultNonLinear>() { res }, currentAssemblyVersion);
                    IList<CutLine2D> cutLine2Ds = GetModelCutLines(model2D, DataWs);
                    // The index passed tells the writer which increment of the result to output;
                    // loads are taken from the first load case of the model.
                    dataMaker.CreateOutput(path, model2D.Member.Parts.OfType<Wall2D>(), model2D.Member.AllReinforcements, model2D.Member.AllTendons, model2D.Member.Supports, model2D.Cases.FirstOrDefault().Impulses, model2D.PhysicalParameters, cutLine2Ds, incrementIndex, useCSA, csaRadius, csaMinRatioRadius, model2D.AnalysisSetup, model2D.ConcreteSetup);
                }
            }
            else if (res.CalcCase.CombinationType == CombinationType.SLS)
            {
                // The crack-width check values are built only when a crack-width check exists;
                // otherwise null is passed to the writer.
                var critySLSCrackWidth = GetSLSResultCheck(CheckSLSType.CrackWidth, CheckMaterialType.NotDefined, 0);
                CrackCheckValue1D crackValSL = null;
                CrackCheckValue1D crackValLL = null;
                if (critySLSCrackWidth != null)
                {
                    CheckCrackWidthSetting checkCrackWidthSetting = CheckDispatcher.GetCrackWidthSettings(myWsData);
                    // The short-time and long-time values differ only in model type; both carry
                    // the same short-term and long-term width limits.
                    crackValSL = new CrackCheckValue1D(critySLSCrackWidth.CheckName, DRDResultModelSLS.ModelType.ShortTime, checkCrackWidthSetting.GetWstLimit(), checkCrackWidthSetting.GetWltLimit());
                    crackValLL = new CrackCheckValue1D(critySLSCrackWidth.CheckName, DRDResultModelSLS.ModelType.LongTimeExactFull, checkCrackWidthSetting.GetWstLimit(), checkCrackWidthSetting.GetWltLimit());
                }

                // The concrete stress check is looked up for the case's predefined check
                // combination, and its coefficient is keyed by CheckReference; the reinforcement
                // check below uses 0 and is keyed by CheckName.
                var critySLSstressConc = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Concrete, res.CalcCase.PredefinedCheckCombination);
                StressLimitationCheckValue2D stressLimitationCheck2D = null;
                if (critySLSstressConc != null)
                    stressLimitationCheck2D = new StressLimitationCheckValue2D(critySLSstressConc.CheckName, critySLSstressConc.CheckReference, SetupCoefficient.GetValue(DRDesignSetup, critySLSstressConc.CheckReference));

                var critySLSstressReinf = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Reinforcement, 0);
                StressLimitationCheckValue1D stressLimitationCheck1D = null;
                if (critySLSstressReinf != null)
                    stressLimitationCheck1D = new StressLimitationCheckValue1D(critySLSstressReinf.CheckName, SetupCoefficient.GetValue(DRDesignSetup, critySLSstressReinf.CheckName));


                string currentAssemblyVersion = SettingsStorage.GetAssemblyVersion(GetType());

                // SLS results must be DRDResultSLS; each model it holds is written separately, and
                // its model type replaces the P/V tag in the file name.
                foreach (var result in (res as DRDResultSLS).Models)
                {
                    // The index restarts for each model because each model has its own increment
                    // list.
                    incrementIndex = -1;
                    foreach (var increment in result.IncrementCoeffs)
                    {
                        incrementIndex++;
                        var infoIncrement = String.Format(CultureInfo.InvariantCulture, "{0:F3}", increment);
                        path = String.Format("{0}_{1}_{2}_{3}{4}", directoryName, res.CalcCase.Name, result.Model, infoIncrement, fullFileName);
                        var dataMaker = new ResultOutputMakerXls(new List<IDRDResultNonLinear>() { result }, currentAssemblyVersion);
                        IList<CutLine2D> cutLine2Ds = GetModelCutLines(model2D, DataWs);
                        // The short-time model gets the short-time crack values; every other model
                        // gets the long-time ones.
                        dataMaker.CreateOutputSLS(path, model2D.Member.Parts.OfType<Wall2D>(), model2D.Member.AllReinforcements, model2D.Member.Supports, model2D.Cases.FirstOrDefault().Impulses, cutLine2Ds, (result.Model == DRDResultModelSLS.ModelType.ShortTime) ? crackValSL : crackValLL, stressLimitationCheck2D, stressLimitationCheck1D, model2D.AnalysisSetup, model2D.ConcreteSetup, incrementIndex);
                    }
                }
            }

            // Returns the last file written; if no increments were written, the original path is
            // returned unchanged.
            return path;
        }
    }
}
