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

		/// <summary>The coefficient of thermal expansion.</summary>
		public double AlphaThermal { get; set; }

		/// <summary>The yield strength (0: the material stays elastic).</summary>
		public double Fy { get; set; }

		/// <summary>The yield strength in compression (0: the material stays elastic in compression).</summary>
		public double YieldStressCompression { get; set; }

		/// <summary>The creep coefficient (with the temperature effect) that the material's strains are scaled by.</summary>
		public double CreepAndTemperature { get; set; }

		/// <summary>The id under the other names of the builders' pieces.</summary>
		public int LocalId { get => Id; set => Id = value; }

		public int NId { get => Id; set => Id = value; }

		public int GetId() => Id;

		public void SetId(int id) => Id = id;

		public void SetName(string name) => Name = name;

		public void SetE(double e) => E = e;

		public void SetThermalExpansionCoefficient(double alpha) => AlphaThermal = alpha;

		public void SetYieldStressCompression(double value) => YieldStressCompression = value;

		public void SetCreepAndTemperature(double value) => CreepAndTemperature = value;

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
