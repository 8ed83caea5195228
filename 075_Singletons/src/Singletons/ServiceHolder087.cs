namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets a file dialog's filter.</summary>
	internal static class ServiceHolder087
	{
		internal static void Invoke(Microsoft.Win32.FileDialog dialog, int filterIndex)
		{
			dialog.FilterIndex = filterIndex;
		}
	}
}
