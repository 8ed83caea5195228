namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Only a static field of this type, which remains null.
	/// </summary>
	internal sealed class ActionStack
	{
		protected internal static readonly ActionStack logCollection;
	}
}
