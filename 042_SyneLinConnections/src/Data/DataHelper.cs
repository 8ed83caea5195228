using System;
using System.Globalization;
using System.Linq;

namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Reads the texts of numbers that the operations store (offsets, sizes given as pairs).
	/// </summary>
	public static class DataHelper
	{
		private static readonly char[] invariantSeparators = { ' ', ';' };

		/// <summary>
		/// An offset from one, two or four numbers, each multiplied by scale: one gives all sides,
		/// two the sides left and right then top and bottom, four left, right, top and bottom. Any
		/// other count or a text that isn't numbers throws a FormatException.
		/// </summary>
		public static Offset ParseToOffset(string text, double scale, char[] separators = null)
		{
			double[] v = Parse(text, separators).Select(x => x * scale).ToArray();
			switch (v.Length)
			{
				case 1:
					return new Offset { Left = v[0], Right = v[0], Top = v[0], Bottom = v[0] };
				case 2:
					return new Offset { Left = v[0], Right = v[0], Top = v[1], Bottom = v[1] };
				case 4:
					return new Offset { Left = v[0], Right = v[1], Top = v[2], Bottom = v[3] };
				default:
					throw new FormatException();
			}
		}

		/// <summary>
		/// A pair of numbers as a vector; one number gives the pair (value, 0). No number, more than
		/// two, or a text that isn't numbers throws a FormatException.
		/// </summary>
		public static System.Windows.Vector ParseToVector(string text)
		{
			double[] v = Parse(text, null);
			if (v.Length < 1 || v.Length > 2)
			{
				throw new FormatException();
			}

			return new System.Windows.Vector(v[0], v.Length > 1 ? v[1] : 0.0);
		}

		private static double[] Parse(string text, char[] separators)
		{
			return (text ?? string.Empty).Split(separators ?? invariantSeparators, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
		}
	}
}
