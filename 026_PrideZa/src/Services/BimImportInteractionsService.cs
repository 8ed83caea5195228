/*
 * Turns import questions into dialogs shown through the injected Prism dialog service and turns
 * the user's button choice into a bool. Both Ask methods first rewrite the message with
 * FunctionQueue.ToggleVector, then open a dialog whose callback sets a captured local.
 */
using ValroTra;
using PrideZa.Store.Validators;
using Prism.Services.Dialogs;
using System.Windows;

namespace PrideZa.Services
{
	public class BimImportInteractionsService : IBimImportInteractions
	{
		protected readonly IDialogService activeContainer;

		public BimImportInteractionsService(IDialogService dialogService)
		{
			activeContainer = dialogService;
		}

		public bool AskContinueSyncOrBreak(string message)
		{
			bool userAnswer = false;
			message = FunctionQueue.ToggleVector(message, BitmapResolver.ToggleVector(), PcitureStream.ToggleVector());

			// Open dialog for user. When we are ready, result is returned and saved in parameter userAnswer
			OutlineOptions.ToggleVector(activeContainer, message, PcitureStream.ToggleVector(), MessageBoxButton.OKCancel, delegate (IDialogResult result)
			{
				// Only OK counts as consent; Cancel or any other result leaves the answer false.
				if (result.Result == ButtonResult.OK)
				{
					userAnswer = true;
				}
			});
			// This holds the callback's choice only if the dialog call runs that callback before
			// it returns; otherwise it is still false.
			return userAnswer;
		}

		public bool AskSyncAllOrBreak(string message)
		{
			bool userAnswer = false;
			message = FunctionQueue.ToggleVector(message, BitmapResolver.ToggleVector(), PcitureStream.ToggleVector());
			OutlineOptions.ToggleVector(activeContainer, message, ControlInvoker.ToggleVector(), MessageBoxButton.YesNo, delegate (IDialogResult result)
			{
				if (result.Result == ButtonResult.Yes)
				{
					userAnswer = true;
				}
			});
			return userAnswer;
		}

		public void ShowError(string message)
		{
			// The message is passed on unchanged here, unlike in the two Ask methods.
			BuilderSerializer.ToggleVector(activeContainer, message, null, null);
		}
	}
}
