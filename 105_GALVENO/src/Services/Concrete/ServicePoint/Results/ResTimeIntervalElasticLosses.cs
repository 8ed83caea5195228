namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The state of a section at one time interval of the long-term losses (the strains the window draws for the interval).
	/// </summary>
	public class ResTimeIntervalElasticLosses : ResOneCombiBase
	{
		/// <summary>Gets or sets the interval.</summary>
		public TimeInterval Time { get; set; }
	}
}
