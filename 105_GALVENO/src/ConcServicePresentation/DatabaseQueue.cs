namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of its own type, which remains null here.
	/// </summary>
	internal sealed class DatabaseQueue
	{
		internal static readonly DatabaseQueue logCollection;
	}
}
