using System;
using System.Collections.Generic;
using System.Globalization;
using CI.ApplicationSettings.Cost;

namespace PrideZa.SettingsUI.Comparers
{
	/// <summary>
	/// Orders the unit costs of one list as the cost tree lists them: the default row
	/// ("DefaultValueHeader") first, then the sizes from the smallest (a weld or plate thickness kept
	/// as its title, a bolt diameter kept in <see cref="CostItem.MetaData"/>), then the named rows
	/// (steel grades) by name.
	/// </summary>
	public class CostItemsComparer : IComparer<CostItem>
	{
		private const string DefaultTitle = "DefaultValueHeader";

		public int Compare(CostItem x, CostItem y)
		{
			if (ReferenceEquals(x, y)) return 0;
			if (x == null) return -1;
			if (y == null) return 1;

			bool xDefault = DefaultTitle.Equals(x.Title);
			bool yDefault = DefaultTitle.Equals(y.Title);
			if (xDefault || yDefault)
			{
				return xDefault == yDefault ? 0 : (xDefault ? -1 : 1);
			}

			double? xSize = Size(x);
			double? ySize = Size(y);
			if (xSize.HasValue && ySize.HasValue)
			{
				int bySize = xSize.Value.CompareTo(ySize.Value);
				if (bySize != 0) return bySize;
			}
			else if (xSize.HasValue != ySize.HasValue)
			{
				// sizes before names
				return xSize.HasValue ? -1 : 1;
			}

			return string.Compare(x.Title, y.Title, StringComparison.OrdinalIgnoreCase);
		}

		private static double? Size(CostItem item)
		{
			if (double.TryParse(item.Title, NumberStyles.Float, CultureInfo.CurrentCulture, out double size) || double.TryParse(item.Title, NumberStyles.Float, CultureInfo.InvariantCulture, out size))
			{
				return size;
			}

			return item.MetaData != 0 ? item.MetaData : null;
		}
	}
}
