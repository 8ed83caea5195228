namespace AnalysisModel
{
	/// <summary>
	/// The nonlinear behaviour of a material that follows a diagram (reinforcement, tendon, or the
	/// polygonal ULS copy of a concrete): the isotropic material it belongs to, the diagram it
	/// follows and the strain range of that diagram.
	/// </summary>
	public class MaterialNonlinearity
	{
		/// <summary>The id of the isotropic material.</summary>
		public int MaterialId { get; set; }

		/// <summary>The id of the material diagram.</summary>
		public int DiagramId { get; set; }

		/// <summary>Whether the diagram is the design one.</summary>
		public bool IsDesign { get; set; }

		/// <summary>The largest strain of the diagram (its last point).</summary>
		public double MaxStrain { get; set; }

		/// <summary>The smallest strain of the diagram (its first point).</summary>
		public double MinStrain { get; set; }

		public bool IncludeCraking { get; set; }

		/// <summary>Whether the steel's confined expansion is left out (a plastic fraction).</summary>
		public bool PlasticFraction { get; set; }
	}
}
