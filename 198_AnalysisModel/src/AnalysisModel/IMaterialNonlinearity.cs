namespace AnalysisModel
{
	/// <summary>
	/// A nonlinear material of the analysis model: its stress-strain diagram is the model's material
	/// diagram whose id is TID.
	/// </summary>
	public interface IMaterialNonlinearity
	{
		int ID { get; }

		/// <summary>The id of the material's diagram in the model's material diagrams.</summary>
		int TID { get; }

		/// <summary>True for the material of a dissipative part, which the results leave out.</summary>
		bool Dissipative { get; }
	}
}
