using System.Globalization;

namespace App.Actions
{
	/// <summary>
	/// The number as text.
	/// </summary>
	internal static class SingletonHolder733
	{
		internal static string Call(ref int value) => value.ToString(CultureInfo.InvariantCulture);
	}
}
