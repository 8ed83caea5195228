using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The base of the creators whose layers hold bars of differing diameters. A layer is given as
	/// text: its bars' diameters in millimetres, in their order along the layer, as single diameters
	/// or "n x d" groups, separated by '+', ',', ';' or blanks ("2x16+12" is two bars of 16 mm and
	/// one of 12 mm). An empty text is no layer.
	/// </summary>
	public abstract class ReinfCreatorNonUniformBase : ReinfCreatorSectBase
	{
		private static readonly char[] Separators = { '+', ',', ';', ' ', '\t' };

		/// <summary>The diameters (metres) of the layer's bars in their order; empty for an empty text, null where the text can't be read.</summary>
		public static IList<double> ParseLayer(string text)
		{
			var diameters = new List<double>();
			if (string.IsNullOrWhiteSpace(text))
			{
				return diameters;
			}

			foreach (string item in text.Split(Separators, System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = item.ToLowerInvariant().Split('x', '*', '×');
				int count = 1;
				string diameterText = parts[0];
				if (parts.Length == 2)
				{
					if (!int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out count) || count < 0)
					{
						return null;
					}

					diameterText = parts[1];
				}
				else if (parts.Length != 1)
				{
					return null;
				}

				if (!double.TryParse(diameterText.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double diameter) || diameter <= 0)
				{
					return null;
				}

				diameters.AddRange(Enumerable.Repeat(diameter / 1000.0, count));
			}

			return diameters;
		}

		/// <summary>The text of a layer of the given diameters (metres): neighbouring bars of one diameter as an "n x d" group.</summary>
		public static string LayerText(IEnumerable<double> diameters)
		{
			var groups = new List<string>();
			double last = 0;
			int count = 0;
			foreach (double diameter in diameters.Concat(new[] { 0.0 }))
			{
				if (count > 0 && System.Math.Abs(diameter - last) < 1e-9)
				{
					count++;
					continue;
				}

				if (count > 0)
				{
					string mm = (last * 1000.0).ToString("0.#", CultureInfo.InvariantCulture);
					groups.Add(count == 1 ? mm : count.ToString(CultureInfo.InvariantCulture) + "x" + mm);
				}

				last = diameter;
				count = 1;
			}

			return string.Join("+", groups);
		}

		/// <summary>The area of the layer's bars (m²); 0 for an empty or unreadable text.</summary>
		public static double LayerArea(string text)
		{
			IList<double> diameters = ParseLayer(text);
			return diameters == null ? 0 : diameters.Sum(d => System.Math.PI * d * d / 4.0);
		}
	}
}
