namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Its only member is a null static field of its type.
	/// </summary>
	internal sealed class ConfigLayout
	{
		internal static readonly ConfigLayout logCollection;
	}
}
