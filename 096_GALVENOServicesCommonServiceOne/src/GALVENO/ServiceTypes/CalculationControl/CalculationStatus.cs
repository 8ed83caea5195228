namespace GALVENO.ServiceTypes.CalculationControl
{
	/// <summary>
	/// The state of a calculation, as its status object reports it and as the views show it:
	/// Active while it runs, Progress (or NoError) on each step done, WorkDone when a part of the
	/// work is done, Finished at the end, and Canceled, Faulted or Error when it stops early.
	/// </summary>
	public enum CalculationStatus
	{
		Active,
		Progress,
		NoError,
		Finished,
		WorkDone,
		Canceled,
		Faulted,
		Error,

		/// <summary>A cancel was asked for and the run is stopping.</summary>
		Canceling,

		/// <summary>The run was interrupted, and its results can't be used.</summary>
		Interrupted,

		/// <summary>The run was forced to stop, and its results can't be used.</summary>
		Forced,

		/// <summary>Only the first step of a run of several has finished.</summary>
		FirstStepFinished,

		/// <summary>A finished run whose limit state is met.</summary>
		LimitStateOk,

		// Named by 020's CalculateActionCreator: a calculation that ended with an error, as its telemetry reports it.
		FatalError,

		// The names the views use for the states above.
		Running = Active,
		eRunning = Active,
		Calculating = Active,
		Calculation = Active,
		InProgress = Active,
		DoingWork = Active,
		ProcessingCalculation = Active,
		WaitingForResults = Active,
		Calculated = Finished,
		WasCalculated = Finished,
		Completed = Finished,
		Successful = Finished,
		Cancelled = Canceled,
	}
}
