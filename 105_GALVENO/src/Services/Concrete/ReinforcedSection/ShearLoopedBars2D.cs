namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A layer of looped bars of a slab reinforced in two directions: its bars at an angle in the
	/// slab's plane, laid across the section's width again when the section changes.
	/// </summary>
	public class ShearLoopedBars2D : ShearLoopedBars, IShearLoopedBars2D
	{
		public ShearLoopedBars2D(IReinforcedSectionObserver observer)
			: base(observer)
		{
		}

		/// <summary>Gets or sets the angle of the bars in the slab's plane (radians).</summary>
		public double LayerAngle { get; set; }

		/// <summary>Lays the bars across the section's width at their distance.</summary>
		public void UpdateBarShapes(IReinforcedSection reinfSection)
		{
			ShearLoopedBarsCreator.LayBars(this, reinfSection);
		}
	}
}
