namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>A single tendon duct: its material, and its position set by its centre.</summary>
	public interface ITendonDuctLayer : IReinfBarsGroupBase
	{
		MaterialDuct MaterialDuct { get; set; }

		void SetTendonDuctPosition(double x, double y);
	}
}
