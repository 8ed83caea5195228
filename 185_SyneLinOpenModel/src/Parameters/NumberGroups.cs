using System.Collections.Generic;
using System.Linq;

namespace SyneLin.OpenModel.Parameters
{
	/// <summary>
	/// Groups of values, each value repeated a number of times (positions of bolt rows and the like).
	/// </summary>
	public class NumberGroups : List<List<ValueCount>>
	{
		public static NumberGroups Create(params double[] values)
		{
			var groups = new NumberGroups();
			groups.Add(values.Select(v => new ValueCount { Value = v, Count = 1 }).ToList());
			return groups;
		}

		public static NumberGroups Create(List<ValueCount> values)
		{
			return new NumberGroups { values };
		}

		/// <summary>
		/// One group of the values written as texts, "v" or "v*n" for the value v repeated n times,
		/// in the current culture (as the commands format them) or the invariant one.
		/// </summary>
		public static NumberGroups Create(params string[] values)
		{
			return new NumberGroups { values.Select(text =>
			{
				string[] parts = text.Split('*');
				double value;
				if (!double.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value))
				{
					value = double.Parse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
				}

				return new ValueCount { Value = value, Count = parts.Length > 1 ? int.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1 };
			}).ToList() };
		}

		/// <summary>
		/// One group for each value.
		/// </summary>
		public static NumberGroups CreateGroups(params double[] values)
		{
			var groups = new NumberGroups();
			groups.AddRange(values.Select(v => new List<ValueCount> { new ValueCount { Value = v, Count = 1 } }));
			return groups;
		}

		/// <summary>
		/// Every value, repeated as often as its count says, group after group.
		/// </summary>
		public List<double> ConvertToDoubles()
		{
			return this.SelectMany(g => g).SelectMany(v => Enumerable.Repeat(v.Value, v.Count)).ToList();
		}
	}
}
