/*
 * Runs the design checks for a steel connection after its finite-element analysis and fills a
 * CheckResultsData object with the outcome. GetCheckResultsData picks a fatigue or a general path.
 * Each path builds CheckDispatcherExternal and CheckDispatcher objects, feeds them the FEM
 * results, and lets them write bolt, weld, plate, concrete-block, buckling and summary results.
 * The code-specific check calculator is loaded by reflection from the design code in the header
 * data. Many methods share one piece of state: they set conItemFem.AnalysisModel.Directory to the
 * folder of a load case's result file, and every later solver-status or result read works on that
 * load case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Datamodel;
using System.Linq;
using ConBaseExport;
using Reporting;
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using SyneLin.WsLibCssService;
using IdeaServices = CI.PrideZa.Services;
using IRFM = AnalysisModel;
using Solver = AnalysisModel.SolverStatus;
using PrideZa.Diagnostics;
using System.Collections;
using MiscUtility;
using PrideZa.ConnectionBasicTypes;
using System.Linq.Expressions;
using SyneLin.OpenModel.Geometry;
using CI.Geometry2D;
using System.Reflection;
using SyneLin.OpenModel;
using System.Windows.Data;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using ConModeler.ConnectionPlugIn.Service.Tools;
using PrideZa.FemSolverAbstraction.Model;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>  Perform checks on the connection and fill up the results </summary>
	public class ConItemChecks : IConItemChecks
	{
        /// <summary>
        /// Collaborators handed in by the constructor. Every method reaches the analysis model, the
        /// persisted connection data and the connection geometry through these fields.
        /// </summary>
        private IConItemFEM conItemFem;
        private IConnItemPersitence connItemPersitence;
		private SyneLin.Connections.IScriptExecutionContext scriptContext;
        private IConItemModel conItemModel;
        private readonly ICostEstimationService costEstimationService;

		
		/// <summary> ctor</summary>
        public ConItemChecks(IConnItemPersitence connItemPersitence, IConItemFEM conItemFem, SyneLin.Connections.IScriptExecutionContext scriptContext, IConItemModel conItemModel, ICostEstimationService costEstimationService)
		{
            // Stores the dependencies as given, without null checks. costEstimationService may be
            // null; GetCostEstimation handles that case.
            this.conItemFem = conItemFem;
            this.connItemPersitence = connItemPersitence;
			this.scriptContext = scriptContext;
            this.conItemModel = conItemModel;
			this.costEstimationService = costEstimationService;
		}

        /// <summary>
        /// Returns an LRFD or ASD calculator only when the design code is American and the subcode
        /// is one of the two handled cases. Every other code or subcode gives null. The steel setup
        /// is cast with `as`, so a setup of another type reaches the calculator as null.
        /// </summary>
        protected ICalculator ConnectionCalculator()
        {
            // The American subcode is only meaningful when the design code is American, so the
            // code is tested before the switch.
            if (connItemPersitence.DataWs.HeaderData.DesignCode == CodeType.eAmerican)
            {
                IConnectionSetup analysisSetup = this.connItemPersitence.ConnectionAnalysisSetup;
                switch (connItemPersitence.DataWs.HeaderData.DesignSubcode)
                {
                    case AmericanSubcode.eAISC360_16_LRFD:

                        return new CalculatorLRFD(analysisSetup.SteelSetup as GALVENO.Services.Setup.Steel.American.ISteelSetupAISC);
                    case AmericanSubcode.eAISC360_16_ASD:

                        return new CalculatorASD(analysisSetup.SteelSetup as GALVENO.Services.Setup.Steel.American.ISteelSetupAISC);
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses the check-calculator type for the connection's design code and creates it
        /// through its parameterless constructor. Assembly.Load throws if the assembly can't be
        /// found. If the type name is not found, calcType is null and Activator.CreateInstance
        /// throws. If the created object does not implement ICheckCalculator, the `as` cast returns
        /// null.
        /// </summary>
        protected ICheckCalculator ConnectionChecker()
        {
            Type calcType;
            CodeType codeType = connItemPersitence.DataWs.HeaderData.DesignCode;
            // The code type is passed by ref, so this call can replace the header's design code
            // before the switch. The checker chosen here may therefore differ from
            // HeaderData.DesignCode.
            DebugTestManager.GetDebugCodeType(ref codeType);
            switch (codeType)
            {
                case CodeType.eAmerican:
                    calcType = Assembly.Load(@"PrideZa.ConnectionCheckAISC").GetType("PrideZa.ConnectionCheckAISC.CheckCalculatorAISC");
                    break;
                case CodeType.eCanadian:
                    Assembly.Load(@"PrideZa.ConnectionCheckCanada");
                    calcType = Assembly.Load(@"PrideZa.ConnectionCheckCanada").GetType("PrideZa.ConnectionCheckCanada.CheckCalculatorCAN");
                    break;
                case CodeType.eAustralian:
                    calcType = Assembly.Load(@"PrideZa.ConnectionCheckAUS").GetType("PrideZa.ConnectionCheckAUS.CheckCalculatorAUS");
                    break;
                case CodeType.eSnip:
                    calcType = Assembly.Load(@"PrideZa.ConnectionCheckSNIP").GetType("PrideZa.ConnectionCheckSNIP.CheckCalculatorSNIP");
                    break;
                case CodeType.eChinese:
                    calcType = Assembly.Load(@"PrideZa.ConnectionCheckCHN").GetType("PrideZa.ConnectionCheckCHN.CheckCalculatorCHN");
                    break;
                case CodeType.eIndian:
                    calcType = Assembly.Load(@"PrideZa.ConnectionCheckIS").GetType("PrideZa.ConnectionCheckIS.CheckCalculatorIS");
                    break;
                case CodeType.eHongKong:
                    calcType = Assembly.Load(@"PrideZa.ConnectionCheckHK").GetType("PrideZa.ConnectionCheckHK.CheckCalculatorHK");
                    break;
                // The European calculator also serves as the fallback for any code type not listed
                // above.
                case CodeType.eEuropean:
                default:
                    calcType = Assembly.Load(@"PrideZa.ConnectionCheckEN").GetType("PrideZa.ConnectionCheckEN.CheckCalculatorEN");
                    break;
            }
            return Activator.CreateInstance(calcType) as ICheckCalculator;
        }

        /// <summary>
        /// Shared static logger for every instance. SetCheckResultAnalysis uses it to trace null
        /// arguments.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ConItemChecks");

        /// <summary>
        /// Extracts each zipped calculation output into projectPathRoot/CalcItemId/LoadCaseId. The
        /// folder is created even when the output has no file.
        /// </summary>
        private void UnpackFiles(IEnumerable<CalculationOutput> outputFiles, string projectPathRoot)
        {
            foreach (CalculationOutput output in outputFiles)
            {
                string folder = Path.Combine(projectPathRoot, output.CalcMetadata.CalcItemId.ToString(), output.CalcMetadata.LoadCaseId);

                // Directory.CreateDirectory does nothing on an existing folder, so the check only
                // skips a redundant call.
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                if (output.OutputFile != null)
                {
                    // The archive is opened with leaveOpen set to true, so disposing it leaves
                    // output.OutputFile open; the caller still owns that stream.
                    using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(output.OutputFile, System.IO.Compression.ZipArchiveMode.Read, true))
                    {
                        foreach (var entry in archive.Entries)
                        {
                            // Entries whose name has no extension are skipped, such as folder
                            // entries ending in a slash. Files are written under entry.Name only,
                            // so any sub-path inside the archive is flattened. File.Create
                            // overwrites a file of the same name, so the last entry with that name
                            // wins.
                            if (!string.IsNullOrEmpty(Path.GetExtension(entry.FullName)))
                            {
                                using (Stream unzippedEntryStream = entry.Open())
                                {
                                    using (Stream fileStream = File.Create(Path.Combine(folder, entry.Name)))
                                    {
                                        unzippedEntryStream.CopyTo(fileStream);
                                    }
                                }
                            }
                        }
                    }

                    // Runs only after this output's files have been written into the folder, so
                    // the copy step finds them there.
                    K2Solver.CopyK2PlasticResFiles(folder);
                }
            }
        }

        /// <summary>
        /// Result evaluation here only unpacks the solver outputs into the project folders; no
        /// check is computed.
        /// </summary>
        public void EvaluateResults(IEnumerable<CalculationOutput> outputFiles, string projectPathRoot)
        {
            UnpackFiles(outputFiles, projectPathRoot);
        }

		/// <summary>
		/// Fatigue analyses take a separate path with fatigue-specific bolt, weld and plate checks.
		/// Every other analysis type runs the general checks.
		/// </summary>
		public void GetCheckResultsData(CheckSetupData setup, CheckResultsData checkData)
		{
            if (connItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFatigue)
            {
                GetCheckResultsDataFAT(setup, checkData);
            }
            else
            {
                GetCheckResultsDataGeneral(setup, checkData);
            }
		}

        /// <summary>
        /// Returns the supporting-area calculator for the header's design code. Unlike
        /// ConnectionChecker, this uses the header code directly, without the debug override, and
        /// falls back to the European calculator for unlisted codes.
        /// </summary>
        public ISupportingAreaCalculator SupportingAreaCalculator()
        {
            switch (connItemPersitence.DataWs.HeaderData.DesignCode)
            {
                case CodeType.eAustralian:
                    return new CrtBlockSupportAreaCalculatorAUS();
                case CodeType.eCanadian:
                    return new CrtBlockSupportAreaCalculatorCAN();
                case CodeType.eChinese:
                    return new CrtBlockSupportAreaCalculatorCHN();
                case CodeType.eHongKong:
                    return new CrtBlockSupportAreaCalculatorHK();
                case CodeType.eIndian:
                    return new CrtBlockSupportAreaCalculatorIS();
                case CodeType.eSnip:
                    return new CrtBlockSupportAreaCalculatorSNIP();
                case CodeType.eAmerican:
                    return new CrtBlockSupportAreaCalculatorAISC();
                case CodeType.eEuropean:
                default:
                    return new CrtBlockSupportAreaCalculatorEN();

            }
        }


        #region FAT
        /// <summary>
        /// Fatigue path. The external dispatcher writes the fatigue checks of plates, bolts and
        /// welds. The second dispatcher adds plastic strain, strain info and contact stress. The
        /// analysis rows and the summary follow. Unlike the general path, it does not test
        /// ResultsFound first and does not add the post-processing steps or cost estimation.
        /// </summary>
        private void GetCheckResultsDataFAT(CheckSetupData setup, CheckResultsData checkData)
        {
            IConnectionSetup analysisSetup = connItemPersitence.ConnectionAnalysisSetup;
            IDictionary<int, ConnectionCalcCase> calcCasesFiltered = conItemFem.GetCalcCases(setup);
            CheckDispatcherExternal dispatcher = new CheckDispatcherExternal(conItemModel.ConnectionModel, conItemFem, connItemPersitence.ConnectionAnalysisSetup, connItemPersitence.DataWs.HeaderData, checkData, this, conItemModel, connItemPersitence);
            // Results must be attached before the SetCheckFatigue calls, because those calls read
            // the FEM results and the filtered load cases set here.
            dispatcher.SetResultsProperty(conItemFem.ResultManagerFEM, conItemFem.ResultsData, connItemPersitence.DataWs, calcCasesFiltered);
            dispatcher.AnalysisModelStiffness = conItemFem.AnalysisModelStiffness;
            dispatcher.AnalysisCheck = connItemPersitence.DataWs.HeaderData.AnalysisCheck;
            IUnitConverterWrapper unitConverter = new UnitConverterWrapper();
            dispatcher.SetCheckFatigue(checkData, unitConverter);
            dispatcher.SetCheckFatigueBolts(checkData, unitConverter);
            dispatcher.SetCheckFatigueWelds(checkData, unitConverter);
            
            CheckDispatcher dispatcher2 = new CheckDispatcher(connItemPersitence.ConnectionAnalysisSetup, checkData, this, conItemFem);
            dispatcher2.SetResultsProperty(conItemFem.ResultsData, connItemPersitence.DataWs);
            dispatcher2.ConnectionModel = conItemModel.ConnectionModel;
            dispatcher2.SetCheckResultsStrain(checkData.Plates, calcCasesFiltered);
            dispatcher2.SetCheckResultsStrainInfo(checkData.Plates, checkData.PlatesInfo, connItemPersitence.ConnectionAnalysisSetup.LimitPlasticStrain);
            dispatcher2.SetCheckResultsContactStress(checkData.Plates);
            SetCheckResultAnalysis(checkData.Analysis, calcCasesFiltered, connItemPersitence.ConnectionAnalysisSetup);
            // The summary is written after every other step of this path has filled checkData, so
            // it works on the complete set of entries.
            CheckDispatcher.SetCheckResultSummary(checkData, analysisSetup, connItemPersitence.DataWs.HeaderData, conItemModel.ConnectionModel);
        }
        #endregion

		/// <summary> Calculate the checks </summary>
		public void GetCheckResultsDataGeneral(CheckSetupData setup, CheckResultsData checkData)
		{
            // Stays null unless the first block runs. It carries the temporary bolt results into
            // the EN-only block below, where SetCheckResultsBolts consumes them.
            IDictionary<int, IDictionary<int, IBaseCheckResData>> connectorResults = null;
            ICheckCalculator connectionChecker = this.ConnectionChecker();
            if (connectionChecker != null)
            {
                IDictionary<int, ConnectionCalcCase> calcCasesFiltered = conItemFem.GetCalcCases(setup);

                // Checks run only when at least one filtered load case has solver results.
                // Otherwise this block writes nothing, and the EN block further down may still
                // run.
                if (ResultsFound(calcCasesFiltered))
                {
                    checkData.CodeType = connItemPersitence.DataWs.HeaderData.DesignCode;
                    checkData.AmericanSubcode = connItemPersitence.DataWs.HeaderData.DesignSubcode;
                    CheckDispatcherExternal dispatcherExternal = new CheckDispatcherExternal(conItemModel.ConnectionModel, conItemFem, connItemPersitence.ConnectionAnalysisSetup, connItemPersitence.DataWs.HeaderData, checkData, this, conItemModel, connItemPersitence);
                    dispatcherExternal.SetResultsProperty(conItemFem.ResultManagerFEM, conItemFem.ResultsData, connItemPersitence.DataWs, calcCasesFiltered);
                    dispatcherExternal.AnalysisModelStiffness = conItemFem.AnalysisModelStiffness;
                    dispatcherExternal.AnalysisCheck = connItemPersitence.DataWs.HeaderData.AnalysisCheck;
                    IUnitConverterWrapper unitConverter = new UnitConverterWrapper();
                    // The temporary bolt results are kept before the final bolt checks are
                    // written. For a European checker they feed the second bolt evaluation below.
                    connectorResults = dispatcherExternal.SetCheckResultsBoltsTemp(connectionChecker, unitConverter);
                    dispatcherExternal.SetCheckResultsBolts(connectionChecker, unitConverter);
                    dispatcherExternal.SetCheckResultsWelds(connectionChecker, unitConverter);
                    dispatcherExternal.SetCheckResultsConcreteBlock(connectionChecker, unitConverter);

                    CheckDispatcher dispatcher = new CheckDispatcher(connItemPersitence.ConnectionAnalysisSetup, checkData, this, conItemFem);
                    dispatcher.SetResultsProperty(conItemFem.ResultsData, connItemPersitence.DataWs);
                    dispatcher.ConnectionModel = conItemModel.ConnectionModel;
                    dispatcher.DesignSubcode = connItemPersitence.DataWs.HeaderData.DesignSubcode;
                    dispatcher.DesignCode = connItemPersitence.DataWs.HeaderData.DesignCode;
                    dispatcher.AnalysisCheck = connItemPersitence.DataWs.HeaderData.AnalysisCheck;

                    // Plate checks run from the FEM results: local deformation is compared against
                    // LimitDeformation and plastic strain against LimitPlasticStrain, then contact
                    // stress is added.
                    dispatcher.SetCheckResultsLocalDeformation(checkData.PlatesDeformation, calcCasesFiltered, connItemPersitence.ConnectionAnalysisSetup.LimitDeformation);
                    dispatcher.SetCheckResultsStrain(checkData.Plates, calcCasesFiltered);
                    dispatcher.SetCheckResultsStrainInfo(checkData.Plates, checkData.PlatesInfo, connItemPersitence.ConnectionAnalysisSetup.LimitPlasticStrain);
                    dispatcher.SetCheckResultsContactStress(checkData.Plates);
                    SetCheckResultAnalysis(checkData.Analysis, calcCasesFiltered, connItemPersitence.ConnectionAnalysisSetup);
                    // Buckling must be read before the base-plate shear and the summary, so that
                    // the summary can include buckling entries when stability results exist.
                    GetCheckResultsDataBuckling(checkData, setup);
                    dispatcherExternal.SetCheckResultsBasePlateShear(connectionChecker, unitConverter);
                    CheckDispatcher.SetCheckResultSummary(checkData, connItemPersitence.ConnectionAnalysisSetup, connItemPersitence.DataWs.HeaderData, conItemModel.ConnectionModel);
                    dispatcher.SetCheckResultProject(checkData, connItemPersitence.ConnectionAnalysisSetup);
                    // For the European checker, bolt info is skipped here because the EN block
                    // below writes it after its own bolt evaluation. For every other checker it is
                    // written now.
                    if (connectionChecker?.GetType().FullName.Contains("CheckCalculatorEN") != true)
                    {
                        dispatcher.SetCheckResultsBoltsInfo(checkData.Bolts, checkData.BoltsInfo);
                    }

                    dispatcher.SetCheckResultsPreBoltsInfo(checkData.PreBolts, checkData.PreBoltsInfo);
                    dispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchor, checkData.BoltsAnchorInfo);
                    dispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchorCompression, checkData.BoltsAnchorInfo);
                    // Stiffness and total-capacity results are added only when the FEM item
                    // reports that those evaluations were requested.
                    if (conItemFem.IsStiffnessEvaluation())
                    {
                        dispatcher.SetCheckResultStifffness(checkData, connItemPersitence.ConnectionAnalysisSetup, calcCasesFiltered);
                    }

                    if (conItemFem.IsTotalCapacityEvaluation())
                    {
                        dispatcher.SetCheckResultTotal(checkData, connItemPersitence.ConnectionAnalysisSetup, conItemFem.CalcCases, conItemFem, this);
                    }

                    dispatcher.SetCheckResultsBoltsTimberForces(checkData, calcCasesFiltered, connItemPersitence.ConnectionAnalysisSetup);
                }
            }


            // For a European checker, a second pass recomputes most results with the EN calculator
            // and the internal dispatcher, writing into the same checkData. It runs only when
            // result file paths exist and the analysis model is present and has nodes.
            if (connectionChecker?.GetType().FullName.Contains("CheckCalculatorEN") == true)
            {
                checkData.CodeType = connItemPersitence.DataWs.HeaderData.DesignCode;
                if (conItemFem.NasPaths.Any() && conItemFem.AnalysisModel != null && conItemFem.AnalysisModel.Nodes.Any())
		        {
                    IConnectionSetup analysisSetup = connItemPersitence.ConnectionAnalysisSetup;
                    ICalculator calculator = null;
                    ICalculatorFormulas calculatorFormulas = null;
                    // When the header code is American (possible through the debug override of the
                    // checker type), calculator and calculatorFormulas stay null and are passed on
                    // that way.
                    if (connItemPersitence.DataWs.HeaderData.DesignCode != CodeType.eAmerican)
                    {
                        calculator = new CalculatorEN(analysisSetup.SteelSetup as GALVENO.Services.Setup.Steel.ECEN.ISteelSetupECEN, analysisSetup);
                        calculatorFormulas = new CalculatorFormulasEN(analysisSetup.SteelSetup as GALVENO.Services.Setup.Steel.ECEN.ISteelSetupECEN);
                    }

                    IDictionary<int, ConnectionCalcCase> calcCasesFiltered = conItemFem.GetCalcCases(setup);
                    // Returning here skips every step after the EN block, including the anchor,
                    // weld post-processing and cost estimation, so checkData ends without them.
                    if (!ResultsFound(calcCasesFiltered))
                    {
                        return;
                    }

                    // An empty map filled by the concrete-block check and then read by the
                    // base-plate shear check. The two calls must stay in this order.
                    IDictionary<int, IDictionary<int, double>> limitStresses = new Dictionary<int, IDictionary<int, double>>();
                    CheckDispatcher dispatcher = new CheckDispatcher(analysisSetup, checkData, this, conItemFem);
                    dispatcher.SetResultsProperty(conItemFem.ResultsData, connItemPersitence.DataWs);
                    dispatcher.ConnectionModel = conItemModel.ConnectionModel;
                    dispatcher.DesignSubcode = connItemPersitence.DataWs.HeaderData.DesignSubcode;
                    dispatcher.DesignCode = connItemPersitence.DataWs.HeaderData.DesignCode;
                    dispatcher.AnalysisCheck = connItemPersitence.DataWs.HeaderData.AnalysisCheck;
                    dispatcher.SetCheckResultsLocalDeformation(checkData.PlatesDeformation, calcCasesFiltered, analysisSetup.LimitDeformation);
                    dispatcher.SetCheckResultsStrain(checkData.Plates, calcCasesFiltered);
                    dispatcher.SetCheckResultsContactStress(checkData.Plates);
                    dispatcher.SetCheckResultsBolts(checkData, connectorResults, calcCasesFiltered, calculator, calculatorFormulas, analysisSetup);
                    dispatcher.SetCheckResultsBoltsInfo(checkData.Bolts, checkData.BoltsInfo);
                    dispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchor, checkData.BoltsAnchorInfo);
                    dispatcher.SetCheckResultsPreBoltsInfo(checkData.PreBolts, checkData.PreBoltsInfo);
                    dispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchorCompression, checkData.BoltsAnchorInfo);
                    // Plastic weld evaluation uses a separate method; every other WeldEvaluation
                    // value uses the elastic one.
                    if (analysisSetup.WeldEvaluationData == WeldEvaluation.Plastic)
                    {
                        dispatcher.SetCheckResultsWeldsPlastic(checkData.Welds, calcCasesFiltered, calculator, analysisSetup, calculatorFormulas);
                    }
                    else
                    {
                        dispatcher.SetCheckResultsWeldsElastic(checkData.Welds, calcCasesFiltered, calculator, analysisSetup, calculatorFormulas);
                    }
                    dispatcher.SetCheckResultsWeldsInfo(checkData.WeldsInfo, calculator);
                    dispatcher.SetCheckResultsConcreteBlock(checkData, calcCasesFiltered, calculator, analysisSetup, limitStresses);
                    dispatcher.SetCheckResultBasePlateShear(checkData, calcCasesFiltered, calculator, analysisSetup, limitStresses);
                    dispatcher.SetCheckResultsDetailing(checkData, analysisSetup, calculator);
                    GetCheckResultsDataBuckling(checkData, setup);
                    CheckDispatcher.SetCheckResultSummary(checkData, analysisSetup, connItemPersitence.DataWs.HeaderData, conItemModel.ConnectionModel);
                    if (conItemFem.IsStiffnessEvaluation())
                    {
                        dispatcher.SetCheckResultStifffness(checkData, analysisSetup, calcCasesFiltered);
                    }

                    if (conItemFem.IsTotalCapacityEvaluation())
                    {
                        dispatcher.SetCheckResultTotal(checkData, analysisSetup, conItemFem.CalcCases, conItemFem, this);
                    }
                }
            }
            // Post-processing runs in a fixed order. Weld stress data must fill ForcesAllItems
            // before AddWeldResultData turns those forces into the stress diagram.
            AddCheckResultsData(checkData);
            AddWeldStressData(checkData);
            AddWeldResultData(checkData);
            // Cost estimation is attached last and does not depend on the check results.
            checkData.CostEstimationResults = GetCostEstimation();
		}

        /// <summary>
        /// Estimates the connection's cost from the connection model. Without a service it returns
        /// an empty CostEstimationResults rather than null.
        /// </summary>
        public CostEstimationResults GetCostEstimation()
        {
            if (costEstimationService != null)
            {
                return costEstimationService.EstimateCost(this.conItemModel.ConnectionModel);
            }
            else
            {
                return new CostEstimationResults();
            }
        }

        /// <summary>
        /// Fills ForcesAllItems for weld results that have none yet, using the stress and force
        /// results of their load case. Results are re-read only when the load case changes from the
        /// previous weld. Welds that share a load case consecutively therefore reuse one read.
        /// Welds with no result file or no solver result are left unchanged.
        /// </summary>
        private void AddWeldStressData(CheckResultsData connectionResultData)
        {
            if (connectionResultData.Welds != null)
            {
                IDictionary<int, IDictionary<int, float[]>> weldForces = null;
                IDictionary<int, IDictionary<int, float[]>> weldStresses = null;
                int loadCaseId = -1;
                foreach (var itemWeld in connectionResultData.Welds)
                {
                    WeldCheckResData weldCheckResData = itemWeld.Value;
                    if (!weldCheckResData.ForcesAllItems.Any())
                    {
                        int loadCaseIdW = weldCheckResData.LoadCaseId;
                        string nasFilePath = string.Empty;
                        if (conItemFem.NasPaths.TryGetValue(loadCaseIdW, out nasFilePath))
                        {
                            // Setting the directory selects which load case's result files the
                            // following solver-status and result reads use.
                            conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasFilePath);
                            AnalysisModel.ISolverStatus solverStatus;
                            if (conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                            {
                                // loadCaseId starts at -1, so the first weld with results always
                                // triggers a read. Example: welds with load cases 1, 1, 2 give
                                // reads for the first and third weld only.
                                if (loadCaseId != loadCaseIdW)
                                {
                                    weldStresses = CheckDispatcher.ReadWeldStresses(conItemFem, conItemModel.ConnectionModel);
                                    weldForces = CheckDispatcher.ReadWeldCriteria(conItemFem, conItemModel.ConnectionModel);
                                    loadCaseId = loadCaseIdW;
                                }

                                IDictionary<int, float[]> forces;
                                IDictionary<int, float[]> stresses;
                                // A weld joining several items builds a fresh result per
                                // structural item and merges the forces of every item found in
                                // both maps. Nothing is assigned when no item is found in both, so
                                // ForcesAllItems stays empty.
                                if (weldCheckResData.Items.Count > 1)
                                {
                                    IDictionary<int, IDictionary<int, float[]>> ForcesAllItems = new Dictionary<int, IDictionary<int, float[]>>();
                                    foreach (int idPlateItem in weldCheckResData.StructItems)
                                    {
                                        WeldCheckResData newWeldCheckResData = new WeldCheckResData();
                                        if (weldForces.TryGetValue(idPlateItem, out forces) && weldStresses.TryGetValue(idPlateItem, out stresses))
                                        {
                                            CheckDispatcher.SetWeldStresses(newWeldCheckResData, conItemFem,idPlateItem, forces, stresses);
                                            CheckDispatcher.Append(ForcesAllItems, newWeldCheckResData.ForcesAllItems);
                                        }
                                    }
                                    if (ForcesAllItems.Any())
                                    {
                                        weldCheckResData.ForcesAllItems = ForcesAllItems;
                                    }
                                }
                                else
                                {
                                    // A single-item weld uses its dictionary key as the plate id
                                    // for looking up forces and stresses.
                                    int idPlate = itemWeld.Key;
                                    if (weldForces.TryGetValue(idPlate, out forces) && weldStresses.TryGetValue(idPlate, out stresses))
                                    {
                                        CheckDispatcher.SetWeldStresses(weldCheckResData,conItemFem, idPlate, forces, stresses);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds each weld's stress diagram as (distance, value) points along the nodes of every
        /// force item. The value is index 4 of the node's force array. startX runs on across all
        /// items of one weld. startNodeId resets to 0 for each item.
        /// </summary>
        private void AddWeldResultData(CheckResultsData connectionResultData)
        {
            if (connectionResultData.Welds != null)
            {
                foreach (WeldCheckResData itemData in connectionResultData.Welds.Values)
                {
                    double startX= 0;
                    foreach (var itemForce in itemData.ForcesAllItems)
                    {
                        IDictionary<int, float[]> itemDictionary = itemForce.Value;
                        int startNodeId = 0;
                        int endNodeId = 0;
                        // Example: nodes 5, 7 and 9 with values a, b and c, where 5 to 7 is 10
                        // long and 7 to 9 is 20 long, and no node 0 is mapped. Node 5 adds (0,a).
                        // Node 7 adds (0,b) and (10,b). Node 9 adds (10,c) and (30,c), giving a
                        // stepped diagram.
                        foreach (var node in itemDictionary)
                        {
                            endNodeId = node.Key;
                            double value1 = node.Value[4];
                            double[] dataPoint1 = { startX, value1 };
                            itemData.WeldStressDiagram.Add(dataPoint1);
                            IPoint3D pointS = null;
                            IPoint3D pointN = null;
                            // A second point and an advance of startX happen only when both the
                            // previous and the current node map to points. The first node of an
                            // item usually adds one point only, because startNodeId is still 0.
                            if (conItemFem.AnalysisModel.MapedNodes.TryGetValue(startNodeId, out pointS) && conItemFem.AnalysisModel.MapedNodes.TryGetValue(endNodeId, out pointN))
                            {
                                double length = GeomOperation.Distance(pointS, pointN);
                                startX = startX + length;
                                double value2 = node.Value[4];
                                double[] dataPoint2 = { startX, value2 };
                                itemData.WeldStressDiagram.Add(dataPoint2);
                            }
                            startNodeId = endNodeId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completes concrete-block results with the centers of tension and compression, then sets
        /// the anchor system of the anchor-bolt results. The anchor-system step runs even when
        /// there are no concrete-block results.
        /// </summary>
        private void AddCheckResultsData(CheckResultsData checkData)
        {
            if (checkData.ConcreteBlocks != null)
            {
                var anchoringBlocks = conItemModel.ConnectionModel.AnchoringBlocks();
                foreach (var block in anchoringBlocks)
                {
                    ConcreteBlockCheckResData crd;
                    // Blocks are matched to results by the UniqueId of their key; blocks without a
                    // result are skipped.
                    if (checkData.ConcreteBlocks.TryGetValue(block.Key.UniqueId, out crd))
                    {
                        IPlate basePlate = CheckDispatcher.BasePlateBlock(block.Key, block.Value);
                        crd.CenterTension = CheckDispatcher.CenterTension(block.Value, checkData.BoltsAnchor, block.Key.LCS);

                        // anchor bolts in tension only (center of forces for Compression is the center of plates)
                        if (checkData.BoltsAnchorCompression.Any())
                        {
                            crd.CenterCompression = CheckDispatcher.CenterCompression(block.Value, checkData.BoltsAnchorCompression, block.Key.LCS);
                        }
                        else
                        {
                            // With no compressed anchors, compression is carried by the base
                            // plates. The center of the effective area is taken in the base
                            // plate's LCS. The compression center comes from the FEM results of
                            // the block's base plates, and only when that load case has solver
                            // results.
                            crd.AeffCenterGravity = CheckDispatcher.AeffCenterGravity(crd.EffAreaOfBasePlates, basePlate.LCS);
                            string nasFilePath;
                            if (conItemFem.NasPaths.TryGetValue(crd.LoadCaseId, out nasFilePath))
                            {
                                conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasFilePath);
                                AnalysisModel.ISolverStatus solverStatus;
                                if (conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                                {
                                    IList<IPlate> allPlates = block.Value.BasePlates();
                                    crd.CenterCompression = CheckDispatcher.CenterCompression(allPlates, block.Key.LCS, conItemFem.AnalysisModel);
                                }
                            }
                        }
                    }
                }
            }

            CheckDispatcher.SetAnchorSystem(checkData.BoltsAnchor, conItemModel.ConnectionModel, conItemFem.AnalysisModel);
            CheckDispatcher.SetAnchorSystem(checkData.BoltsAnchorCompression, conItemModel.ConnectionModel, conItemFem.AnalysisModel);
        }

		/// <summary> Checks whether report for the specified loadCase is ready </summary>
		public bool AnalysisResultsReady(int actualIdLoadCase)
		{
            // Readiness means that a result-file path is registered for the load case and that the
            // solver status can be read from its folder. As a side effect, the analysis model's
            // directory is left pointing at that folder.
            string nasFilePath;
            if (conItemFem.NasPaths.TryGetValue(actualIdLoadCase, out nasFilePath))
            {
                conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasFilePath);
                AnalysisModel.ISolverStatus solverStatus;
                if (conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                {
                    return true;
                }
            }
            return false;
		}

        /// <summary> Checks whether all reports are ready </summary>
        public bool AnalysisResultsReadyAll()
        {
            // Counts the load cases whose solver status can be read. With no registered paths the
            // count is 0, which equals the path count, so the method returns true.
            int readyCount = 0;

            foreach (var nasPath in conItemFem.NasPaths)
            {
                conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasPath.Value);
                AnalysisModel.ISolverStatus solverStatus;
                if (conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                {
                    readyCount++;
                }
            }
            return readyCount == conItemFem.NasPaths.Count;
        }

        /// <summary> Is beam cold formed? </summary>
        public bool IsColdFormed(IConnectedBeam edgeBeam)
        {
            // Only the cross-section type decides; a beam is cold formed only when its type is
            // CrossSectionType.ColdFormed.
            if (edgeBeam.CrossSection.CrossSectionType == CrossSectionType.ColdFormed)
            {
                return true;
            }
            return false;
        }


        /// <summary> Fillet weld prying action of beam </summary>
        public bool AverageUncoiled(IConnectionSetup connectionSetup, IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs)
        {
            // Returns false for directional weld evaluation or when the weld has no paired beam.
            // Otherwise the result is true for an uncoiled or cold-formed beam.
            IConnectedBeam edgeBeam;
            if (connectionSetup.WeldEvaluationData != WeldEvaluation.Directional && weldBeamPairs.TryGetValue(weld, out edgeBeam))
            {
                if (edgeBeam.IsUncoiled || IsColdFormed(edgeBeam))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary> Fillet weld beam uncoiled </summary>
        public bool BeamUncoiled(IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs)
        {
            // Same beam test as AverageUncoiled, but without the weld-evaluation condition.
            IConnectedBeam edgeBeam;
            if (weldBeamPairs.TryGetValue(weld, out edgeBeam))
            {
                if (edgeBeam.IsUncoiled || IsColdFormed(edgeBeam))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary> Fillet weld SHS beam </summary>
        public bool CanCollect(IWeld weld, IDictionary<IWeld, IConnectedBeam> weldBeamPairs)
        {
            // Rod beams always qualify. Uncoiled or cold-formed beams qualify unless the weld's
            // first segment runs along the beam's local X axis, tested with a tolerance of 1e-4.
            // Welds with no paired beam, and other beam kinds, do not qualify.
            IConnectedBeam edgeBeam = null;
            if (weldBeamPairs.TryGetValue(weld, out edgeBeam))
            {
                if (edgeBeam.IsRod())
                {
                    return true;
                }
                if (edgeBeam.IsUncoiled || IsColdFormed(edgeBeam))
                {
                    Vector3D webAxis = edgeBeam.LCS.AxisX;
                    // Only the first segment of Line1 sets the weld direction, so Line1 must
                    // contain at least one segment.
                    ISegment3D firstSegment = weld.Geometry.Line1[0];
                    Vector3D weldAxis = GeomOperation.Subtract(firstSegment.EndPoint, firstSegment.StartPoint);
                    if (GeomOperation.IsCollinear(webAxis, weldAxis, epsilon: 1e-4))
                        return false;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any filtered load case has a registered result path and readable solver
        /// status; an empty input gives false. The loop does not stop early, so the model's
        /// directory ends at the last load case that has a path.
        /// </summary>
        public bool ResultsFound(IDictionary<int, ConnectionCalcCase> calcCasesFiltered)
        {
            bool resultsFound = false;
            foreach (var item in calcCasesFiltered)
            {
                ConnectionCalcCase calcCase = item.Value;
                string name = calcCase.Name;
                int loadCaseId = item.Key;
                string nasFilePath = string.Empty;

                if (conItemFem.NasPaths.TryGetValue(loadCaseId, out nasFilePath))
                {
                    conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasFilePath);
                    AnalysisModel.ISolverStatus solverStatus;
                    if (conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                    {
                        resultsFound = true;
                    }
                }
            }
            return resultsFound;
        }

        /// <summary>
        /// Adds buckling results only when result paths exist, the stability model is present with
        /// nodes, and resData is not null. The same resData instance is returned either way.
        /// </summary>
        public CheckResultsData GetCheckResultsDataBuckling(CheckResultsData resData, CheckSetupData setup)
        {
            if (conItemFem.NasPaths.Any() && conItemFem.AnalysisModelStability != null && conItemFem.AnalysisModelStability.Nodes.Any() && resData != null)
            {
                IDictionary<int, ConnectionCalcCase> calcCasesFiltered = conItemFem.GetCalcCases(setup);
                IConnectionSetup analysisSetup = connItemPersitence.ConnectionAnalysisSetup;

                SetCheckResultAnalysisBuckling(resData, calcCasesFiltered, analysisSetup);
            }
            return resData;
        }

        /// <summary>
        /// Rebuilds resData.Bucklings from the stability results of each filtered load case. Any
        /// earlier buckling entries are replaced. Keys run 0, 1, 2 and so on across all load cases.
        /// </summary>
        public void SetCheckResultAnalysisBuckling(CheckResultsData resData, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup)
        {
            IDictionary<int, string> nasPathsBuckling = ConnectionEditorAnalysis.GetNasPathStability(conItemFem.NasPaths, conItemFem.AnalysisModel.FileNameNoExt);

            resData.Bucklings = new Dictionary<int, BucklingCheckData>();

            int analysisIndex = 0;
            foreach (var item in calcCasesFiltered)
            {
                ConnectionCalcCase calcCase = item.Value;
                string name = calcCase.Name;
                int loadCaseId = item.Key;

                bool firstShape = true;
                int invNumber = 1;
                string nasFilePathBuckling = string.Empty;

                if (nasPathsBuckling.TryGetValue(loadCaseId, out nasFilePathBuckling))
                {
                    conItemFem.AnalysisModelStability.Directory = Path.GetDirectoryName(nasFilePathBuckling);
                    AnalysisModel.ISolverStatus solverStatusBuckling;
                    if (conItemFem.AnalysisModelStability.SolverStatus(out solverStatusBuckling))
                    {
                        // The first factor is dropped. Each remaining positive factor becomes an
                        // entry. Shape is its position after the drop plus one, and ShapeInx
                        // counts only the positive ones. Example: factors [f0, -2.1, 3.5, 4.0]
                        // give entries with Shape 2 and ShapeInx 1 for 3.5, and Shape 3 and
                        // ShapeInx 2 for 4.0.
                        IList<double> factors = GetLoadFactors(conItemFem.AnalysisModelStability);
                        if (factors.Any())
                        {
                            factors.RemoveAt(0);
                        }

                        for (int j = 0; j < factors.Count; j++)
                        {
                            if (factors[j] > 0)
                            {
                                BucklingCheckData bucklingRD = new BucklingCheckData();
                                // Only the first entry of a load case carries its name, so
                                // repeated rows for one case show the name once.
                                if (firstShape)
                                {
                                    bucklingRD.LoadCase = name;
                                    firstShape = false;
                                }

                                bucklingRD.LoadCaseId = loadCaseId;
                                bucklingRD.BuckligLoadCoefficient = factors[j];
                                bucklingRD.Shape = j + 1;
                                bucklingRD.ShapeInx = invNumber++;
                                resData.Bucklings.Add(analysisIndex++, bucklingRD);
                            }
                        }

                        // When no remaining factor is positive but some remain, one entry is still
                        // recorded with the first remaining factor. Example: [f0, -1, -3] gives a
                        // single entry with factor -1 and Shape 1.
                        if (invNumber == 1 && factors.Any())
                        {
                            BucklingCheckData bucklingRD = new BucklingCheckData();
                            bucklingRD.LoadCaseId = loadCaseId;
                            bucklingRD.LoadCase = name;
                            bucklingRD.Shape = 1;
                            bucklingRD.ShapeInx = 1;
                            bucklingRD.BuckligLoadCoefficient = factors[0];
                            resData.Bucklings.Add(analysisIndex++, bucklingRD);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the load factor through the FEM result manager with the current result settings.
        /// The value comes from whatever load case the model's directory currently selects.
        /// </summary>
        public double GetLoadFactor(IAnalysisModel analysisModel)
        {
            GALVENO.Results.IGeneralResultsReader genResReader = conItemFem.ResultManagerFEM.GetReader(GALVENO.Results.TypeResults.ResLoadFactor);
            genResReader.ResultSettings = conItemFem.ResultsData.ResultsSettings;
            return genResReader.GetLoadFactor(analysisModel);
        }

        /// <summary>
        /// Same as GetLoadFactor, but returns every factor of the model.
        /// SetCheckResultAnalysisBuckling uses it on the stability model.
        /// </summary>
        public IList<double> GetLoadFactors(IAnalysisModel analysisModel)
        {
            GALVENO.Results.IGeneralResultsReader genResReader = conItemFem.ResultManagerFEM.GetReader(GALVENO.Results.TypeResults.ResLoadFactor);
            genResReader.ResultSettings = conItemFem.ResultsData.ResultsSettings;
            return genResReader.GetLoadFactors(analysisModel);
        }

        /// <summary>
        /// Names the first part whose results show a deformed plate, for the singularity message.
        /// Beam plates are tested first, then standalone plates, then welds. An empty string means
        /// nothing was found.
        /// </summary>
        public string SingularParts(IAnalysisModel analysisModel)
        {
            #region Plates
            GALVENO.Results.IGeneralResultsReader displ = conItemFem.ResultManagerFEM.GetReader(GALVENO.Results.TypeResults.Global_uvw_xyz);
            displ.ResultSettings = conItemFem.ResultsData.ResultsSettings;
            IDictionary<int, IPoint3D> deformationC = displ.NodesDxyzConnection(analysisModel);
            foreach (var itemBeam in conItemModel.ConnectionModel.Beams)
            {
                foreach (var itemPlate in itemBeam.Value.Plates)
                {
                    if (CheckDispatcher.PlateDeformed(itemPlate.Value.UniqueId, deformationC, analysisModel))
                    {
                        return ConModeler.Properties.Resources.PartType_Beam + " - " + itemBeam.Value.Name;
                    }
                }
            }
            foreach (var itemPart in conItemModel.ConnectionModel.Parts)
            {
                if (CheckDispatcher.PlateDeformed(itemPart.Value.UniqueId, deformationC, analysisModel))
                {
                    return ConModeler.Properties.Resources.PartType_Plate + " - " + itemPart.Value.Name;
                }
            }
            #endregion Plates

            #region Welds
            // Maps surface-plate ids for the weld test, built once from the model and shared by
            // every weld below.
            IDictionary<int, IList<int>> idsForSurfacePlates = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.Rbe3Tree(analysisModel);
            foreach (var itemWeld in conItemModel.ConnectionModel.Welds)
            {
                IWeld weld = itemWeld.Value;
                // Plug-restrained welds are skipped entirely.
                if (weld != null && !weld.WeldType.HasFlag(WeldTypeCode.PlugRestrained))
                {
                    // A spliced weld is tested on both of its plates and reported if either
                    // deforms. If neither deforms, the single-plate test below is skipped for it.
                    if (weld.WeldType.HasFlag(WeldTypeCode.Spliced))
	                {
                        int idPlate1 = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, true);
                        int idPlate2 = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, false);

                        if (!CheckDispatcher.WeldDeformed(idPlate1, deformationC, idsForSurfacePlates, analysisModel) &&
                            !CheckDispatcher.WeldDeformed(idPlate2, deformationC, idsForSurfacePlates, analysisModel))
                        {
                            continue;
                        }
                        else
                        {
                            return ConModeler.Properties.Resources.WeldCaption + " - " + CheckDispatcher.WeldTitle(weld, conItemModel.ConnectionModel);
                        }
                    }
                    // For other welds, the BackBoard flag selects which of the weld's plates is
                    // tested.
                    bool backBoardChecked = weld.WeldType.HasFlag(WeldTypeCode.BackBoard);
                    int idPlate = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(weld.UniqueId, backBoardChecked);
                    if (CheckDispatcher.WeldDeformed(idPlate, deformationC, idsForSurfacePlates, analysisModel))
                    {
                        return ConModeler.Properties.Resources.WeldCaption + " - " + CheckDispatcher.WeldTitle(weld, conItemModel.ConnectionModel);
                    }
                }
            }
            #endregion Welds

            return string.Empty;

        }

        /// <summary>
        /// Adds one analysis row per filtered load case, with the applied load percentage, pass or
        /// fail state and a message. Null arguments are logged and leave analysis unchanged.
        /// </summary>
        public void SetCheckResultAnalysis(Dictionary<int, AnalysisCheckResData> analysis, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup)
        {
            if (analysis == null)
            {
                ideaLogger.LogTrace("param analysis is null");
                return;
            }


            if (calcCasesFiltered == null)
            {
                ideaLogger.LogTrace("param calcCasesFiltered is null");
                return;
            }

            if (connectionSetup == null)
            {
                ideaLogger.LogTrace("param connectionSetup is null");
                return;
            }

            foreach (var item in calcCasesFiltered)
            {
                if (item.Value == null)
                {
                    ideaLogger.LogTrace("calcCase.Value is null");
                    continue;
                }

                ConnectionCalcCase calcCase = item.Value;
                string name = calcCase.Name;
                int loadCaseId = item.Key;
                // In a fatigue analysis the first load case in the filtered dictionary is labelled
                // as the reference case instead of using its own name.
                if (connItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFatigue && item.Key == calcCasesFiltered.Keys.First<int>())
                {
                    name = ConModeler.Properties.Resources.Reference;
                }

                AnalysisCheckResData analysisCheckResData = new AnalysisCheckResData();
                analysisCheckResData.Name = name;
                analysisCheckResData.LoadCaseId = loadCaseId;
                // The row is added before any result lookup, so load cases without a result path
                // still get a row with default values. Dictionary.Add throws if analysis already
                // holds this load case id.
                analysis.Add(loadCaseId, analysisCheckResData);

                AnalysisModel.ISolverStatus solverStatus;
                string nasFilePath = string.Empty;
                if (conItemFem.NasPaths.TryGetValue(loadCaseId, out nasFilePath))
                {
                    conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasFilePath);
                    if (conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                    {
                        // A singular solution records 0 percent, fails the check, and names the
                        // first deformed part in the message. The rest of the row is skipped.
                        if (solverStatus.StopReason == AnalysisModel.StopReasonType.Singularity)
                        {
                            analysisCheckResData.AppliedLoadPercentage = 0;
                            analysisCheckResData.CheckStatus = false;
                            analysisCheckResData.Message = ConModeler.Properties.Resources.Singularity;
                            analysisCheckResData.SingularityDetected = true;
                            string partInfo = SingularParts(conItemFem.AnalysisModel);
                            analysisCheckResData.Message = ConModeler.Properties.Resources.Singularity + ": " + partInfo;
                            continue;
                        }

                        analysisCheckResData.AppliedLoadPercentage = 1;
                        analysisCheckResData.CriticalLoadCoeff = 0;
                        analysisCheckResData.CheckStatus = true;
                        analysisCheckResData.Message = string.Empty;
                        analysisCheckResData.SingularityDetected = false;
                        // The applied load percentage is the solver's load factor; a value below 1
                        // fails the check. Example: a factor of 0.85 gives a failing row, and a
                        // factor of 1.0 passes.
                        analysisCheckResData.AppliedLoadPercentage = GetLoadFactor(conItemFem.AnalysisModel);
                        if (analysisCheckResData.AppliedLoadPercentage < 1)
                        {
                            analysisCheckResData.CheckStatus = false;
                        }

                        float[] reaction = null;
                        // The reaction resultant replaces the empty message when it is available.
                        // Force components are formatted with the force converter and moment
                        // components with the moment converter.
                        CheckDispatcher.ReactionResultant(conItemFem.AnalysisModel, ref reaction);
                        if (reaction != null)
                        {
                            IValueConverter fc = new CI.Common.UnitConverters.ForceConverter();
                            IValueConverter fc1 = new CI.Common.UnitConverters.BendMomentConverter();
                            string reactMsg = AddReaction("X", reaction[0], fc);
                            reactMsg += AddReaction("Y", reaction[1], fc);
                            reactMsg += AddReaction("Z", reaction[2], fc);
                            reactMsg += AddReaction("Rx", reaction[3], fc1);
                            reactMsg += AddReaction("Ry", reaction[4], fc1);
                            reactMsg += AddReaction("Rz", reaction[5], fc1);
                            analysisCheckResData.Message = reactMsg;                        }
                    }
                    else
                    {
                        // When the solver status can't be read, the row fails with 0 percent and a
                        // message from the solver status.
                        analysisCheckResData.AppliedLoadPercentage = 0;
                        analysisCheckResData.CheckStatus = false;
                        analysisCheckResData.Message = GetMessageSolver(solverStatus);
                        analysisCheckResData.SingularityDetected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string for a reaction equal to zero within the tolerance argument given
        /// to IsEqual. Otherwise it returns "caption - value[unit]" followed by two spaces, so the
        /// parts can be concatenated.
        /// </summary>
        private string AddReaction(string caption, double reaction, IValueConverter fc)
        {
            if (!GALVENO.Extension.IsEqual(reaction,0,10))
            {
                return string.Format("{0} - {1}[{2}]  ", caption, UnitConvert(reaction, fc), this.Sign(fc));
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Converts a value to text with the UI thread's culture. It gives an empty string when no
        /// WPF application is running, so reaction values then appear blank.
        /// </summary>
        private string UnitConvert(double value, IValueConverter unitConverter)
        {
            if (System.Windows.Application.Current != null)
            {
                return unitConverter.Convert(value, typeof(string), null, System.Windows.Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the unit sign by converting 1.0 with the "htmlSign" parameter. A "-" result becomes
        /// an empty string, and no running WPF application also gives an empty string.
        /// </summary>
        private string Sign(IValueConverter unitConverter)
        {
            if (System.Windows.Application.Current != null)
            {
                string s1 = unitConverter.Convert(1.0, typeof(string), "htmlSign", System.Windows.Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
                if (s1 == "-")
                {
                    s1 = "";
                }

                return s1;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Two solver message ids are replaced by resource texts; every other id uses the solver's
        /// own message.
        /// </summary>
        private string GetMessageSolver(ISolverStatus solverStatus)
        {
            switch (solverStatus.MessageId)
            {
                case 110:
                    return ConModeler.Properties.Resources.SingularityModel;
                case 2010:
                    return ConModeler.Properties.Resources.CSDEFC;
                default:
                    return solverStatus.Message;
            }
        }



        /// <summary>
        /// Builds results when nonconformities exist. It adds a failed summary entry for each
        /// analysis-error nonconformity that is a ConNonconformityBase. The analysis rows and
        /// summary are added only when both the analysis and the operations nonconformity checks
        /// pass.
        /// </summary>
        public CheckResultsData GetCheckResultsDataNonconformity(CheckSetupData setup)
        {
            CheckResultsData resData = CheckResultsData.Default;

            //Add non-conformities
            foreach (var itemNonconformity in scriptContext.NonConformityIssues.NonConformity)
            {
                if (ConnectionModelChecker.IsAnalysisError(itemNonconformity))
                {
                    var itemConnNonconformity = itemNonconformity as ConNonconformityBase;
                    if (itemConnNonconformity != null)
                    {
                        // Every entry gets Id 0 and CheckValue 0; only the description text
                        // differs.
                        SummaryCheckResData analysis = new SummaryCheckResData
                        {
                            Name = ConModeler.Properties.Resources.Analysis,
                            CheckStatus = false,
                            CheckValue = 0,
                            MsgContext = SummaryCheckResData.MessageContext.Analysis,
                            TxtMessage = itemConnNonconformity.Description,
                            Id = 0
                        };
                        resData.Nonconformity.Add(analysis);
                    }
                }
            }

            // check non-conformities
            if (ConnectionModelChecker.CheckAnalysisNonconformities(scriptContext.NonConformityIssues) && ConnectionModelChecker.CheckOperationsNonconformities(scriptContext.NonConformityIssues))
            {
                IDictionary<int, ConnectionCalcCase> calcCasesFiltered = conItemFem.GetCalcCases(setup);
                IConnectionSetup analysisSetup = connItemPersitence.ConnectionAnalysisSetup;
                SetCheckResultAnalysis(resData.Analysis, calcCasesFiltered, analysisSetup);
                CheckDispatcher.SetCheckResultSummary(resData, analysisSetup, connItemPersitence.DataWs.HeaderData, conItemModel.ConnectionModel);
            }
            
            return resData;
        }

        /// <summary>
        /// Reads weld forces of load case id 1 only. It returns null when that case has no result
        /// path or no readable solver status.
        /// </summary>
        public IDictionary<int, IDictionary<int, float[]>> GetWeldForces()
        {
            AnalysisModel.ISolverStatus solverStatus;
            int loadCaseId = 1;
            string nasFilePath = string.Empty;
            if (conItemFem.NasPaths.TryGetValue(loadCaseId, out nasFilePath))
            {
                conItemFem.AnalysisModel.Directory = Path.GetDirectoryName(nasFilePath);
                if (conItemFem.AnalysisModel.SolverStatus(out solverStatus))
                {
                    return ReadWeldForces(conItemFem.AnalysisModel, conItemModel.ConnectionModel);

                }
            }
            return null;
        }

        /// <summary>
        /// Fills a new dictionary with weld values in the global coordinate system from the result
        /// reader. The outer key and inner key layout is whatever GetWeldValueGCS writes.
        /// </summary>
        public IDictionary<int, IDictionary<int, float[]>> ReadWeldForces(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            GALVENO.Results.IGeneralResultsReader resReader = conItemFem.ResultManagerFEM.GetReader(GALVENO.Results.TypeResults.ResWeldForces);
            resReader.ResultSettings = conItemFem.ResultsData.ResultsSettings;

            IDictionary<int, IDictionary<int, float[]>> weldAnalysisForces = new Dictionary<int, IDictionary<int, float[]>>();
            resReader.GetWeldValueGCS(analysisModel, weldAnalysisForces);

            return weldAnalysisForces;
        }

        /// <summary>
        /// Sums the first three components over every weld of the model found in weldForces. Each
        /// inner key is counted only once across all welds. Example: two welds that both list
        /// element 12 with (1,0,2) add (1,0,2) once. With no matching welds the result is (0,0,0).
        /// </summary>
        public double[] GetGlobalWeldForces(IDictionary<int, IDictionary<int, float[]>> weldForces)
        {
            double[] weldForce = new double[3];
            IList<int> checkedElements = new List<int>();
            foreach (var item in conItemModel.ConnectionModel.Welds)
            {
                IDictionary<int, float[]> dictValue;
                if (item.Value != null && weldForces.TryGetValue(item.Value.UniqueId, out dictValue))
                {
                    foreach (var item2 in dictValue)
                    {
                        if (!checkedElements.Contains(item2.Key))
                        {
                            weldForce[0] += item2.Value[0];
                            weldForce[1] += item2.Value[1];
                            weldForce[2] += item2.Value[2];
                            checkedElements.Add(item2.Key);
                        }
                    }
                }
            }
            return weldForce;
        }
    }
}
