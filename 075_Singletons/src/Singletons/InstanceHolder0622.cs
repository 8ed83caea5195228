namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the name of a model loaded from a folder.</summary>
	internal static partial class InstanceHolder0622
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#InstanceHolder0622";
		}
	}
}
