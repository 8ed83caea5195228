namespace Licensing
{
	/// <summary>
	/// The licence code's hidden string table. Its data is not in the tree, so a string comes back
	/// as its key ("#15359"); nothing is decoded.
	/// </summary>
	internal static class ResourceStrings
	{
		internal static string GetString(int key)
		{
			return "#" + key;
		}
	}
}
