using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A group of bars of one diameter and one reinforcement material.
	/// </summary>
	public interface IReinfBarsGroupUniform : IReinfBarsGroupBase
	{
		/// <summary>How the bars are placed (the group's input position).</summary>
		IBarTypePos BarType { get; }

		/// <summary>The diameter of all the group's bars.</summary>
		double BarsDiameter { get; set; }

		/// <summary>The material of all the group's bars (reinforcement; prestressing steel for tendons).</summary>
		IMaterial BarsMaterial { get; set; }

		/// <summary>Sets the diameter of the group's bars; where the section keeps one diameter in all its layers, every longitudinal bar takes it. False where the diameter is unchanged.</summary>
		bool SetBarDiameterMultiChange(double diameter);
	}
}
