namespace Singletons
{
	/// <summary>Holder of 075's start-up program: tells the user.</summary>
	internal static class StaticHolder125
	{
		internal static System.Windows.MessageBoxResult Call(string message, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage image)
		{
			return System.Windows.MessageBox.Show(message, caption, button, image);
		}
	}
}
