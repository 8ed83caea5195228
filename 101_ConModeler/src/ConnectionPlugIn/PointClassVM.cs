using System;
using System.Collections.Generic;
using System.Globalization;
using GALVENO.UI.Common;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row of a point of the plane (<see cref="PointClass"/>), shown and typed as
	/// "x; y" in the row's unit.
	/// </summary>
	public class PointClassVM : WsLibPropertyItem
	{
		public PointClassVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
			: base(def, data, category, units, onChanged)
		{
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			var p = new DataWrapper<PointClass>(data).Value;
			return UnitText.ToText(p.X, unit) + "; " + UnitText.ToText(p.Y, unit);
		}

		/// <summary>Text that is not two lengths separated by ';' is refused (reported through ValueError).</summary>
		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			var parts = ((string)value ?? string.Empty).Split(';');
			if (parts.Length != 2)
			{
				throw new FormatException();
			}

			var p = new PointClass(UnitText.FromText(parts[0], unit), UnitText.FromText(parts[1], unit));
			var wr = new DataWrapper<PointClass>(data);
			if (wr.Value.X == p.X && wr.Value.Y == p.Y)
			{
				return false;
			}

			wr.Value = p;
			wr.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(string);
		}
	}
}
