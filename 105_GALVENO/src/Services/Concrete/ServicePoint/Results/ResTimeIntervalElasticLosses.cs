namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The elastic losses of a section's prestress over one time interval of its time axis.
	/// </summary>
	public class ResTimeIntervalElasticLosses : ResOneCombiBase
	{
		public TimeInterval Time { get; set; }
	}
}
