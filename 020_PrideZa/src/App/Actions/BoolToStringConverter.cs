using System.Globalization;

namespace App.Actions
{
	/// <summary>
	/// The flag as text.
	/// </summary>
	internal static class BoolToStringConverter
	{
		internal static string Call(ref bool value) => value.ToString(CultureInfo.InvariantCulture);
	}
}
