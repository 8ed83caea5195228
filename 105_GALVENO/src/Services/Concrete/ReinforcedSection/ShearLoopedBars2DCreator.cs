namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays a layer of looped bars in a slab reinforced in two directions: as <see cref="ShearLoopedBarsCreator"/>,
	/// its bars at an angle in the slab's plane.
	/// </summary>
	public class ShearLoopedBars2DCreator : ShearLoopedBarsCreator
	{
		/// <summary>Gets or sets the angle of the bars in the slab's plane (radians).</summary>
		public double LayerAngle { get; set; }

		protected override ShearLoopedBars CreateLayer(IReinforcedSectionObserver observer)
		{
			return new ShearLoopedBars2D(observer) { LayerAngle = this.LayerAngle };
		}
	}
}
