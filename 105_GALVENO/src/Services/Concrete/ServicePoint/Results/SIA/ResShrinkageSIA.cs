namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The shrinkage strain of the section's concrete over one time interval (SIA 262) with the
	/// values it is worked out from.
	/// </summary>
	public class ResShrinkageSIA : ResShrinkage
	{
		/// <summary>Gets or sets the final total shrinkage strain.</summary>
		public double Epscsinf { get; set; }
	}
}
