namespace Singletons
{
	/// <summary>
	/// The importers' table of hidden names (XML element and attribute names, parameter names,
	/// texts). The table itself is not in the tree: a name is given back as its key (#key), and
	/// nothing is decoded.
	/// </summary>
	public static class ParameterIdFactory
	{
		public static string ReadEncodedString(int key)
		{
			return "#" + key;
		}

		public static string FromId(int key)
		{
			return ReadEncodedString(key);
		}
	}
}
