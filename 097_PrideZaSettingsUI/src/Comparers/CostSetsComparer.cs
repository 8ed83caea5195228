using System;
using System.Collections.Generic;
using CI.ApplicationSettings.Cost;

namespace PrideZa.SettingsUI.Comparers
{
	/// <summary>
	/// Orders the bolt grades' cost sets: the default set ("DefaultValueHeader") first, as the cost
	/// tree takes the default grade's rows from the first set, then the grades by name.
	/// </summary>
	public class CostSetsComparer : IComparer<CostSet>
	{
		private const string DefaultHeader = "DefaultValueHeader";

		public int Compare(CostSet x, CostSet y)
		{
			if (ReferenceEquals(x, y)) return 0;
			if (x == null) return -1;
			if (y == null) return 1;

			bool xDefault = DefaultHeader.Equals(x.HeaderItem);
			bool yDefault = DefaultHeader.Equals(y.HeaderItem);
			if (xDefault || yDefault)
			{
				return xDefault == yDefault ? 0 : (xDefault ? -1 : 1);
			}

			return string.Compare(x.HeaderItem, y.HeaderItem, StringComparison.OrdinalIgnoreCase);
		}
	}
}
