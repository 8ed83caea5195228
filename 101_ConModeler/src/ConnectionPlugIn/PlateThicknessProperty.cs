using System;
using System.Collections.Generic;
using System.Globalization;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row of a plate's thickness (<see cref="PlateMprlData.Thickness"/>, in metres),
	/// shown and typed in the row's unit.
	/// </summary>
	public class PlateThicknessProperty : WsLibPropertyItem
	{
		public PlateThicknessProperty(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
			: base(def, data, category, units, onChanged)
		{
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			double t = new DataWrapper<PlateMprlData>(data).Value.Thickness;
			return unit != null ? (string)unit.Converter.Convert(t, typeof(string), null, null) : t.ToString("G8", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Text that is no length, or a thickness that is not above zero, is refused (the row
		/// reports it through ValueError and keeps the thickness).
		/// </summary>
		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			double t;
			if (unit != null)
			{
				object ob = unit.Converter.ConvertBack(value, typeof(double), "NoFormat", null);
				// Text that is no length comes back as DependencyProperty.UnsetValue.
				if (!(ob is double))
				{
					throw new FormatException();
				}

				t = (double)ob;
			}
			else
			{
				t = Convert.ToDouble((string)value, CultureInfo.CurrentCulture);
			}

			if (!(t > 0.0))
			{
				throw new ArgumentOutOfRangeException(nameof(value));
			}

			var wr = new DataWrapper<PlateMprlData>(data);
			if (wr.Value.Thickness == t)
			{
				return false;
			}

			wr.Value.Thickness = t;
			wr.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(string);
		}
	}
}
