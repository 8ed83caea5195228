namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the open model command's description.</summary>
	internal static class InstanceHolder0332
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#InstanceHolder0332";
		}
	}
}
