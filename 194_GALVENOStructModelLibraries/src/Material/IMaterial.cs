using CI.DataModel;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// A material of the project's library: its name and id, and the elastic, mass and thermal
	/// properties that every material has (SI units: Pa, kg/m3, 1/K, J/(kg K), W/(m K)).
	/// </summary>
	public interface IMaterial : IModelItem
	{
		/// <summary>Modulus of elasticity.</summary>
		double E { get; set; }

		/// <summary>Shear modulus.</summary>
		double G { get; set; }

		/// <summary>Poisson's ratio.</summary>
		double Poisson { get; set; }

		/// <summary>Mass of a unit of volume.</summary>
		double UnitMass { get; set; }

		double ThermalExpansion { get; set; }

		double SpecificHeat { get; set; }

		double ThermalConductivity { get; set; }
	}
}
