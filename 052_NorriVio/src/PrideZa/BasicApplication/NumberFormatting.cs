using System.Globalization;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// How the program writes numbers: the decimal separator the user chose (in
	/// <see cref="NumberFormat"/>) and the group separator of its culture.
	/// </summary>
	public static class NumberFormatting
	{
		public static NumberFormatInfo NumberFormat { get; } = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();

		public static char GroupSeparator { get; set; } = ',';
	}
}
