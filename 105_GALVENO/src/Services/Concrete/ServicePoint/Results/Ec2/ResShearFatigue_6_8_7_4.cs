namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The fatigue check of the concrete under shear without shear reinforcement (EN 1992-1-1
	/// 6.8.7 (4)): the least and greatest shear force of the fatigue combination against the
	/// shear resistance.
	/// </summary>
	public class ResShearFatigue_6_8_7_4 : ResOneCombiBase
	{
		/// <summary>Gets or sets the least design shear force.</summary>
		public double VEdMin { get; set; }

		/// <summary>Gets or sets the greatest design shear force.</summary>
		public double VEdMax { get; set; }

		/// <summary>Gets or sets the shear resistance VRd,c for the least shear force.</summary>
		public double VRdcMin { get; set; }

		/// <summary>Gets or sets the shear resistance VRd,c for the greatest shear force.</summary>
		public double VRdcMax { get; set; }
	}
}
