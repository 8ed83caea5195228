using GALVENO.StructModel.Structure;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace PrideZa.AppAutomation
{
    /// <summary>
    /// Connection check module that reaches the external application through a local named-pipe
    /// automation service.
    /// </summary>
    public class ConnectionModule : CheckModule<IConnectionPoint>, IConnectionModule
    {
        protected ConnectionModule() : base("Connections") { }

        protected override string GetCheckAppFileName()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "IdeaConnection.exe");
        }

        protected override Process RunCheckApplication(string applicationExePath,
                                                       string sharedLibDir,
                                                       IModuleStartParam<IConnectionPoint> param)
        {
            int pid = Process.GetCurrentProcess().Id;

            // Both names embed this process's id, which is also passed as -cmd:automation-{pid},
            // e.g. pid 1234 gives "PrideZaConnectionChanged1234".
            string currentItemChangedEventName = $"PrideZaConnectionChanged{pid}";
            // AutoReset, so each Set wakes the observer loop exactly once.
            CurrentItemChangedEvent = new EventWaitHandle(false, EventResetMode.AutoReset, currentItemChangedEventName);
            string startedSuccessfullyEventName = $"PrideZaEvent{pid}";
            var connectionProcess = StartCheckModuleProcess(applicationExePath,
                $"-cmd:automation-{pid}  user-mode {UserMode} -libReposPath:\"{sharedLibDir}\"",
                startedSuccessfullyEventName);
            ConnectAutomation($"net.pipe://localhost/ConnectioService{connectionProcess.Id}");

            Status |= ModuleStatus.Running;

            tokenSource = new CancellationTokenSource();
            CancellationToken token = tokenSource.Token;
            // Overwrite the base class version of the task since we need to be notified about connection changes within currently opened model

            itemChangedObserver = Task.Factory.StartNew(() =>
            {
                // Leaves only when woken with the token cancelled, which the exit handler does by
                // cancelling and then setting the event.
                while (true)
                {
                    CurrentItemChangedEvent.WaitOne();
                    if (token.IsCancellationRequested)
                    {
                        checkModuleLogger.LogDebug("ConnectionModule : module is cancelling");
                        break;
                    }

                    checkModuleLogger.LogDebug($"ConnectionModule : the selected connection has been changed");

                    // Raised on the WPF dispatcher thread without waiting, so the observer returns
                    // to waiting at once.
                    Application.Current.Dispatcher.BeginInvokeWithExceptionLogging("OnCurrentItemChanged notification",
                              () => OnCurrentItemChanged());
                }
            }, token);

            return connectionProcess;
        }

        #region IConnectionModule

        // GH 6939.
        // NOTE: this method is currently used only to be deprecated in the related interface, this class and the related WCF service
        // *BUT* with one exception: it is still used during the OpenItem() flow.
        // A developer who does this cleanup intentionally should investigate and do the refactoring properly.
        /// <exception cref="NotImplementedException">Always thrown since no longer supported. Use another method for item opening instead, so that this path is not reached.</exception>
        public void RemoveItem(ProjectLocationInfo location, IConnectionPoint cp)
        {
            throw new NotImplementedException();
        }

        public override void OpenItem(IModuleStartParam<IConnectionPoint> requiredItem)
        {
            // Argument is used as useExistingTempData and must be a boxed bool; a null or non-bool
            // value throws on the cast.
            RunItemFromDir(requiredItem.Project, requiredItem.Item, (bool)requiredItem.Argument);
        }
        #endregion
    }
}
