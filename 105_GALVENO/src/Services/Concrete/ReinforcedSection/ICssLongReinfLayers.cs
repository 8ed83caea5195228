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
	}
}
