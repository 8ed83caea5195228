namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a dialog that picks a folder.</summary>
	internal static class c116ba427063533469967f51a2f2d95a7
	{
		internal static System.Windows.Forms.FolderBrowserDialog Invoke()
		{
			return new System.Windows.Forms.FolderBrowserDialog();
		}
	}
}
