using System;
using Prism.Services.Dialogs;

namespace ValroTra
{
	/// <summary>A holder of the BIM import's questions: Shows a message through the dialog service.</summary>
	internal static class BuilderSerializer
	{
		public static void ToggleVector(IDialogService dialogService, string message, IDialogParameters parameters, Action<IDialogResult> callback)
		{
			dialogService.ShowDialog(message, parameters, callback);
		}
	}
}
