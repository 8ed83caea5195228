namespace PrideZa.Plugin
{
	/// <summary>
	/// Receives a calculation's progress: an error of one of its functions, a progress message with
	/// its percentage, and a message of an iteration.
	/// </summary>
	public interface IProgressCallback
	{
		void ExceptionMessage(string function, string message);

		void ProgressMessage(double percent, string message);

		void IterationMessage(double percent, string message, string iteration);
	}
}
