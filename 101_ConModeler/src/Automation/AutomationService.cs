using System;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using PrideZa.Diagnostics;
using PrideZa.Plugin;

namespace ConModeler.Automation
{
	/// <summary>
	/// The connection app's service for the program that drives it (<see cref="IAutomation"/>, which
	/// <see cref="AutomationHosting"/> serves on a named pipe): it opens and closes the project in the app's
	/// main controller, selects a connection, tells the client that the project's files are in its working
	/// folder and ends the app. The client's working folder is the id it started the app with.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class AutomationService : IAutomation, IDisposable
	{
		private readonly string id;
		private readonly MainController controller;
		private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.automation.automationservice");

		public AutomationService(string id, MainController controller)
		{
			this.id = id;
			this.controller = controller;
		}

		/// <summary>The folder of the opened project's files.</summary>
		public string ProjectDir => controller.ProjectDir;

		/// <summary>The client's working folder, into which the project's files are copied for it.</summary>
		public string TempWorkingDir => id;

		public void OpenProject(string projectDir)
		{
			ideaLogger.LogDebug($"OpenProject '{projectDir}'");
			OnMainWindow(() => controller.OpenProject(projectDir));
		}

		public void CloseProject()
		{
			ideaLogger.LogDebug("CloseProject");
			OnMainWindow(() => controller.CloseProject());
		}

		public void Refresh()
		{
			OnMainWindow(() => { });
		}

		public void SelectItem(string itemId)
		{
			ideaLogger.LogDebug($"SelectItem '{itemId}'");
			OnMainWindow(() =>
			{
				var connections = controller.MainPlugIn?.MainVM?.Connections;
				if (connections != null)
				{
					connections.ActualId = int.Parse(itemId);
				}
			});
		}

		/// <summary>Tells the client, through the event it waits on, that the project's files are in its folder.</summary>
		public void NotifyChange()
		{
			if (EventWaitHandle.TryOpenExisting($@"PrideZaEvent{id}", out EventWaitHandle handle))
			{
				handle.Set();
				handle.Dispose();
			}
		}

		public void Shutdown()
		{
			ideaLogger.LogDebug("Shutdown");
			Application.Current?.Dispatcher.BeginInvoke(new Action(() => Application.Current.Shutdown()));
		}

		public void Dispose()
		{
			ideaLogger.LogDebug("Automation service released");
		}

		/// <summary>Runs the action on the app's thread, with its main window restored and in front.</summary>
		private void OnMainWindow(Action action)
		{
			Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
			{
				Window window = Application.Current.MainWindow;
				if (window != null)
				{
					if (window.WindowState == WindowState.Minimized)
					{
						window.WindowState = WindowState.Normal;
					}
					window.Activate();
				}
				action();
			}));
		}
	}
}
