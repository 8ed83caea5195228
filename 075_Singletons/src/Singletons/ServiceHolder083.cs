namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the file beside a model database that must exist with it.</summary>
	internal static class ServiceHolder083
	{
		internal static string Invoke(string databasePath)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
