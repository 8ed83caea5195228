namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether a folder exists.</summary>
	internal static class ServiceHolder108
	{
		internal static bool Invoke(string path)
		{
			return System.IO.Directory.Exists(path);
		}
	}
}
