using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A layer of bars of one diameter and material spread by its input position.
	/// </summary>
	public class ReinfBarsGroupUniform : ReinfBarsGroupBase
	{
		public ReinfBarsGroupUniform(IBarTypePos typeInputPosition, double diameter, IMaterial material, IReinforcedSectionObserver observer, int id)
			: base(typeInputPosition, observer)
		{
			this.Diameter = diameter;
			this.Material = material;
			this.Id = id;
		}

		/// <summary>Gets the diameter of the layer's bars.</summary>
		public double Diameter { get; }
	}
}
