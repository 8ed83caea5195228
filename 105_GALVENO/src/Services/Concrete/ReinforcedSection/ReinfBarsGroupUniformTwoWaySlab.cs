using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A layer of a slab reinforced in two directions: its bars at a distance from each other and at
	/// an angle in the slab's plane, and whether they are the main or the secondary reinforcement.
	/// </summary>
	public class ReinfBarsGroupUniformTwoWaySlab : ReinfBarsGroupUniformSlab, IReinfBarsGroup
	{
		public ReinfBarsGroupUniformTwoWaySlab(IBarTypePos typeInputPosition, double diameter, IMaterial material, IReinforcedSectionObserver observer, int id, double barsDistance, double layerAngle, ReinforcementAttribute reinfLayerAttribute, TypeFirstBarEdgeDist typeFirstBarEdgeDist, double firstBarEdgeDist)
			: base(typeInputPosition, diameter, material, observer, id, barsDistance, typeFirstBarEdgeDist, firstBarEdgeDist)
		{
			this.LayerAngle = layerAngle;
			this.ReinfLayerAttribute = reinfLayerAttribute;
		}

		/// <summary>Gets or sets the angle of the bars in the slab's plane (radians).</summary>
		public double LayerAngle { get; set; }

		public ReinforcementAttribute ReinfLayerAttribute { get; set; }

		/// <summary>Gets the area of the layer's bars on a metre of the slab's width (m²/m).</summary>
		public double AsLayer => System.Math.PI * this.Diameter * this.Diameter / 4.0 * this.NumBarsSlab;
	}
}
