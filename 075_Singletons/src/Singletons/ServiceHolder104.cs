namespace Singletons
{
	/// <summary>Holder of 075's start-up program: asks the user.</summary>
	internal static class ServiceHolder104
	{
		internal static System.Windows.MessageBoxResult Call(string message, string caption, System.Windows.MessageBoxButton buttons)
		{
			return System.Windows.MessageBox.Show(message, caption, buttons);
		}
	}
}
