namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets whether a dialog opens several files.</summary>
	internal static class JettyHolder
	{
		internal static void Invoke(Microsoft.Win32.OpenFileDialog dialog, bool multiselect)
		{
			dialog.Multiselect = multiselect;
		}
	}
}
