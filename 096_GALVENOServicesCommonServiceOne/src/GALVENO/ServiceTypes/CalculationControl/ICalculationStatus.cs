using System.Threading;

namespace GALVENO.ServiceTypes.CalculationControl
{
	/// <summary>
	/// Called when a calculation's status changes: the status when it happened, the status
	/// object, and the item just calculated (or null).
	/// </summary>
	public delegate void CalculationChangedHandler(object sender, CalculationStatus statusWhenOccured, ICalculationStatus status, object calculatedItem);

	/// <summary>
	/// The status of a running calculation: its state and text, the work done of the total, the
	/// caller's tag and the source that cancels it.
	/// </summary>
	public interface ICalculationStatus
	{
		CalculationStatus Status { get; set; }

		string StatusText { get; set; }

		object Tag { get; set; }

		/// <summary>Gets or sets the number of steps of the whole work.</summary>
		int Total { get; set; }

		/// <summary>Gets or sets the number of steps done.</summary>
		int Process { get; set; }

		/// <summary>Gets the number of steps of the whole work (<see cref="Total"/>).</summary>
		int TotalWork { get; }

		/// <summary>Gets the number of steps done (<see cref="Process"/>).</summary>
		int CompletedWork { get; }

		/// <summary>Gets the number of steps of the whole work (<see cref="Total"/>).</summary>
		int NumStep { get; }

		/// <summary>Gets the number of steps done (<see cref="Process"/>).</summary>
		int Step { get; }

		CancellationTokenSource Cancellation { get; }

		/// <summary>Gets the source that cancels the calculation (<see cref="Cancellation"/>).</summary>
		CancellationTokenSource CancellationTokenSource { get; }

		/// <summary>Starts the count of steps done at the given step.</summary>
		void Initialize(int process);

		/// <summary>Sets the number of steps of the whole work.</summary>
		void SetNumStep(int total);

		/// <summary>Counts one more step done, on the given item, and reports the progress.</summary>
		void IncreaseFinishCounter(object calculatedItem);
	}
}
