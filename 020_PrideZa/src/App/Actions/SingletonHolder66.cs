namespace App.Actions
{
	/// <summary>
	/// A text under its number, as a missing string table gives it: its key.
	/// </summary>
	internal static class SingletonHolder66
	{
		// What it stands for is in no file.
		internal static string Call(int id) => "#" + id;
	}
}
