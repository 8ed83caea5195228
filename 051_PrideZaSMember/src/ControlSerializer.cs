namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): joins two texts.</summary>
	internal static class ControlSerializer
	{
		internal static string UpdateDirectory(string first, string second)
		{
			return string.Concat(first, second);
		}
	}
}
