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
