namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the message that a folder holds no model database.</summary>
	internal static class WetlandHolder
	{
		internal static string c949c1f9717b25ab294829b24496140f0()
		{
			// What it stands for is in no file: the text is its key, as a missing string table gives it.
			return "#WetlandHolder";
		}
	}
}
