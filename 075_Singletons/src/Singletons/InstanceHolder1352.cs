namespace Singletons
{
	/// <summary>Holder of 075's start-up program: shows a file dialog.</summary>
	internal static class InstanceHolder1352
	{
		internal static bool? Invoke(Microsoft.Win32.CommonDialog dialog)
		{
			return dialog.ShowDialog();
		}

		internal static bool? Run(Microsoft.Win32.CommonDialog dialog)
		{
			return dialog.ShowDialog();
		}
	}
}
