namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A group of bars laid out by an input position from one diameter (the uniform layers: of bars,
	/// of tendons, of tendon ducts).
	/// </summary>
	public abstract class ReinfBarsGroupUniformBase : ReinfBarsGroupBase
	{
		protected ReinfBarsGroupUniformBase(IBarTypePos typeInputPosition, IReinforcedSectionObserver observer)
			: base(typeInputPosition, observer)
		{
		}
	}
}
