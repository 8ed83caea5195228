namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a dialog that saves a file.</summary>
	internal static class SaveDialogFactory
	{
		internal static Microsoft.Win32.SaveFileDialog Invoke()
		{
			return new Microsoft.Win32.SaveFileDialog();
		}
	}
}
