namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the folder a dialog picked.</summary>
	internal static class LabelSentinel
	{
		internal static string Invoke(System.Windows.Forms.FolderBrowserDialog dialog)
		{
			return dialog.SelectedPath;
		}
	}
}
