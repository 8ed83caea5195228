namespace Singletons
{
	/// <summary>
	/// The analysis model creator's pool of hidden strings. Its data is not in the tree, so a string comes back
	/// as its key ("#876"); nothing is decoded.
	/// </summary>
	internal static class StringPool
	{
		internal static string ReadPooledString(int key)
		{
			return "#" + key;
		}
	}
}
