namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the folder a dialog picked.</summary>
	internal static class LabelSentinel
	{
		internal static string c4b4a9b57e2cf43911d0d352e2916ab93(System.Windows.Forms.FolderBrowserDialog dialog)
		{
			return dialog.SelectedPath;
		}
	}
}
