namespace GALVENO.PrestressUI
{
	/// <summary>
	/// The licence layer's hidden string table (the licence mode, the language paths and file names
	/// its settings read). It decodes nothing: a text comes back as its key ("#92"), as a missing
	/// string table entry does.
	/// </summary>
	internal static class PaneFactory
	{
		internal static string FindConfig(int key)
		{
			return "#" + key;
		}
	}
}
