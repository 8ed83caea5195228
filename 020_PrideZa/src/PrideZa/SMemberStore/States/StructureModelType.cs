using CI.StructuralElements;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Kind of structure model the design holds.
	/// </summary>
	public enum StructureModelType
	{
		Stub,
		StubWithProthesis,
		Frame
	}
}
