/*
 * Launches the same member-check executable, from beside this assembly, but talks to it over gRPC
 * instead of a named pipe. RunCheckApplication picks a free port between 50000 and 50500 and
 * passes it on the command line with this process id, the working directory, the substructure id
 * and the library folder. It then starts the process, connects the gRPC client using this process
 * id and the port, and marks the module as running with an active item. Only after that does it
 * start a background task. The task waits on a named auto-reset event keyed by this process's id
 * and queues OnCurrentItemChanged on the WPF dispatcher each time the event is signalled. OpenItem
 * starts the application on first use; after that it asks the running application to select the
 * item.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using GALVENO.StructModel.Structure;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using PrideZa.Plugin.Utilities;
using PrideZa.Public;

namespace PrideZa.AppAutomation
{
  public class MemberModuleGRPC : CheckModuleGrpc<ISubStructure>, IMemberModule
  {
    protected MemberModuleGRPC() : base("SubStructures")
    {
    }

    public override void OpenItem(IModuleStartParam<ISubStructure> requiredItem)
    {
      // CurrentItem is set before the branch, so it reflects the requested item on both paths.
      CurrentItem = requiredItem.Item;
      // A null CheckAppProcess means no application has been launched yet, so it is started with
      // the folder of the temporary library file. Otherwise the running application is asked to
      // select the item by id.
      if (CheckAppProcess == null)
      {
        checkModuleLogger.LogDebug("Module is not running");

        // Obtain folder for temporary *.lbe library
        string tempLibDir = Path.GetDirectoryName(requiredItem.Project.ProjectLocation.TempLibEntReposFile());

        StartCheckApplication(tempLibDir, requiredItem);
      }
      else
      {
        checkModuleLogger.LogDebug("Module is already running");
        this.CheckAppAutomation.SelectItem(requiredItem.Item.Id.ToString());
      }
    }

    protected override string GetCheckAppFileName()
    {
      // Location is the file path of this assembly, so the executable must sit in the same folder.
      string codeBase = Assembly.GetExecutingAssembly().Location;
      string dllDir = Path.GetDirectoryName(codeBase);
      return Path.Combine(dllDir, "IdeaMember.exe");
    }

    protected override Process RunCheckApplication(string applicationExePath, string sharedLibDir, IModuleStartParam<ISubStructure> param)
    {
      int procId = Process.GetCurrentProcess().Id;
      // GrpcPort is stored on the module and also sent to the child as -grpcPort, so both
      // processes agree on the port that the client then connects to.
      GrpcPort = PortFinder.FindPort(50000, 50500);
      checkModuleLogger.LogInformation(
        $"Starting the module processId = {procId} applicationExePath ='{applicationExePath}' sharedLibDir = '{sharedLibDir}' grpcPort = '{GrpcPort}'");

      string eventName = $"PrideZaMemberChanged{procId}";
      // The name embeds this process id, so each host has its own system-wide event. With
      // AutoReset, several signals arriving before the next wait count as one.
      CurrentItemChangedEvent = new EventWaitHandle(false, EventResetMode.AutoReset, eventName);

      string eventNameMember = $"MemberPluginEvent{procId}";
      string arguments = $"-automation:{procId} -grpcPort:{GrpcPort} -project:\"{param.Project.ServiceInputParam.StructModelWorkingDirectory}\" current-substructure-id:{param.Item.Id} -app-mode:StatiCa -libReposPath:\"{sharedLibDir}\"";
      Process p = StartCheckModuleProcess(applicationExePath, arguments, eventNameMember);
      // The client is identified by this host's process id, not by the child's p.Id.
      ConnectGrpcClient(procId.ToString(), GrpcPort);

      Status |= ModuleStatus.Running;
      Status |= ModuleStatus.ActiveItem; // as the app is opened with details

      tokenSource = new CancellationTokenSource();
      CancellationToken ct = tokenSource.Token;
      // The watcher starts only after the connection and the status update above. Cancellation is
      // checked only after WaitOne returns, so the loop ends at the next signal after tokenSource
      // is cancelled.
      itemChangedObserver = Task.Factory.StartNew(() =>
      {
        while (true)
        {
          CurrentItemChangedEvent.WaitOne();

          if (ct.IsCancellationRequested)
          {
            return;
          }

          // BeginInvoke queues OnCurrentItemChanged on the UI thread without blocking the watcher.
          Application.Current.Dispatcher.BeginInvokeWithExceptionLogging("OnCurrentItemChanged notification", () => OnCurrentItemChanged(), DispatcherPriority.Normal);
        }
      }, tokenSource.Token);

      

      checkModuleLogger.LogDebug("Module is running");
      return p;
    }
  }
}
