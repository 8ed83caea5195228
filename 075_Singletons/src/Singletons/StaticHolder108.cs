namespace Singletons
{
	/// <summary>Holder of 075's start-up program: shows a folder dialog.</summary>
	internal static class StaticHolder108
	{
		internal static System.Windows.Forms.DialogResult c4b4a9b57e2cf43911d0d352e2916ab93(System.Windows.Forms.FolderBrowserDialog dialog)
		{
			return dialog.ShowDialog();
		}
	}
}
