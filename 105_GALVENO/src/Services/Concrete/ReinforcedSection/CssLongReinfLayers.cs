using System.Collections.CI.Common;
using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The longitudinal reinforcement of a section: its groups of bars, in an observable list that
	/// their editor listens to.
	/// </summary>
	public class CssLongReinfLayers : ICssLongReinfLayers
	{
		public IList<IReinfBarsGroupBase> Groups { get; } = new ObservableList<IReinfBarsGroupBase>();

		public IList<IReinfBarsGroupBase> TimesLayerGroups => this.Groups;
	}
}
