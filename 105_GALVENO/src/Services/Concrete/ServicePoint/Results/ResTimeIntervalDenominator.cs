namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The denominator of (5.46) in one time interval of the long-term losses.
	/// </summary>
	public class ResTimeIntervalDenominator : ResOneCombiBase
	{
		/// <summary>Gets or sets the time interval.</summary>
		public TimeInterval Time { get; set; }

		/// <summary>Gets or sets the time the interval is checked at.</summary>
		public double CheckTime { get; set; }

		/// <summary>Gets or sets the part of the losses the interval belongs to.</summary>
		public LossesPartCalculation TypeOfPartLossesCalculation { get; set; }

		/// <summary>Gets or sets the denominator and its values.</summary>
		public Denominator_5_46 Den { get; set; }
	}
}
