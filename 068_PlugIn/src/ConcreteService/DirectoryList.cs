namespace PlugIn.ConcreteService
{
	/// <summary>
	/// One of the licence wrapper's hidden string tables. Its data is not in the tree (the wrapper's
	/// reader, DialogAttribute, stays out), so a string comes back as its key ("#111"); nothing is decoded.
	/// </summary>
	internal static class DirectoryList
	{
		internal static string RegisterOptions(int key)
		{
			return "#" + key;
		}
	}
}
