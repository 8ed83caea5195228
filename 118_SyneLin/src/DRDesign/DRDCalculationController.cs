using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.K2Solver;
using SyneLin.Common;
using SyneLin.DRDesignCalculator;

namespace SyneLin.DRDesign
{
  /// <summary>
  /// Keeps one <see cref="DRDModelProvider"/> per DR model (by the model's Guid) under a common
  /// working directory, and runs the calculation cases of the providers through the solver service.
  /// </summary>
  public sealed class DRDCalculationController : IDisposable
  {
    private readonly IDictionary<Guid, DRDModelProvider> modelProviders = new Dictionary<Guid, DRDModelProvider>();

    private bool isDisposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="DRDCalculationController"/> class.
    /// </summary>
    /// <param name="workingDirectory">The folder under which each model gets its temporary folder.</param>
    public DRDCalculationController(string workingDirectory)
    {
      WorkingDirectory = workingDirectory;
    }

    /// <summary>
    /// Gets the folder under which each model gets its temporary folder.
    /// </summary>
    public string WorkingDirectory { get; }

    /// <summary>
    /// Gets the provider of the model, created on first use. When the provider holds another
    /// instance of the model, it takes the given one; with <paramref name="modelCleaning"/> its
    /// analysis models and results are cleared then.
    /// </summary>
    public DRDModelProvider GetModelProvider(IDRModel2D model2D, bool modelCleaning = false)
    {
      if (model2D == null)
        return null;

      DRDModelProvider provider;
      if (!modelProviders.TryGetValue(model2D.Guid, out provider))
      {
        provider = new DRDModelProvider(this, model2D);
        modelProviders.Add(model2D.Guid, provider);
      }
      else if (!ReferenceEquals(provider.ModelDR2D, model2D))
      {
        provider.ChangeModel(model2D, modelCleaning ? ClearAction.All : ClearAction.None);
      }

      return provider;
    }

    /// <summary>
    /// Gives the model's provider the model and clears what <paramref name="clear"/> names. A model
    /// without a provider gets one only when <paramref name="createProvider"/> is set.
    /// </summary>
    public void ChangeModelProvider(IDRModel2D model2D, ClearAction clear, bool createProvider)
    {
      if (model2D == null)
        return;

      DRDModelProvider provider;
      if (modelProviders.TryGetValue(model2D.Guid, out provider))
      {
        provider.ChangeModel(model2D, clear);
      }
      else if (createProvider)
      {
        GetModelProvider(model2D);
      }
    }

    /// <summary>
    /// Removes the provider of the model; with <paramref name="dispose"/> it is disposed too, which
    /// clears its models and results and deletes its temporary folder.
    /// </summary>
    public bool RemoveModelProvider(Guid modelGuid, bool dispose)
    {
      DRDModelProvider provider;
      if (!modelProviders.TryGetValue(modelGuid, out provider))
        return false;

      modelProviders.Remove(modelGuid);
      if (dispose)
        provider.Dispose();

      return true;
    }

    /// <summary>
    /// Builds the solver tasks of the given providers' calculation cases and runs them through the
    /// solver service, then works out the extremes of each case's check values in its result;
    /// false when no task could be made or a task failed.
    /// </summary>
    public bool Calculate(IList<Tuple<DRDModelProvider, IList<Tuple<DRCalcCase, IEnumerable<object>>>>> items, IDRDFemSolverService solverService, IWsCallback callback)
    {
      if (items == null || solverService == null)
        return false;

      List<FemSolverServiceTask> tasks = new List<FemSolverServiceTask>();
      foreach (var item in items)
      {
        if (item?.Item1 == null || item.Item2 == null)
          continue;

        IList<DRCalcCase> calcCases = item.Item2.Select(c => c.Item1).Where(c => c != null).ToList();
        if (calcCases.Count == 0)
          continue;

        var caseTasks = item.Item1.CalculateLoadCombinations(calcCases, callback, null);
        if (caseTasks != null)
          tasks.AddRange(caseTasks);
      }

      if (tasks.Count == 0)
        return false;

      solverService.RunAnalysis(tasks, false, 0).Wait();
      bool success = !tasks.Any(t => t.SolverTaskStatus.CurrentStatus.HasFlag(SolverTaskStatus.Error));

      // Each case that has a result now gets its extremes of the check values the editor handed
      // with it (GetCheckValuesData: the SLS checks of a user combination).
      foreach (var item in items)
      {
        if (item?.Item1 == null || item.Item2 == null)
          continue;

        foreach (var calcCase in item.Item2.Where(c => c?.Item1 != null))
        {
          DRDesignCalculator.Result.IDRDResultNonLinear result = item.Item1.ResultProvider.GetResult(calcCase.Item1);
          if (result != null && result.HasResult)
            result.CalculateAllExtremes(calcCase.Item2, new System.Threading.CancellationTokenSource());
        }
      }

      return success;
    }

    /// <summary>
    /// Disposes every provider.
    /// </summary>
    public void Dispose()
    {
      if (isDisposed)
        return;

      foreach (var provider in modelProviders.Values)
        provider.Dispose();

      modelProviders.Clear();
      isDisposed = true;
    }
  }
}
