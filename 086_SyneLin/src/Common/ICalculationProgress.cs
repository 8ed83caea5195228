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
	}
}
