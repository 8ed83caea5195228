namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A single tendon duct (or debonding tube, as its bar tells): one bar of the duct material,
	/// placed by its centre.
	/// </summary>
	public class TendonDuctLayerSingle : ReinfBarsGroupSingle, ITendonDuctLayer
	{
		public TendonDuctLayerSingle(MaterialDuct materialDuct, IBarTypePos typeInputPosition, IReinforcedSectionObserver observer)
			: base(typeInputPosition, observer)
		{
			this.MaterialDuct = materialDuct;
		}

		public MaterialDuct MaterialDuct { get; set; }

		/// <summary>Places the duct at the point: its input position becomes that point.</summary>
		public void SetTendonDuctPosition(double x, double y)
		{
			this.TypeInputPosition = new BarTypePosSingleYZ(x, y);
			this.UpdateBarsPosition();
		}
	}
}
