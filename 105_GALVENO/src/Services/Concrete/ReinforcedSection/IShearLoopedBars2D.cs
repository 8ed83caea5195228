namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Looped bars of a slab's shear reinforcement, spread over its area at an angle.
	/// </summary>
	public interface IShearLoopedBars2D : IShearLoopedBars
	{
		double LayerAngle { get; set; }

		/// <summary>Builds the bars' shapes in the section.</summary>
		void UpdateBarShapes(IReinforcedSection reinfSection);
	}
}
