namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The cover of a layer laid on an edge: its kind, the value put in and, for a cover taken from
	/// another layer, that layer's id (-1 for none).
	/// </summary>
	public class LayerEdgeCover
	{
		public LayerCoverType CoverType { get; set; } = LayerCoverType.BarsCover;

		public double InpValue { get; set; }

		public int PreviousLayerID { get; set; } = -1;

		/// <summary>The distance of the bars' axis from the edge for bars of the given diameter.</summary>
		public double AxisDistance(double diameter)
		{
			switch (this.CoverType)
			{
				case LayerCoverType.AxialCover:
				case LayerCoverType.InpZCover:
				case LayerCoverType.TotalCoverPositive:
				case LayerCoverType.AxialDistFromLayer:
					return this.InpValue;
				default:
					return this.InpValue + diameter / 2.0;
			}
		}
	}
}
