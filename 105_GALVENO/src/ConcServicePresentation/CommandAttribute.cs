namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of its own type, which is null here.
	/// </summary>
	internal sealed class CommandAttribute
	{
		protected internal static readonly CommandAttribute logCollection;
	}
}
