namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A layer of bars of a slab reinforced in two directions as its report table lists it
	/// (105's HtmlTableSlabReinforcementLayers takes its columns from these names): its id, bars,
	/// spacing, angle and type, and the area of its bars.
	/// </summary>
	public interface IReinfBarsGroup : IReinfBarsGroupUniformTwoWaySlab
	{
		/// <summary>The area of all the layer's bars (as <see cref="IReinfBarsGroupBase.GetAllBarsLayerArea"/> gives it).</summary>
		double AsLayer { get; }
	}
}
