namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds a static field of its own type that stays null.
	/// </summary>
	internal sealed class ComponentList
	{
		internal static readonly ComponentList logCollection;
	}
}
