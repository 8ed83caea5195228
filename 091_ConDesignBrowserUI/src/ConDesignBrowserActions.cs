/*
 * Opens the connection design proposer (browser), publisher and manager dialogs from injected
 * services and callbacks. The proposer and manager dialogs are modeless: each publishes a
 * CommandActionEvent with status Clicked when opened. On close, it reuses the same argument object
 * to publish status Closed, then calls onClosed and detaches its view model. The publisher dialog
 * is modal. While it is open it becomes the default owner for message dialogs, and the previous
 * owner is put back after it closes.
 */
using Prism.Events;
using GALVENO.UI.Common.Commands;
using ConDesignBrowserUI.View;
using ConDesignBrowserUI.ViewModel;
using SyneLin.Controls;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ConDesignBrowserUI
{
	public static class ConDesignBrowserActions
	{
		/// <summary>
		/// Shared logger under the same name as the manager dialog's logger; used here only for the
		/// publisher dialog's screen-view entries.
		/// </summary>
		static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.managerdlg", LoggerCreationOptions.Shared);

		/// <summary>
		/// onApply is also handed to the view model, so it can be invoked from inside the dialog as
		/// well as from the Closed handler below.
		/// </summary>
		public static void ShowConDesignBrowser(IConDesignProposer proposer, IConDesignRepository conDesignRepository, ConTypology currentTypology, string currentCode, IConTypologySelection selection, ContentControl owner, Action<IConDesignItem, ConTypology, string, Action> onApply, Action onClosed, IEventAggregator eventAggregator)
		{
			ConDesignBrowserDlgVM vm = new ConDesignBrowserDlgVM(proposer, conDesignRepository, currentTypology, currentCode, selection, onApply);

			CommandActionEventArg commandActionEventArg = new CommandActionEventArg(vm);
			commandActionEventArg.Caption = "proposer";
			commandActionEventArg.Status = CommandStatus.Clicked;

			var caEvent = eventAggregator.GetEvent<CommandActionEvent>();
			caEvent?.Publish(commandActionEventArg);

			// If owner is not a Window, the "as" cast yields null and the dialog is shown without
			// an owner.
			ConDesignBrowserDlg dlg = new ConDesignBrowserDlg() { Owner = owner as Window, DataContext = vm };
			dlg.Closed += (sender, arg) =>
			{
				// Applies only when the dialog closed with a true Result (the OK button) and a
				// solution is selected. Any other close skips onApply but still runs the cleanup
				// below.
				if (dlg.Result && vm.SelectedSolution != null && vm.SelectedSolution != null)
				{
					IConDesignItem designSetItem = vm.SelectedSolution.GetItem();
					string cds = vm.SelectedSolution.CDS;
					// The typology is taken from the filter bar's current model, so the applied
					// typology may differ from currentTypology if the user changed the filter.
					ConTypology typology = vm.FilterBar.GetModel().RequiredTypology;
					onApply?.Invoke(designSetItem, typology, cds, null);
				}

				// Passing null clears whatever the dialog presented in the 3D scene, whether or
				// not anything was applied.
				selection.PresentIn3DScene(null);
				onClosed?.Invoke();

				commandActionEventArg.Caption = "proposer";
				commandActionEventArg.Status = CommandStatus.Closed;
				caEvent?.Publish(commandActionEventArg);

				// The view is detached before disposal, so its bindings no longer point at the
				// disposed view model.
				dlg.DataContext = null;
				vm.Dispose();
			};
			dlg.Show();
		}

		public static void ShowPublisherDialog(ContentControl owner, ConDesignItem designItem, byte[] picture, IConDesignRepository repository, IPublisher publisher)
		{
			PublisherDlgVM vm = new PublisherDlgVM(designItem, picture, repository, publisher);
			var dlg = new PublisherDlg { Owner = owner as Window, DataContext = vm };

			var defaultOwner = MessageDialog.DefaultOwner;
			// Message dialogs raised while publishing are owned by the dialog's named "publisher"
			// element rather than the main window.
			MessageDialog.DefaultOwner = dlg.publisher;

			ideaLogger.LogScreenViewInformation("ConPublisher");

			// ShowDialog blocks until the dialog closes, so the "Main" screen view is logged and
			// the owner restored only afterwards.
			dlg.ShowDialog();

			ideaLogger.LogScreenViewInformation("Main");

			MessageDialog.DefaultOwner = defaultOwner;
		}

		public static void ShowConDesignManagerDialog(IConnectionBrowserCloudClient client, IDesignSetSynchronizer synchronizer, IConDesignProposer proposer, IConDesignRepository conDesignRepository, ConTypology currentTypology, string currentCode, IConTypologySelection selection, ContentControl owner, Action onClosed, IEventAggregator eventAggregator)
		{
			ManagerDlgVM vm = new ManagerDlgVM(client, synchronizer, proposer, conDesignRepository, currentTypology, currentCode, selection);

			CommandActionEventArg commandActionEventArg = new CommandActionEventArg(vm);
			commandActionEventArg.Caption = "manager";
			commandActionEventArg.Status = CommandStatus.Clicked;

			var caEvent = eventAggregator.GetEvent<CommandActionEvent>();
			caEvent?.Publish(commandActionEventArg);

			var dlg = new ManagerDlg { Owner = owner as Window, DataContext = vm };
			dlg.Closed += (sender, arg) =>
			{
				onClosed?.Invoke();

				commandActionEventArg.Caption = "manager";
				commandActionEventArg.Status = CommandStatus.Closed;
				caEvent?.Publish(commandActionEventArg);

				dlg.DataContext = null;
			};
			dlg.Show();
		}
	}
}
