namespace App.Actions
{
	/// <summary>
	/// The fingerprint made of the design members' names.
	/// </summary>
	internal static class StaticHolder40
	{
		// What it stands for is in no file.
		internal static string Call(string names) => null;
	}
}
