namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a path's extension.</summary>
	internal static class MarginSentinel
	{
		internal static string Invoke(string path)
		{
			return System.IO.Path.GetExtension(path);
		}
	}
}
