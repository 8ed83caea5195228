namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a file dialog's file.</summary>
	internal static class DialogFileNameReader
	{
		internal static string Run(Microsoft.Win32.FileDialog dialog)
		{
			return dialog.FileName;
		}
	}
}
