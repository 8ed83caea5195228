namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A stirrup's input vertex at a vertex of a component's outline: a stirrup whose first input
	/// vertex is one is laid through the cross-section's points (StirrupType.CssPoints).
	/// </summary>
	public class InputVertexCssPoly : IInputVertexBase
	{
	}
}
