using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssClient
{
	/// <summary>
	/// The grid row of a cross-section library item's material parameter of kind <typeparamref name="T"/>
	/// (<see cref="LibCssItemVM"/>): it shows and takes the parameter's value as a whole.
	/// </summary>
	public class CssMaterialPropertyItem<T> : WsLibPropertyItem where T : class, new()
	{
		public CssMaterialPropertyItem(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged)
			: base(def, data, category, units, onChanged)
		{
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			return new DataWrapper<T>(data).Value;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			if (!(value is T) || !CanWrite)
				return false;
			new DataWrapper<T>(data) { Value = (T)value }.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(T);
		}
	}
}
