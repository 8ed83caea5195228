namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>A uniform row of tendon ducts of one diameter and duct material.</summary>
	public interface ITendonDuctLayerUniform : IReinfBarsGroupUniform
	{
		MaterialDuct MaterialDuct { get; set; }
	}
}
