using System;
using System.Globalization;
using System.Linq;
using SyneLin.WsLib;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row of the plates an operation works on (<see cref="SelectPlatesProp"/>),
	/// shown and typed as their ids separated by spaces. An id already in the list keeps its part
	/// type; a new one is a plate.
	/// </summary>
	public class SelectPlatesVM : WsLibPropertyItem
	{
		private static readonly char[] Separators = new[] { ' ', ',', ';' };

		public SelectPlatesVM(DefineRec def, DataRec data, IUnityContainer container, string category, Action<DataRec> onChanged)
			: base(def, data, category, null, onChanged)
		{
		}

		public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
		{
			return string.Join(" ", new DataWrapper<SelectPlatesProp>(data).Value.Select(p => p.ActualId.ToString(CultureInfo.InvariantCulture)));
		}

		/// <summary>A word that is no whole number refuses the whole text (reported through ValueError).</summary>
		public override bool UpdateUnknownParam(object value, DataRec data, SyneLin.Common.IUnitData unit, Action<DataRec> onChangedData)
		{
			var ids = ((string)value ?? string.Empty).Split(Separators, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture)).ToList();

			var wr = new DataWrapper<SelectPlatesProp>(data);
			if (wr.Value.Select(p => p.ActualId).SequenceEqual(ids))
			{
				return false;
			}

			var plates = new SelectPlatesProp();
			foreach (int id in ids)
			{
				var old = wr.Value.FirstOrDefault(p => p.ActualId == id);
				plates.Add(new SelectOpCmdWithFilterSwitchProp { ActualId = id, PartType = old?.PartType ?? RequiredPartType.Plate });
			}

			wr.Value = plates;
			wr.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(string);
		}
	}
}
