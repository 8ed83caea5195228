namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a path with a suffix appended (the backup's).</summary>
	internal static class Marker05
	{
		internal static string Invoke(string path, string suffix)
		{
			return string.Concat(path, suffix);
		}
	}
}
