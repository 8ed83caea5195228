using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Linq;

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

		public bool AllLayersIdenticalDiameter { get; set; }

		public bool AllLayersIdenticalMaterial { get; set; }

		public bool GetAllLayersIdenticalDiameter()
		{
			return this.AllLayersIdenticalDiameter && this.Groups.SelectMany(g => g.Bars).Select(b => b.Diameter).Distinct().Count() <= 1;
		}

		public bool GetAllLayersIdenticalMaterial()
		{
			return this.AllLayersIdenticalMaterial && this.Groups.Select(g => g.Material).Distinct().Count() <= 1;
		}
	}
}
