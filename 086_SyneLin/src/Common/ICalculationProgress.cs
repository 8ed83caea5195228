using System;

namespace SyneLin.Common
{
	/// <summary>
	/// The progress of a long job (a calculation, a report) shown to the user: the share done
	/// (0 to 1) with what is being done, and the user's cancel. Disposing it ends the showing.
	/// </summary>
	public interface ICalculationProgress : IDisposable
	{
		event EventHandler Cancelled;

		void Report(double value, string message);

		void SetProgress(double value, string message);

		/// <summary>Shows a message with its details (020's external check shows the exception that ended it).</summary>
		void Message(string message, string details);
	}
}
