using GALVENO.Services.Concrete.SectionModel;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A layer of a slab reinforced in two directions: its bars run at an angle in the slab's plane.
	/// </summary>
	public interface IReinfBarsGroupUniformTwoWaySlab : IReinfBarsGroupUniformSlab
	{
		/// <summary>The angle of the layer's bars in the slab's plane.</summary>
		double LayerAngle { get; set; }

		/// <summary>Whether the layer is main (horizontal) or secondary reinforcement.</summary>
		ReinforcementAttribute ReinfLayerAttribute { get; set; }
	}
}
