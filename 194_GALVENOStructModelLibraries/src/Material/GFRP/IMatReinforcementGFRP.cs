namespace GALVENO.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// GFRP reinforcing bars: their characteristic tensile strengths and limit strains, as the
	/// material table (083), the stress-strain diagram (009, which drops the bars' compression
	/// branch) and the MPRL export (035) read them (SI units, strains as fractions). The modulus and
	/// unit mass are the material's own (<see cref="IMaterial.E"/>, <see cref="IMaterial.UnitMass"/>).
	/// </summary>
	public interface IMatReinforcementGFRP : IMatReinforcement
	{
		/// <summary>Characteristic tensile strength ffk.</summary>
		double FFk { get; }

		/// <summary>Characteristic tensile strength before the reduction for the environment, ffk0.</summary>
		double FFk0 { get; }

		/// <summary>Characteristic tensile strength fuk, under the MPRL export's name.</summary>
		double FuK { get; }

		/// <summary>Modulus of elasticity of the bars Ef, under the MPRL export's name.</summary>
		double Ef { get; }

		/// <summary>Strain at the origin of the bars' diagram, ε0.</summary>
		double EpsO { get; }

		/// <summary>Ultimate limit strain εuls.</summary>
		double EpsUls { get; }
	}
}
