using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The longitudinal reinforcement of a section: its groups (layers) of bars.
	/// </summary>
	public interface ICssLongReinfLayers
	{
		IList<IReinfBarsGroupBase> Groups { get; }

		/// <summary>The layers' groups (<see cref="Groups"/>), as 020's reducer names them.</summary>
		IList<IReinfBarsGroupBase> TimesLayerGroups { get; }

		/// <summary>Gets or sets whether the user keeps one bar diameter in all layers.</summary>
		bool AllLayersIdenticalDiameter { get; set; }

		/// <summary>Gets or sets whether the user keeps one material in all layers.</summary>
		bool AllLayersIdenticalMaterial { get; set; }

		/// <summary>True where one diameter is kept in all layers and their bars still have it.</summary>
		bool GetAllLayersIdenticalDiameter();

		/// <summary>True where one material is kept in all layers and they still have it.</summary>
		bool GetAllLayersIdenticalMaterial();
	}
}
