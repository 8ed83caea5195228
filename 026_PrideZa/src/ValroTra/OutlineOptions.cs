using System;
using System.Windows;
using Prism.Services.Dialogs;

namespace ValroTra
{
	/// <summary>A holder of the BIM import's questions: Asks a question through the dialog service and hands the answer to the callback, as the checkbot's module shows a message (ShowDialog with the text).</summary>
	internal static class OutlineOptions
	{
		// The title and buttons go to no dialog that a file holds.
		public static void ToggleVector(IDialogService dialogService, string message, string title, MessageBoxButton buttons, Action<IDialogResult> callback)
		{
			dialogService.ShowDialog(message, null, callback);
		}
	}
}
