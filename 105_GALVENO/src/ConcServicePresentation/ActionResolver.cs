namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds a static field of its type, left null in this code.
	/// </summary>
	internal sealed class ActionResolver
	{
		internal static readonly ActionResolver logCollection;
	}
}
