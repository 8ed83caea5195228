namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>How the cover of an edge is given.</summary>
	public enum EdgeCoverType
	{
		None,
		All,
		AllEdges,
		BelowAndAbove,
		BigX,
		Bottom,
		BottomEdge,
		CompEdges,
		Left,
		LeftEdge,
		LinearSymmetric,
		Primary,
		Right,
		RightEdge,
		SmallX,
		Top,
		TopEdge,
		Uniform,
		Variable,
		eMinimal,
		eNominal
	}
}
