namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a dialog that picks a folder.</summary>
	internal static class FolderDialogFactory
	{
		internal static System.Windows.Forms.FolderBrowserDialog Invoke()
		{
			return new System.Windows.Forms.FolderBrowserDialog();
		}
	}
}
