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
		Frame,

		/// <summary>The cold-formed model that 020's OpenProjectAction asks the shared settings for.</summary>
		Cold
	}
}
