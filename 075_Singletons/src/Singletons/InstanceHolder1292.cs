namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the structural model import's description.</summary>
	internal static class InstanceHolder1292
	{
		internal static string Get()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#InstanceHolder1292";
		}
	}
}
