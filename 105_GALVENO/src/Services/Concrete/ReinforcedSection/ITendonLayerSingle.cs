namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A single tendon: its one bar is set by its centre, and the duct that holds it is named by
	/// its id (above zero for a post-tensioned tendon).
	/// </summary>
	public interface ITendonLayerSingle : IReinfBarsGroupBase
	{
		int IdTendonDuctLayer { get; set; }

		void SetTendonPosition(double x, double y);
	}
}
