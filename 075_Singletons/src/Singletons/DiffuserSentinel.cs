namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the members import's description.</summary>
	internal static class DiffuserSentinel
	{
		internal static string Create()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#DiffuserSentinel";
		}
	}
}
