namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives a text.</summary>
	internal static class ConnectionDictionary
	{
		internal static string UpdateDirectory()
		{
			// What this stands for is in no file (the holder takes nothing and gives hidden text).
			return null;
		}
	}
}
