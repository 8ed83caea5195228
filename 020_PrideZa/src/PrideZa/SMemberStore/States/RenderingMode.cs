using CI.DataModel;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Explicit values keep stored or bound numbers stable if members are reordered.
	/// </summary>
	public enum RenderingMode
	{
		Solid = 0,
		Transparent = 1,
		Wireframe = 2,
		Results = 3,
		// Named by 051's ResultsDataViewModel (another version of the results' drawing).
		Detail,
		// Named by 020's MemberStateReducer: the cached material view, and the concrete and steel
		// material views an edit switches it to.
		MaterialVSCache,
		MaterialConcrete,
		MaterialStell,
		// Named by 020's CalculateActionCreator: the connection drawing after a calculation other than the frame's.
		Flat
	}
}
