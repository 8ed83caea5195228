using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A group (layer) of bars of one material in a reinforced section.
	/// </summary>
	public interface IReinfBarsGroupBase
	{
		int Id { get; set; }

		IList<IReinfBarBase> Bars { get; }

		int NumberOfBars { get; set; }

		IMaterial Material { get; set; }

		/// <summary>How the group's bars are placed in the section.</summary>
		IBarTypePos TypeInputPosition { get; set; }

		/// <summary>The area of all the group's bars.</summary>
		double GetAllBarsLayerArea();
	}
}
