namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the name of a model loaded from a folder.</summary>
	internal static partial class InstanceHolder0622
	{
		internal static string c949c1f9717b25ab294829b24496140f0()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#InstanceHolder0622";
		}
	}
}
