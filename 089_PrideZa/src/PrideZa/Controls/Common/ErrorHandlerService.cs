namespace PrideZa.Controls.Common
{
	/// <summary>
	/// The launcher's error handling: the window that owns its error dialogs.
	/// </summary>
	public sealed class ErrorHandlerService
	{
		public static ErrorHandlerService Instance { get; } = new ErrorHandlerService();

		public AppErrorHandling AppErrorHandling { get; } = new AppErrorHandling();
	}
}
