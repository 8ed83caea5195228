namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Its only member is a self-typed static field that stays null.
	/// </summary>
	internal sealed class ActionSet
	{
		protected internal static readonly ActionSet logCollection;
	}
}
