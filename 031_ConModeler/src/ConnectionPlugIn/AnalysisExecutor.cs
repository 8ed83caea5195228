/*
 * Builds and runs the finite-element analyses for one connection. Each executor asks
 * ConnectionEditorAnalysis to write solver models, turns the returned map of calc-case id to input
 * file into FemSolverServiceTask objects, runs them through the item's solver service and blocks
 * on Wait. Any task whose status carries the Error bit counts as a failed run. The base class
 * prepares the plastic run and, when stiffness evaluation is active, follows it with stiffness and
 * ULS/serviceability capacity runs. Subclasses add a maximum-capacity run, a stability run
 * preceded by a plastic run, and a total run whose load factors feed a second plastic run. All of
 * them change shared state on connItem and conItemFEM (mesh setup, analysis models, NasPaths,
 * ResultsLoaded), so each run needs its preparation step first.
 */
using CI.Common;
using GALVENO.K2Solver;
using CrossSection.Steel.Model;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.WsBase;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn.Service.Tools;
using FemSolverAbstract;
using SyneLin.Connections.NonConformity;
using K2Solver;
using StructModel.Structure;
using StructureEx.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Holds the connection item, its FEM data and a cancellation token, and provides the plastic,
    /// stiffness and capacity steps that the subclasses reuse.
    /// </summary>
    public class AnalysisExecutor
    {
        /// <summary>
        /// Checked only between preparation steps; a requested cancel surfaces as
        /// OperationCanceledException, which PrepareTasksForPlasticAnalysisProcess turns into a
        /// false result.
        /// </summary>
        protected readonly CancellationToken cancellationToken;
        protected ConnEditorItem connItem;

        protected IConItemFEM conItemFEM;

        /// <summary>
        /// Passed to every ConnectionEditorAnalysis built with the three-argument constructor; only
        /// AnalysisExecutorStability sets it to true.
        /// </summary>
        protected bool plasticityForStability = false;

        public AnalysisExecutor(ConnEditorItem connItem, IConItemFEM conItemFEM, CancellationToken cancellationToken)
        {
            this.connItem = connItem;
            this.conItemFEM = conItemFEM;
            this.cancellationToken = cancellationToken;
        }

        #region logger
        /// <summary>
        /// One static logger shared by all executor instances and subclasses.
        /// </summary>
        private static PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("wsportal.con.analysisexecutor", PrideZa.Diagnostics.LoggerCreationOptions.Default);
        #endregion
        /// <summary>
        /// Configures the main analysis model, validates the connection, writes the plastic models
        /// and appends one task per calc case. A null totalFactors is used for an ordinary run;
        /// AnalysisExecutorTotal passes the factors it read from the total run. Returns false,
        /// after recording the problem among the non-conformity issues, when the model check fails
        /// or model creation throws IdeaException.
        /// </summary>
        public bool PrepareTasksForPlasticAnalysis(ref List<FemSolverServiceTask> solverTasks, IDictionary<int, double> totalFactors)
        {
            #region catch nonconformityissues
            try
            {
                ConnectionEditorAnalysis ceAnalysis = new ConnectionEditorAnalysis(connItem.ConnectionID, connItem.ProjectPathRoot, plasticityForStability);

                //analysis settings
                ConnectionSetupHelper.SetMeshData(
                    conItemFEM.AnalysisModel,
                    connItem.ConnectionAnalysisSetup,
                    connItem.DataWs);

                ////always check
                conItemFEM.AnalysisModel.MeshSetupData.AnalysisCheck = (int)connItem.DataWs.HeaderData.AnalysisCheck;

                // With stiffness evaluation active, the plastic run must not stop at the limit
                // strain, so this flag is cleared on the shared analysis model before the models
                // are written.
                if (this.StiffnessEvaluation())
                {
                    conItemFEM.AnalysisModel.MeshSetupData.StopAtLimitStrain = false;
                }

                // ThrowIfCancellationRequested raises OperationCanceledException, which is not an
                // IdeaException, so it passes the catch below and reaches the caller's handler.
                if (this.cancellationToken.IsCancellationRequested)
                {
                    this.cancellationToken.ThrowIfCancellationRequested();
                }

                //2. create analysis models
                if (!ConnectionModelChecker.CheckModelForAnalysis(connItem.ConnectionModel, connItem.ConnectionAnalysisSetup, connItem.DataWs, connItem.CalcCases, connItem.ScriptContext.NonConformityIssues))
                {
                    //show results - errors and warnings;
                    return false;
                }

                IList<IMember2D> generatedStructMembers2D = null;
                // Stores the per-calc-case input paths on connItem so FillSolverTasks below, and
                // later steps, can read them; the generated 2D members go to conItemFEM.
                connItem.NasPaths = ceAnalysis.CreateModelsForPlasticAnalysis(connItem.ConnectionModel, conItemFEM.AnalysisModel, connItem.CalcCases, totalFactors, out generatedStructMembers2D, this.cancellationToken);
                conItemFEM.StructMembers2D = generatedStructMembers2D;

                // Applied after the models exist, because it works on the analysis model that
                // CreateModelsForPlasticAnalysis has just filled.
                if (this.StiffnessEvaluation())
                {
                    AnalysisModelCreator.ConnectionAnalysisDispatch.SetReductedLength(conItemFEM.AnalysisModel);
                }
            }
            catch (IdeaException e)
            {
                // Only IdeaException is recorded as a non-conformity here; any other exception
                // goes to the caller.
                ConnectionModelChecker.AddNoncoformities(new AnalysisError(e.Message), connItem.ScriptContext.NonConformityIssues);
                return false;
            }
            #endregion

            // When this module check fails the method still returns true but adds no tasks, so the
            // caller hands the solver an empty list.
            if (!CheckModules.Check(28))
            {
                return true;
            }

            FillSolverTasks(connItem.NasPaths, ref solverTasks);
            return true;
        }

        /// <summary>
        /// Wraps PrepareTasksForPlasticAnalysis so no exception leaves it: cancellation returns
        /// false after logging, and any other exception is logged and also returns false.
        /// </summary>
        protected bool PrepareTasksForPlasticAnalysisProcess(ref List<FemSolverServiceTask> solverTasks, IDictionary<int, double> totalFactors)
        {
            bool isOK = true;

            try
            {
                // Replaces the caller's list through ref, so tasks from an earlier call never
                // carry over into this run.
                solverTasks = new List<FemSolverServiceTask>();

                if (!PrepareTasksForPlasticAnalysis(ref solverTasks, totalFactors))
                {
                    return false; // stop it
                }

                // A second cancellation check, so a cancel requested while the models were being
                // written still stops the run before any solving starts.
                if (this.cancellationToken.IsCancellationRequested)
                {
                    this.cancellationToken.ThrowIfCancellationRequested();
                }
            }
            catch (System.OperationCanceledException)
            {
                ideaLogger.LogInformation("Cancellation is requested ");
                return false;
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("solver Tasks failed with error", ex);
                isOK = false;
            }

            return isOK;
        }


        /// <summary>
        /// Only prepares the input files and tasks for a plain plastic run (no total factors);
        /// nothing is solved.
        /// </summary>
        public bool PlasticAnalysisDefaultNasFile(out List<FemSolverServiceTask> solverTasks)
        {
            solverTasks = new List<FemSolverServiceTask>();
            return PrepareTasksForPlasticAnalysisProcess(ref solverTasks, null);
        }

        /// <summary>
        /// Run analysis steps - plastic and stiffness
        /// </summary>
        /// <param name="silent">No graphic parts of mview is opened</param>
        /// <returns></returns>
        public bool PlasticAnalysisDefault(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            // prepareTime and runTime measure the preparation; femSolverTime and endTime measure
            // the solver call. Both durations are logged below.
            DateTime prepareTime = DateTime.Now;

            solverTasks = new List<FemSolverServiceTask>();
            bool isOK = PrepareTasksForPlasticAnalysisProcess(ref solverTasks, null);
            
            DateTime runTime = DateTime.Now;
            if (!isOK)
            {
                return false;
            }

            //run plastic
            DateTime femSolverTime = DateTime.Now;
            // Blocks until every task finishes; each task's status is read only after this
            // returns.
            connItem.SolverService.RunAnalysis(solverTasks, silent).Wait();
            DateTime endTime = DateTime.Now;

            //check if ULS analysis finished well
            bool plastAnalysisCompleted = false;
            // plastAnalysisCompleted becomes true as soon as any task's status has the Error bit
            // set, and true here makes the method return false.
            foreach (var task in solverTasks)
            {
                if ((task.SolverTaskStatus.CurrentStatus & SolverTaskStatus.Error) > 0)
                {
                    plastAnalysisCompleted = true;
                    break;
                }
            }

            // The first value logged is true when no task reported an error.
            ideaLogger.LogInformation(string.Format("Platic analysis {0}; data preparation time {1} s, FEM solver time {2} s", !plastAnalysisCompleted, (runTime - prepareTime).TotalSeconds, (endTime - femSolverTime).TotalSeconds));
            if (plastAnalysisCompleted)
                return false;

            // Stiffness and capacity runs follow only after an error-free plastic run and only in
            // stiffness-evaluation mode. Their boolean results do not change this method's return
            // value.
            if (this.StiffnessEvaluation())
            {
                List<FemSolverServiceTask> solverStiffnessTasks = new List<FemSolverServiceTask>();
                RunStiffnessAnalysis(silent, ref solverStiffnessTasks);

                //run capacity
                if (connItem.ConnectionAnalysisSetup.DeformationCapacity)
                {
                    List<FemSolverServiceTask> capacityTasks = null;
                    // ULS runs before serviceability. ULS therefore still sees StopAtLimitStrain
                    // as cleared by PrepareTasksForPlasticAnalysis, and the serviceability
                    // preparation then sets it to true.
                    RunCapacityAnalysis(silent, ref capacityTasks, ConnectionEditorAnalysis.CapacityLimit.ULS);

                    List<FemSolverServiceTask> serviceabilityTasks = null;
                    RunCapacityAnalysis(silent, ref serviceabilityTasks, ConnectionEditorAnalysis.CapacityLimit.Serviceability);

                    // Both lists are non-null here because RunCapacityAnalysis assigns a new list
                    // before doing anything else.
                    RemoveUselessFilesCapacity(capacityTasks);
                    RemoveUselessFilesCapacity(serviceabilityTasks);
                }
            }


            // Set only on the success path; every early return above leaves the flag unchanged.
            connItem.ResultsLoaded = false;

            return true;
        }

        /// <summary>
        /// Deletes earlier results for the given limit and writes capacity models into
        /// nasFilePaths. Exceptions of any type become an AnalysisError non-conformity and a false
        /// result.
        /// </summary>
        public bool PrepareTasksForCapacityPlasticAnalysis(ref List<FemSolverServiceTask> solverTasks, ConnectionEditorAnalysis.CapacityLimit capacityLimit)
        {
            connItem.ConItemFEM.DeleteResultsCapacity(capacityLimit);

            ConnectionSetup analysisSetup = connItem.ConnectionAnalysisSetup;

            ConnectionEditorAnalysis ceAnalysis = new ConnectionEditorAnalysis(connItem.ConnectionID, connItem.ProjectPathRoot, plasticityForStability);

            IDictionary<int, string> nasFilePaths = new Dictionary<int, string>();

            //set ULS / SLS settings coef 1 for serviceability
            if (capacityLimit == ConnectionEditorAnalysis.CapacityLimit.Serviceability)
            {
                // Set on the shared analysis model and not reset here, so it stays true for later
                // runs that reuse this model.
                conItemFEM.AnalysisModel.MeshSetupData.StopAtLimitStrain = true;
            }


            try
            {
                IList<IMember2D> generatedStructMembers2D = null;
                ceAnalysis.CreateModelsForCapacityAnalysis(connItem.ConnectionModel, conItemFEM.AnalysisModel, conItemFEM.CalcCases, nasFilePaths,
                    capacityLimit, out generatedStructMembers2D);
            }
            catch (Exception e)
            {
                // Unlike the plastic preparation, this catch takes every exception type.
                ConnectionModelChecker.AddNoncoformities(new AnalysisError(e.Message), connItem.ScriptContext.NonConformityIssues);
                return false;
            }

            FillSolverTasks(nasFilePaths, ref solverTasks);

            return true;
        }

        /// <summary>
        /// Prepares and runs the ordinary plastic analysis and returns true only when no task
        /// reports an error. The stability executor calls it before buckling.
        /// </summary>
        public bool RunPlastictyBefore(bool silent)
        {
            List<FemSolverServiceTask> solverTasks = new List<FemSolverServiceTask>();
            bool isOK = PrepareTasksForPlasticAnalysisProcess(ref solverTasks, null);

            if (!isOK)
            {
                return false;
            }

            //run plastic
            connItem.SolverService.RunAnalysis(solverTasks, silent).Wait();

            //check if ULS analysis finished well
            bool plastAnalysisCompleted = false;
            foreach (var task in solverTasks)
            {
                if ((task.SolverTaskStatus.CurrentStatus & SolverTaskStatus.Error) > 0)
                {
                    plastAnalysisCompleted = true;
                    break;
                }
            }

            return !plastAnalysisCompleted;
        }



        /// <summary>
        /// Run for ULS / Serviceability
        /// </summary>
        /// <param name="silent"></param>
        /// <returns></returns>
        private bool RunCapacityAnalysis(bool silent, ref List<FemSolverServiceTask> capacitySolverTasks, ConnectionEditorAnalysis.CapacityLimit capacityLimit)
        {
            // Assigned before preparation, so the caller always gets a non-null list, even when
            // the method returns false.
            capacitySolverTasks = new List<FemSolverServiceTask>();
            if (!PrepareTasksForCapacityPlasticAnalysis(ref capacitySolverTasks, capacityLimit))
            {
                //no plastic strains
                return false;
            }

            // Runs only when preparation succeeded; a false from preparation returns before any
            // solving.
            connItem.SolverService.RunAnalysis(capacitySolverTasks, silent).Wait();

            //check if ULS analysis finished well
            bool plastAnalysisCompleted = false;
            foreach (var task in capacitySolverTasks)
            {
                if ((task.SolverTaskStatus.CurrentStatus & SolverTaskStatus.Error) > 0)
                {
                    plastAnalysisCompleted = true;
                    break;
                }
            }

            if (plastAnalysisCompleted)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prepare the analysis models for the stiffness evaluation.
        /// </summary>
        /// <param name="nasPathsStiffness"></param>
        public void PrepareStiffAnalysisModels(ref IDictionary<int, string> nasPathsStiffness)
        {
            // Builds a separate stiffness analysis model instead of reusing the plastic one, and
            // writes the stiffness inputs for each calc case.
            ideaLogger.LogDebug("Preparing stiff analysis model.");

            ConnectionSetup analysisSetup = connItem.ConnectionAnalysisSetup;

            // Created on first use, then cleared on every call, so stale content from a previous
            // stiffness run is dropped before the mesh settings are applied.
            if (this.conItemFEM.AnalysisModelStiffness == null)
            {
                this.conItemFEM.AnalysisModelStiffness = new AnalysisModel.AnalysisModelK2();
            }

            conItemFEM.AnalysisModelStiffness.Clear();

            ////analysis settings
            ConnectionSetupHelper.SetMeshData(
                this.conItemFEM.AnalysisModelStiffness,
                connItem.ConnectionAnalysisSetup,
                connItem.DataWs);

            ////always check
            conItemFEM.AnalysisModelStiffness.MeshSetupData.AnalysisCheck = (int)connItem.DataWs.HeaderData.AnalysisCheck;

            // CreateModelsForStiffAnalysis receives both the full connection model and this
            // beams-only model.
            IConnectionModel conModel = connItem.ConItemModel.CreateConModelOnlyBeams();

            ConnectionEditorAnalysis ceAnalysis = new ConnectionEditorAnalysis(connItem.ConnectionID, connItem.ProjectPathRoot, plasticityForStability);

            // Overwrites whatever dictionary the caller passed through ref.
            nasPathsStiffness = ceAnalysis.CreateModelsForStiffAnalysis(
                connItem.ConnectionModel,
                conModel,
                this.conItemFEM.AnalysisModelStiffness,
                connItem.CalcCases);
        }
        /// <summary>
        /// FillSolverTasks appends, so a caller that passes a non-empty list also gets its earlier
        /// tasks solved again.
        /// </summary>
        public void RunStiffnessAnalysis(bool silent, ref List<FemSolverServiceTask> solverStiffnessTasks)
        {
            // create models
            IDictionary<int, string> nasPathsStiffness = null;
            PrepareStiffAnalysisModels(ref nasPathsStiffness);

            // run calc
            FillSolverTasks(nasPathsStiffness, ref solverStiffnessTasks);
            connItem.SolverService.RunAnalysis(solverStiffnessTasks, false).Wait();
        }

        /// <summary>
        /// We cleaned up unused files in a solver. 
        /// </summary>
        /// <param name="capacitySolverTasks"></param>
        private void RemoveUselessFilesCapacity(List<FemSolverServiceTask> capacitySolverTasks)
        {
            // clean up unused files
            List<string> extensionsToRemove = new List<string>(22);
            // Each extension is applied to the task's input path, giving the same file name with
            // that extension in the same folder.
            extensionsToRemove.Add("s02");
            extensionsToRemove.Add("r02");
            extensionsToRemove.Add("s03");
            extensionsToRemove.Add("r03");
            extensionsToRemove.Add("s04");
            extensionsToRemove.Add("r04");
            extensionsToRemove.Add("s05");
            extensionsToRemove.Add("r05");
            extensionsToRemove.Add("s06");
            extensionsToRemove.Add("r06");
            extensionsToRemove.Add("s07");
            extensionsToRemove.Add("r07");
            extensionsToRemove.Add("s08");
            extensionsToRemove.Add("r08");
            extensionsToRemove.Add("s09");
            extensionsToRemove.Add("r09");
            extensionsToRemove.Add("s10");
            extensionsToRemove.Add("r10");
            extensionsToRemove.Add("s20");
            extensionsToRemove.Add("r20");
            extensionsToRemove.Add("s30");
            extensionsToRemove.Add("r30");

            // Path.ChangeExtension replaces whatever extension the input file has, including the
            // nasc set by FillSolverTasks, so the base name always matches the solver's files.
            // Missing files are skipped.
            foreach (FemSolverServiceTask task in capacitySolverTasks)
            {
                string path = task.SolverInputFile;
                foreach (string extensionToRemove in extensionsToRemove)
                {
                    string fileToRemove = Path.ChangeExtension(path, extensionToRemove);
                    if (File.Exists(fileToRemove))
                    {
                        File.Delete(fileToRemove);
                    }
                }
            }
        }

        /// <summary>
        /// Fill the list of solver tasks.
        /// </summary>
        protected void FillSolverTasks(IDictionary<int, string> nasFilePaths, ref List<FemSolverServiceTask> solverTasks)
        {
            // One task per dictionary entry: the key becomes CalcCaseId and the value the input
            // file. A null HeaderData gives a null StructureDescription instead of an exception.
            solverTasks.AddRange(nasFilePaths.Select(p =>
                new FemSolverServiceTask()
                {
                    CalcCaseId = p.Key,
                    SolverInputFile = p.Value,
                    StructureDescription = connItem.DataWs.HeaderData?.Name,
                    CalcCaseDescription = conItemFEM.GetLcname(p.Key)
                })
            );

            // Applies to the whole list, not only the tasks just added. Re-applying it is harmless
            // because the extension is already nasc and Encrypted is already true.
            if (!ConModelerDataProviderSingleton.UseRemoteConFemSolver)
            {
                foreach (FemSolverServiceTask task in solverTasks)
                {
                    task.Encrypted = true;
                    task.SolverInputFile = Path.ChangeExtension(task.SolverInputFile, "nasc");
                }
            }
        }

        /// <summary>
        /// If the stiffness evaluation choosed in do the calculation. 
        /// </summary>
        /// <returns></returns>
        private bool StiffnessEvaluation()
        {
            // Requires both the header's deformation-and-stiffness check type and the advanced
            // module. It is evaluated again at each call, so it follows any change made to
            // HeaderData.AnalysisCheck in between.
            return this.connItem.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.DeformationsAndStiffnessEvaluation && ConnEditorItemsTools.IsAdvancedModuleAvailable();
        }

    }


    /// <summary>
    /// Runs a single plastic analysis that aims at the connection's ultimate capacity instead of
    /// the plastic, stiffness and capacity sequence.
    /// </summary>
    public class AnalysisExecutorCapacity : AnalysisExecutor
    {
        public AnalysisExecutorCapacity(ConnEditorItem connItem, IConItemFEM conItemFEM, CancellationToken cancellationToken)
            : base(connItem, conItemFEM, cancellationToken)
        {

        }

        /// <summary>
        /// Plastic analysis to get the ultimate capacity of connection.
        /// </summary>
        /// <param name="silent">Run the analysis silently, or without a progress dialog.</param>
        /// <returns>True for success otherwise False.</returns>
        public bool PlasticAnalysisMaxCapacity(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            solverTasks = new List<FemSolverServiceTask>();

            // When preparation returns false nothing is solved and the method returns false;
            // solverTasks is then the empty list created above.
            if (this.PrepareTasksForMaxCapacityAnalysis(ref solverTasks))
            {
                this.connItem.SolverService.RunAnalysis(solverTasks, silent).Wait();

                //check if ULS analysis finished well
                bool plastAnalysisCompleted = false;
                foreach (var task in solverTasks)
                {
                    if ((task.SolverTaskStatus.CurrentStatus & SolverTaskStatus.Error) > 0)
                    {
                        plastAnalysisCompleted = true;
                        break;
                    }
                }

                if (plastAnalysisCompleted)
                {
                    return false;
                }
                
                // Cleared only after an error-free run.
                connItem.ResultsLoaded = false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes all earlier results, then prepares the models with AnalysisCheck forced to
        /// MaxCapacity, whatever the header requests. Exceptions from model creation reach the
        /// caller.
        /// </summary>
        private bool PrepareTasksForMaxCapacityAnalysis(ref List<FemSolverServiceTask> solverTasks)
        {
            this.connItem.DeleteResults();

            // Built without the plasticity-for-stability argument, unlike the base-class steps.
            ConnectionEditorAnalysis ceAnalysis = new ConnectionEditorAnalysis(this.connItem.ConnectionID, connItem.ProjectPathRoot);

            ConnectionSetupHelper.SetMeshData(
                this.conItemFEM.AnalysisModel,
                this.connItem.ConnectionAnalysisSetup,
                this.connItem.DataWs);

            // Must follow SetMeshData, which would otherwise set the check type on the mesh setup
            // itself.
            this.conItemFEM.AnalysisModel.MeshSetupData.AnalysisCheck = (int)ConnectionHeaderData.AnalysisCheckType.MaxCapacity;

            //show results - errors and warnings;
            if (!ConnectionModelChecker.CheckModelForAnalysis(this.connItem.ConnectionModel, this.connItem.ConnectionAnalysisSetup, this.connItem.DataWs, this.connItem.CalcCases, this.connItem.ScriptContext.NonConformityIssues))
            {
                return false;
            }

            try
            {
                IList<IMember2D> generatedStructMembers2D = null;
                connItem.NasPaths = ceAnalysis.CreateModelsForMaxCapacity(connItem.ConnectionModel, conItemFEM.AnalysisModel, conItemFEM.CalcCases, connItem.ConnectionAnalysisSetup, out generatedStructMembers2D);

                conItemFEM.StructMembers2D = generatedStructMembers2D;
            }
            catch (Exception e)
            {
                throw e;
            }


            // Uses the paths stored on connItem just above, so NasPaths always belongs to the most
            // recently prepared run.
            FillSolverTasks(this.connItem.NasPaths, ref solverTasks);

            return true;
        }
    }

    /// <summary>
    /// Buckling analysis that runs after a plastic analysis.
    /// </summary>
    public class AnalysisExecutorStability : AnalysisExecutor
    {
        public AnalysisExecutorStability(ConnEditorItem connItem, IConItemFEM conItemFEM, CancellationToken cancellationToken)
            : base(connItem, conItemFEM, cancellationToken)
        {
            // Makes every ConnectionEditorAnalysis created by the inherited plastic steps of this
            // instance use the stability variant.
            plasticityForStability = true;
        }

        /// <summary>
        /// Returns false when the plastic pre-run fails. Otherwise it prepares and runs the
        /// buckling tasks, clears ResultsLoaded and returns true only if no buckling task reports
        /// an error.
        /// </summary>
        public bool StabilityAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            // run plasticity before to get realistic degration of material at each iteration
            bool isOk = RunPlastictyBefore(silent);

            solverTasks = new List<FemSolverServiceTask>();


            if (isOk)
            {
                PrepareTasksForStabilityAnalysis(ref solverTasks);

                this.connItem.SolverService.RunAnalysis(solverTasks, silent).Wait();

                //check if ULS analysis finished well
                bool buckleAnalysisCompleted = false;
                foreach (var task in solverTasks)
                {
                    if ((task.SolverTaskStatus.CurrentStatus & SolverTaskStatus.Error) > 0)
                    {
                        buckleAnalysisCompleted = true;
                        break;
                    }
                }

                this.connItem.ResultsLoaded = false;

                return !buckleAnalysisCompleted;
            }
            return false;
        }
        /// <summary>
        /// Deletes earlier buckling results, applies mesh settings to the main analysis model,
        /// validates the connection and writes the stability models, which are built from both the
        /// main and the stability analysis models. Exceptions from model creation reach the caller.
        /// </summary>
        public bool PrepareTasksForStabilityAnalysis(ref List<FemSolverServiceTask> solverTasks)
        {
            connItem.ConItemFEM.DeleteResultsBuckling();
            //prepare for analysis

            IConnectionSetup analysisSetup = connItem.ConnectionAnalysisSetup;

            // Created on first use and otherwise reused.
            if (connItem.AnalysisModelStability == null)
            {
                connItem.AnalysisModelStability = new AnalysisModel.AnalysisModelK2();
            }

            ConnectionEditorAnalysis ceAnalysis = new ConnectionEditorAnalysis(connItem.ConnectionID, connItem.ProjectPathRoot, plasticityForStability);

            ConnectionSetupHelper.SetMeshData(
               this.connItem.AnalysisModel,
               analysisSetup,
               connItem.DataWs);

            IDictionary<int, string> nasFilePaths = new Dictionary<int, string>();
            //show results - errors and warnings;
            if (!ConnectionModelChecker.CheckModelForAnalysis(connItem.ConnectionModel, analysisSetup, connItem.DataWs, connItem.CalcCases, connItem.ScriptContext.NonConformityIssues))
            {
                return false;
            }

            try
            {
                IList<IMember2D> generatedStructMembers2D = null;
                ceAnalysis.CreateModelsForStabilAnalysis(connItem.ConnectionModel, conItemFEM.AnalysisModel, conItemFEM.AnalysisModelStability, conItemFEM.CalcCases, nasFilePaths, out generatedStructMembers2D);

            }
            catch (Exception e)
            {
                throw e;
            }

            FillSolverTasks(nasFilePaths, ref solverTasks);
            return true;
        }
    }
    /// <summary>
    /// Runs a plastic analysis on a separate total model, reads the last load factor of each calc
    /// case, and then runs an ordinary plastic analysis with those factors.
    /// </summary>
    public class AnalysisExecutorTotal : AnalysisExecutor
    {
        public AnalysisExecutorTotal(ConnEditorItem connItem, IConItemFEM conItemFEM, CancellationToken cancellationToken)
            : base(connItem, conItemFEM, cancellationToken)
        {

        }
        /// <summary>
        /// Returns true whenever preparation succeeded. Solver errors in either run only skip or
        /// end the later steps, and ResultsLoaded is then still cleared.
        /// </summary>
        public bool PlasticAnalysisTotalCapacity(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            bool isPlasticDone = true;
            solverTasks = new List<FemSolverServiceTask>();
            IDictionary<int, string> nasPathsTotal = null;
            if (PrepareTasksForTotalAnalysis(ref solverTasks, ref nasPathsTotal))
            {
                connItem.SolverService.RunAnalysis(solverTasks, silent).Wait();

                //check if plastic analysis totals finished OK
                foreach (FemSolverServiceTask task in solverTasks)
                {
                    if ((task.SolverTaskStatus.CurrentStatus & SolverTaskStatus.Error) > 0)
                    {
                        isPlasticDone = false;
                        break;
                    }
                }

                // The factor-based second run happens only when every total task finished without
                // the Error bit.
                if (isPlasticDone)
                {
                    // for base cases which ended OK we search the analysis model for total value on yield (but able some residual non convergence)
                    // we get the factor on previous step
                    var facors = TotalFactors(nasPathsTotal, connItem.AnalysisModelTotal);

                    //now we need to check, if include joint connectors in max resistance
                    ConnectionHeaderData.AnalysisCheckType conHeaderType = this.connItem.DataWs.HeaderData.AnalysisCheck;
                    // With PlasticAnalysis in the header, PrepareTasksForPlasticAnalysis copies
                    // that check type into the mesh setup, and StiffnessEvaluation() returns
                    // false. The second run therefore keeps StopAtLimitStrain as SetMeshData
                    // leaves it and skips SetReductedLength.
                    this.connItem.DataWs.HeaderData.AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.PlasticAnalysis;

                    RunPlastictyTotalValues(silent, facors);

                    // Restores the check type the user had chosen, so later steps read the
                    // original header value.
                    this.connItem.DataWs.HeaderData.AnalysisCheck = conHeaderType;
                }
                connItem.ResultsLoaded = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Points the total analysis model at each calc case's folder in turn and, when its solver
        /// status can be read, stores that case's last load factor. For factors [0.2, 0.5, 0.8] it
        /// stores 0.8. Cases with an unreadable status or no factors get no entry.
        /// </summary>
        private IDictionary<int, double> TotalFactors(IDictionary<int, string> nasPathsTotal, AnalysisModel.IAnalysisModel analysisModel)
        {
            IDictionary<int, double> totalLFactors = new Dictionary<int, double>(nasPathsTotal.Count);

            AnalysisModel.ISolverStatus solverStatus = default(AnalysisModel.ISolverStatus);

            foreach (KeyValuePair<int, string> pair in nasPathsTotal)
            {
                // The model reads results from this directory, so it must be set before
                // SolverStatus and GetLoadFactors in each iteration.
                analysisModel.Directory = Path.GetDirectoryName(pair.Value);

                // The same solverStatus variable is passed by ref on every iteration and may carry
                // the previous case's value.
                if (analysisModel.SolverStatus(ref solverStatus))
                {
                    var loadFactors = connItem.GetLoadFactors(analysisModel);

                    if (loadFactors.Any())
                    {
                        Double prevLoadFactor = loadFactors[loadFactors.Count - 1]; // we take the factor at N-(1)
                        totalLFactors.Add(pair.Key, prevLoadFactor);
                    }
                }
            }

            return totalLFactors;
        }
        /// <summary>
        /// Same flow as RunPlastictyBefore, except that the total factors are passed into model
        /// creation.
        /// </summary>
        public bool RunPlastictyTotalValues(bool silent, IDictionary<int, double> totalFactors)
        {
            List<FemSolverServiceTask> solverTasks = new List<FemSolverServiceTask>();

            bool isOK = PrepareTasksForPlasticAnalysisProcess(ref solverTasks, totalFactors);

            if (!isOK)
            {
                return false;
            }

            //run plastic
            connItem.SolverService.RunAnalysis(solverTasks, silent).Wait();

            //check if ULS analysis finished well
            bool plastAnalysisCompleted = false;
            foreach (var task in solverTasks)
            {
                if ((task.SolverTaskStatus.CurrentStatus & SolverTaskStatus.Error) > 0)
                {
                    plastAnalysisCompleted = true;
                    break;
                }
            }

            return !plastAnalysisCompleted;
        }

        // run total analysis 
        public bool PrepareTasksForTotalAnalysis(ref List<FemSolverServiceTask> solverTasks, ref IDictionary<int, string> nasPathsTotal)
        {
            // Deletes earlier total results and writes the total plastic models, with no factors,
            // into AnalysisModelTotal. The paths go back through ref for TotalFactors, and
            // exceptions reach the caller.
            connItem.ConItemFEM.DeleteResultsTotal();

            // Created on first use and otherwise reused.
            if (connItem.AnalysisModelTotal == null)
            {
                connItem.AnalysisModelTotal = new AnalysisModel.AnalysisModelK2();
            }

            // Built without the plasticity-for-stability argument.
            ConnectionEditorAnalysis ceAnalysis = new ConnectionEditorAnalysis(connItem.ConnectionID, connItem.ProjectPathRoot);

            ConnectionSetupHelper.SetMeshData(
              connItem.AnalysisModelTotal,
              connItem.ConnectionAnalysisSetup,
              connItem.DataWs);

            //show results - errors and warnings;
            if (!ConnectionModelChecker.CheckModelForAnalysis(connItem.ConnectionModel, connItem.ConnectionAnalysisSetup, connItem.DataWs, connItem.CalcCases, connItem.ScriptContext.NonConformityIssues))
            {
                return false;
            }

            try
            {
                IList<IMember2D> generatedStructMembers2D = null;
                // The returned paths go back to the caller; TotalFactors later reads each path's
                // folder from them.
                nasPathsTotal = ceAnalysis.CreateModelsForPlasticAnalysis(connItem.ConnectionModel, conItemFEM.AnalysisModelTotal, conItemFEM.CalcCases, null, out generatedStructMembers2D, this.cancellationToken);

            }
            catch (Exception e)
            {
                throw e;
            }

            // The same paths that TotalFactors reads later in PlasticAnalysisTotalCapacity.
            FillSolverTasks(nasPathsTotal, ref solverTasks);

            return true;
        }

    }
}
