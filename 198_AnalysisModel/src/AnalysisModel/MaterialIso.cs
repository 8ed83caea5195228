namespace AnalysisModel
{
	/// <summary>
	/// An isotropic elastic material of the analysis model.
	/// </summary>
	public class MaterialIso
	{
		public int Id { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// Gets or sets Young's modulus.
		/// </summary>
		public double E { get; set; }

		/// <summary>
		/// Gets or sets the shear modulus.
		/// </summary>
		public double G { get; set; }

		/// <summary>
		/// Gets or sets Poisson's ratio.
		/// </summary>
		public double Nu { get; set; }

		public double Density { get; set; }

		public void SetShearModulus(double g)
		{
			G = g;
		}

		public void SetPoissonsRatio(double nu)
		{
			Nu = nu;
		}
	}
}
