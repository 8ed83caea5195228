namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The part of the long-term losses of prestress a time interval is worked out for.
	/// </summary>
	public enum LossesPartCalculation
	{
		/// <summary>The interval before the tendons are released (pretensioning).</summary>
		DuringPretensioning,

		/// <summary>The interval after the tendons are released.</summary>
		AferPretensioning,

		/// <summary>The losses by EN 1992-1-1 (5.46).</summary>
		Part_5_46
	}
}
