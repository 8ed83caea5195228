namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): formats a text with a value.</summary>
	internal static class OptionsOptions
	{
		internal static string UpdateDirectory(string format, object value)
		{
			return string.Format(format, value);
		}
	}
}
