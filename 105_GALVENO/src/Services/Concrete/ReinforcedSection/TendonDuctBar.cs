namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A duct of a post-tensioned tendon (or a debonding tube): a bar of the duct's diameter, of no
	/// steel material.
	/// </summary>
	public class TendonDuctBar : ReinfBarInGroup, ITendonDuctBar
	{
		public TendonDuctBar(double diameter, MaterialDuct materialDuct, bool isDebondingTube, IReinforcedSectionObserver observer)
			: base(diameter, null, observer)
		{
			this.MaterialDuct = materialDuct;
			this.IsDebondingTube = isDebondingTube;
		}

		public MaterialDuct MaterialDuct { get; set; }

		public bool IsDebondingTube { get; set; }
	}
}
