namespace GALVENO.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// Concrete of a section reinforced with GFRP bars: its strengths, moduli and diagram strains as
	/// the GFRP check, its material table (083), its material block and the MPRL export (035) read
	/// them (SI units, strains as fractions).
	/// </summary>
	public interface IMatConcreteGFRP : IMatConcrete
	{
		/// <summary>Characteristic cylinder strength fck.</summary>
		double Fck { get; }

		/// <summary>Mean cylinder strength fcm.</summary>
		double Fcm { get; }

		/// <summary>Mean tensile strength fctm.</summary>
		double Fctm { get; }

		/// <summary>Characteristic tensile strength, 5 % fractile fctk,0.05.</summary>
		double Fctk_0_05 { get; }

		/// <summary>Characteristic tensile strength, 95 % fractile fctk,0.95.</summary>
		double Fctk_0_95 { get; }

		/// <summary>Mean flexural tensile strength fctm,fl.</summary>
		double FctmFl { get; }

		/// <summary>Design compressive strength fccd.</summary>
		double Fccd { get; }

		/// <summary>Design tensile strength fctrd.</summary>
		double Fctrd { get; }

		/// <summary>Design tensile strength ftd.</summary>
		double Ftd { get; }

		/// <summary>Secant modulus of elasticity Ecm.</summary>
		double Ecm { get; }

		/// <summary>Strain at the peak of the parabola-rectangle diagram, εc2.</summary>
		double Epsc2 { get; }

		/// <summary>Ultimate strain of the parabola-rectangle diagram, εcu2.</summary>
		double Epscu2 { get; }

		/// <summary>Strain at the plateau of the bilinear diagram, εc3.</summary>
		double Epsc3 { get; }

		/// <summary>Ultimate strain of the bilinear diagram, εcu3.</summary>
		double Epscu3 { get; }

		/// <summary>The exponent n of the parabola.</summary>
		double NFactor { get; }

		/// <summary>The largest aggregate size.</summary>
		double StoneDiameter { get; }

		/// <summary>The class of the cement (S, N, R).</summary>
		ConcCementClass CementClass { get; }

		/// <summary>The diagram used for the section's design.</summary>
		ConcDiagramType DiagramType { get; }
	}
}
