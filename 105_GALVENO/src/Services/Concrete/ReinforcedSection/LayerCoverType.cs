namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// What the cover of a layer on an edge is measured to: the bars' face (BarsCover, Cover,
	/// LastBarEdge, LayerCoverToConcreteEdge), their axis (AxialCover, InpZCover,
	/// TotalCoverPositive), or a previous layer (FromLayerCover, FromLayerEdgeCover, AxialDistFromLayer).
	/// </summary>
	public enum LayerCoverType
	{
		BarsCover,
		AxialCover,
		InpZCover,
		Cover,
		LastBarEdge,
		LayerCoverToConcreteEdge,
		TotalCoverPositive,
		FromLayerCover,
		FromLayerEdgeCover,
		AxialDistFromLayer,
	}
}
