namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a dialog that opens a file.</summary>
	internal static class Marker23
	{
		internal static Microsoft.Win32.OpenFileDialog Call()
		{
			return new Microsoft.Win32.OpenFileDialog();
		}
	}
}
