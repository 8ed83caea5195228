namespace SyneLin.Common
{
	/// <summary>
	/// Headers of values that carry a unit: the unit's sign follows the header in brackets, as the
	/// grids' column headers write it; a value with no sign keeps its bare header.
	/// </summary>
	public static class StringExtendUnit
	{
		public static string FormatUnit(this string unit, string header)
		{
			return string.IsNullOrEmpty(unit) ? header : header + " [" + unit + "]";
		}
	}
}
