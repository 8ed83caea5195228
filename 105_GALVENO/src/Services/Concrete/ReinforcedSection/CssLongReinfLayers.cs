using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The longitudinal reinforcement of a section: its groups of bars.
	/// </summary>
	public class CssLongReinfLayers : ICssLongReinfLayers
	{
		public IList<IReinfBarsGroupBase> Groups { get; } = new List<IReinfBarsGroupBase>();

		public IList<IReinfBarsGroupBase> TimesLayerGroups => this.Groups;
	}
}
