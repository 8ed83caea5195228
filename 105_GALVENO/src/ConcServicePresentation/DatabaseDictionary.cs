namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field with no assignment in this file.
	/// </summary>
	internal sealed class DatabaseDictionary
	{
		internal static readonly DatabaseDictionary logCollection;
	}
}
