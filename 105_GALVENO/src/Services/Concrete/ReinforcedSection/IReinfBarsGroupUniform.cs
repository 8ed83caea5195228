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

		/// <summary>The reinforcement material of all the group's bars.</summary>
		IMatReinforcement BarsMaterial { get; set; }
	}
}
