namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a path's folder.</summary>
	internal static class KeySentinel
	{
		internal static string Invoke(string path)
		{
			return System.IO.Path.GetDirectoryName(path);
		}

		internal static string Call(string path)
		{
			return System.IO.Path.GetDirectoryName(path);
		}
	}
}
