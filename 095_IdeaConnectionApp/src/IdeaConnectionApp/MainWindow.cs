using System.Windows;
using PrideZa.AppErrorHandler;

namespace IdeaConnectionApp
{
	/// <summary>
	/// The connection app's main window: the plainest window that holds the shell the bootstrapper
	/// builds (its content) and the handler of a failed load of the MPRL user tables, whose message
	/// boxes it owns.
	/// </summary>
	public class MainWindow : Window
	{
		public MainWindow()
		{
			ErrorHandler = new MprlUserTablesInitExceptionHandler(this);
		}

		public MprlUserTablesInitExceptionHandler ErrorHandler { get; }
	}
}
