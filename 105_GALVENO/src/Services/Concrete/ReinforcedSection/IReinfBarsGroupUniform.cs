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
	}
}
