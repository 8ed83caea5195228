/*
 * Builds, caches, loads and clears the finite element analysis models of a 2D DR model, one per
 * calculation case plus one each for the linear, topology, area and nonlinear topology
 * optimisation runs. Each Get...AnalysisModelData method first tries to read a model already saved
 * in its working folder, then rebuilds it when forced or when nothing was found. It writes the
 * nonconformities gathered during the build to a file beside the model and passes model and
 * nonconformities to the matching cached result of the ResultProvider. The Calculate... methods
 * run the solver batch file in-process and wait up to five minutes. The PrepareTask... and
 * CalculateLoadCombinations methods only build the models and wrap them in solver service tasks or
 * queue items. Clear and Dispose dispose the cached models and delete their folders under a
 * per-model temp folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CI.Common;
using GALVENO.K2Solver;
using SyneLin.Common;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.AnalysisModelCreator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Result.Reader;
using PrideZa.Diagnostics;
using Singletons;

namespace SyneLin.DRDesign
{
  /// <summary>
  /// This provider provides an analysis model for DRD.
  /// </summary>
  public sealed class DRDModelProvider : IDisposable
  {
    /// <summary>
    /// Lazily created logger; only the queue-based CalculateLoadCombinations overload writes to it,
    /// for cancellation and for any other exception it swallows.
    /// </summary>
    private readonly IIdeaLogger _logger = PrideZa.Diagnostics.Logger.CreateLazyLogger("DRD", LoggerCreationOptions.Default);

    #region Fields

    /// <summary>
    /// Source of the WorkingDirectory under which the per-model temp folder is placed; it has to be
    /// assigned before GetModelTempFolder is called, which the constructor does.
    /// </summary>
    private readonly DRDCalculationController calculationControler;
    /// <summary>
    /// The basic 2D DR model with an input structure
    /// </summary>
    private IDRModel2D modelDR2D;
    /// <summary>
    /// The setup of analysis model 
    /// </summary>
    private readonly DRDAnalysisModelSetup analysisModelSetup;

    /// <summary>
    /// Every load or build path calls Setup on this once and hands the result both to the model
    /// collection it creates and to the nonconformity file it reads or writes.
    /// </summary>
    readonly Nonconformity.DRModel2DNonConformitySetup nonConformitySetup;

    /// <summary>
    /// Cache keyed by calcCase.ComputedId(). Non-Dead cases get a CalcCaseModelCollection with one
    /// model; Dead cases get an SlsModelCollection with one entry per SLS model type. An entry
    /// stays in the cache even when its model is null because nothing was found on disk.
    /// </summary>
    readonly IDictionary<int, CalcCaseModelCollection> nonlinearAnalysisModels;
    /// <summary>
    /// Stays null until the first linear request; after that it is kept even when it holds no
    /// model, so later calls only decide whether to rebuild.
    /// </summary>
    DefaultModelCollection linearAnalysisModelData;
    /// <summary>
    /// Lazily created entry for the topology optimisation model, filled the same way as the linear
    /// one.
    /// </summary>
    TopologyOptimizationEntry analysisModelTopologyOptimization;
    /// <summary>
    /// Lazily created entry for the area optimisation model.
    /// </summary>
    AreaOptimizationEntry analysisModelAreaOptimization;
    /// <summary>
    /// Shared by GetNonlinearTopologyOptimizationAnalysisModelData and
    /// GetTopoNonlinearOptimizationAnalysisModelData; both fill it from the same directory with the
    /// same builder, so whichever runs first creates it.
    /// </summary>
    AlternateModelCollection analysisModelTopoNonlinearOptimization;

    /// <summary>
    /// The temporary folder of the model
    /// </summary>
    private readonly string modelTempFolder;

    /// <summary>
    /// Set once by Dispose(bool) so a second Dispose call does no clearing or deleting.
    /// </summary>
    bool _isDisposed = false;

    #endregion // Fields

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="DRDModelProvider"/> class.
    /// </summary>
    /// <param name="controller">The calculation controller.</param>
    /// <param name="modelDR2D">The basic 2D DR model with an input structure.</param>
    public DRDModelProvider(DRDCalculationController controller, IDRModel2D modelDR2D)
    {
      // A single setup and the dictionary live for the whole provider; ChangeModel swaps the DR
      // model but keeps these.
      this.nonConformitySetup = new Nonconformity.DRModel2DNonConformitySetup();
      this.analysisModelSetup = new DRDAnalysisModelSetup();
      nonlinearAnalysisModels = new Dictionary<int, CalcCaseModelCollection>();

      // The four single-model caches start empty, so the first Get...AnalysisModelData call for
      // each tries the disk before building anything.
      linearAnalysisModelData = null;
      analysisModelTopologyOptimization = null;
      analysisModelAreaOptimization = null;
      analysisModelTopoNonlinearOptimization = null;

      this.calculationControler = controller;
      this.modelDR2D = modelDR2D;

      // Resolves the per-model temp folder from the controller's working directory and the model
      // Guid and creates it if missing. Every model, result and nonconformity path below is built
      // under this folder.
      modelTempFolder = GetModelTempFolder(modelDR2D.Guid);
    }

    #endregion // Constructor

    #region Properties

    /// <summary>
    /// Replaced only through ChangeModel; all model builders read the current value at build time.
    /// </summary>
    public IDRModel2D ModelDR2D
    {
      get { return modelDR2D; }
    }

    /// <summary>
    /// Created on first access with this provider passed in; Clear(ClearAction.All) disposes it and
    /// sets it back to null, so the next access builds a fresh one.
    /// </summary>
    DRDResultProvider resultProvider;
    public DRDResultProvider ResultProvider
    {
      get
      {
        return resultProvider ?? (resultProvider = new DRDResultProvider(this));
      }
    }

    #endregion //Properties

    #region Methods

    /// <summary>
    /// Clearing runs before the model reference is replaced, so cached analysis models built from
    /// the previous DR model are disposed and their folders deleted first.
    /// </summary>
    internal void ChangeModel(IDRModel2D modelDR2D, ClearAction clear)
    {
      if (clear != ClearAction.None)
        Clear(clear);

      this.modelDR2D = modelDR2D;
      // After ClearAction.All the result provider has been disposed and nulled by Clear, so there
      // is nothing to resync; for every other value the surviving provider is asked to sync its
      // results with the new model.
      if (clear != ClearAction.All)
        resultProvider?.SyncResults();
    }


    #region Analysis model

    /// <summary> 
    /// Gets the cached model data of the calculation case.
    /// </summary> 
    /// <returns>The model data of the calculation case.</returns>
    internal ModelCollectionBase GetCalcEntry(DRCalcCase calcCase)
    {
      // Dead combinations are served from the SLS collection, every other combination from the
      // nonlinear one. With createIfNotExists false this only returns what is cached or can be
      // read from disk; it never builds a model.
      if (calcCase.Combination() == CombinationType.Dead)
      {
        return GetSlsAnalysisModelData(calcCase, false, false, null, null);
      }
      else
      {
        return GetNonlinearAnalysisModelData(calcCase, false, false, null, null);
      }
    }
    /// <summary>
    /// Gets the linear analysis model.
    /// </summary>
    /// <returns>The linear analysis model.</returns>
    public AnalysisModel.IAnalysisModel GetLinearAnalysisModel()
    {
      // Passes createIfNotExists false, so the result is the model read from the linear working
      // folder or already cached; it is null when neither exists.
      var lagd = GetLinearAnalysisModelData(false);
      return lagd?.CurrentAnalysisModel;
    }

    /// <summary>
    /// Gets the topology optimization analysis model.
    /// </summary>
    /// <returns>The topology optimization analysis model.</returns>
    public AnalysisModel.IAnalysisModel GetTopologyOptimizationAnalysisModel()
    {
      // Like GetLinearAnalysisModel, this only loads or returns the cached topology model and
      // never builds one.
      var gtopom = GetTopologyOptimizationAnalysisModelData(false);
      return gtopom?.CurrentAnalysisModel;
    }

    /// <summary>
    /// Gets the area optimization analysis model.
    /// </summary>
    /// <returns>The area optimization analysis model.</returns>
    public AnalysisModel.IAnalysisModel GetAreaOptimizationAnalysisModel()
    {
      // Loads or returns the cached area optimisation model without building; null when none
      // exists.
      var gaopom = GetAreaOptimizationAnalysisModelData(false);
      return gaopom?.CurrentAnalysisModel;
    }

    /// <summary>
    /// Gets the topology nonlinear optimization analysis model.
    /// </summary>
    /// <returns>The topology nonlinear optimization analysis model.</returns>
    public AnalysisModel.IAnalysisModel GetTopoNonlinearOptimizationAnalysisModel()
    {
      // Loads or returns the cached nonlinear topology model without building; null when none
      // exists.
      var gtnom = GetTopoNonlinearOptimizationAnalysisModelData(false);
      return gtnom?.CurrentAnalysisModel;
    }

    #region Nonconformities

    /// <summary>
    /// Gets the nonconformities of the nonlinear analysis model.
    /// </summary>
    /// <param name="calcCase">The case.</param>
    /// <returns>The Nonconformities</returns>
    public Nonconformity.DRModel2DNonConformities GetNonconformities(DRCalcCase calcCase)
    {
      CalcCaseModelCollection analysisModelData;
      // Reads the cache only; a case whose model data was never requested returns null rather than
      // loading anything from disk.
      if (!nonlinearAnalysisModels.TryGetValue(calcCase.ComputedId(), out analysisModelData))
        return null;
      return analysisModelData.CurrentNonconformities;
    }

    /// <summary>
    /// Gets the nonconformities of the linear analysis model.
    /// </summary>
    public Nonconformity.DRModel2DNonConformities GetLinearNonconformities()
    {
      // Like the three getters below, this returns null until the matching Get...AnalysisModelData
      // call has created the cache entry, and never loads from disk itself.
      if (linearAnalysisModelData == null)
        return null;

      return linearAnalysisModelData.CurrentNonconformities;
    }

    /// <summary>
    /// Gets the nonconformities of the topology optimization analysis model.
    /// </summary>
    public Nonconformity.DRModel2DNonConformities GetTopologyOptimizationNonconformities()
    {
      if (analysisModelTopologyOptimization == null)
        return null;

      return analysisModelTopologyOptimization.CurrentNonconformities;
    }

    /// <summary>
    /// Gets the nonconformities of the area optimization analysis model.
    /// </summary>
    public Nonconformity.DRModel2DNonConformities GetAreaOptimizationNonconformities()
    {
      if (analysisModelAreaOptimization == null)
        return null;

      return analysisModelAreaOptimization.CurrentNonconformities;
    }

    /// <summary>
    /// Gets the nonconformities of the topo nonlinear optimization analysis model.
    /// </summary>
    public Nonconformity.DRModel2DNonConformities GetTopoNonlinearOptimizationNonconformities()
    {
      if (analysisModelTopoNonlinearOptimization == null)
        return null;

      return analysisModelTopoNonlinearOptimization.CurrentNonconformities;
    }

    #endregion //Nonconformities

    #endregion // Analysis model

    /// <summary>
    /// Gets the setup of analysis model.
    /// </summary>
    /// <value>
    /// The setup of analysis model.
    /// </value>
    public DRDAnalysisModelSetup AnalysisModelSetup
    {
      get 
      {
        // The scale factor is readjusted to the current project settings on every read, so callers
        // always see the setup matching modelDR2D.ProjectSettings.
        this.analysisModelSetup.AdjustScaleFactorForFirstPrincipalStress(this.modelDR2D.ProjectSettings);
        return this.analysisModelSetup; 
      }
    }

    #region Calculation

    /// <summary>
    /// Calculates the structural model.
    /// </summary>
    /// <returns><c>true</c> if the model was calculated corectly; otherwise <c>false</c>.</returns>
    [Obsolete]
    public bool Calculate(DRCalcCase calcCase)
    {
      // Builds the case's nonlinear model, runs the solver on it, and on success copies four
      // result files and exports them. Returns false when no model could be built, when the run
      // times out, or when no results exist.
      AnalysisModel.ISolverStatus solverStatus;
      // Both flags true: the model is always rebuilt, even if a cached or saved one exists.
      var analysisModelData = GetNonlinearAnalysisModelData(calcCase, true, true, null, null);

      if (analysisModelData == null || analysisModelData.CurrentAnalysisModel == null)
        return false;

      AnalysisModel.IAnalysisModel structAnal = analysisModelData.CurrentAnalysisModel;
      var workingDir = analysisModelData.CurrentResultPath;

      // The result file mapping is converted before the run so the solver writes results where the
      // result readers expect them.
      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(structAnal, true);

      // The batch file path is the model's working directory joined directly with a resource text,
      // without Path.Combine, so that text must carry its own separator.
      string runFile = K2ModelReader.GetWorkingDir(structAnal) + ResourceStrings.GetText(664);
      bool solved = false;

      Process process = K2SolverTasks.CreateProcess(runFile, true, null);
      try
      {
        process.EnableRaisingEvents = true;
        // The process is started and awaited on a pool task, and the caller waits on that task for
        // at most five minutes (TimeSpan(0, 5, 0)).
        Task.Factory.StartNew(() =>
        {
          process.Start();
          process.WaitForExit();
        }).Wait(new TimeSpan(0, 5, 0));

        // When the wait timed out the process is still running; it is killed and the method
        // returns false, since solved is still false.
        if (!process.HasExited)
        {
          process.Kill();
          return solved;
        }

        // Success is decided by whether the solver left results, not by the process exit code.
        solved = SubInitSolverStatus.ResultExist(structAnal, out solverStatus);

        // if results computed
        if (solved)
        {
          // These copies overwrite target files left in the working folder by an earlier run.
          File.Copy(Path.Combine(workingDir, ResourceStrings.GetText(675)), Path.Combine(workingDir, ResourceStrings.GetText(704)), true);
          File.Copy(Path.Combine(workingDir, ResourceStrings.GetText(733)), Path.Combine(workingDir, ResourceStrings.GetText(762)), true);
          File.Copy(Path.Combine(workingDir, ResourceStrings.GetText(791)), Path.Combine(workingDir, ResourceStrings.GetText(820)), true);
          File.Copy(Path.Combine(workingDir, ResourceStrings.GetText(849)), Path.Combine(workingDir, ResourceStrings.GetText(878)), true);

          // The export runs only after the copies above, so it reads the renamed files.
          var exporter = new ResultFilesExporter(structAnal, null, null, false, false);
          exporter.Export();
        }
      }
      finally
      {
        // Runs on every path, including the early return after a kill.
        process?.Dispose();
      }

      return solved;
    }

    /// <summary>
    /// Calculates the linear structural model.
    /// </summary>
    /// <returns><c>true</c> if the model was calculated corectly; otherwise <c>false</c>.</returns>
    public bool CalculateLinear()
    {
      // Same build, run and five-minute wait as Calculate, but on the linear model, and without
      // any file copying or export after a successful run.
      AnalysisModel.ISolverStatus solverStatus;
      // Forces a rebuild of the linear model, replacing any cached or saved one before running.
      var resultData = GetLinearAnalysisModelData(true, true);
      if (resultData == null || resultData.CurrentAnalysisModel == null)
        return false;

      AnalysisModel.IAnalysisModel structAnal = resultData.CurrentAnalysisModel;
      var workingDir = resultData.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(structAnal, true);

      string runFile = K2ModelReader.GetWorkingDir(structAnal) + ResourceStrings.GetText(664);
      bool solved = false;
      Process process = K2SolverTasks.CreateProcess(runFile, true, null);
      try
      {
        process.EnableRaisingEvents = true;
        Task.Factory.StartNew(() =>
        {
          process.Start();
          process.WaitForExit();
        }).Wait(new TimeSpan(0, 5, 0));

        // A run still going after five minutes is killed and reported as not solved.
        if (!process.HasExited)
        {
          process.Kill();
          return solved;
        }

        solved = SubInitSolverStatus.ResultExist(structAnal, out solverStatus);
      }
      finally
      {
        process?.Dispose();
      }

      return solved;
    }

    /// <summary>
    /// Calculates the topology optimalization.
    /// </summary>
    /// <returns>The calculation result.</returns>
    public bool CalculateTopologyOptimalization()
    {
      // Rebuilds the topology optimisation model and runs the solver on it with the same
      // five-minute limit; returns whether results exist afterwards.
      AnalysisModel.ISolverStatus solverStatus;
      var resultData = GetTopologyOptimizationAnalysisModelData(true, true);
      if (resultData == null || resultData.CurrentAnalysisModel == null)
        return false;

      AnalysisModel.IAnalysisModel structAnal = resultData.CurrentAnalysisModel;
      var workingDir = resultData.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(structAnal, true);

      string runFile = K2ModelReader.GetWorkingDir(structAnal) + ResourceStrings.GetText(664);
      bool solved = false;
      Process process = K2SolverTasks.CreateProcess(runFile, true, null);
      try
      {
        process.EnableRaisingEvents = true;
        Task.Factory.StartNew(() =>
        {
          process.Start();
          process.WaitForExit();
        }).Wait(new TimeSpan(0, 5, 0));

        if (!process.HasExited)
        {
          process.Kill();
          return solved;
        }

        solved = SubInitSolverStatus.ResultExist(structAnal, out solverStatus);
      }
      finally
      {
        process?.Dispose();
      }

      return solved;
    }

    /// <summary>
    /// Calculates the nonlinear topology optimalization.
    /// </summary>
    /// <returns>The calculation result.</returns>
    public bool CalculateNonlinearTopologyOptimalization()
    {
      // Uses GetNonlinearTopologyOptimizationAnalysisModelData, which fills the same cache field
      // and folder as GetTopoNonlinearOptimizationAnalysisModelData used by
      // CalculateTopoNonlinearOptialization.
      AnalysisModel.ISolverStatus solverStatus;
      var resultData = GetNonlinearTopologyOptimizationAnalysisModelData(true, true);
      if (resultData == null || resultData.CurrentAnalysisModel == null)
        return false;

      AnalysisModel.IAnalysisModel structAnal = resultData.CurrentAnalysisModel;
      var workingDir = resultData.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(structAnal, true);

      string runFile = K2ModelReader.GetWorkingDir(structAnal) + ResourceStrings.GetText(664);
      bool solved = false;
      Process process = K2SolverTasks.CreateProcess(runFile, true, null);
      try
      {
        process.EnableRaisingEvents = true;
        Task.Factory.StartNew(() =>
        {
          process.Start();
          process.WaitForExit();
        }).Wait(new TimeSpan(0, 5, 0));

        if (!process.HasExited)
        {
          process.Kill();
          return solved;
        }

        solved = SubInitSolverStatus.ResultExist(structAnal, out solverStatus);
      }
      finally
      {
        process?.Dispose();
      }

      return solved;
    }

    /// <summary>
    /// Calculates the are optialization.
    /// </summary>
    /// <returns>The calculation result.</returns>
    public bool CalculateAreaOptialization()
    {
      // Rebuilds the area optimisation model and runs the solver; false when no model was built,
      // on timeout, or when no results were written.
      AnalysisModel.ISolverStatus solverStatus;
      var resultData = GetAreaOptimizationAnalysisModelData(true, true);
      if (resultData == null || resultData.CurrentAnalysisModel == null)
        return false;

      AnalysisModel.IAnalysisModel structAnal = resultData.CurrentAnalysisModel;
      var workingDir = resultData.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(structAnal, true);

      string runFile = K2ModelReader.GetWorkingDir(structAnal) + ResourceStrings.GetText(664);
      bool solved = false;
      Process process = K2SolverTasks.CreateProcess(runFile, true, null);
      try
      {
        process.EnableRaisingEvents = true;
        Task.Factory.StartNew(() =>
        {
          process.Start();
          process.WaitForExit();
        }).Wait(new TimeSpan(0, 5, 0));

        if (!process.HasExited)
        {
          process.Kill();
          return solved;
        }

        solved = SubInitSolverStatus.ResultExist(structAnal, out solverStatus);
      }
      finally
      {
        process?.Dispose();
      }

      return solved;
    }

    /// <summary>
    /// Calculates the topo nonlinear optialization.
    /// </summary>
    /// <returns>The calculation result.</returns>
    public bool CalculateTopoNonlinearOptialization()
    {
      // Rebuilds the nonlinear topology optimisation model through
      // GetTopoNonlinearOptimizationAnalysisModelData and runs it like the other Calculate
      // methods.
      AnalysisModel.ISolverStatus solverStatus;
      var resultData = GetTopoNonlinearOptimizationAnalysisModelData(true, true);
      if (resultData == null || resultData.CurrentAnalysisModel == null)
        return false;

      AnalysisModel.IAnalysisModel structAnal = resultData.CurrentAnalysisModel;
      var workingDir = resultData.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(structAnal, true);

      string runFile = K2ModelReader.GetWorkingDir(structAnal) + ResourceStrings.GetText(664);
      bool solved = false;
      Process process = K2SolverTasks.CreateProcess(runFile, true, null);
      try
      {
        process.EnableRaisingEvents = true;
        Task.Factory.StartNew(() =>
        {
          process.Start();
          process.WaitForExit();
        }).Wait(new TimeSpan(0, 5, 0));

        if (!process.HasExited)
        {
          process.Kill();
          return solved;
        }

        solved = SubInitSolverStatus.ResultExist(structAnal, out solverStatus);
      }
      finally
      {
        process?.Dispose();
      }

      return solved;
    }

    /// <summary>
    /// Builds models and tasks for each case without a shared job builder unless the caller passes
    /// one, and without cancellation. Cases whose model data could not be obtained add no tasks.
    /// </summary>
    internal IList<FemSolverServiceTask> CalculateLoadCombinations(IList<DRCalcCase> calcCases, IWsCallback callback, FemSolverJob job)
    {
      List<FemSolverServiceTask> tasks = new List<FemSolverServiceTask>();

      int cnt = calcCases.Count;
      int i = 1;
      foreach (var calcCase in calcCases)
      {
        if (callback != null)
        {
          string msg = string.Format("Preparing analysis {0} of {1}...", i, cnt);
          // Progress covers only the first 5% of the range: with 4 cases, case 1 reports 1/4/2*0.1
          // = 0.0125 and case 4 reports 4/4/2*0.1 = 0.05.
          callback.ProgressChanged((double)i / cnt / 2 * 0.1, msg);
        }
        i++;
        // A null token source means the per-case overload never checks for cancellation.
        var newTasks = CalculateLoadCombinations(calcCase, (CancellationTokenSource)null, job);
        if (newTasks != null)
          tasks.AddRange(newTasks.Select(t => t.Item1));
      }

      return tasks;
    }

    /// <summary>
    /// Builds models for all cases, collects their tasks and enqueues one FemSolverTaskQueueItem
    /// per task. Cancellation and any other exception are logged and end the loop early; the tasks
    /// collected up to that point are still returned.
    /// </summary>
    internal IList<FemSolverServiceTask> CalculateLoadCombinations(IList<DRCalcCase> calcCases, FemSolverQueue queueTasks, CancellationTokenSource cancelToken)
    {
      List<FemSolverServiceTask> tasks = new List<FemSolverServiceTask>();

      int cnt = calcCases.Count;
      FemSolverJob job = null;
      try
      {
        // Without prestressing rebars a shared job is built for all cases at once. With
        // prestressing rebars no job is built and each case creates its own dispatcher, but only
        // after the license check passes.
        if (this.ModelDR2D.Model.GetRebarsForPrestress().Count == 0)
        {
          // forceRecreation is passed as true; the job's builders are initialised here before any
          // case is processed.
          job = CreateFemSolverJob(calcCases, true, cancelToken);
        }
        else if (!CheckUserLicense(1031))
        {
          // Without the license the model records an IssuePrestressLicenseNotAvailable
          // nonconformity and no case is built; the finally block still runs, with job null.
          this.ModelDR2D.NonConformities.Add(typeof(IssuePrestressLicenseNotAvailable), Array.Empty<object>());
          return tasks;
        }

        foreach (DRCalcCase calcCase in calcCases)
        {
          var newTasks = CalculateLoadCombinations(calcCase, cancelToken, job);
          if (newTasks != null)
          {
            // Checked after each case is built, so a cancellation raised during a build stops the
            // loop before that case's tasks are added.
            cancelToken.Token.ThrowIfCancellationRequested();
            tasks.AddRange(newTasks.Select(t => t.Item1));
            foreach (var item in newTasks)
            {
              // Each queue item carries the entry key from the per-case overload, which is empty
              // for nonlinear cases and the SLS model type key for Dead cases.
              FemSolverTaskQueueItem queueItem = new FemSolverTaskQueueItem(item.Item1, calcCase, item.Item2, this.modelDR2D, this.analysisModelSetup);
              queueTasks.Enqueue(queueItem);
            }
          }
        }
      }
      catch (OperationCanceledException occEx)
      {
        // Cancellation is not rethrown; the method returns normally with the partial list.
        this._logger.LogInformation("Cancel CalculateLoadCombinations ", occEx);
      }
      catch (Exception ex)
      {
        this._logger.LogError("Error in CalculateLoadCombinations ", ex);
      }
      finally
      {
        // The job is released and disposed on every path, since its builders are only needed while
        // the models are being created.
        if (job != null)
        {
          job.ReleaseModel();
          job.Dispose();
          job = null;
        }
      }
      return tasks;

    }

    /// <summary>
    /// Builds or rebuilds the case's model data and turns each entry holding a model into a
    /// DRFemSolverServiceTask, paired with its entry key. Returns null when no model data was
    /// obtained; throws OperationCanceledException when the token is cancelled before or after the
    /// build.
    /// </summary>
    internal IEnumerable<Tuple<FemSolverServiceTask, string>> CalculateLoadCombinations(DRCalcCase calcCase, CancellationTokenSource cancelTocken, FemSolverJob job)
    {
      if (cancelTocken != null)
      {
        var token = cancelTocken.Token;
        token.ThrowIfCancellationRequested();
      }

      CalcCaseModelCollection analysisModelData = null;
      if (calcCase.Combination() == CombinationType.Dead)
      {
        // A null job, or a job without an SLS builder because no Dead cases were given to
        // CreateFemSolverJob, leaves builder null, and the model is then built by a new dispatcher
        // instead.
        analysisModelData = GetSlsAnalysisModelData(calcCase, true, true, cancelTocken, job?.SlsModelBuilder);
      }
      else
      {
        analysisModelData = GetNonlinearAnalysisModelData(calcCase, true, true, cancelTocken, job?.UltimateModelBuilder);
      }

      // Returns null rather than an empty list, so callers must check before adding tasks.
      if (analysisModelData == null)
        return null;

      if (cancelTocken != null)
      {
        var token = cancelTocken.Token;
        token.ThrowIfCancellationRequested();
      }

      List<Tuple<FemSolverServiceTask, string>> taskList = new List<Tuple<FemSolverServiceTask, string>>();
      foreach (ModelEntry item in analysisModelData.Entries)
      {
        var iModel = item.AnalysisModel;
        // SLS collections can hold an entry whose model failed to build; such entries yield no
        // task.
        if (iModel == null)
          continue;

        // Each entry's result mapping is converted before its batch path is read, as in the
        // Calculate methods.
        AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(iModel, true);

        string runFile = K2ModelReader.GetWorkingDir(iModel) + ResourceStrings.GetText(664);
        string modelKey = string.Empty;
        string modelLabel = string.Empty;
        // Only SLS entries get a key and label; for a nonlinear case both stay empty and the task
        // name is just the case name.
        if (analysisModelData is SlsModelCollection)
        {
          modelKey = item.Key;
          modelLabel = item.ModelTypeLabel;
        }

        var task = new DRFemSolverServiceTask();
        task.UpdateModelOnly = true;
        task.ModelId = calcCase.ComputedId();
        task.BatchFilePath = runFile;
        task.ProjectName = modelDR2D.Model2DName();
        // With a key, the model type label is appended to the case name between two resource
        // texts; otherwise nothing is appended.
        task.TaskName = calcCase.Name + (string.IsNullOrEmpty(modelKey) ? "" : ResourceStrings.GetText(1036) + modelLabel + ResourceStrings.GetText(1041));
        task.AnalysisModelOnly = iModel;

        task.ModelDR2D = modelDR2D;
        task.CalcCase = calcCase;
        task.AnalysisModelSetup = analysisModelSetup;

        // The key is returned alongside the task so queue items can tell the SLS models of one
        // case apart.
        var t = Tuple.Create((FemSolverServiceTask)task, modelKey);
        taskList.Add(t);
      }

      return taskList;
    }

    /// <summary>
    /// Rebuilds the linear model and wraps it in a DRFemSolverServiceTask with ModelId 0 and no
    /// case; returns null when no model was built. The run itself is left to whoever executes the
    /// task.
    /// </summary>
    public FemSolverServiceTask PrepareTaskForLinearAnalysis()
    {
      var lagd = GetLinearAnalysisModelData(true, true);
      if (lagd == null || lagd.CurrentAnalysisModel == null)
        return null;

      AnalysisModel.IAnalysisModel analysisModel = lagd.CurrentAnalysisModel;
      var workingDir = lagd.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(analysisModel, true);

      string runFile = K2ModelReader.GetWorkingDir(analysisModel) + ResourceStrings.GetText(664);
      var task = new DRFemSolverServiceTask();
      task.UpdateModelOnly = true;
      task.ModelId = 0;
      task.BatchFilePath = runFile;
      task.ProjectName = modelDR2D.Model2DName();
      task.TaskName = string.Empty;

      task.AnalysisModelSetup = analysisModelSetup;
      task.CalcCase = null;
      task.ModelDR2D = modelDR2D;
      return task;
    }

    /// <summary>
    /// Like the parameterless overload, but builds a plain FemSolverServiceTask and enqueues it
    /// with a null case and an empty key. Throws OperationCanceledException when the token is
    /// cancelled after the model was built.
    /// </summary>
    public FemSolverServiceTask PrepareTaskForLinearAnalysis(FemSolverQueue queue, CancellationTokenSource cancelToken)
    {
      var lagd = GetLinearAnalysisModelData(true, true);
      if (lagd == null || lagd.CurrentAnalysisModel == null)
        return null;

      AnalysisModel.IAnalysisModel analysisModel = lagd.CurrentAnalysisModel;
      var workingDir = lagd.CurrentResultPath;
      // Checked after the rebuild, so a cancelled request still replaces the cached linear model
      // before throwing.
      cancelToken.Token.ThrowIfCancellationRequested();

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(analysisModel, true);

      string runFile = K2ModelReader.GetWorkingDir(analysisModel) + ResourceStrings.GetText(664);
      var task = new FemSolverServiceTask();
      task.UpdateModelOnly = true;
      task.ModelId = 0;
      task.BatchFilePath = runFile;
      task.ProjectName = modelDR2D.Model2DName();
      task.TaskName = string.Empty;

      FemSolverTaskQueueItem queueTask = new FemSolverTaskQueueItem(task, null, "", this.modelDR2D, this.analysisModelSetup);
      queue.Enqueue(queueTask);
      return task;
    }

    /// <summary>
    /// Forces a rebuild of the topology optimisation model and wraps it in a task with ModelId 0;
    /// null when no model was built.
    /// </summary>
    public FemSolverServiceTask PrepareTaskForTopologyOptimizationAnalysis()
    {
      var gtopom = GetTopologyOptimizationAnalysisModelData(true, true);
      if (gtopom == null || gtopom.CurrentAnalysisModel == null)
        return null;

      AnalysisModel.IAnalysisModel analysisModel = gtopom.CurrentAnalysisModel;
      var workingDir = gtopom.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(analysisModel, true);

      string runFile = K2ModelReader.GetWorkingDir(analysisModel) + ResourceStrings.GetText(664);

      var task = new DRFemSolverServiceTask();
      task.UpdateModelOnly = true;
      task.ModelId = 0;
      task.BatchFilePath = runFile;
      task.ProjectName = modelDR2D.Model2DName();
      task.TaskName = string.Empty;
      task.AnalysisModelOnly = analysisModel;
      task.AnalysisModelSetup = analysisModelSetup;
      task.CalcCase = null;
      task.ModelDR2D = modelDR2D;

      return task;
    }

    /// <summary>
    /// Forces a rebuild of the area optimisation model and wraps it in a task with ModelId 0; null
    /// when no model was built.
    /// </summary>
    public FemSolverServiceTask PrepareTaskForAreaOptimizationAnalysis()
    {
      var gaopom = GetAreaOptimizationAnalysisModelData(true, true);
      if (gaopom == null || gaopom.CurrentAnalysisModel == null)
        return null;

      AnalysisModel.IAnalysisModel analysisModel = gaopom.CurrentAnalysisModel;
      var workingDir = gaopom.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(analysisModel, true);

      string runFile = K2ModelReader.GetWorkingDir(analysisModel) + ResourceStrings.GetText(664);

      var task = new DRFemSolverServiceTask();
      task.UpdateModelOnly = true;
      task.ModelId = 0;
      task.BatchFilePath = runFile;
      task.ProjectName = modelDR2D.Model2DName();
      task.TaskName = string.Empty;
      task.AnalysisModelOnly = analysisModel;
      task.AnalysisModelSetup = analysisModelSetup;
      task.CalcCase = null;
      task.ModelDR2D = modelDR2D;

      return task;
    }

    /// <summary>
    /// Forces a rebuild of the nonlinear topology optimisation model and wraps it in a task with
    /// ModelId 0; null when no model was built.
    /// </summary>
    public FemSolverServiceTask PrepareTaskForTopoNonlinearOptimizationAnalysis()
    {
      var gtnopm = GetTopoNonlinearOptimizationAnalysisModelData(true, true);
      if (gtnopm == null || gtnopm.CurrentAnalysisModel == null)
        return null;

      AnalysisModel.IAnalysisModel analysisModel = gtnopm.CurrentAnalysisModel;
      var workingDir = gtnopm.CurrentResultPath;

      AnalysisModel.Utils.AnalysisModelModifier.ConvertResultFileMapping(analysisModel, true);

      string runFile = K2ModelReader.GetWorkingDir(analysisModel) + ResourceStrings.GetText(664);

      var task = new DRFemSolverServiceTask();
      task.UpdateModelOnly = true;
      task.ModelId = 0;
      task.BatchFilePath = runFile;
      task.ProjectName = modelDR2D.Model2DName();
      task.TaskName = string.Empty;
      task.AnalysisModelOnly = analysisModel;
      task.AnalysisModelSetup = analysisModelSetup;
      task.CalcCase = null;
      task.ModelDR2D = modelDR2D;

      return task;
    }

    #endregion // Calculation

    /// <summary>
    /// The result provider is cleared only when clear equals one of the four values tested below,
    /// while the model caches are cleared by the bit tests in ClearNonlinearAnalysisModel, always
    /// removing their folders.
    /// </summary>
    public void Clear(ClearAction clear)
    {
      if (resultProvider != null)
      {
        if (clear == ClearAction.All)
        {
          resultProvider.Dispose();
          resultProvider = null;
        }
        else if (clear == ClearAction.Nonlinear)
          resultProvider.ClearNonLinear();
        else if (clear == ClearAction.Linear)
          resultProvider.ClearLinear();
        else if (clear == ClearAction.Area)
          resultProvider.ClearArea();
      }

      // Runs even when no result provider exists yet, so cached models and their folders on disk
      // are removed either way.
      ClearNonlinearAnalysisModel(clear, true);
    }

    #endregion // Methods


    #region Analysis Model Caching

    #region Analysis Model internal implementations
    /// <summary>
    /// Splits the cases by combination and creates one builder for the Ultimate cases and one for
    /// the Dead cases, each under its own subfolder of the temp folder, sharing one nonconformity
    /// set. Cases of any other combination go to neither builder, and a builder stays null when it
    /// has no cases.
    /// </summary>
    private FemSolverJob CreateFemSolverJob(IList<DRCalcCase> calcCases, bool forceRecreation, CancellationTokenSource cancelTocken = null)
    {
      var job = new FemSolverJob();
      Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();

      List<DRCalcCase> ultimateCases = calcCases.Where(c => c.Combination() == CombinationType.Ultimate).ToList();
      List<DRCalcCase> slsCases = calcCases.Where(c => c.Combination() == CombinationType.Dead).ToList();

      if (ultimateCases.Count > 0)
      {
        // The subfolder name is appended to modelTempFolder by string concatenation, so the
        // resource text must begin with a separator.
        string workingDir = modelTempFolder + ResourceStrings.GetText(1044);
        job.UltimateModelBuilder = new AnalysisModelBuilder(ultimateCases, null, workingDir, nonConformities);
        job.UltimateModelBuilder.ModelDR2D = this.modelDR2D;
        job.UltimateModelBuilder.Initialize(cancelTocken);
      }

      if (slsCases.Count > 0)
      {
        string workingDir = modelTempFolder + ResourceStrings.GetText(1065);
        job.SlsModelBuilder = new AnalysisModelBuilder(slsCases, null, workingDir, nonConformities);
        job.SlsModelBuilder.ModelDR2D = this.modelDR2D;
        // The SLS builder is initialised with InitializeForCases, the Ultimate one with
        // Initialize.
        job.SlsModelBuilder.InitializeForCases(cancelTocken);
      }

      return job;
    }

    /// <summary>
    /// Returns the cached collection for the case, first trying to load a saved model on a cache
    /// miss. It rebuilds when forceRecreation is true, or when createIfNotExists is true and no
    /// model exists. A rebuild replaces the cache entry, passes the new model to the cached result
    /// and saves the new nonconformities.
    /// </summary>
    private CalcCaseModelCollection GetNonlinearAnalysisModelData(DRCalcCase calcCase, bool createIfNotExists, bool forceRecreation = false, CancellationTokenSource cancelTocken = null, AnalysisModelBuilder builder = null)
    {
      CalcCaseModelCollection analysisModelData;
      // On a miss a collection is cached even when no saved model exists, so later calls find an
      // entry and only decide whether to rebuild.
      if (!this.nonlinearAnalysisModels.TryGetValue(calcCase.ComputedId(), out analysisModelData))
      {
        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectory(calcCase, "");
        // Returns null when the working folder or its marker file is absent.
        AnalysisModel.IAnalysisModel model = LoadAnalysisModel(workingDir, nonConformities);
        analysisModelData = new CalcCaseModelCollection(calcCase, workingDir, model, nonConformities);
        this.nonlinearAnalysisModels.Add(calcCase.ComputedId(), analysisModelData);
        if (model != null)
        {
          var res = ResultProvider.TryGetNonLinearResult(calcCase);
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);

          // Saved nonconformities are read from the case folder, one level above the solver
          // working folder, into the fresh set.
          LoadNonconformities(GetCalcCaseDirectory(calcCase, ""), this.modelDR2D, nonConformities);
        }
      }

      // With forceRecreation true a model just loaded from disk on the same call is discarded and
      // rebuilt.
      if (forceRecreation || (analysisModelData.CurrentAnalysisModel == null && createIfNotExists))
      {
        // The old model is disposed before the new one is built; the old collection object is then
        // replaced, not updated.
        analysisModelData?.CurrentAnalysisModel?.Dispose();
        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectory(calcCase, "");
        AnalysisModel.IAnalysisModel model = CreateNonlinearAnalysisModelData(calcCase, workingDir, nonConformities, cancelTocken, builder);

        analysisModelData = new CalcCaseModelCollection(calcCase, workingDir, model, nonConformities);
        // Indexer assignment, not Add, because the key was already added on the miss path.
        this.nonlinearAnalysisModels[calcCase.ComputedId()] = analysisModelData;
        if (model != null)
        {
          var res = ResultProvider.TryGetNonLinearResult(calcCase);
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);
        }

        // Saved even when the build returned null, so the nonconformity file reflects the latest
        // attempt.
        SaveNonconformities(nonConformities, GetCalcCaseDirectory(calcCase, ""));
      }
      return analysisModelData;
    }

    /// <summary>
    /// SLS counterpart of GetNonlinearAnalysisModelData for Dead cases: one collection per case
    /// holding two entries, one per SLS model type, each loaded and rebuilt separately.
    /// </summary>
    private CalcCaseModelCollection GetSlsAnalysisModelData(DRCalcCase calcCase, bool createIfNotExists, bool forceRecreation = false, CancellationTokenSource cancelTocken = null, AnalysisModelBuilder builder = null)
    {
      SlsModelCollection slsModelData = null;
      string workingDir = GetWorkingDirectory(calcCase, "");
      CalcCaseModelCollection analysisModelData;
      if (!this.nonlinearAnalysisModels.TryGetValue(calcCase.ComputedId(), out analysisModelData))
      {
        // A new collection starts empty, and each model type is then loaded from its own
        // subfolder; an entry is added even when no saved model exists.
        analysisModelData = new SlsModelCollection(calcCase, workingDir, null, null);
        this.nonlinearAnalysisModels[calcCase.ComputedId()] = analysisModelData;
        slsModelData = analysisModelData as SlsModelCollection;
        LoadSlsAnalysisModel(calcCase, slsModelData, DRDResultModelSLS.ModelType.LongShort, workingDir);
        LoadSlsAnalysisModel(calcCase, slsModelData, DRDResultModelSLS.ModelType.ShortShort, workingDir);
      }
      else
      {
        slsModelData = analysisModelData as SlsModelCollection;
      }

      // An existing entry for this id that is not an SlsModelCollection, such as one added by
      // GetNonlinearAnalysisModelData, is replaced by an empty SLS collection without loading from
      // disk.
      if (slsModelData == null)
      {
        analysisModelData = new SlsModelCollection(calcCase, workingDir, null, null);
        slsModelData = analysisModelData as SlsModelCollection;
        this.nonlinearAnalysisModels[calcCase.ComputedId()] = analysisModelData;
      }

      // The entry looked up by resource text 541 decides whether the LongShort model is rebuilt;
      // forceRecreation rebuilds it regardless.
      if (forceRecreation || (slsModelData.GetEntry(ResourceStrings.GetText(541))?.AnalysisModel == null && createIfNotExists))
      {
        CreateSlsAnalysisModel(calcCase, slsModelData, DRDResultModelSLS.ModelType.LongShort, workingDir, cancelTocken, builder);
      }

      // Checked independently of the first model, so a missing ShortShort model is rebuilt even
      // when the LongShort one exists.
      if (forceRecreation || (slsModelData.GetEntry(ResourceStrings.GetText(560))?.AnalysisModel == null && createIfNotExists))
      {
        CreateSlsAnalysisModel(calcCase, slsModelData, DRDResultModelSLS.ModelType.ShortShort, workingDir, cancelTocken, builder);
      }
      return analysisModelData;
    }

    /// <summary>
    /// Reads one SLS model type from its own subfolder and adds it to the collection, even when
    /// null. When a model was read, an SLS result cached for the case is told the model type and
    /// the model is committed to it, and the saved nonconformities are read in.
    /// </summary>
    private void LoadSlsAnalysisModel(DRCalcCase calcCase, SlsModelCollection slsModelData, DRDResultModelSLS.ModelType modelType, string collectionDir)
    {
      string modelTypeText = SlsModelCollection.GetModelTypeText(modelType);
      string workingDir = GetWorkingDirectory(calcCase, modelTypeText);
      Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
      AnalysisModel.IAnalysisModel model = LoadAnalysisModel(workingDir, nonConformities);
      slsModelData.TryAddEntry(modelTypeText, collectionDir, model, nonConformities);
      if (model != null)
      {
        // The cast yields null when the case's cached result is not a DRDResultSLS, and the commit
        // is then skipped.
        var res = ResultProvider.TryGetNonLinearResult(calcCase) as DRDResultSLS;
        if (res != null)
        {
          res.ModelType = modelType;
          res.CommitAnalysisModel(model, nonConformities);
        }
        LoadNonconformities(GetCalcCaseDirectory(calcCase, modelTypeText), this.modelDR2D, nonConformities);
      }
    }

    /// <summary>
    /// Disposes and removes any existing entry of this model type, builds a new model and adds it
    /// as a new entry, even when the build returned null. It then commits the model to an SLS
    /// result and always saves the new nonconformities.
    /// </summary>
    private void CreateSlsAnalysisModel(DRCalcCase calcCase, SlsModelCollection slsModelData, DRDResultModelSLS.ModelType modelType, string collectionDir, CancellationTokenSource cancelTocken, AnalysisModelBuilder builder)
    {
      string modelTypeText = SlsModelCollection.GetModelTypeText(modelType);
      ModelEntry entry = slsModelData.GetEntry(modelTypeText);
      entry?.AnalysisModel?.Dispose();
      slsModelData.TryRemoveEntry(modelTypeText);

      Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
      var workingDir = GetWorkingDirectory(calcCase, modelTypeText);
      // LongShort maps to the long model; every other type, here ShortShort, maps to the short
      // model.
      var slsModelType = modelType == DRDResultModelSLS.ModelType.LongShort ? StructuralAnalysisDispatchDRD.SLSModelType.LongModel : StructuralAnalysisDispatchDRD.SLSModelType.ShortModel;
      AnalysisModel.IAnalysisModel model = CreateNonlinearAnalysisModelDataPrestress(calcCase, workingDir, slsModelType, nonConformities, cancelTocken, builder);
      slsModelData.TryAddEntry(modelTypeText, collectionDir, model, nonConformities);

      if (model != null)
      {
        var res = ResultProvider.TryGetNonLinearResult(calcCase) as DRDResultSLS;
        if (res != null)
        {
          res.ModelType = modelType;
          res.CommitAnalysisModel(model, nonConformities);
        }
      }

      SaveNonconformities(nonConformities, GetCalcCaseDirectory(calcCase, modelTypeText));
    }

    /// <summary>
    /// Same load-then-maybe-rebuild steps as GetNonlinearAnalysisModelData, for the single linear
    /// model. The model files live in the linear working folder and the nonconformity file in its
    /// parent, GetLinearDirectory.
    /// </summary>
    private DefaultModelCollection GetLinearAnalysisModelData(bool createIfNotExists, bool forceRecreation = false)
    {
      if (linearAnalysisModelData == null)
      {
        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectory();
        AnalysisModel.IAnalysisModel model = LoadAnalysisModel(workingDir, nonConformities);
        linearAnalysisModelData = new DefaultModelCollection(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedLinearResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);

          LoadNonconformities(GetLinearDirectory(), this.modelDR2D, nonConformities);
        }
      }

      // The rebuild creates a new DefaultModelCollection instead of updating the existing one.
      if (forceRecreation || (linearAnalysisModelData.CurrentAnalysisModel == null && createIfNotExists))
      {
        linearAnalysisModelData?.CurrentAnalysisModel?.Dispose();

        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectory();
        AnalysisModel.IAnalysisModel model = CreateLinearAnalysisModelData(workingDir, nonConformities);
        linearAnalysisModelData = new DefaultModelCollection(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedLinearResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);
        }

        SaveNonconformities(nonConformities, GetLinearDirectory());
      }
      return linearAnalysisModelData;
    }

    /// <summary>
    /// Loads or rebuilds the topology optimisation model the same way, committing it to the cached
    /// topology optimisation result and keeping nonconformities in GetTopologyDirectory.
    /// </summary>
    private TopologyOptimizationEntry GetTopologyOptimizationAnalysisModelData(bool createIfNotExists, bool forceRecreation = false)
    {
      if (analysisModelTopologyOptimization == null)
      {
        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectoryTopology();
        AnalysisModel.IAnalysisModel model = LoadAnalysisModel(workingDir, nonConformities);
        analysisModelTopologyOptimization = new TopologyOptimizationEntry(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedTopologyOptimizationResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);

          LoadNonconformities(GetTopologyDirectory(), this.modelDR2D, nonConformities);
        }
      }

      if (forceRecreation || (analysisModelTopologyOptimization.CurrentAnalysisModel == null && createIfNotExists))
      {
        analysisModelTopologyOptimization?.CurrentAnalysisModel?.Dispose();

        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectoryTopology();
        AnalysisModel.IAnalysisModel model = CreateTopologyOptimizationAnalysisModelData(workingDir, nonConformities);
        analysisModelTopologyOptimization = new TopologyOptimizationEntry(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedTopologyOptimizationResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);
        }

        SaveNonconformities(nonConformities, GetTopologyDirectory());
      }
      return analysisModelTopologyOptimization;
    }

    /// <summary>
    /// Fills analysisModelTopoNonlinearOptimization from the nonlinear topology folder and result,
    /// exactly as GetTopoNonlinearOptimizationAnalysisModelData does; used only by
    /// CalculateNonlinearTopologyOptimalization.
    /// </summary>
    private AlternateModelCollection GetNonlinearTopologyOptimizationAnalysisModelData(bool createIfNotExists, bool forceRecreation = false)
    {
      if (analysisModelTopoNonlinearOptimization == null)
      {
        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectoryTopoNonlinear();
        AnalysisModel.IAnalysisModel model = LoadAnalysisModel(workingDir, nonConformities);
        analysisModelTopoNonlinearOptimization = new AlternateModelCollection(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedTopoNonlinearOptimizationResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);

          LoadNonconformities(GetTopoNonlinearDirectory(), this.modelDR2D, nonConformities);
        }
      }

      if (forceRecreation || (analysisModelTopoNonlinearOptimization.CurrentAnalysisModel == null && createIfNotExists))
      {
        analysisModelTopoNonlinearOptimization?.CurrentAnalysisModel?.Dispose();

        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectoryTopoNonlinear();
        AnalysisModel.IAnalysisModel model = CreateTopoNonlinearOptimizationAnalysisModelData(workingDir, nonConformities);
        analysisModelTopoNonlinearOptimization = new AlternateModelCollection(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedTopoNonlinearOptimizationResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);
        }

        SaveNonconformities(nonConformities, GetTopoNonlinearDirectory());
      }
      return analysisModelTopoNonlinearOptimization;
    }

    /// <summary>
    /// Loads or rebuilds the area optimisation model, committing it to the cached area optimisation
    /// result and keeping nonconformities in GetAreaDirectory.
    /// </summary>
    private AreaOptimizationEntry GetAreaOptimizationAnalysisModelData(bool createIfNotExists, bool forceRecreation = false)
    {
      if (analysisModelAreaOptimization == null)
      {
        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectoryArea();
        AnalysisModel.IAnalysisModel model = LoadAnalysisModel(workingDir, nonConformities);
        analysisModelAreaOptimization = new AreaOptimizationEntry(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedAreaOptimizationResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);

          LoadNonconformities(GetAreaDirectory(), this.modelDR2D, nonConformities);
        }
      }

      if (forceRecreation || (analysisModelAreaOptimization.CurrentAnalysisModel == null && createIfNotExists))
      {
        analysisModelAreaOptimization?.CurrentAnalysisModel?.Dispose();

        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectoryArea();
        AnalysisModel.IAnalysisModel model = CreateAreaOptimizationAnalysisModelData(workingDir, nonConformities);
        analysisModelAreaOptimization = new AreaOptimizationEntry(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedAreaOptimizationResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);
        }

        SaveNonconformities(nonConformities, GetAreaDirectory());
      }
      
      return analysisModelAreaOptimization;
    }

    /// <summary>
    /// Used by the topo nonlinear getter, Calculate and PrepareTask methods; it shares the cache
    /// field and folders with GetNonlinearTopologyOptimizationAnalysisModelData.
    /// </summary>
    private AlternateModelCollection GetTopoNonlinearOptimizationAnalysisModelData(bool createIfNotExists, bool forceRecreation = false)
    {
      if (analysisModelTopoNonlinearOptimization == null)
      {
        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectoryTopoNonlinear();
        AnalysisModel.IAnalysisModel model = LoadAnalysisModel(workingDir, nonConformities);
        analysisModelTopoNonlinearOptimization = new AlternateModelCollection(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedTopoNonlinearOptimizationResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);

          LoadNonconformities(GetTopoNonlinearDirectory(), this.modelDR2D, nonConformities);
        }
      }

      if (forceRecreation || (analysisModelTopoNonlinearOptimization.CurrentAnalysisModel == null && createIfNotExists))
      {
        analysisModelTopoNonlinearOptimization?.CurrentAnalysisModel?.Dispose();

        Nonconformity.DRModel2DNonConformities nonConformities = this.nonConformitySetup.Setup();
        var workingDir = GetWorkingDirectoryTopoNonlinear();
        AnalysisModel.IAnalysisModel model = CreateTopoNonlinearOptimizationAnalysisModelData(workingDir, nonConformities);
        analysisModelTopoNonlinearOptimization = new AlternateModelCollection(workingDir, model, nonConformities);
        if (model != null)
        {
          var res = ResultProvider.GetCachedTopoNonlinearOptimizationResult();
          if (res != null)
            res.CommitAnalysisModel(model, nonConformities);
        }

        SaveNonconformities(nonConformities, GetTopoNonlinearDirectory());
      }

      return analysisModelTopoNonlinearOptimization;
    }

    #endregion // Analysis Model internal implementations


    #region Nonconformities Serialization
    /// <summary>
    /// Replaces nonconformities.dat in the given folder with the serializable form of the set. Only
    /// the write is guarded: a write failure returns false, while a failure to delete the old file
    /// propagates.
    /// </summary>
    public static bool SaveNonconformities(DRModel2DNonConformities nonconformities, string workingDir)
    {
      string nonconfPath = Path.Combine(workingDir, "nonconformities.dat");
      // The old file is removed first so a failed write leaves no stale nonconformities for
      // LoadNonconformities to read.
      if (File.Exists(nonconfPath))
        File.Delete(nonconfPath);

      var writer = new BinarySerializer(nonconfPath, openFlags: 0);
      var dict = nonconformities.ToSerializable();
      try
      {
        writer.Write(dict);
      }
      catch (System.Exception)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Reads nonconformities.dat from the folder into the given set, resolving entries against
    /// model2D. Returns false when the file is missing, the read yields null or anything throws;
    /// any exception is swallowed.
    /// </summary>
    public bool LoadNonconformities(string workingDir, IDRModel2D model2D, DRModel2DNonConformities nonconformities)
    {
      string nonconfPath = Path.Combine(workingDir, "nonconformities.dat");
      if (!File.Exists(nonconfPath))
        return false;

      var writer = new BinarySerializer(nonconfPath, openFlags: 0);
      try
      {
        // A file holding a different type makes the cast throw, which the catch turns into false.
        var dict = (DRModel2DNonConformitiesSerializable)writer.Read();
        if (dict == null)
          return false;

        // The serialized entries are written into the caller's set rather than a new one, so the
        // set already held by the model collection is filled.
        dict.ToDRModel2DNonConformities(nonconformities, model2D);
      }
      catch (System.Exception)
      {
        return false;
      }

      return true;
    }
    #endregion // Nonconformities Serialization


    /// <summary>
    /// Adds at most one solver issue for the case, based on the stop reason of an existing result.
    /// Nothing is added when the result, its model, the set or the case is missing, or when the
    /// solver left no results.
    /// </summary>
    public static void AppendResultNonconformities(DRModel2DNonConformities nonconformities, IDRDResult result, DRCalcCase calcCase)
    {
      if (result?.AnalysisModel == null)
        return;

      if (nonconformities == null || calcCase == null)
        return;

      AnalysisModel.ISolverStatus solverStatus;
      if (!SubInitSolverStatus.ResultExist(result.AnalysisModel, out solverStatus))
        return;

      // Exceeding the iteration limit gives the convergence issue, and no other issue is checked.
      if (solverStatus.StopReason == AnalysisModel.StopReasonType.DivergedMaxIter)
      {
        nonconformities.Add(typeof(IssueSolverConvergenceError), calcCase);
        return;
      }

      // A DivergedUcrit stop always adds an issue; the tension variant replaces the plain one only
      // when the U values below show it.
      if (solverStatus.StopReason == AnalysisModel.StopReasonType.DivergedUcrit)
      {
        Type uCritErrorIsueType = typeof(IssueSolverUCritError);

        if (result is IDRDResultNonLinear resultNonLinear)
        {
          // Average U per element of every Wall2D in the model, taken at the last load state
          // (NumberOfLoadStates - 1).
          var uValues = resultNonLinear.GetElement2DValue(Element2DValue.U, Element2DValueType.AverageInElement, result.ModelDR2D.Model.Walls2D.OfType<Wall2D>(), resultNonLinear.NumberOfLoadStates - 1);
          if (uValues != null)
          {
            // Only the first value flagged IsSignificant is checked, not the largest of them.
            var maxUvalue = uValues.FirstOrDefault(v => v.IsSignificant);
            if (maxUvalue != null)
            {
              // Example: a value of 0.998 selects IssueSolverUCritConcreteTensionError; 0.99 keeps
              // IssueSolverUCritError.
              if (maxUvalue.MaxInElemValue > 0.995)
                uCritErrorIsueType = typeof(IssueSolverUCritConcreteTensionError);
            }
          }
        }

        nonconformities.Add(uCritErrorIsueType, calcCase);
      }
    }

    /// <summary>
    /// Adds area optimisation issues from the solver status and, for DRDResultAreaOptimization
    /// results, from the displacement and per-reinforcement yield constraints. Nothing is added
    /// when the result, its model or the set is missing.
    /// </summary>
    public static void AppendAreaResultNonconformities(DRModel2DNonConformities nonconformities, IDRDResult result)
    {
      if (result?.AnalysisModel == null)
        return;

      if (nonconformities == null)
        return;

      // Each of the six issue types is added once without a subject before the checks below add
      // entries with a model, group or case as subject.
      nonconformities.Add(typeof(IssueSolverSol207MaxIter));
      nonconformities.Add(typeof(IssueSolverOptimizationFailedToSatisfyMaxDisplacement));
      nonconformities.Add(typeof(IssueSolverOptimizationFailedToSatisfyYieldStress));
      nonconformities.Add(typeof(IssueSolverInternalError));
      nonconformities.Add(typeof(IssueSolverOptimizationFailed));
      nonconformities.Add(typeof(IssueSolverUnableApplyFullLoad));

      AnalysisModel.ISolverStatus solverStatus;

      bool success = SubInitSolverStatus.ResultExist(result.AnalysisModel, out solverStatus);
      if (success)
      {
        // Hitting the optimisation iteration limit adds the issue against the whole model but does
        // not stop the constraint checks.
        if (solverStatus.StopReason == AnalysisModel.StopReasonType.OptimizationMaxIter)
        {
          nonconformities.Add(typeof(IssueSolverSol207MaxIter), result.ModelDR2D.Model);
        }

        if (result is DRDResultAreaOptimization areaRes)
        {
          // The relative loads for the whole model feed the displacement constraint read;
          // tendonNumber -1 is passed unchanged to the reader.
          var relLoadsUti = areaRes.GetAreaOptimizationRelativeLoads();
          var mDispCons = areaRes.GetResultConstraint(ResultConstraintReader.ResultType.NormalizedValue,
           relLoadsUti, tendonNumber: -1);
          // Any constraint value over 1.0, compared by IsGreater with tolerance 0.01, adds the
          // displacement issue once for the whole model.
          if (mDispCons != null && mDispCons.Any(m => m.GetValue(0).IsGreater(1.0, 0.01)))
          {
            nonconformities.Add(typeof(IssueSolverOptimizationFailedToSatisfyMaxDisplacement), result.ModelDR2D.Model);
          }
          var reinfs = areaRes.ModelDR2D.Model.Reinforcements2D;
          // The yield check runs for each reinforcement separately, with the relative loads for
          // that reinforcement.
          foreach (Reinforcement2D reinf in reinfs)
          {
            var relLoadsUtyi = areaRes.GetAreaOptimizationRelativeLoads(reinf);
            // A reinforcement with no relative loads adds no issue.
            if (relLoadsUtyi == null || !relLoadsUtyi.Any())
              continue;

            var yCons = areaRes.GetResultConstraint(ResultConstraintReader.ResultType.NormalizedValue,
             relLoadsUtyi, tendonNumber: -1);
            // The yield test uses IsGreaterOrEqual with the tighter tolerance 0.001, unlike the
            // displacement test above.
            if (yCons != null && yCons.Any(m => m.GetValue(0).IsGreaterOrEqual(1.0, 0.001)))
            {
              // The issue is attached to the first model group whose reinforcements contain this
              // one; when no group contains it, no issue is added.
              Model2DBase model2D = areaRes.ModelDR2D.Model.Model2DGroups.FirstOrDefault(m => m.Reinforcements.Contains(reinf));
              if (model2D != null)
              {
                nonconformities.Add(typeof(IssueSolverOptimizationFailedToSatisfyYieldStress), model2D);
              }
            }
          }
        }
      }
      else
      {
        // Without results the error code decides: 1 and 207002 give the general optimisation
        // failure on the whole model.
        if (solverStatus.ErrorCode == 1 || solverStatus.ErrorCode == 207002)
          nonconformities.Add(typeof(IssueSolverOptimizationFailed), result.ModelDR2D.Model);
        if (solverStatus.ErrorCode == 207001)
        {
          // When the output names the failed increments, the issue is attached to each calculation
          // case whose ComputedId is listed. Listed ids with no matching case are skipped; without
          // that message the issue goes on the whole model.
          if (solverStatus.Output.Contains("K2.FE.GSOLVER.INCREMENTS.TOOSMALL"))
          {
            string failedIncrements = K2ModelReader.GetMessageDetail(solverStatus.Output, "K2.FE.GSOLVER.INCREMENTS.TOOSMALL");
            foreach (int calcCaseId in K2ModelReader.GetLoadCaseIds(failedIncrements, ref success))
            {
              var calcCase = result.ModelDR2D.CalcCases.FirstOrDefault(m => m.ComputedId() == calcCaseId);
              if (calcCase != null)
                nonconformities.Add(typeof(IssueSolverUnableApplyFullLoad), calcCase);
            }
          }
          else
            nonconformities.Add(typeof(IssueSolverUnableApplyFullLoad), result.ModelDR2D.Model);
        }
      }
    }

    /// <summary>
    /// Builds the nonlinear model for one case with the shared job builder when one is given,
    /// otherwise with a new dispatcher bound to the current DR model, setup, nonconformities and
    /// token.
    /// </summary>
    AnalysisModel.IAnalysisModel CreateNonlinearAnalysisModelData(DRCalcCase calcCase, string workingFolder, Nonconformity.DRModel2DNonConformities nonConformities, CancellationTokenSource cancelTocken, AnalysisModelBuilder builder = null)
    {
      // Every Create...AnalysisModelData method readjusts the scale factor first so the model is
      // built with the setup matching the current project settings.
      this.analysisModelSetup.AdjustScaleFactorForFirstPrincipalStress(this.modelDR2D.ProjectSettings);
      if (builder != null)
        return builder.CreateModel(workingFolder, calcCase, nonConformities, cancelTocken);
      else
      {
        var dispatcher = new StructuralAnalysisDispatchDRD(workingFolder, this.modelDR2D, this.analysisModelSetup, nonConformities, cancelToken: cancelTocken, repository: new FemSolverTaskRepository());
        return dispatcher.CreateAnalysisModelU(calcCase);
      }
    }

    /// <summary>
    /// Builds one SLS model for a Dead case, of the type given, with the job builder when present
    /// or a new dispatcher otherwise.
    /// </summary>
    AnalysisModel.IAnalysisModel CreateNonlinearAnalysisModelDataPrestress(DRCalcCase calcCase, string workingDir, StructuralAnalysisDispatchDRD.SLSModelType modelType, Nonconformity.DRModel2DNonConformities nonConformities, CancellationTokenSource cancelTocken, AnalysisModelBuilder builder)
    {
      this.analysisModelSetup.AdjustScaleFactorForFirstPrincipalStress(this.modelDR2D.ProjectSettings);
      if (builder != null)
        return builder.CreateSlsModel(workingDir, calcCase, modelType, nonConformities, cancelTocken);
      else
      {
        var dispatcher = new StructuralAnalysisDispatchDRD(workingDir, this.modelDR2D, this.analysisModelSetup, nonConformities, cancelToken: cancelTocken, repository: new FemSolverTaskRepository());
        return dispatcher.CreatePrestressAnalysisModelSls(calcCase, modelType);
      }
    }

    /// <summary>
    /// Builds the linear model through a dispatcher without a cancellation token, using
    /// CreatePrestressAnalysisModelUlt.
    /// </summary>
    AnalysisModel.IAnalysisModel CreateLinearAnalysisModelData(string workingFolder, Nonconformity.DRModel2DNonConformities nonConformities)
    {
      this.analysisModelSetup.AdjustScaleFactorForFirstPrincipalStress(this.modelDR2D.ProjectSettings);
      var dispatcher = new StructuralAnalysisDispatchDRD(workingFolder, this.modelDR2D, this.analysisModelSetup, nonConformities, cancelToken: null, repository: new FemSolverTaskRepository());
      return dispatcher.CreatePrestressAnalysisModelUlt();
    }

    /// <summary>
    /// Builds the topology optimisation model through a dispatcher without a cancellation token.
    /// </summary>
    AnalysisModel.IAnalysisModel CreateTopologyOptimizationAnalysisModelData(string workingFolder, Nonconformity.DRModel2DNonConformities nonConformities)
    {
      this.analysisModelSetup.AdjustScaleFactorForFirstPrincipalStress(this.modelDR2D.ProjectSettings);
      var dispatcher = new StructuralAnalysisDispatchDRD(workingFolder, this.modelDR2D, this.analysisModelSetup, nonConformities, cancelToken: null, repository: new FemSolverTaskRepository());
      return dispatcher.CreateAnalysisModelForTopologyOptimization();
    }

    /// <summary>
    /// Builds the area optimisation model through a dispatcher without a cancellation token.
    /// </summary>
    AnalysisModel.IAnalysisModel CreateAreaOptimizationAnalysisModelData(string workingFolder, Nonconformity.DRModel2DNonConformities nonConformities)
    {
      this.analysisModelSetup.AdjustScaleFactorForFirstPrincipalStress(this.modelDR2D.ProjectSettings);
      var dispatcher = new StructuralAnalysisDispatchDRD(workingFolder, this.modelDR2D, this.analysisModelSetup, nonConformities, cancelToken: null, repository: new FemSolverTaskRepository());
      return dispatcher.CreateAnalysisModelForAreaOptimization();
    }

    /// <summary>
    /// Builds the nonlinear topology optimisation model through a dispatcher without a cancellation
    /// token.
    /// </summary>
    AnalysisModel.IAnalysisModel CreateTopoNonlinearOptimizationAnalysisModelData(string workingFolder, Nonconformity.DRModel2DNonConformities nonConformities)
    {
      this.analysisModelSetup.AdjustScaleFactorForFirstPrincipalStress(this.modelDR2D.ProjectSettings);
      var dispatcher = new StructuralAnalysisDispatchDRD(workingFolder, this.modelDR2D, this.analysisModelSetup, nonConformities, cancelToken: null, repository: new FemSolverTaskRepository());
      return dispatcher.CreateAnalysisModelForTopoNonlinearOptimization();
    }

    /// <summary>
    /// Returns null, not an exception, when the folder or its marker file is missing, so callers
    /// treat that as no saved model and may build one.
    /// </summary>
    AnalysisModel.IAnalysisModel LoadAnalysisModel(string workingDir, Nonconformity.DRModel2DNonConformities nonConformities)
    {
      if (!Directory.Exists(workingDir))
        return null;

      if (!File.Exists(Path.Combine(workingDir, ResourceStrings.GetText(1152))))
        return null;

      return K2ModelReader.ReadAnalysisModel(workingDir);
    }

    /// <summary>
    /// Gives the case folder under the temp folder: the folder name comes from a resource format
    /// filled with the case's ComputedId, and a non-empty model type text adds one more level. The
    /// nonconformity files live here.
    /// </summary>
    internal string GetCalcCaseDirectory(DRCalcCase calcCase, string modelTypeText = "")
    {
      string caseFolder = string.Format(ResourceStrings.GetText(1191), calcCase.ComputedId());
      if (string.IsNullOrEmpty(modelTypeText))
        return Path.Combine(modelTempFolder, caseFolder);

      return Path.Combine(modelTempFolder, caseFolder, modelTypeText);
    }

    /// <summary>
    /// The solver working folder sits inside the case folder at
    /// DefaultFileNames.K2SolverRelativeResultLocation, so the model files and the nonconformity
    /// file end up in different folders.
    /// </summary>
    private string GetWorkingDirectory(DRCalcCase calcCase, string modelTypeText = "")
    {
      string relativeLocation = DefaultFileNames.K2SolverRelativeResultLocation;
      return Path.Combine(GetCalcCaseDirectory(calcCase, modelTypeText), relativeLocation);
    }

    /// <summary>
    /// Linear counterpart of GetCalcCaseDirectory; holds the linear nonconformity file, and
    /// GetWorkingDirectory() adds the solver location below it.
    /// </summary>
    internal string GetLinearDirectory()
    {
      return Path.Combine(modelTempFolder, ResourceStrings.GetText(1208));
    }

    private string GetWorkingDirectory()
    {
      return Path.Combine(GetLinearDirectory(), DefaultFileNames.K2SolverRelativeResultLocation);
    }

    /// <summary>
    /// Topology optimisation folder under the temp folder; its working folder is one level deeper.
    /// </summary>
    internal string GetTopologyDirectory()
    {
      return Path.Combine(modelTempFolder, ResourceStrings.GetText(1221));
    }

    private string GetWorkingDirectoryTopology()
    {
      return Path.Combine(GetTopologyDirectory(), DefaultFileNames.K2SolverRelativeResultLocation);
    }

    /// <summary>
    /// Area optimisation folder under the temp folder; its working folder is one level deeper.
    /// </summary>
    internal string GetAreaDirectory()
    {
      return Path.Combine(modelTempFolder, ResourceStrings.GetText(1238));
    }

    private string GetWorkingDirectoryArea()
    {
      return Path.Combine(GetAreaDirectory(), DefaultFileNames.K2SolverRelativeResultLocation);
    }

    /// <summary>
    /// Folder shared by both nonlinear topology optimisation getters.
    /// </summary>
    internal string GetTopoNonlinearDirectory()
    {
      return Path.Combine(modelTempFolder, ResourceStrings.GetText(1247));
    }

    private string GetWorkingDirectoryTopoNonlinear()
    {
      return Path.Combine(GetTopoNonlinearDirectory(), DefaultFileNames.K2SolverRelativeResultLocation);
    }
      
    #region Temp WorkingFolder
    private string GetCalculationDirectory()
    {
      return calculationControler.WorkingDirectory;
    }

    /// <summary>
    /// Joins the controller's working directory with the Guid in its default string form and
    /// creates the folder if it does not exist yet, so later writes below it have a parent.
    /// </summary>
    private string GetModelTempFolder(Guid modelGuid)
    {
      string workingDir = Path.Combine(GetCalculationDirectory(), modelGuid.ToString());
      if (!System.IO.Directory.Exists(workingDir))
        System.IO.Directory.CreateDirectory(workingDir);

      return workingDir;
    }

    /// <summary>
    /// Removes the whole per-model temp folder recursively, including every case, linear and
    /// optimisation folder; only Dispose calls it.
    /// </summary>
    private void DeleteTempDirectoryFiles()
    {
      if (Directory.Exists(modelTempFolder))
        Directory.Delete(modelTempFolder, true);
    }
    #endregion Temp WorkingFolder

    /// <summary>
    /// Each model group is handled when its flag is fully set in clear, so one call can clear
    /// several groups. Cached models are disposed and, with removeTempFolder, their result folders
    /// are deleted; only the nonlinear cache is emptied.
    /// </summary>
    void ClearNonlinearAnalysisModel(ClearAction clear, bool removeTempFolder)
    {
      if ((clear & ClearAction.Nonlinear) == ClearAction.Nonlinear)
      {
        // Each cached case, ultimate or SLS, is processed through all its entries, so both SLS
        // models of a Dead case are disposed and deleted.
        foreach (var analysisModelData in nonlinearAnalysisModels)
        {
          foreach (ModelEntry entry in analysisModelData.Value.Entries)
          {
            entry.AnalysisModel?.Dispose();

            if (removeTempFolder)
            {
              var workingDir = entry.ResultPath;
              if (Directory.Exists(workingDir))
              {
                Directory.Delete(workingDir, true);
                // Polls after deletion for the folder to vanish: iter runs 0 to 11 before the
                // break, so at most 12 sleeps of 100 ms, about 1.2 s, after which it continues
                // even if the folder remains.
                int iter = 0;
                while (Directory.Exists(workingDir))
                {
                  System.Threading.Thread.Sleep(100);
                  if (iter++ > 10)
                    break;
                }
              }
            }
          }
        }
        // Emptying the dictionary makes the next request for any case reload from disk or rebuild.
        nonlinearAnalysisModels.Clear();
      }
      if ((clear & ClearAction.Linear) == ClearAction.Linear)
      {
        if (linearAnalysisModelData != null)
        {
          linearAnalysisModelData.CurrentAnalysisModel?.Dispose();

          if (removeTempFolder)
          {
            var workingDir = linearAnalysisModelData.CurrentResultPath;
            if (Directory.Exists(workingDir))
            {
              Directory.Delete(workingDir, true);
            }
          }
        }
        else if (removeTempFolder)
        {
          // Without a cached linear entry the linear working folder is deleted; the topology and
          // area branches below delete their parent folders instead.
          var workingDir = GetWorkingDirectory();
          if (Directory.Exists(workingDir))
          {
            Directory.Delete(workingDir, true);
          }
        }
      }
      if ((clear & ClearAction.Topology) == ClearAction.Topology)
      {
        if (analysisModelTopologyOptimization != null)
        {
          analysisModelTopologyOptimization.CurrentAnalysisModel?.Dispose();

          if (removeTempFolder)
          {
            var workingDir = analysisModelTopologyOptimization.CurrentResultPath;
            if (Directory.Exists(workingDir))
            {
              Directory.Delete(workingDir, true);
            }
          }
        }
        else if (removeTempFolder)
        {
          // With no cached topology entry the whole topology folder is deleted, including its
          // nonconformity file.
          var workingDir = GetTopologyDirectory();
          if (Directory.Exists(workingDir))
          {
            Directory.Delete(workingDir, true);
          }
        }
      }
      if ((clear & ClearAction.Area) == ClearAction.Area)
      {
        if (analysisModelAreaOptimization != null)
        {
          analysisModelAreaOptimization.CurrentAnalysisModel?.Dispose();

          if (removeTempFolder)
          {
            var workingDir = analysisModelAreaOptimization.CurrentResultPath;
            if (Directory.Exists(workingDir))
            {
              Directory.Delete(workingDir, true);
            }
          }
        }
        else if (removeTempFolder)
        {
          var workingDir = GetAreaDirectory();
          if (Directory.Exists(workingDir))
          {
            Directory.Delete(workingDir, true);
          }
        }
      }
      if ((clear & ClearAction.TopoNonlinear) == ClearAction.TopoNonlinear)
      {
        if (analysisModelTopoNonlinearOptimization != null)
        {
          analysisModelTopoNonlinearOptimization.CurrentAnalysisModel?.Dispose();

          if (removeTempFolder)
          {
            var workingDir = analysisModelTopoNonlinearOptimization.CurrentResultPath;
            if (Directory.Exists(workingDir))
            {
              Directory.Delete(workingDir, true);
              return;
            }
          }
        }
        else if (removeTempFolder)
        {
          var workingDir = GetTopoNonlinearDirectory();
          if (Directory.Exists(workingDir))
          {
            Directory.Delete(workingDir, true);
          }
        }
      }
    }
    #endregion // Analysis Model Caching


    #region IDisposable
    /// <summary>
    /// Public entry point; no finalizer is declared here, so only this path clears the models.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The first call clears all models and the result provider and then deletes the entire temp
    /// folder; later calls do nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if(!this._isDisposed)
      {
        if (disposing)
        {
          // Clear runs before the temp folder is deleted, so cached models are disposed before
          // their files go.
          Clear(ClearAction.All);
          DeleteTempDirectoryFiles();
        }
        this._isDisposed = true;
      }
    }

    #endregion // IDisposable

    #region Static Methods


    /// <summary>
    /// Checks the user has a license to calculate the model
    /// </summary>
    /// <param name="licenseNumber">The license number</param>
    /// <returns><c>true</c> if the feature is licensed; otherwise <c>false</c>.</returns>
    public static bool CheckUserLicense(int licenseNumber)
    {
      // Looks up the feature number for the product's identifier and returns true only when the
      // lookup succeeds and the returned value is non-null and above zero.
      AnalysisModel.Identifier2 aeId = new AnalysisModel.Identifier2(AnalysisModel.LicensingWrapper.GetProductGuid());
      object features;
      var aeLicenseExists = AnalysisModel.LicensingWrapper.GetFeature(aeId, licenseNumber, out features);

      // The cast unboxes features, so the value returned by GetFeature must be a boxed uint; any
      // other boxed type throws InvalidCastException here.
      if (aeLicenseExists && features != null && (uint)features > 0)
        return true;

      return false;
    }

    #endregion //Static Methods
  }
}
