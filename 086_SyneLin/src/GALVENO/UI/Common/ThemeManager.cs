namespace GALVENO.UI.Common
{
	/// <summary>
	/// The theme a program runs with: the default one, or its brand's (an OEM brand switches to it at
	/// the start, before the brand's resource dictionaries are merged).
	/// </summary>
	public static class ThemeManager
	{
		public const string DefaultTheme = "Default";

		public const string BrandTheme = "Brand";

		public static string CurrentTheme { get; private set; } = DefaultTheme;

		public static void Apply(string theme)
		{
			CurrentTheme = theme;
		}
	}
}
