namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The values of the SIA crack width formulas in one combination, for a cracked section.
	/// </summary>
	public class CrackWidthDetailedSIA
	{
		/// <summary>Gets or sets the depth of the compression zone.</summary>
		public double Xu { get; set; }

		/// <summary>Gets or sets the effective height of the tension zone.</summary>
		public double Hceff { get; set; }

		/// <summary>Gets or sets the effective depth of the section.</summary>
		public double D { get; set; }

		/// <summary>Gets or sets the effective area of concrete in tension.</summary>
		public double Aceff { get; set; }

		/// <summary>Gets or sets the area of reinforcement in the effective tension area.</summary>
		public double Aseff { get; set; }

		/// <summary>Gets or sets the cover of the longitudinal reinforcement.</summary>
		public double C { get; set; }

		/// <summary>Gets or sets the spacing of the bars.</summary>
		public double Dist { get; set; }

		/// <summary>Gets or sets the greater tensile strain at the boundary of the section.</summary>
		public double Eps1 { get; set; }

		/// <summary>Gets or sets the lesser tensile strain at the boundary of the section.</summary>
		public double Eps2 { get; set; }

		/// <summary>Gets or sets the diameter of the bars.</summary>
		public double Fi { get; set; }
	}
}
