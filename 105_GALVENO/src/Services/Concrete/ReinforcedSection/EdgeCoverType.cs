namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>How the cover of an edge is given.</summary>
	public enum EdgeCoverType
	{
		None,
		Primary,
		Variable
	}
}
