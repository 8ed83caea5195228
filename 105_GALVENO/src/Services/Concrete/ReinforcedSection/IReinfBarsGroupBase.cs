using System.Collections.Generic;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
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

		/// <summary>
		/// Lays the bars out by the input position in the given section; false where the group has
		/// no position or no bar to place.
		/// </summary>
		bool UpdateBarsPositions(IReinforcedSection reinfSection, bool option, ICalculationSetup setup, INonConformityInSection nonConformity);

		/// <summary>True where the group is a layer of the section's longitudinal bars.</summary>
		bool IsReinfBarLayer();

		/// <summary>True where the group is a tendon layer of the section.</summary>
		bool IsTendonLayer();

		/// <summary>True where the group is a tendon duct layer of the section.</summary>
		bool IsTendonDuctLayer();
	}
}
