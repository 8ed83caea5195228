namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets a file dialog's title.</summary>
	internal static class InstanceHolder0672
	{
		internal static void Invoke(Microsoft.Win32.FileDialog dialog, string title)
		{
			dialog.Title = title;
		}

		internal static void Run(Microsoft.Win32.FileDialog dialog, string title)
		{
			dialog.Title = title;
		}
	}
}
