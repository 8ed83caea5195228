namespace Singletons
{
	/// <summary>Holder of 075's start-up program: shows a folder dialog.</summary>
	internal static class StaticHolder108
	{
		internal static System.Windows.Forms.DialogResult Invoke(System.Windows.Forms.FolderBrowserDialog dialog)
		{
			return dialog.ShowDialog();
		}
	}
}
