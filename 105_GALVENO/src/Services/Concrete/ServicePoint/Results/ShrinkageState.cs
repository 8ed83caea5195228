namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The section characteristics that the curvature of shrinkage is worked out from, for one state
	/// of the section (uncracked or cracked): EN 1992-1-1 (7.21), 1/r_cs = εcs αe S / I.
	/// </summary>
	public class ShrinkageState
	{
		/// <summary>Gets or sets the effective modular ratio αe = Es / Ec,eff.</summary>
		public double AlfaE { get; set; }

		/// <summary>Gets or sets the depth of the compression zone.</summary>
		public double Xu { get; set; }

		/// <summary>Gets or sets the area of the section.</summary>
		public double A { get; set; }

		/// <summary>Gets or sets the first moment of area of the reinforcement about the centroid of the section.</summary>
		public double S { get; set; }

		/// <summary>Gets or sets the second moment of area of the section.</summary>
		public double I { get; set; }

		/// <summary>Gets or sets the curvature due to shrinkage.</summary>
		public double Rsh { get; set; }
	}
}
