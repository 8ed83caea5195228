/*
 * Lets an automation client drive member checking. OpenProject and SelectItem queue work on the
 * WPF UI thread through the application dispatcher, restoring a minimized main window and
 * activating it; SelectItem then sends a member-selection action to the store. Shutdown queues the
 * add-in exit on the same thread. The constructor subscribes to project save events and tries to
 * open a named global event built from the client executable name. OnSave sets that event, when it
 * was opened, each time a save is published.
 */
namespace PrideZa.SMember.Services
{
	using System.Threading;
	using GALVENO.UI.Common.Events;
	using PrideZa.AppAutomation;
	using Prism.Events;
	using PrideZa.Diagnostics;
	using PrideZa.Plugin;
	using PrideZa.SMemberStore.Actions;
	using PrideZa.SMemberStore.States;
	using PrideZa.Structure.Services;
	using Redux;

	/// <summary>
	/// Implementation of IAutomation interface for member check
	/// </summary>
	public class MemberAutomationService : AutomationService<IAutomation>
	{
		private static readonly IIdeaLogger LOG = LogManager.GetLogger("MemberAutomationService");

		private readonly IEventAggregator eventAggregator;
		private readonly ICheckService checkService;
		private readonly IStore<SMemberState> store;

		/// <summary>
		/// Stays null when appConfig is null, the client name is empty, or no event with the built
		/// name existed at construction time.
		/// </summary>
		private EventWaitHandle eventWaitHandle;

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberAutomationService"/> class.
		/// </summary>
		/// <param name="store">Store.</param>
		/// <param name="checkService">Check service.</param>
		/// <param name="appConfig">The IApplicationConfig.</param>
		/// <param name="eventAggregator">Prism event aggregator.</param>
		public MemberAutomationService(
			IStore<SMemberState> store,
			ICheckService checkService,
			IApplicationConfig appConfig,
			IEventAggregator eventAggregator)
		{
			LOG.Info("Creating member automation.");
			this.store = store;
			this.checkService = checkService;
			this.eventAggregator = eventAggregator;

			// The subscription is made even when no event handle is opened, so later saves are
			// then only logged.
			_ = this.eventAggregator.GetEvent<ProjectSaveEvent>().Subscribe(this.OnSave);
			if (appConfig != null)
			{
				var callingProcess = appConfig.GetClientExecutableName();
				if (string.IsNullOrEmpty(callingProcess) == false)
				{
					// For a client executable name such as Client.exe the id becomes
					// Global\PrideZa.EventCommand.SMember.Client.exe; the Global prefix selects
					// the namespace shared across sessions.
					string id = $"Global\\PrideZa.EventCommand.SMember.{callingProcess}";
					LOG.Info($"Event id {id}");
					// TryOpenExisting never creates the event, so another process must already
					// have created it under this exact name.
					if (EventWaitHandle.TryOpenExisting(id, out this.eventWaitHandle))
					{
						LOG.Info($"Event {id} opened with success");
					}
					else
					{
						LOG.Info($"Event {id} was not found.");
					}
				}
			}
		}

		/// <summary>
		/// Opens the project.
		/// </summary>
		/// <param name="fileName">File Name</param>
		public override void OpenProject(string fileName)
		{
			LOG.Info($"MemberAutomationService OpenProject {fileName}");
			var dispatcher = System.Windows.Application.Current.Dispatcher;
			// BeginInvoke returns without waiting, so OpenProject returns before the window is
			// restored or activated.
			_ = dispatcher.BeginInvoke(
				System.Windows.Threading.DispatcherPriority.Normal,
				new ThreadStart(() =>
				{
					var win = System.Windows.Application.Current.MainWindow;
					if (win != null)
					{
						if (win.WindowState == System.Windows.WindowState.Minimized)
						{
							win.WindowState = System.Windows.WindowState.Normal;
						}

						var _ = win.Activate();
					}
				}));
		}

		/// <summary>
		/// Opens a connection with specified id.
		/// </summary>
		/// <param name="itemId">Member id.</param>
		public override void SelectItem(string itemId)
		{
			LOG.Info($"MemberAutomationService SelectItem {itemId}");

			var dispatcher = System.Windows.Application.Current.Dispatcher;
			_ = dispatcher.BeginInvoke(
				System.Windows.Threading.DispatcherPriority.Normal,
				new ThreadStart(() =>
				{
					var win = System.Windows.Application.Current.MainWindow;
					if (win != null)
					{
						if (win.WindowState == System.Windows.WindowState.Minimized)
						{
							win.WindowState = System.Windows.WindowState.Normal;
						}

						var _ = win.Activate();
					}

					// int.Parse runs inside the queued callback, so a non-numeric itemId throws on
					// the UI thread rather than in the caller.
					_ = this.store.Dispatch(ProjectActionCreator.SelectMember(int.Parse(itemId), checkService));
				}));
		}

		/// <inheritdoc/>
		public override void NotifyChange()
		{
		}

		/// <summary>
		/// Shutdown the automation service.
		/// </summary>
		public override void Shutdown()
		{
			LOG.Info("MemberAutomationService Shutdown");

			var dispatcher = System.Windows.Application.Current.Dispatcher;
			// The exit runs later on the UI thread, after Shutdown has already returned.
			_ = dispatcher.BeginInvoke(
				System.Windows.Threading.DispatcherPriority.Normal,
				new ThreadStart(() => NativeMethods.ExitAddin(System.Windows.Application.Current.MainWindow)));
		}

		private void OnSave()
		{
			LOG.Info("MemberAutomationService OnSave");

			// Without the handle there is no listener to notify, so the save is only logged.
			if (this.eventWaitHandle != null)
			{
				LOG.Info("Send rvent to connection");
				_ = this.eventWaitHandle.Set();
			}
		}
	}
}
