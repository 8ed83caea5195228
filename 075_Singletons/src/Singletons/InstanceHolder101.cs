namespace Singletons
{
	/// <summary>Holder of 075's start-up program: writes the project to its file.</summary>
	internal static class InstanceHolder101
	{
		internal static void Invoke(object writer, object content, string pathName, string entryName, bool compress)
		{
			// What it stands for is in no file: it has an empty body.
		}
	}
}
