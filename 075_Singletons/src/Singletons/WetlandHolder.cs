namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that a folder holds no model database.</summary>
	internal static class WetlandHolder
	{
		internal static string Invoke()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#WetlandHolder";
		}
	}
}
