namespace Singletons
{
	/// <summary>
	/// The design calculator's hidden string table. Its data is not in the tree, so a string comes
	/// back as its key ("#8340"); nothing is decoded.
	/// </summary>
	internal static class ResourceStrings
	{
		internal static string GetText(int key)
		{
			return "#" + key;
		}
	}
}
