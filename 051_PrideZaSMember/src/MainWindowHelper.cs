using System.Windows;

namespace PrideZa.SMember
{
	/// <summary>
	/// The member module hands the application and -1 to it when it starts.
	/// </summary>
	public static class MainWindowHelper
	{
		public static void Initialize(Application application, int value)
		{
			// What this call stands for is in no file.
		}
	}
}
