namespace AnalysisModel
{
	/// <summary>
	/// The nonlinear behaviour of a concrete in the ULS analysis: the isotropic material it
	/// belongs to and the values of its diagram (strains as magnitudes).
	/// </summary>
	public class MaterialNonlinearityConcrete
	{
		/// <summary>The id of the isotropic material.</summary>
		public int MaterialId { get; set; }

		/// <summary>The design compressive strength.</summary>
		public double Fc { get; set; }

		public double EpsC2 { get; set; }

		public double EpsCu2 { get; set; }

		public double EpsC3 { get; set; }

		public double EpsCt { get; set; }

		/// <summary>The design tensile strength.</summary>
		public double Fctd { get; set; }

		public double Ecm { get; set; }

		/// <summary>The exponent of the parabola.</summary>
		public double ExponentN { get; set; }

		public double Lambda1 { get; set; }

		public double KFi { get; set; }

		public ConcreteDiagramType DiagramType { get; set; }

		public bool TensionSoftening { get; set; }

		/// <summary>The fracture energy.</summary>
		public double Gf { get; set; }

		/// <summary>Whether cracking stress is taken into account.</summary>
		public bool Beta { get; set; }

		public bool IncludeCraking { get; set; }

		public double CrackWidthLimit { get; set; }

		public double ShearRetention { get; set; }

		public double Alpha { get; set; }

		/// <summary>The id of the user's material diagram, when UseUserDiagram is set.</summary>
		public int UserDiagramId { get; set; }

		public bool UseUserDiagram { get; set; }

		/// <summary>Whether the diagram is the design one.</summary>
		public bool IsDesign { get; set; }
	}
}
