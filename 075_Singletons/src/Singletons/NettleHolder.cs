namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a path with another extension.</summary>
	internal static class NettleHolder
	{
		internal static string Invoke(string path, string extension)
		{
			return System.IO.Path.ChangeExtension(path, extension);
		}

		internal static string Call(string path, string extension)
		{
			return System.IO.Path.ChangeExtension(path, extension);
		}
	}
}
