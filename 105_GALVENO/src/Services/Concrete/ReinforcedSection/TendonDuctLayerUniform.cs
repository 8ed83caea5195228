namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A uniform row of tendon ducts spread by its input position: ducts of one diameter and duct
	/// material.
	/// </summary>
	public class TendonDuctLayerUniform : ReinfBarsGroupUniform, ITendonDuctLayerUniform
	{
		public TendonDuctLayerUniform(IBarTypePos typeInputPosition, double diameter, MaterialDuct materialDuct, IReinforcedSectionObserver observer)
			: base(typeInputPosition, diameter, null, observer, 0)
		{
			this.MaterialDuct = materialDuct;
		}

		public MaterialDuct MaterialDuct { get; set; }
	}
}
