namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a path's file name without its extension.</summary>
	internal static class Holder042
	{
		internal static string Invoke(string path)
		{
			return System.IO.Path.GetFileNameWithoutExtension(path);
		}

		internal static string Call(string path)
		{
			return System.IO.Path.GetFileNameWithoutExtension(path);
		}
	}
}
