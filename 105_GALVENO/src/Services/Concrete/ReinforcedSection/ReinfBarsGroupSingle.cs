namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A group of one bar at its input position.
	/// </summary>
	public class ReinfBarsGroupSingle : ReinfBarsGroupBase
	{
		public ReinfBarsGroupSingle(IBarTypePos typeInputPosition, IReinforcedSectionObserver observer)
			: base(typeInputPosition, observer)
		{
		}
	}
}
