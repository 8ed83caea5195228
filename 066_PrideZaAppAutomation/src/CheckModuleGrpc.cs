/*
 * Launches an external check application as a child process, connects to it over gRPC and drives
 * it through an automation interface for items of type T. StartCheckApplication runs under a lock
 * and calls the subclass's RunCheckApplication, which is expected to use StartCheckModuleProcess
 * to wait for a named startup event and ConnectGrpcClient to set AutomationHosting. A non-null
 * AutomationHosting marks a running, connected app, and every public method checks it before using
 * CheckAppAutomation. Close asks the app to shut down and waits up to ten seconds on
 * CheckAppShutDownEvent. CheckAppProcess_Exited sets that event only after it has torn down the
 * process, the observer task, the change event and the hosting.
 */
using CI.Common.Tools;
using SyneLin;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Plugin.Grpc;
using PrideZa.Plugin.Utilities;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.AppAutomation
{
    /// <summary>
    /// Subclasses supply the executable path, the launch and the item opening, while this base
    /// class keeps the process, the connection and the lifecycle state.
    /// </summary>
    public abstract class CheckModuleGrpc<T> : ModuleBase, ICheckModule<T>
    {
        /// <summary>
        /// Subclasses create this event. CheckAppProcess_Exited signals it to wake the observer
        /// after cancelling, then closes it and sets it to null.
        /// </summary>
        protected EventWaitHandle CurrentItemChangedEvent;

        /// <summary>
        /// Task a subclass starts to wait on CurrentItemChangedEvent. The exit handler blocks until
        /// it finishes.
        /// </summary>
        protected Task itemChangedObserver;

        /// <summary>
        /// Cancelled before CurrentItemChangedEvent is signalled, so the woken observer sees the
        /// cancellation and leaves its loop.
        /// </summary>
        protected CancellationTokenSource tokenSource;

        public event EventHandler CurrentItemChanged;

        public Guid CorrespondingStateId { get; protected set; }

        public T CurrentItem { get; protected set; }

        /// <summary>
        /// The logger name carries the lowercased type argument, so an IConnectionPoint module logs
        /// under "...checkmodulegrpc.&lt;iconnectionpoint&gt;".
        /// </summary>
        protected readonly IIdeaLogger checkModuleLogger = IdeaDiagnostics.GetLogger("prideza.appautomation.checkmodulegrpc.<" + typeof(T).Name.ToLower() + ">");

        /// <summary>
        /// Serializes StartCheckApplication and Close, so a launch and a shutdown cannot
        /// interleave.
        /// </summary>
        private object moduleLock;

        protected string BaseAddress { get; private set; }

        protected CheckModuleGrpc(string moduleName) : base(moduleName)
        {
            moduleLock = new object();
            checkModuleLogger.LogDebug("Constructor moduleName = '" + moduleName + "'");
            // Created unsignalled and manual-reset, so once the exit handler sets it, it stays set
            // until the next StartCheckApplication resets it.
            CheckAppShutDownEvent = new ManualResetEvent(false);
        }

        public abstract void OpenItem(IModuleStartParam<T> requiredItem);

        protected abstract Process RunCheckApplication(string applicationExePath, string sharedLibDir, IModuleStartParam<T> param);

        protected abstract string GetCheckAppFileName();

        /// <inheritdoc/>
        public void CloseCurrentItem()
        {
            checkModuleLogger.LogDebug("CloseCurrentItem : checkProcess = '" + CheckAppProcess?.ProcessName + "'");

            // The project is closed only when a process is known. The null-conditional call is
            // still needed because AutomationHosting may already be null.
            if (CheckAppProcess != null)
            {
                CheckAppAutomation?.CloseProject();
            }

            // Clearing the id means the next RefreshCurrentItem compares against Guid.Empty.
            CorrespondingStateId = Guid.Empty;
        }

        /// <inheritdoc />
        public string GetCurrentItem()
        {
            string openItemIdentifier = string.Empty;
            // Without a connection the method returns an empty string instead of querying the app.
            if (AutomationHosting == null)
            {
                return openItemIdentifier;
            }

            openItemIdentifier = CheckAppAutomation.TempWorkingDir;
            checkModuleLogger.LogDebug("GetCurrentItem openItemIdentifier = '" + openItemIdentifier + "'");
            return openItemIdentifier;
        }

        /// <inheritdoc />
        public void RefreshCurrentItem()
        {
            if (AutomationHosting == null)
            {
                CorrespondingStateId = Guid.Empty;
                return;
            }

            // The base GetCurrentStateId returns Guid.Empty, which equals the stored id after a
            // close or a disconnect. Unless a subclass overrides it, Refresh is never sent.
            var guid = GetCurrentStateId();
            if (CorrespondingStateId == guid)
            {
                return;
            }

            CorrespondingStateId = guid;
            checkModuleLogger.LogDebug("RefreshCurrentItem currentStateId = '" + guid + "'");

            CheckAppAutomation.Refresh();
        }

        /// <summary>
        /// Returns 1 on success. If OpenProject throws, the failure is logged and rethrown, and
        /// CurrentItem and Status keep their previous values.
        /// </summary>
        protected virtual int RunItemFromDir(IIdeaProject project, T item, bool useExistingTempData)
        {
            var itemWorkingDir = GetCurrentWorkingDir(project, item, useExistingTempData);
            checkModuleLogger.LogDebug("RunItemFromDir : item = '" + item?.ToString() + "', itemWorkingDir = '" + itemWorkingDir + "'");

            try
            {
                CheckAppAutomation.OpenProject(itemWorkingDir);
            }
            catch (Exception ex)
            {
                checkModuleLogger.LogWarning(string.Format("Communication with CheckApp (pid='{0}') failed", CheckAppProcess?.Id), ex);
                throw;
            }

            // Assigned only after the app has accepted the working directory.
            CurrentItem = item;
            // ActiveItem is ORed into the flags, so a Running flag set earlier is kept.
            Status |= ModuleStatus.ActiveItem;

            return 1;
        }

        public override int Close()
        {
            checkModuleLogger.LogDebug("Close - starting");
            Monitor.Enter(moduleLock);
            try
            {
                checkModuleLogger.LogDebug("Shutdown");
                // Set before the shutdown request so the exit handler knows this exit was
                // requested and signals CheckAppShutDownEvent.
                IsShutDown = true;

                if (AutomationHosting != null)
                {
                    CheckAppAutomation.Shutdown();
                    // Waits at most 10000 ms for the exit handler. On timeout it only logs and
                    // carries on to reset the state anyway.
                    if (CheckAppShutDownEvent.WaitOne(10000) == false)
                    {
                        checkModuleLogger.LogDebug("TODO - close module correctly");
                    }
                }

                // Clearing the hosting lets a later StartCheckApplication launch the app again.
                AutomationHosting = null;
                Status = ModuleStatus.Closed;
            }
            finally
            {
                Monitor.Exit(moduleLock);
            }

            checkModuleLogger.LogDebug("StartCheckApplication - finished");
            return 1;
        }

        public virtual object InitItem(IIdeaProject project, T param, bool forceRefresh)
        {
            return null;
        }

        public virtual void DeleteItem(T item)
        {
        }

        protected virtual Guid GetCurrentStateId()
        {
            return Guid.Empty;
        }

        protected virtual string GetCurrentWorkingDir(IIdeaProject project, T currentItem, bool useExistingTempData)
        {
            return string.Empty;
        }

        protected virtual void OnCurrentItemChanged()
        {
            CurrentItemChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void StartCheckApplication(string libEntityTempDir, IModuleStartParam<T> param)
        {
            checkModuleLogger.LogDebug("Start check application, lib entity temp dir = '" + (libEntityTempDir ?? "null") +
                "', param = (project = '" + (param?.Project?.ProjectLocation?.Root ?? "null") +
                "', item = '" + (param?.Item?.ToString() ?? "null") +
                "', argument = '" + (param?.Argument?.ToString() ?? "null") +
                "').");

            Monitor.Enter(moduleLock);
            try
            {
                checkModuleLogger.LogTrace("Entered the critical section");

                // A second start while connected does nothing.
                if (AutomationHosting != null)
                {
                    // Already running
                    checkModuleLogger.LogDebug("Module is already running, leaving.");
                    return;
                }

                var checkAppFileName = GetCheckAppFileName();
                checkModuleLogger.LogDebug("Check app file path = '" + checkAppFileName + "'.");
                // A missing executable throws before any state is changed.
                if (File.Exists(checkAppFileName) == false)
                {
                    throw new Exception("StartCheckApplication check app file does not exist.");
                }

                IsShutDown = false;
                // Clears a signal left by an earlier shutdown, so a later Close waits for this
                // process's exit and not a stale one.
                CheckAppShutDownEvent.Reset();

                // The subclass starts the process and, through ConnectGrpcClient, sets
                // AutomationHosting while the lock is still held.
                CheckAppProcess = RunCheckApplication(checkAppFileName, libEntityTempDir, param);
                checkModuleLogger.LogDebug($"The application '{checkAppFileName}' successfully started with process id {CheckAppProcess.Id}.");

                // The handler resets the module state when the app exits, whether the exit was
                // requested or not.
                CheckAppProcess.Exited += CheckAppProcess_Exited;
            }
            finally
            {
                Monitor.Exit(moduleLock);
            }
            checkModuleLogger.LogDebug("StartCheckApplication - finished");
        }

        /// <summary>
        /// Defaults to 0 unless a subclass overrides it. ConnectionModuleGRPC passes it on the
        /// command line.
        /// </summary>
        protected virtual uint UserMode { get; }

        /// <summary>
        /// API to the PrideZa.exe application.
        /// </summary>
        protected IAutomation CheckAppAutomation => AutomationHosting?.MyBIM;

        protected ManualResetEvent CheckAppShutDownEvent { get; }

        protected Process CheckAppProcess { get; set; }

        /// <summary>
        /// Null means no running, connected app. Several methods branch on this.
        /// </summary>
        protected PrideZa.Plugin.AutomationHostingGrpc<IAutomation, IAutomation> AutomationHosting { get; set; }

        /// <summary>
        /// Holds only the logging continuation of RunAsync and is not awaited elsewhere.
        /// </summary>
        private Task AutomationHostingTask { get; set; }

        /// <summary>
        /// Set by the subclass before launch so the same port is passed to the child and to
        /// ConnectGrpcClient.
        /// </summary>
        protected int GrpcPort { get; set; }

        protected bool IsShutDown { get; set; }

        protected Process StartCheckModuleProcess(string applicationExePath, string processArguments, string successfulStartEventName)
        {
            // Process startup can sometimes take a surprisingly long time, so we'd rather wait until the process has completed its initialization.
            // Hence we use an event handle that should be set by the spawned program as the very last action before returning control from its Main().
            Process process = null;
            // A named event, so the child process can open it by the same name and set it. It is
            // disposed when the retry loop ends.
            using (var startedSuccessfullyEvent = new EventWaitHandle(false, EventResetMode.AutoReset, successfulStartEventName))
            {
                bool needsRerun;
                do
                {
                    // Reset on each pass, so only the first-run exit code below causes another
                    // launch.
                    needsRerun = false;
                    // Disposing the process is not currently safe: as per the documentation, we could lose the Exited event.
                    bool disposeProcess = true;
                    try
                    {
                        process = new Process();
                        process.StartInfo = new ProcessStartInfo(applicationExePath, processArguments);
                        // Enables Win32 process termination notification: https://learn.microsoft.com/en-us/dotnet/api/system.diagnostics.process.enableraisingevents:
                        process.EnableRaisingEvents = true;
                        checkModuleLogger.LogDebug("Starting process '" + applicationExePath + "' arguments = '" + processArguments + "'...");
                        process.Start();
                        checkModuleLogger.LogDebug($"Started process with id {process.Id}. Waiting for the its successful startup via confirmation event '{successfulStartEventName}'...");

                        const int eventHandleIndex = 0;
                        const int processHandleIndex = 1;
                        // WaitAny has no timeout here, so it blocks until the child either sets
                        // the event or exits. The returned index follows array order, so 0 is the
                        // event and 1 is the process.
                        var handleToWaitFor = WaitHandle.WaitAny(new WaitHandle[] { startedSuccessfullyEvent, new ProcessWaitHandle(process) });
                        switch (handleToWaitFor)
                        {
                            case eventHandleIndex:
                                checkModuleLogger.LogDebug($"Process with id {process.Id} has set the event '{successfulStartEventName}'.");
                                // Keeps the process. The continue jumps to the loop condition,
                                // which is false, so the loop ends without disposal.
                                disposeProcess = false;
                                continue;
                            case processHandleIndex:
                                int exitCode = process.ExitCode;
                                checkModuleLogger.LogDebug($"Process with id {process.Id} terminated with exit code {exitCode} before setting the event '{successfulStartEventName}'.");
                                // This exit code is the only one that relaunches the app. Any
                                // other exit before confirmation throws.
                                if (exitCode == SyneLin.Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode)
                                {
                                    checkModuleLogger.LogDebug($"Process with id {process.Id} was serving the First Run Setup dialog to the user and needs to be started again.");
                                    needsRerun = true;
                                    // Allow execution of `finally` to perform disposing of the previous process object so we can call `process.Start()` again.
                                    // No need to explicitly dispose it here - `finally` will do so.
                                    continue;
                                }
                                else
                                {
                                    // The finally block disposes the dead process before the
                                    // exception propagates.
                                    throw new Exception("Process failed to confirm the successful initialization.");
                                }
                            default:
                                throw new NotImplementedException($"Unexpected index of the signalled handle {handleToWaitFor}.");
                        }
                    }
                    finally
                    {
                        // Runs on every path, including the continue and the throws, so a process
                        // object that is not returned is always disposed.
                        if (disposeProcess && process != null)
                        {
                            process.Dispose();
                            process = null;
                        }
                    }
                }
                while (needsRerun);
            }

            checkModuleLogger.LogTrace("Returning process object.");
            // On normal return this is the confirmed, still-running process; the failure paths
            // throw instead.
            return process;
        }

        /// <summary>
        /// Check app process has exited
        /// </summary>
        /// <param name="sender">Process</param>
        /// <param name="e">Event object</param>
        protected void CheckAppProcess_Exited(object sender, EventArgs e)
        {
            try
            {
                // If CheckAppProcess is null or already disposed, the exception is caught and
                // logged, and the cleanup below still runs.
                checkModuleLogger.LogInformation($"Process id '{CheckAppProcess.Id}' exited with code '{CheckAppProcess.ExitCode}'");
                // CheckAppProcess can be null if CheckApp crashed
                CheckAppProcess.Exited -= CheckAppProcess_Exited;
                CheckAppProcess.Dispose();
            }
            catch (Exception ex)
            {
                // exception could occur if the module closes executable
                checkModuleLogger.LogWarning("Disposing process failed", ex);
            }

            CheckAppProcess = null;
            // Resets the flags to Closed, which drops Running and ActiveItem.
            Status = ModuleStatus.Closed;

            if (itemChangedObserver != null)
            {
                try
                {
                    // The order matters: cancelling before Set makes the woken loop break. Wait
                    // then blocks until the observer has exited.
                    tokenSource.Cancel();
                    CurrentItemChangedEvent.Set();
                    itemChangedObserver.Wait();
                    itemChangedObserver.Dispose();
                }
                catch (Exception ex)
                {
                    checkModuleLogger.LogWarning("Disposing itemChangedObserver failed", ex);
                }
            }
            // The event may already be null from an earlier exit. After this, a new launch must
            // create it again.
            if (CurrentItemChangedEvent != null)
            {
                CurrentItemChangedEvent.Close();
                CurrentItemChangedEvent.Dispose();
                CurrentItemChangedEvent = null;
            }

            // Clearing the hosting lets StartCheckApplication launch a fresh process after an
            // unexpected exit.
            AutomationHosting = null;

            // On purpose the event is set after reset of the module structures
            if (IsShutDown)
            {
                CheckAppShutDownEvent.Set();
            }
        }

        /// <summary>
        /// Creates a gRPC client for the child's port and wraps it in an automation hosting
        /// exposing IAutomation, which CheckAppAutomation reads.
        /// </summary>
        protected void ConnectGrpcClient(string clientId, int grpcPort)
        {
            checkModuleLogger.LogDebug($"ConnectGrpcClient clientId = {clientId}, grpcPort = {grpcPort}");

            var myPluginLogger = new Diagnostics.PluginAdapter.PluginLogger(checkModuleLogger);
            var myCommunicator = new GrpcClient(myPluginLogger);
            myCommunicator.Connect(clientId, grpcPort);

            // Not awaited. The continuation observes the task's exception so a failed client is
            // logged rather than left unobserved.
            myCommunicator.StartAsync().ContinueWith(t =>
            {
                // Task exception must be watch
                if (t.Exception != null)
                {
                    checkModuleLogger.LogWarning($"ConnectGrpcClient grpcClientTask failed clientId = {clientId}, grpcPort = {grpcPort}", t.Exception);
                    return;
                }

                checkModuleLogger.LogDebug($"ConnectGrpcClient grpcClientTask is finished clientId = {clientId}, grpcPort = {grpcPort}");
            });

            // share event pipe
            AutomationHosting = new AutomationHostingGrpc<IAutomation, IAutomation>(null, myCommunicator, null, "PrideZaBIMPluginEvent");
            // AutomationHosting is assigned before RunAsync runs, so the module counts as
            // connected even if hosting later fails. Such a failure only appears in this
            // continuation's log.
            AutomationHostingTask = AutomationHosting.RunAsync(clientId).ContinueWith(t =>
            {
                // Task exception must be watch
                if (t.Exception != null)
                {
                    checkModuleLogger.LogWarning($"ConnectGrpcClient AutomationHostingTask failed clientId = {clientId}, grpcPort = {grpcPort}", t.Exception);
                    return;
                }

                checkModuleLogger.LogDebug($"ConnectGrpcClient AutomationHostingTask is finished clientId = = {clientId}, grpcPort = {grpcPort}");
            });
        }
    }
}
