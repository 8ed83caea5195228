namespace GALVENO.SteelServiceOne
{
	/// <summary>
	/// The steel service's hidden strings, addressed by their offset in its string table
	/// (DomainTree). It decodes nothing: a string is given as its key ("#92").
	/// </summary>
	internal static class ReferenceOptions
	{
		internal static string ClonePane(int offset)
		{
			return "#" + offset;
		}
	}
}
