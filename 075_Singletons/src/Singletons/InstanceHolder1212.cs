namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the framework check's description.</summary>
	internal static partial class InstanceHolder1212
	{
		internal static string GetDescription()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#InstanceHolder1212";
		}
	}
}
