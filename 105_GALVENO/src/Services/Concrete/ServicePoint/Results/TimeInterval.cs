namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A time interval of the section's history, from its start to its end time (system units).
	/// </summary>
	public class TimeInterval
	{
		public TimeInterval(double begTime, double endTime)
		{
			BegTime = begTime;
			EndTime = endTime;
		}

		/// <summary>Gets the start of the interval.</summary>
		public double BegTime { get; }

		/// <summary>Gets the end of the interval.</summary>
		public double EndTime { get; }
	}
}
