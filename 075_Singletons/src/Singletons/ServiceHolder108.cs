namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether a folder exists.</summary>
	internal static class ServiceHolder108
	{
		internal static bool c949c1f9717b25ab294829b24496140f0(string path)
		{
			return System.IO.Directory.Exists(path);
		}
	}
}
