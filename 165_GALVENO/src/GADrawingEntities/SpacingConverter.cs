using System.Collections.Generic;
using System.Globalization;

namespace GALVENO.GADrawingEntities
{
	/// <summary>
	/// Reads the spacings of a line grid as the user types them: values apart by spaces, commas or
	/// semicolons, a repeated spacing as count*spacing ("3*2.5 4" is 2.5, 2.5, 2.5, 4). Typed as
	/// coordinates, each line's coordinate from the grid's origin is given, and the spacings are the
	/// steps between them ("0 3 7" is 3, 4).
	/// </summary>
	public static class SpacingConverter
	{
		private static readonly char[] Separators = { ' ', ',', ';', '\t' };

		/// <summary>
		/// Puts the spacings the text gives into the collection, in place of those it held; false,
		/// and the collection as it was, where the text is no list of positive spacings (or of
		/// rising coordinates).
		/// </summary>
		public static bool ParseLinegrid(string text, IList<double> spacingCollection, SpacingType spacingType)
		{
			if (string.IsNullOrWhiteSpace(text) || spacingCollection == null)
			{
				return false;
			}

			var values = new List<double>();
			foreach (string token in text.Split(Separators, System.StringSplitOptions.RemoveEmptyEntries))
			{
				int star = token.IndexOf('*');
				if (star >= 0)
				{
					if (!int.TryParse(token.Substring(0, star), NumberStyles.Integer, CultureInfo.InvariantCulture, out int count) || count < 1
						|| !double.TryParse(token.Substring(star + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out double repeated))
					{
						return false;
					}
					for (int i = 0; i < count; i++)
					{
						values.Add(repeated);
					}
				}
				else
				{
					if (!double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
					{
						return false;
					}
					values.Add(value);
				}
			}

			var spacings = new List<double>();
			if (spacingType == SpacingType.Coordinate)
			{
				for (int i = 1; i < values.Count; i++)
				{
					spacings.Add(values[i] - values[i - 1]);
				}
			}
			else
			{
				spacings.AddRange(values);
			}

			if (spacings.Count == 0 || spacings.Exists(s => s <= 0.0))
			{
				return false;
			}

			spacingCollection.Clear();
			foreach (double spacing in spacings)
			{
				spacingCollection.Add(spacing);
			}
			return true;
		}
	}
}
