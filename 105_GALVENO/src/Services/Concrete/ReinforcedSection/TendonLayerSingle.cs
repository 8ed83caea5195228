namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A single tendon at its input position; the duct that holds it is named by its id (above zero
	/// for a post-tensioned tendon).
	/// </summary>
	public class TendonLayerSingle : ReinfBarsGroupSingle, ITendonLayerSingle
	{
		public TendonLayerSingle(IBarTypePos typeInputPosition, int idTendonDuctLayer, IReinforcedSectionObserver observer)
			: base(typeInputPosition, observer)
		{
			this.IdTendonDuctLayer = idTendonDuctLayer;
		}

		public int IdTendonDuctLayer { get; set; }

		/// <summary>Moves the tendon: its input position and its bar's centre go to the point.</summary>
		public void SetTendonPosition(double x, double y)
		{
			this.TypeInputPosition = new BarTypePosSingleYZ(x, y);
			foreach (IReinfBarBase bar in this.Bars)
			{
				bar.CentrePoint = new System.Windows.Point(x, y);
			}
		}
	}
}
