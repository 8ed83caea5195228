namespace Core
{
	/// <summary>
	/// The program's hidden string table of its signature check. Its data is not in the tree, so a
	/// string comes back as its key ("#15"); nothing is decoded.
	/// </summary>
	internal static class UnionChoiceFlags
	{
		internal static string GetString(int key)
		{
			return "#" + key;
		}
	}
}
