using System;
using System.Collections.Generic;
using System.Globalization;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row of a point or a vector in space (<see cref="Point3D"/>), shown and typed as
	/// "x; y; z" in the row's unit.
	/// </summary>
	public class Point3DVM : WsLibPropertyItem
	{
		public Point3DVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
			: base(def, data, category, units, onChanged)
		{
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			var p = new DataWrapper<Point3D>(data).Value;
			return UnitText.ToText(p.X, unit) + "; " + UnitText.ToText(p.Y, unit) + "; " + UnitText.ToText(p.Z, unit);
		}

		/// <summary>Text that is not three values separated by ';' is refused (reported through ValueError).</summary>
		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			var parts = ((string)value ?? string.Empty).Split(';');
			if (parts.Length != 3)
			{
				throw new FormatException();
			}

			double x = UnitText.FromText(parts[0], unit), y = UnitText.FromText(parts[1], unit), z = UnitText.FromText(parts[2], unit);
			var wr = new DataWrapper<Point3D>(data);
			if (wr.Value.X == x && wr.Value.Y == y && wr.Value.Z == z)
			{
				return false;
			}

			// The point keeps its id and name; only the coordinates change.
			wr.Value.X = x;
			wr.Value.Y = y;
			wr.Value.Z = z;
			wr.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(string);
		}
	}
}
