using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace SyneLin.WsLibCssClient
{
	/// <summary>
	/// The grid row of a library item's MPRL material (a <see cref="MaterialMprlData"/> parameter) chosen
	/// from the project's materials: the choices are those whose kind the parameter's material shares,
	/// and the parameter holds the chosen material's identification with its id.
	/// </summary>
	public class DbMaterialProperty : WsLibPropertyItem
	{
		private readonly Action<MaterialData> myOnChangeMaterial;

		public DbMaterialProperty(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, Action<DataRec> onChanged, Action<MaterialData> onChangeMaterial)
			: base(def, data, category, units, onChanged)
		{
			myOnChangeMaterial = onChangeMaterial;
		}

		/// <summary>The project's materials that the row offers.</summary>
		public List<MaterialData> Materials { get; private set; } = new List<MaterialData>();

		/// <summary>
		/// Takes the choices and the chosen id from the filter; a parameter that holds another id takes
		/// the chosen material's; true when the data changed so.
		/// </summary>
		public bool InitDbFilter(Func<MaterialMprlData, Tuple<int, List<MaterialData>>> filter)
		{
			var wrapper = new DataWrapper<MaterialMprlData>(myData);
			Tuple<int, List<MaterialData>> choice = filter(wrapper.Value);
			Materials = choice.Item2;
			if ((int)wrapper.Value == choice.Item1)
				return false;
			MaterialData chosen = Materials.FirstOrDefault(m => (int)m.MaterialType == choice.Item1);
			if (chosen == null)
				return false;
			wrapper.Value = chosen.MaterialType;
			wrapper.UpdateData();
			return true;
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			int id = (int)new DataWrapper<MaterialMprlData>(data).Value;
			return Materials.FirstOrDefault(m => (int)m.MaterialType == id);
		}

		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			var material = value as MaterialData;
			if (material?.MaterialType == null)
				return false;
			new DataWrapper<MaterialMprlData>(data) { Value = material.MaterialType }.UpdateData();
			myOnChangeMaterial?.Invoke(material);
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(MaterialData);
		}
	}
}
