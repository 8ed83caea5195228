/*
 * Runs one external check application process for items of type T and drives it through an
 * IAutomation client over a named pipe. StartCheckApplication, under a lock, checks that the
 * executable exists, has the subclass launch it and subscribes to the process's exit.
 * StartCheckModuleProcess is a helper that launches a process and waits for a named confirmation
 * event or an early exit. Item operations (open from a directory, refresh, close) go through the
 * client's service and update CurrentItem, CorrespondingStateId and Status. Close asks the app to
 * shut down and waits on CheckAppShutDownEvent, which the Exited handler sets after it releases
 * the process, observer task, event and client.
 */
namespace PrideZa.AppAutomation
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;

    using CI.Common.Tools;
    using SyneLin;
    using PrideZa.Diagnostics;
    using PrideZa.Plugin;
    using PrideZa.Plugin.Utilities;

    public abstract class CheckModule<T> : ModuleBase, ICheckModule<T>
    {
        /// <summary>
        /// Reference to the global logger for the module in key
        /// </summary>
        protected readonly IIdeaLogger checkModuleLogger = IdeaDiagnostics.GetLogger("prideza.appautomation.checkmodule.<" + typeof(T).Name.ToLower() + ">");

        /// <summary>
        /// The Exited handler sets this right after cancelling tokenSource and before waiting on
        /// itemChangedObserver, then closes it and sets it to null.
        /// </summary>
        protected EventWaitHandle CurrentItemChangedEvent;

        /// <summary>
        /// The Exited handler cancels, waits for and disposes this background task; when it is null
        /// that step is skipped.
        /// </summary>
        protected Task itemChangedObserver;

        protected CancellationTokenSource tokenSource;

        /// <summary>
        /// StartCheckApplication and Close both hold this lock, so a start and a shutdown cannot
        /// interleave; the Exited handler does not take it.
        /// </summary>
        private object moduleLock;

        protected CheckModule(string moduleName) : base(moduleName)
        {
            moduleLock = new object();
            checkModuleLogger.LogDebug("Constructor moduleName = '" + moduleName + "'");

            // Created unsignalled. StartCheckApplication resets it before each launch, and the
            // Exited handler sets it only when IsShutDown is true, which is the signal Close waits
            // for.
            CheckAppShutDownEvent = new ManualResetEvent(false);
        }

        public event EventHandler CurrentItemChanged;

        /// <summary>
        /// RefreshCurrentItem compares GetCurrentStateId against this value; Guid.Empty marks that
        /// no state is known.
        /// </summary>
        public Guid CorrespondingStateId
        {
            get;
            protected set;
        }

        /// <summary>
        /// Set only after OpenProject succeeds in RunItemFromDir; CloseCurrentItem leaves it as it
        /// is.
        /// </summary>
        public T CurrentItem
        {
            get;
            protected set;
        }

        // used to reconnect the client
        protected string BaseAddress { get; private set; }

        /// <summary>
        /// Call the function to discard changes made and do not save anything.
        /// </summary>
        public void CloseCurrentItem()
        {
            checkModuleLogger.LogDebug("CloseCurrentItem : checkProcess = '" + this.CheckAppProcess?.ProcessName + "'");
            // Closing is requested only while a process is recorded. The state id is cleared in
            // both cases.
            if (this.CheckAppProcess != null)
            {
                // The null-conditional covers a process that is running while no client is
                // connected.
                CheckAppAutomation?.CloseProject();
            }

            // Cleared so that the next RefreshCurrentItem reloads, unless the subclass then
            // reports Guid.Empty as the current state.
            CorrespondingStateId = Guid.Empty;
        }

        /// <summary>
        /// Gets the temporary working directory of the currently open item.
        /// </summary>
        /// <returns>Returns an empty string when the check application is not connected,
        /// otherwise the temporary working directory of the open item</returns>
        public string GetCurrentItem()
        {
            var openItemIdentifier = string.Empty;
            // With no client the empty string means "not connected". Callers cannot tell this
            // apart from an app that reports an empty directory.
            if (this.CheckAppClient == null)
            {
                return openItemIdentifier;
            }

            // Asked of the check app over the pipe on every call; the value is not cached.
            openItemIdentifier = CheckAppAutomation.TempWorkingDir;
            this.checkModuleLogger.LogDebug("GetCurrentItem openItemIdentifier = '" + openItemIdentifier + "'");
            return openItemIdentifier;
        }

        /// <summary>
        /// Call the function when the item set by this module has been modified somehow outside of the module
        /// and the item's state needs to be handled properly, e.g. using a prompt or an automatic reload, etc.
        /// </summary>
        public void RefreshCurrentItem()
        {
            if (this.CheckAppClient == null)
            {
                // The stored state is reset while disconnected, so after a reconnect any non-empty
                // state id counts as changed.
                this.CorrespondingStateId = Guid.Empty;
                return;
            }

            var currentStateId = GetCurrentStateId();

            // If the stored id is A and the current id is A, this returns early; if the stored id
            // is A and the current id is B, B is stored and the app is told to reload. With the
            // base GetCurrentStateId both ids stay Guid.Empty and no reload is sent.
            if (this.CorrespondingStateId == currentStateId)
            {
                return;
            }

            this.CorrespondingStateId = currentStateId;

            this.checkModuleLogger.LogDebug("RefreshCurrentItem currentStateId = '" + currentStateId + "'");

            CheckAppAutomation.Refresh();
        }

        /// <summary>
        /// Gets the item's working directory from the subclass and opens it in the check app. On
        /// success it records the item, adds the ActiveItem flag and returns 1. Any exception
        /// propagates to the caller.
        /// </summary>
        protected virtual int RunItemFromDir(IIdeaProject project, T item, bool useExistingTempData)
        {
            var itemWorkingDir = this.GetCurrentWorkingDir(project, item, useExistingTempData);

            this.checkModuleLogger.LogDebug("RunItemFromDir : item = '" + item + "', itemWorkingDir = '" + itemWorkingDir + "'");
            try
            {
                CheckAppAutomation.OpenProject(itemWorkingDir);
            }
            catch (CommunicationException ex)
            {
                // On a pipe failure the client is rebuilt against the stored BaseAddress and the
                // original exception is rethrown. CurrentItem and Status therefore stay unchanged.
                checkModuleLogger.LogWarning($"Communication with CheckApp (pid='{CheckAppProcess?.Id}') failed", ex);

                // This is not a production fix, but rather a way to gather diagnostic data to analyze
                // the failure.
                // The connection should likely be reset only in case of CommunicationObjectFaultedException.
                // In this case we should probably restart the CheckApp.
                ReconnectAutomation();

                throw;
            }

            this.CurrentItem = item;
            // The |= operator keeps the existing status flags and adds ActiveItem.
            this.Status |= ModuleStatus.ActiveItem;

            return 1;
        }

        /// <summary>
        /// Under moduleLock, marks the module as shutting down, asks a connected app to shut down
        /// and waits for the Exited handler's signal. It then drops the client and sets Closed
        /// whether or not the wait succeeded. Always returns 1.
        /// </summary>
        public override int Close()
        {
            this.checkModuleLogger.LogDebug("Close - starting");

            Monitor.Enter(this.moduleLock);
            try
            {
                this.checkModuleLogger.LogDebug("Shutdown");

                // Set before Shutdown because the Exited handler can run on another thread as soon
                // as the process ends, and it signals the shutdown event only when this flag is
                // true.
                this.IsShutDown = true;
                if (this.CheckAppClient != null)
                {
                    CheckAppAutomation.Shutdown();

                    // WaitOne takes milliseconds, so the limit is 10 seconds. On timeout Close
                    // carries on and the process may still be running.
                    if (!this.CheckAppShutDownEvent.WaitOne(10000))
                    {
                        checkModuleLogger.LogDebug("TODO - close module correctly");
                    }
                }

                // Cleared here as well because the Exited handler may not have run if the wait
                // timed out.
                this.CheckAppClient = null;
                this.Status = ModuleStatus.Closed;
            }
            finally
            {
                Monitor.Exit(this.moduleLock);
            }

            this.checkModuleLogger.LogDebug("StartCheckApplication - finished");

            return 1;
        }

        /// <summary>
        /// The base implementation prepares nothing and returns null.
        /// </summary>
        public virtual object InitItem(IIdeaProject project, T param, bool forceRefresh)
        {
            return null;
        }

        public virtual void DeleteItem(T item)
        {
        }

        /// <summary>
        /// The base returns Guid.Empty, so RefreshCurrentItem reloads only when the stored id
        /// differs from Guid.Empty.
        /// </summary>
        protected virtual Guid GetCurrentStateId()
        {
            return Guid.Empty;
        }

        /// <summary>
        /// RunItemFromDir passes this value to OpenProject, so the base empty string reaches the
        /// check app unless the method is overridden.
        /// </summary>
        protected virtual string GetCurrentWorkingDir(IIdeaProject project, T currentItem, bool useExistingTempData)
        {
            return string.Empty;
        }

        protected virtual void OnCurrentItemChanged()
        {
            this.CurrentItemChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Starts at most one check app per connected client. It returns at once if a client
        /// exists; otherwise it verifies the executable, resets the shutdown state, has
        /// RunCheckApplication launch the app and watches for its exit. libEntityTempDir becomes
        /// RunCheckApplication's sharedLibDir.
        /// </summary>
        protected virtual void StartCheckApplication(string libEntityTempDir, IModuleStartParam<T> param)
        {
            // Every part is null-checked, so this line can be logged even when param is null.
            this.checkModuleLogger.LogDebug("Start check application, lib entity temp dir = '" + (libEntityTempDir ?? "null") + "', " + "param = (project = '" + (param?.Project?.ProjectLocation?.Root ?? "null") + "'" + ", item = '" + (param?.Item?.ToString() ?? "null") + "', argument = '" + (param?.Argument?.ToString() ?? "null") + "').");

            Monitor.Enter(this.moduleLock);
            try
            {
                this.checkModuleLogger.LogTrace("Entered the critical section");

                // Whether the app is running is judged by CheckAppClient, not by CheckAppProcess.
                if (this.CheckAppClient != null)
                {
                    this.checkModuleLogger.LogDebug("Module is already running, leaving.");
                    // The finally block still runs on this return, so the lock is released.
                    return;
                }

                string fileExePath = this.GetCheckAppFileName();
                this.checkModuleLogger.LogDebug("Check app file path = '" + fileExePath + "'.");

                // Checked before any state changes, so a missing executable leaves IsShutDown and
                // the shutdown event untouched.
                if (!File.Exists(fileExePath))
                {
                    throw new Exception("StartCheckApplication check app file does not exist.");
                }

                // Cleared so that an exit of the new process is not treated as a requested
                // shutdown.
                this.IsShutDown = false;
                // Reset so that a signal left over from an earlier shutdown cannot let a later
                // Close return before this process exits.
                this.CheckAppShutDownEvent.Reset();
                this.CheckAppProcess = this.RunCheckApplication(fileExePath, libEntityTempDir, param);
                // The Exited event fires only when EnableRaisingEvents is true on the returned
                // process; StartCheckModuleProcess sets it.
                this.checkModuleLogger.LogDebug($"The application '{fileExePath}' successfully started with process id {this.CheckAppProcess.Id}.");
                // there will be a shared client which has to be closed
                this.CheckAppProcess.Exited += this.CheckAppProcess_Exited;
            }
            finally
            {
                Monitor.Exit(this.moduleLock);
            }

            this.checkModuleLogger.LogDebug("StartCheckApplication - finished");
        }

        /// <summary>
        /// Gets the automation client.
        /// </summary>
        protected PrideZaClient<IAutomation> CheckAppClient { get; set; }

        /// <summary>
        /// Has no setter, so the base value is 0.
        /// </summary>
        protected virtual uint UserMode { get; }

        /// <summary>
        /// Gets an object that implements the automation interface.
        /// </summary>
        protected IAutomation CheckAppAutomation
        {
            get
            {
                // Null whenever no client is connected.
                return this.CheckAppClient?.Service;
            }
        }

        /// <summary>
        /// A manual-reset event that Close waits on; it stays signalled until StartCheckApplication
        /// resets it.
        /// </summary>
        protected ManualResetEvent CheckAppShutDownEvent { get; }

        protected Process CheckAppProcess { get; set; }

        /// <summary>
        /// Lets the Exited handler tell a shutdown begun by Close from any other exit. Only Close
        /// sets it to true.
        /// </summary>
        protected bool IsShutDown { get; set; }

        /// <summary>
        /// Starts the check app process and waits until it either sets its confirmation event or exits.
        /// </summary>
        /// <param name="applicationExePath">The application executable path.</param>
        /// <param name="processArguments">The process arguments.</param>
        /// <param name="successfulStartEventName">The successful start event name.</param>
        /// <returns>
        /// The <see cref="Process"/>.
        /// </returns>
        protected Process StartCheckModuleProcess(string applicationExePath, string processArguments, string successfulStartEventName)
        {
            Process proc = null;
            // The named event is created before the process starts, so a confirmation the child
            // sets early is not lost. AutoReset means a single wait consumes the signal.
            using (var initializationSucceededHandle = new EventWaitHandle(false, EventResetMode.AutoReset, successfulStartEventName))
            {
                bool runProcessAgain;
                // Loops only when the process exits with the restart code. Each pass creates a new
                // Process.
                do
                {
                    runProcessAgain = false;

                    // Starts true so the finally block disposes the process when Start, the wait
                    // or a throw in the switch ends the attempt, and also on a restart. Only the
                    // success case sets it to false.
                    bool exceptionOccurred = true;

                    try
                    {
                        proc = new Process();
                        proc.StartInfo = new ProcessStartInfo(applicationExePath, processArguments);

                        // Assure ProcessWaitHandle returned by proc.Handle works as expected
                        proc.EnableRaisingEvents = true;

                        checkModuleLogger.LogDebug($"Starting process '{applicationExePath}' arguments = '{processArguments}'...");
                        proc.Start();

                        this.checkModuleLogger.LogDebug(
                            $"Started process with id {proc.Id}. Waiting for the its successful startup via confirmation event '{successfulStartEventName}'...");

                        // Blocks with no timeout until the child sets the named event (index 0) or
                        // the process ends (index 1, through a handle that wraps the process). If
                        // neither happens, the call does not return.
                        int sayHelloIdx = WaitHandle.WaitAny(new WaitHandle[] { initializationSucceededHandle, new ProcessWaitHandle(proc) });

                        switch (sayHelloIdx)
                        {
                            case 0:
                                this.checkModuleLogger.LogDebug($"Process with id {proc.Id} has set the event '{successfulStartEventName}'.");
                                exceptionOccurred = false;
                                break;
                            case 1:
                                {
                                    // Index 1 means the process has ended, so ExitCode can be
                                    // read.
                                    var exitCode = proc.ExitCode;
                                    this.checkModuleLogger.LogDebug($"Process with id {proc.Id} terminated with exit code {exitCode} before setting the event '{successfulStartEventName}'.");
                                    // An exit with this code starts the process again; any other
                                    // early exit throws.
                                    if (exitCode == Constants.AutomationAppNeedsRestartDueToFirstRunDialogExitCode)
                                    {
                                        this.checkModuleLogger.LogDebug($"Process with id {proc.Id} was serving the First Run Setup dialog to the user and needs to be started again.");
                                        runProcessAgain = true;
                                    }
                                    else
                                    {
                                        // The finally block disposes the process before this
                                        // exception leaves the method.
                                        throw new Exception("Process failed to confirm the successful initialization.");
                                    }
                                }

                                break;
                            default:
                                throw new NotImplementedException($"Unexpected index of the signalled handle {sayHelloIdx}.");
                        }
                    }
                    finally
                    {
                        // proc is non-null once new Process() has run, so every failed or
                        // restarted attempt is disposed and the loop never returns a dead process.
                        if (exceptionOccurred && proc != null)
                        {
                            proc.Dispose();
                            proc = null;
                        }
                    }
                }
                while (runProcessAgain);
            }

            this.checkModuleLogger.LogTrace("Returning process object.");
            // Reached only through the success case, so the process has started and confirmed, and
            // the caller owns it.
            return proc;
        }

        /// <summary>
        /// Runs when the check app ends, whether or not the exit was requested. It disposes and
        /// forgets the process, marks the module Closed, stops the observer task, releases the
        /// item-changed event and drops the client. Only for a shutdown begun by Close does it
        /// signal CheckAppShutDownEvent.
        /// </summary>
        protected void CheckAppProcess_Exited(object sender, EventArgs e)
        {
            // Wrapped so that a failure in logging or disposal does not stop the cleanup below.
            try
            {
                this.checkModuleLogger.LogInformation($"Process id '{CheckAppProcess.Id}' exited with code '{CheckAppProcess.ExitCode}'");

                // Unsubscribed before disposal so that the process no longer holds a delegate to
                // this module.
                this.CheckAppProcess.Exited -= this.CheckAppProcess_Exited;
                this.CheckAppProcess.Dispose();
            }
            catch (Exception ex)
            {
                this.checkModuleLogger.LogWarning("Disposing process failed", ex);
            }

            this.CheckAppProcess = null;
            this.Status = ModuleStatus.Closed;

            if (this.itemChangedObserver != null)
            {
                try
                {
                    // The token is cancelled before the event is set, so anything the event wakes
                    // already sees the cancellation. Wait then blocks this handler until the task
                    // ends.
                    this.tokenSource.Cancel();
                    this.CurrentItemChangedEvent.Set();
                    // A faulted or cancelled task makes Wait throw an AggregateException, which is
                    // caught below, and Dispose is skipped.
                    this.itemChangedObserver.Wait();
                    this.itemChangedObserver.Dispose();
                }
                catch (Exception ex)
                {
                    this.checkModuleLogger.LogWarning("Disposing itemChangedObserver failed", ex);
                }
            }

            // Handled apart from the observer, so the event is released even when no observer task
            // exists.
            if (this.CurrentItemChangedEvent != null)
            {
                this.CurrentItemChangedEvent.Close();
                this.CurrentItemChangedEvent.Dispose();
                this.CurrentItemChangedEvent = null;
            }

            // Clearing the client lets StartCheckApplication launch a new instance, because it
            // treats a non-null client as a running app.
            this.CheckAppClient = null;

            // StartCheckApplication sets IsShutDown to false and only Close sets it to true, so an
            // exit that Close did not request never signals the event.
            if (this.IsShutDown)
            {
                this.CheckAppShutDownEvent.Set();
            }
        }

        /// <summary>
        /// Builds a named-pipe client for the address and opens it. The address is stored for
        /// ReconnectAutomation only after Open succeeds, so a failed connection leaves BaseAddress
        /// as it was.
        /// </summary>
        protected void ConnectAutomation(string address)
        {
            // The binding raises the message size to int.MaxValue and every timeout to
            // TimeSpan.MaxValue, so neither large replies nor long check app calls are cut off by
            // the binding.
            var binding = new NetNamedPipeBinding()
            {
                MaxReceivedMessageSize = int.MaxValue,
                OpenTimeout = TimeSpan.MaxValue,
                CloseTimeout = TimeSpan.MaxValue,
                ReceiveTimeout = TimeSpan.MaxValue,
                SendTimeout = TimeSpan.MaxValue,
            };

            this.CheckAppClient = new PrideZaClient<IAutomation>(
                                        binding,
                                        new EndpointAddress(address));

            checkModuleLogger.LogDebug("Connecting to windows pipe '" + address + "'");
            this.CheckAppClient.Open();
            BaseAddress = address;
        }

        /// <summary>
        /// Closes the current client only while it is Opened, then connects a new one to the stored
        /// address. A client in any other state is simply replaced.
        /// </summary>
        private void ReconnectAutomation()
        {
            if (this.CheckAppClient != null && this.CheckAppClient.State == CommunicationState.Opened)
            {
                this.CheckAppClient.Close();
            }

            ConnectAutomation(BaseAddress);
        }

        /// <summary>
        /// Subclasses start the executable with sharedLibDir and the start parameters and return
        /// the running process. StartCheckApplication stores that process and subscribes to its
        /// Exited event.
        /// </summary>
        protected abstract Process RunCheckApplication(string applicationExePath, string sharedLibDir, IModuleStartParam<T> param);

        public abstract void OpenItem(IModuleStartParam<T> requiredItem);

        /// <summary>
        /// StartCheckApplication throws if no file exists at the returned path.
        /// </summary>
        protected abstract string GetCheckAppFileName();
    }
}
