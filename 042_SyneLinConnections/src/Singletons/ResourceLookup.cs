namespace Singletons
{
	/// <summary>The connection errors' hidden string table. It decodes nothing: a text comes back as its key ("#4442").</summary>
	internal static class ResourceLookup
	{
		public static string GetString(int key)
		{
			return "#" + key;
		}
	}
}
