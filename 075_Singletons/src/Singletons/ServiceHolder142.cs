namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether a file exists.</summary>
	internal static class ServiceHolder142
	{
		internal static bool Call(string path)
		{
			return System.IO.File.Exists(path);
		}

		internal static bool Invoke(string path)
		{
			return System.IO.File.Exists(path);
		}
	}
}
