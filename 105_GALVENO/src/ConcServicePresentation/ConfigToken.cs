namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of its own type, with no assignment here.
	/// </summary>
	internal sealed class ConfigToken
	{
		internal static readonly ConfigToken logCollection;
	}
}
