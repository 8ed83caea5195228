using CI.Common.Tools;
using GALVENO.StructModel.Structure;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using PrideZa.Plugin.Utilities;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using PrideZa.Plugin;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin.Grpc;

namespace PrideZa.AppAutomation
{
    /// <summary>
    /// Connection check module that talks to the external application over gRPC on a port chosen at
    /// launch.
    /// </summary>
    public class ConnectionModuleGRPC : CheckModuleGrpc<IConnectionPoint>, IConnectionModule
    {
        protected ConnectionModuleGRPC() : base("Connections") { }

        protected override string GetCheckAppFileName()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "IdeaConnection.exe");
        }

        /// <summary>
        /// The method waits until the external app is ready to acceept communication
        /// </summary>
        protected override Process RunCheckApplication(string applicationExePath,
                                                       string sharedLibDir,
                                                       IModuleStartParam<IConnectionPoint> param)
        {
            int pid = Process.GetCurrentProcess().Id;

            // The port is fixed before launch because it goes on the child's command line and is
            // also used by the client connection below.
            GrpcPort = PortFinder.FindPort(50000, 50500);

            string currentItemChangedEventName = $"PrideZaConnectionChanged{pid}";
            // Created before the child starts, so the child can open it by name. The exit handler
            // disposes it, so each launch creates it anew.
            CurrentItemChangedEvent = new EventWaitHandle(false, EventResetMode.AutoReset, currentItemChangedEventName);
            string startedSuccessfullyEventName = $"PrideZaEvent{pid}";

            // E.g. pid 1234, port 50010 and UserMode 0 give: -cmd:automation-1234 -grpcPort:50010
            // user-mode 0 -libReposPath:"<dir>".
            var connectionProcess = StartCheckModuleProcess(applicationExePath,
                $"-cmd:automation-{pid} {"-grpcPort"}:{GrpcPort} user-mode {UserMode} -libReposPath:\"{sharedLibDir}\"",
                startedSuccessfullyEventName);

            // Connects only after StartCheckModuleProcess has returned, i.e. after the child
            // signalled its startup. The client id is this process's id.
            ConnectGrpcClient(pid.ToString(), GrpcPort);

            Status |= ModuleStatus.Running;

            tokenSource = new CancellationTokenSource();
            CancellationToken token = tokenSource.Token;
            // Overwrite the base class version of the task since we need to be notified about connection changes within currently opened model
            itemChangedObserver = Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    CurrentItemChangedEvent.WaitOne();
                    if (token.IsCancellationRequested)
                    {
                        checkModuleLogger.LogDebug("ConnectionModuleGRPC : module is cancelling");
                        break;
                    }

                    checkModuleLogger.LogDebug($"ConnectionModuleGRPC : the selected connection has been changed");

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
        // NOTE: this method is currently used only to be deprecated in the related interface, this class and the related gRPC API
        // *BUT* with one exception: it is still used during the OpenItem() flow.
        // A developer who does this cleanup intentionally should investigate and do the refactoring properly.
        /// <exception cref="NotImplementedException">Always thrown since no longer supported. Use another method for item opening instead, so that this path is not reached.</exception>
        public void RemoveItem(ProjectLocationInfo location, IConnectionPoint cp)
        {
            throw new NotImplementedException();
        }

        public override void OpenItem(IModuleStartParam<IConnectionPoint> requiredItem)
        {
            RunItemFromDir(requiredItem.Project, requiredItem.Item, (bool)requiredItem.Argument);
        }
        #endregion
    }
}
