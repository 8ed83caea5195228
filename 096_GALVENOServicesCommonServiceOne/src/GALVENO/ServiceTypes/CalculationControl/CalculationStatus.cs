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
	}
}
