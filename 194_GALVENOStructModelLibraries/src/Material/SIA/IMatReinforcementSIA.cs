namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Reinforcing steel of SIA 262: its characteristic yield and tensile strengths, their ratio and
	/// its characteristic strain at the greatest load, as the material table (083) reads them (SI
	/// units, strains as fractions).
	/// </summary>
	public interface IMatReinforcementSIA : IMatReinforcement
	{
		/// <summary>Characteristic yield strength fsk.</summary>
		double Fsk { get; }

		/// <summary>Characteristic tensile strength ftk.</summary>
		double Ftk { get; }

		/// <summary>The ratio ks = ftk / fsk.</summary>
		double CoeffKs { get; }

		/// <summary>Characteristic strain at the greatest load, εuk.</summary>
		double Epsuk { get; }

		/// <summary>The kind of the reinforcement (bars, decoiled rods, wire fabrics, lattice girders).</summary>
		ReinfType Type { get; }

		/// <summary>The ductility class of the steel.</summary>
		ReinfClass Class { get; }

		/// <summary>How the steel is made (hot rolled, cold worked).</summary>
		ReinfFabrication Fabrication { get; }

		/// <summary>The stress-strain diagram of the steel.</summary>
		ReinfDiagramType DiagramType { get; }
	}
}
