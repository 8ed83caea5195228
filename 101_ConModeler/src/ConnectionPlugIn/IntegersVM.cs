using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CI.Common;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row of a list of whole numbers (<see cref="Integers"/>: bolt numbers, row
	/// indices ...), shown and typed as the numbers separated by spaces.
	/// </summary>
	public class IntegersVM : WsLibPropertyItem
	{
		private static readonly char[] Separators = new[] { ' ', ',', ';' };

		public IntegersVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
			: base(def, data, category, units, onChanged)
		{
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			return string.Join(" ", new DataWrapper<Integers>(data).Value.Select(i => i.ToString(CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// Spaces, commas and semicolons separate the numbers; a word that is no whole number
		/// refuses the whole text (reported through ValueError).
		/// </summary>
		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			var numbers = new Integers(((string)value ?? string.Empty)
				.Split(Separators, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture)));

			var wr = new DataWrapper<Integers>(data);
			if (wr.Value.SequenceEqual(numbers))
			{
				return false;
			}

			wr.Value = numbers;
			wr.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(string);
		}
	}
}
