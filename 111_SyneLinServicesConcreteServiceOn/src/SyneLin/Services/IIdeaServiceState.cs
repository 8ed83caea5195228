namespace SyneLin.Services
{
	/// <summary>
	/// How a check service ended, and what the host must do with its project afterwards.
	/// </summary>
	public interface IIdeaServiceState
	{
		ServiceState State { get; set; }

		bool IsSolverCalculated { get; set; }

		bool CalculationNeeded { get; set; }

		bool DataSynchronizationNeeded { get; set; }
	}
}
