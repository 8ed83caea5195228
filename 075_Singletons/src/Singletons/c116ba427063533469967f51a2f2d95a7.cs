namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a dialog that picks a folder.</summary>
	internal static class c116ba427063533469967f51a2f2d95a7
	{
		internal static System.Windows.Forms.FolderBrowserDialog c949c1f9717b25ab294829b24496140f0()
		{
			return new System.Windows.Forms.FolderBrowserDialog();
		}
	}
}
