namespace AnalysisModel
{
	/// <summary>
	/// The nonlinear behaviour of a concrete in the SLS analysis (long-term or short-term).
	/// </summary>
	public class MaterialNonlinearityConcreteSLS
	{
		/// <summary>The id of the isotropic material.</summary>
		public int Source { get; set; }

		/// <summary>The compressive strength (reduced by creep in the long-term model).</summary>
		public double fc_z { get; set; }

		/// <summary>The tensile strength.</summary>
		public double ft_z { get; set; }

		public double Curve { get; set; }

		public double CurvePoint { get; set; }

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
