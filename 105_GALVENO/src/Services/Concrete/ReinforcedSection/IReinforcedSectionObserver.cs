using CI.DataModel;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The reinforced section that bars, layers and covers belong to: it is told (Modify) when one of
	/// them changes.
	/// </summary>
	public interface IReinforcedSectionObserver : IModelItem
	{
	}
}
