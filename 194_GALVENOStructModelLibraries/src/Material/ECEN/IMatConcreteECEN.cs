namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Concrete of EN 1992-1-1, given by its characteristic strength; the other properties follow
	/// from it by Table 3.1 (SI units, strains as fractions).
	/// </summary>
	public interface IMatConcreteECEN : IMatConcrete
	{
		/// <summary>Characteristic cylinder strength fck.</summary>
		double Fck { get; set; }

		/// <summary>Mean tensile strength fctm.</summary>
		double Fctm { get; }

		/// <summary>Secant modulus of elasticity Ecm.</summary>
		double Ecm { get; }

		/// <summary>Ultimate strain of the parabola-rectangle diagram, εcu2.</summary>
		double EpsCu2 { get; }

		/// <summary>Characteristic tensile strength, 5% fractile, fctk,0.05.</summary>
		double Fctk_0_05 { get; }

		/// <summary>Strain at the peak of the parabola-rectangle diagram, εc2.</summary>
		double Epsc2 { get; }

		/// <summary>Ultimate strain of the parabola-rectangle diagram, εcu2: <see cref="EpsCu2"/> under the name 058's material view model reads.</summary>
		double Epscu2 { get; }

		/// <summary>Strain at the peak of the bilinear diagram, εc3.</summary>
		double Epsc3 { get; }

		/// <summary>Ultimate strain of the bilinear diagram, εcu3.</summary>
		double Epscu3 { get; }

		/// <summary>The stress of the diagram's plateau: fck.</summary>
		double eu { get; }

		/// <summary>Whether the values that follow from fck (fctm, Ecm, ...) are calculated from it.</summary>
		bool CalculateDependentValues { get; }

		/// <summary>The diagram used for the section's design.</summary>
		ConcDiagramType DiagramType { get; set; }

		ConcDiagramType GetConcDiagramType();

		/// <summary>The strain where the diagram reaches its plateau: εc3 (bilinear) or εc2.</summary>
		double GetEc();

		/// <summary>The ultimate strain of the bilinear diagram, εcu3.</summary>
		double GetEcu();

		/// <summary>The nominal ultimate strain εcu1.</summary>
		double GetEcu1();

		/// <summary>The exponent n of the parabola.</summary>
		double GetN();

		/// <summary>The design strength: fac · fck / gamma.</summary>
		double GetEcuReduced(double fac, double gamma);

		/// <summary>Gets or sets the largest aggregate size dg (m), which the least bar distance (8.2 (2)) takes.</summary>
		double StoneDiameter { get; set; }
	}
}
