/*
 * Runs a batch of fem solver tasks as external processes, one at a time inside a started task, and
 * sets each task's status from the solver's error file. RunAnalysis creates the per-run
 * cancellation source, process set and lock. The task body registers each solver process so that
 * OnCancelAnalysis, raised by the callback's CancellationEvent, can cancel the batch and kill
 * running solvers. All tasks in a run share one pipe name, with a new SolverPipeControl per task
 * for progress. ReleaseResources tears down the per-run state when the batch ends or on Dispose.
 */
using AnalysisModel;
using GALVENO;
using GALVENO.K2Solver;
using SyneLin.Common;
using SyneLin.WsBase.CommunicationSupport;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Unity;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Provides service to run calculation of connections in cmd.
    /// </summary>
    public class ConFemSolverService : IConFemSolverService, IDisposable
    {
        /// <summary>
        /// This is null when the container has no IWsCallback, and then cancellation from outside
        /// is never wired up.
        /// </summary>
        private IWsCallback wsCallBack;
        private CancellationTokenSource cts;
        /// <summary>
        /// Holds the processes of the current run, shared with OnCancelAnalysis and guarded by
        /// solverListLock.
        /// </summary>
        private HashSet<Process> solverProcesses;
        private ReaderWriterLockSlim solverListLock;
        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ConModeler.DataProviderService.ConFemSolverService");
        private bool disposedValue;

        public ConFemSolverService(IUnityContainer container)
        {
            if (container.IsRegistered<IWsCallback>())
            {
                wsCallBack = container.Resolve<IWsCallback>();
            }
        }

        /// <summary>
        /// Executes a fem calculation task asynchronously.
        /// </summary>
        public Task RunAnalysis(IEnumerable<FemSolverServiceTask> solverTasks, bool silent)
        {
            ideaLogger.LogDebug("RunAnalysis");

            // The culture is captured on the calling thread so the worker threads can use it for
            // resource lookups.
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // Each run gets a new token source, process set and lock, and ReleaseResources
            // disposes and clears them when the task ends.
            cts = new CancellationTokenSource();
            solverProcesses = new HashSet<Process>();
            solverListLock = new ReaderWriterLockSlim();

            // The returned task completes normally even on cancellation, because
            // OperationCanceledException is caught inside, while other exceptions fault it.
            var taskFac = Task.Factory.StartNew(() =>
            {
                // set CurrentUICulture as master model (with right LCID) for resources of the task
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                if (wsCallBack != null)
                {
                    // The handler is removed in the outer finally, so it is attached only while
                    // this run is active.
                    wsCallBack.CancellationEvent += OnCancelAnalysis;
                }

                try
                {
                    // One name works for the whole run because only one solver runs at a time.
                    string pipeName = "K2fem" + Guid.NewGuid().ToString().Substring(0, 8);
                    ideaLogger.LogDebug($"RunAnalysis solver pipe '{pipeName}'");

                    ParallelOptions parallelOptions = new ParallelOptions();
                    // solverTasks is enumerated twice, once for the count and once for the loop.
                    // An empty sequence runs no body, so the division below never sees zero.
                    var ptask = solverTasks.Count();
                    double itask = 0;

                    // With one degree of parallelism the tasks run strictly one after another.
                    parallelOptions.MaxDegreeOfParallelism = 1;
                    parallelOptions.CancellationToken = cts.Token;

                    Parallel.ForEach(solverTasks, parallelOptions, model =>
                    {
                        ideaLogger.LogDebug($"RunAnalysis : CalcCaseId = {model.CalcCaseId}, input file : '{model.SolverInputFile}'");

                        model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.InProgress;

                        // NOTE! System.Threading.Thread.CurrentThread.CurrentUICulture is overriden by ProviderApp.Run(model), than nLoad test fails
                        System.Threading.Thread.CurrentThread.CurrentUICulture = culture;

                        // Stops before launching a solver once cancellation has been requested.
                        parallelOptions.CancellationToken.ThrowIfCancellationRequested();

                        string operationDescription = ConModeler.Properties.Resources.NonlinearAnalysis + " - " + model.StructureDescription;

                        string solverInputFile = model.SolverInputFile;

                        // Progress is the share finished before this task, so with 4 tasks it is
                        // 0, 0.25, 0.5 and 0.75.
                        double progress = itask / ptask;
                        itask++;

                        using (Process solverProcess = SolverRunner.SolverProcess(solverInputFile, model.Encrypted, pipeName))
                        {
                            // A null process from SolverRunner marks the task Failed without
                            // touching the pipe or the process set.
                            if (solverProcess != null)
                            {
                                SolverPipeControl solverPipe = null;
                                try
                                {
                                    // prepare pipe
                                    solverPipe = new SolverPipeControl(pipeName, wsCallBack);

                                    // The process is registered before Start so a cancellation can
                                    // reach it. Killing one that has not started throws, and
                                    // OnCancelAnalysis catches and logs that.
                                    solverListLock.EnterWriteLock();
                                    try
                                    {
                                        solverProcesses.Add(solverProcess);
                                    }
                                    finally
                                    {
                                        solverListLock.ExitWriteLock();
                                    }

                                    // prepare console progress
                                    solverPipe.StartService(wsCallBack, operationDescription, model.CalcCaseId, model.CalcCaseDescription, progress, silent, Properties.Resources.Iteration, Properties.Resources.Load);

                                    solverProcess.EnableRaisingEvents = true;

                                    // run process
                                    ideaLogger.LogDebug("RunAnalysis : starting solver");
                                    solverProcess.Start();

                                    ideaLogger.LogDebug($"RunAnalysis : waiting for fem solver processId = {solverProcess.Id}");
                                    // Blocks this worker until the solver exits, either on its own
                                    // or after OnCancelAnalysis kills it.
                                    solverProcess.WaitForExit();
                                    ideaLogger.LogDebug($"RunAnalysis : solver processId = {solverProcess.Id} is finished");

                                    ISolverStatus status;
                                    // The outcome is read from the file beside the input with the
                                    // solver error extension, not from the exit code.
                                    var succeeded = K2Solver.GetAnalysisStatusFromXmlFile(Path.ChangeExtension(solverInputFile, AnalysisModelK2.SolverErrFileExt), out status);
                                    if (succeeded)
                                    {
                                        ideaLogger.LogDebug("RunAnalysis : success");

                                        K2Solver.CopyK2PlasticResFiles(Path.GetDirectoryName(solverInputFile));
                                        model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.Succeeded;
                                    }
                                    else if (status.StopReason == StopReasonType.FminReached)
                                    {
                                        // A stop with reason FminReached also counts as success
                                        // and gets the same result-file copy.
                                        K2Solver.CopyK2PlasticResFiles(Path.GetDirectoryName(solverInputFile));
                                        model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.Succeeded;
                                    }
                                    else
                                    {
                                        ideaLogger.LogDebug("RunAnalysis : failed");

                                        // succeeded is always false in this branch, so the status
                                        // set here is Failed.
                                        model.SolverTaskStatus.CurrentStatus = succeeded ?
                                            SolverTaskStatus.StatusFlags.Succeeded :
                                            SolverTaskStatus.StatusFlags.Failed;
                                    }
                                }
                                catch (Win32Exception ex)
                                {
                                    // Returning ends only this task's body, and the loop goes on
                                    // with the next task.
                                    model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.Failed;
                                    Trace.TraceError(ex.GetDescription(10));
                                    return;
                                }
                                finally
                                {
                                    //release the pipe
                                    solverPipe?.DisconnectPipe();

                                    // Removing the process under the same lock keeps
                                    // OnCancelAnalysis from reaching it once the using block is
                                    // about to dispose it.
                                    solverListLock.EnterWriteLock();
                                    try
                                    {
                                        solverProcesses.Remove(solverProcess);
                                    }
                                    finally
                                    {
                                        solverListLock.ExitWriteLock();
                                    }
                                }
                            }
                            else
                            {
                                model.SolverTaskStatus.CurrentStatus = SolverTaskStatus.StatusFlags.Failed;
                            }
                        }
                    });
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    if (wsCallBack != null)
                    {
                        wsCallBack.CancellationEvent -= OnCancelAnalysis;
                    }

                    // This runs on every exit path, cancellation and faults included, so the
                    // per-run fields are disposed and set to null.
                    ReleaseResources();

                    ideaLogger.LogDebug("RunAnalysis finished");
                }
            });

            return taskFac;
        }

        private void OnCancelAnalysis(object sender, EventArgs args)
        {
            ideaLogger.LogDebug("RunAnalysis : OnCancelAnalysis");

            // Cancelling first keeps the loop from starting another solver, and killing the
            // running ones makes their WaitForExit return.
            cts.Cancel();

            // The write lock also keeps the set from changing while it is enumerated.
            solverListLock.EnterWriteLock();
            try
            {
                foreach (Process p in solverProcesses)
                {
                    try
                    {
                        ideaLogger.LogDebug($"RunAnalysis : killing solver process {p.Id}");
                        p.Kill();
                    }
                    catch (Exception ex)
                    {
                        ideaLogger.LogWarning("RunAnalysis : can not kill solver process", ex);
                    }
                }
            }
            finally
            {
                solverListLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// The processes themselves are not killed or disposed here, because each one is disposed
        /// by its using block in RunAnalysis.
        /// </summary>
        private void ReleaseResources()
        {
            if (cts != null)
            {
                cts.Dispose();
                cts = null;
            }

            if (solverListLock != null)
            {
                solverListLock.Dispose();
                solverListLock = null;
            }

            if (solverProcesses != null)
            {
                solverProcesses = null;
            }
        }

        #region IDisposable
        /// <summary>
        /// The disposing flag is not read, and the per-run resources are released on the first call
        /// only.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                ReleaseResources();
            }

            disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
