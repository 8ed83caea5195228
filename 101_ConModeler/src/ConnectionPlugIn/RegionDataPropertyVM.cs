using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row of a region's shape (<see cref="RegionDataCmdProp.Shape"/>, the outline as
	/// text), shown and replaced as that text.
	/// </summary>
	public class RegionDataPropertyVM : WsLibPropertyItem
	{
		public RegionDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
			: base(def, data, category, units, onChanged)
		{
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			return new DataWrapper<RegionDataCmdProp>(data).Value.Shape;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			var wr = new DataWrapper<RegionDataCmdProp>(data);
			if (wr.Value.Shape == (string)value)
			{
				return false;
			}

			wr.Value.Shape = (string)value;
			wr.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(string);
		}
	}
}
