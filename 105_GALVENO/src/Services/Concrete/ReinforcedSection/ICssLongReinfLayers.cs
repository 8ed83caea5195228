using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The longitudinal reinforcement of a section: its groups (layers) of bars.
	/// </summary>
	public interface ICssLongReinfLayers
	{
		IList<IReinfBarsGroupBase> Groups { get; }
	}
}
