using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SyneLin.Common;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row of groups of values (<see cref="NumberGroups"/>: the positions of bolt rows
	/// and columns ...) in the row's unit: the groups are separated by ';', the values of a group by
	/// spaces, and a value repeated n times is written "n*value" ("40 2*60; 50").
	/// </summary>
	public class NumberGroupsVM : WsLibPropertyItem
	{
		public NumberGroupsVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
			: base(def, data, category, units, onChanged)
		{
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			return string.Join("; ", new DataWrapper<NumberGroups>(data).Value
				.Select(g => string.Join(" ", g.Select(v => v.Count == 1 ? UnitText.ToText(v.Value, unit) : v.Count.ToString(CultureInfo.InvariantCulture) + "*" + UnitText.ToText(v.Value, unit)))));
		}

		/// <summary>
		/// A value or a count that can't be read, a count below one or an empty group refuses the
		/// whole text (reported through ValueError).
		/// </summary>
		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			var groups = new NumberGroups();
			foreach (var groupText in ((string)value ?? string.Empty).Split(';'))
			{
				var group = new List<ValueCount>();
				foreach (var word in groupText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int star = word.IndexOf('*');
					int count = star < 0 ? 1 : int.Parse(word.Substring(0, star), NumberStyles.Integer, CultureInfo.InvariantCulture);
					if (count < 1)
					{
						throw new FormatException();
					}

					group.Add(ValueCount.Create(UnitText.FromText(word.Substring(star + 1), unit), count));
				}

				if (group.Count == 0)
				{
					throw new FormatException();
				}

				groups.Add(group);
			}

			var wr = new DataWrapper<NumberGroups>(data);
			if (Same(wr.Value, groups))
			{
				return false;
			}

			wr.Value = groups;
			wr.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(string);
		}

		private static bool Same(NumberGroups a, NumberGroups b)
		{
			return a.Count == b.Count && a.Zip(b, (ga, gb) => ga.Count == gb.Count && ga.Zip(gb, (va, vb) => va.Value == vb.Value && va.Count == vb.Count).All(x => x)).All(x => x);
		}
	}
}
