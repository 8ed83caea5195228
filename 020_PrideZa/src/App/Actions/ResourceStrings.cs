namespace App.Actions
{
	/// <summary>
	/// The member store's hidden string table (the change log's tags). Its data is not in the tree,
	/// so a string comes back as its key ("#721"); nothing is decoded.
	/// </summary>
	internal static class ResourceStrings
	{
		internal static string Get(int key)
		{
			return "#" + key;
		}
	}
}
