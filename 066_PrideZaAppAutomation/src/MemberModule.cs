/*
 * Launches an external member-check executable that sits beside this assembly and keeps it in step
 * with the item selected in this process. RunCheckApplication builds a command line from this
 * process id, the project's working directory, the substructure id and the library folder, starts
 * the process, and connects automation through a named pipe keyed by the child's process id. A
 * background task waits on a named auto-reset event keyed by this process's id, and each time the
 * event is signalled it queues OnCurrentItemChanged on the WPF dispatcher. OpenItem starts the
 * application on first use; after that it asks the running application to select the item.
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

namespace PrideZa.AppAutomation
{
    public class MemberModule : CheckModule<ISubStructure>, IMemberModule
	{
		protected MemberModule() : base("SubStructures")
		{
		}

		protected override string GetCheckAppFileName()
		{
			// Location is the file path of the assembly holding this class, so the executable is
			// looked up in that same folder.
			string codeBase = Assembly.GetExecutingAssembly().Location;
			string dllDir = Path.GetDirectoryName(codeBase);
			return Path.Combine(dllDir, "IdeaMember.exe");
		}

		protected override Process RunCheckApplication(string applicationExePath, string sharedLibDir, IModuleStartParam<ISubStructure> param)
		{
			int procId = Process.GetCurrentProcess().Id;
			checkModuleLogger.LogInformation($"Starting the module processId = {procId} applicationExePath ='{applicationExePath}' sharedLibDir = '{sharedLibDir}'");

			// The event name embeds this process id, the same value passed as -automation, so each
			// host process gets its own system-wide event.
			string eventName = $"PrideZaMemberChanged{procId}";
			// With AutoReset, each signal releases one WaitOne and resets the event, so several
			// signals that arrive before the next wait produce only one notification.
			CurrentItemChangedEvent = new EventWaitHandle(false, EventResetMode.AutoReset, eventName);
			tokenSource = new CancellationTokenSource();
			CancellationToken ct = tokenSource.Token;
			// WaitOne has no timeout and the cancellation check comes after it, so cancelling
			// tokenSource stops this loop only once the event is signalled again.
			itemChangedObserver = Task.Factory.StartNew(() =>
			{
				while (true)
				{
					CurrentItemChangedEvent.WaitOne();

					if (ct.IsCancellationRequested)
					{
						return;
					}

					// BeginInvoke queues the handler on the UI thread without waiting for it, so
					// handlers can touch WPF objects and the watcher goes straight back to
					// waiting.
					Application.Current.Dispatcher.BeginInvokeWithExceptionLogging("OnCurrentItemChanged notification", () => OnCurrentItemChanged(), DispatcherPriority.Normal);
				}
			}, tokenSource.Token);


			string eventNameMember = $"MemberPluginEvent{procId}";
			// For example, host process 4321 and item id 7 give "-automation:4321 …
			// current-substructure-id:7 …"; the project and library paths are quoted so spaces in
			// them survive.
			string arguments = $"-automation:{procId} -project:\"{param.Project.ServiceInputParam.StructModelWorkingDirectory}\" current-substructure-id:{ param.Item.Id} -app-mode:StatiCa -libReposPath:\"{sharedLibDir}\"";
			Process p = StartCheckModuleProcess(applicationExePath, arguments, eventNameMember);
			// The pipe name is built from the child's process id p.Id, not from this process's id.
			ConnectAutomation($"net.pipe://localhost/IdeaMember{ p.Id}");
			// The flags are combined with OR, so any bits already set are kept alongside Running
			// and ActiveItem.
			Status |= ModuleStatus.Running;
			Status |= ModuleStatus.ActiveItem; // as the app is opened with details
			checkModuleLogger.LogDebug("Module is running");
			return p;
		}

        public override void OpenItem(IModuleStartParam<ISubStructure> requiredItem)
        {
            // CurrentItem is set before the branch, so it names the requested item whether the
            // application is started or reused.
            CurrentItem = requiredItem.Item;
            // A null CheckAppProcess means nothing has been launched yet. In that case the
            // application starts against the folder of the temporary library file. Otherwise the
            // running application is asked to select the item by its id string.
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
    }
}
